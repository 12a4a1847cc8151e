/*
 * Wraps ResourceManager so that lookups made without an explicit culture use one process-wide
 * culture kept in a static field, which can be swapped at runtime. Setting that culture raises the
 * static CultureInfoChanged event. ReplaceAllResourceManagers scans an assembly's manifest
 * resources and installs an instance of this class into each matching type's static "resourceMan"
 * field. Instances expose an indexer and CurrentCulture for binding, and OnCultureInfoChanged
 * raises PropertyChanged so bound values refresh.
 */
namespace BIMCommonUtils.Resources
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Threading;

    [Serializable, ComVisible(true)]
    public partial class CultureInfoResourceManager : ResourceManager, INotifyPropertyChanged
    {
        /// <summary>
        /// Subscribers are shared by all instances, and the list changes only through the
        /// CultureInfoChanged accessors.
        /// </summary>
        private static EventHandler _cultureInfoChanged;
        /// <summary>
        /// Every instance reads this one culture. A null here makes the CultureInfo getter seed it
        /// again.
        /// </summary>
        private static CultureInfo _culture;
        private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// When non-null, OnCultureInfoChanged writes the current culture into the static field
        /// this describes.
        /// </summary>
        private FieldInfo _resourceManagersField;
        
        static CultureInfoResourceManager()
        {
            // This is a snapshot taken at type initialisation, so later changes to the thread's
            // CurrentUICulture are not followed.
            _culture = CultureInfo.CurrentUICulture;
        }

        private static void FireCultureInfoChanged()
        {
            // Copying to a local first means a concurrent removal between the check and the call
            // cannot leave a null delegate to invoke. The sender is null because the event is
            // static.
            EventHandler cultureInfoChanged = _cultureInfoChanged;
            if (cultureInfoChanged != null)
            {
                cultureInfoChanged(null, EventArgs.Empty);
            }
        }

        public static void ReplaceAllResourceManagers(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }
            string[] manifestResourceNames = assembly.GetManifestResourceNames();
            if (manifestResourceNames == null)
            {
                return;
            }
            for (int num = 0; num < manifestResourceNames.Length; num++)
            {
                // Blank names are skipped, and so is any name that leads to no type or to no
                // non-public static "resourceMan" field.
                string str = manifestResourceNames[num];
                if (string.IsNullOrWhiteSpace(str))
                {
                    continue;
                }
                // A trailing ".resources" is removed, case-sensitively, and the rest must name a type
                // in the assembly; "A.Resources.resources" becomes "A.Resources". Names that resolve
                // to no type are skipped.
                Type typeFromHandle = assembly.GetType(str.EndsWith(".resources", StringComparison.Ordinal) ? str.Substring(0, str.Length - ".resources".Length) : str);
                if (typeFromHandle == null)
                {
                    continue;
                }
                FieldInfo info = typeFromHandle.GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
                if (info == null)
                {
                    continue;
                }
                // If the field already holds an instance of this class, it is left as is, so
                // repeated calls install nothing twice. A null or plain ResourceManager value gets
                // replaced.
                CultureInfoResourceManager manager2 = info.GetValue(null) as CultureInfoResourceManager;
                if (manager2 != null)
                {
                    continue;
                }
                FieldInfo info2 = typeFromHandle.GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
                if (info2 == null)
                {
                    continue;
                }
                // The type's full name is used as the base name, so "A.Resources.resources" is
                // looked up as "A.Resources".
                manager2 = new CultureInfoResourceManager(typeFromHandle.FullName, assembly, info2);
                // Code that reads the static field from now on gets this instance instead of the
                // previous value.
                info.SetValue(null, manager2);
            }
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            if (culture == null)
            {
                // A null culture is replaced by the shared culture, so the base class never falls
                // back to the thread's CurrentUICulture.
                culture = CultureInfo;
            }
            object obj2 = base.GetObject(name, culture);
            return obj2;
        }

        public override string GetString(string name, CultureInfo culture)
        {
            if (culture == null)
            {
                culture = CultureInfo;
            }
            string str = base.GetString(name, culture);
            return str;
        }

        protected virtual void OnCultureInfoChanged(object sender, EventArgs e)
        {
            if (this._resourceManagersField != null)
            {
                this._resourceManagersField.SetValue(null, CultureInfo);
            }
            PropertyChangedEventHandler propertyChanged = this._propertyChanged;
            if (propertyChanged != null)
            {
                // A null property name tells binding clients that every property changed, which
                // refreshes values read through the indexer.
                propertyChanged(this, new PropertyChangedEventArgs(null));
            }
        }

        public static event EventHandler CultureInfoChanged
        {
            add
            {
                EventHandler cultureInfoChanged;
                EventHandler a = _cultureInfoChanged;
                EventHandler combined;
                // This is a lock-free add: it combines onto a snapshot and publishes only if the
                // field still holds that snapshot, otherwise it retries with the newer value.
                do
                {
                    cultureInfoChanged = a;
                    combined = (EventHandler) Delegate.Combine(cultureInfoChanged, value);
                    a = Interlocked.CompareExchange(ref _cultureInfoChanged, combined, cultureInfoChanged);
                }
                while (a != cultureInfoChanged);
            }
            remove
            {
                EventHandler cultureInfoChanged;
                EventHandler handler = _cultureInfoChanged;
                EventHandler removed;
                do
                {
                    cultureInfoChanged = handler;
                    removed = (EventHandler) Delegate.Remove(cultureInfoChanged, value);
                    handler = Interlocked.CompareExchange(ref _cultureInfoChanged, removed, cultureInfoChanged);
                }
                while (handler != cultureInfoChanged);
            }
        }

        public static CultureInfo CultureInfo
        {
            get
            {
                // This seeds the culture lazily after it was set to null, falling back to
                // InvariantCulture.
                if (_culture == null)
                {
                    CultureInfo info = CultureInfo.CurrentUICulture;
                    if (info == null)
                    {
                        info = CultureInfo.InvariantCulture;
                    }
                    _culture = info;
                }
                return _culture;
            }
            set
            {
                // CultureInfo does not overload ==, so this is a reference comparison. Assigning a
                // second object for the same culture name still counts as a change and fires the
                // event.
                if (_culture == value)
                {
                    return;
                }
                _culture = value;
                // The event fires after the assignment, so handlers that read CultureInfo see the
                // new value.
                FireCultureInfoChanged();
            }
        }

        public object this[string name]
        {
            get
            {
                // The shared culture is passed explicitly, so it picks the same culture as a call
                // with a null culture.
                object obj2 = GetObject(name, CultureInfo);
                return obj2;
            }
        }

        public CultureInfo CurrentCulture
        {
            get
            {
                // This is an instance view of the static culture, so bindings, which need an
                // instance member, can read it.
                return CultureInfo;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChanged;
                PropertyChangedEventHandler a = this._propertyChanged;
                PropertyChangedEventHandler combined;
                // This uses the same compare-exchange retry loop as the static event, applied to
                // this instance's handler field.
                do
                {
                    propertyChanged = a;
                    combined = (PropertyChangedEventHandler) Delegate.Combine(propertyChanged, value);
                    a = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, combined, propertyChanged);
                }
                while (a != propertyChanged);
            }
            remove
            {
                PropertyChangedEventHandler propertyChanged;
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler removed;
                do
                {
                    propertyChanged = handler;
                    removed = (PropertyChangedEventHandler) Delegate.Remove(propertyChanged, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, removed, propertyChanged);
                }
                while (handler != propertyChanged);
            }
        }
    }
}
