/*
 * Makes one culture shared by every instance of this ResourceManager subclass, held in a static
 * field, and lets it be changed at runtime. Setting it raises a static event. Each instance
 * subscribes to that event in its constructor. In response, the instance writes the culture into
 * its resource type's resourceCulture field and raises PropertyChanged. ReplaceAllResourceManagers
 * uses reflection to install instances into the private static resourceMan field of an assembly's
 * resource types. GetObject and GetString fall back to the shared culture when passed null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;

namespace BIMCommonUtils.Resources
{
    /// <summary>
    /// Extends the functionality of .NET's ResourceManager to enable a shared, changeable resource culture.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public partial class CultureInfoResourceManager : ResourceManager, System.ComponentModel.INotifyPropertyChanged
    {
        #region private delegates

        /// <summary>
        /// Backing delegate for the static CultureInfoChanged event; its custom accessors below
        /// update it without locks.
        /// </summary>
        private static event EventHandler _cultureInfoChanged;
        private static void FireCultureInfoChanged()
        {
            // Copying to a local keeps a concurrent removal between the null check and the call
            // from causing a null reference. The sender is null because the event is static.
            var handler = _cultureInfoChanged;
            if (handler != null) { handler(null, EventArgs.Empty); }
        }

        #endregion

        #region public static properties

        /// <summary>
        /// Event handler fired when the culture changes.
        /// </summary>
        public static event EventHandler CultureInfoChanged
        {
            // Retry loop: read the current delegate and build a new combined one. Store it only if
            // the field still holds what was read; if another thread changed it meanwhile, start
            // again.
            add
            {
                EventHandler oldHandler;
                EventHandler newHandler;
                do
                {
                    oldHandler = _cultureInfoChanged;
                    newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                } while (Interlocked.CompareExchange(ref _cultureInfoChanged, newHandler, oldHandler) != oldHandler);
            }
            // Same compare-and-swap loop as add; removing a handler that was never added leaves
            // the list as it was.
            remove
            {
                EventHandler oldHandler;
                EventHandler newHandler;
                do
                {
                    oldHandler = _cultureInfoChanged;
                    newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                } while (Interlocked.CompareExchange(ref _cultureInfoChanged, newHandler, oldHandler) != oldHandler);
            }
        }

        /// <summary>
        /// The culture shared by all instances; it is static, so any instance sees a change made
        /// through any other.
        /// </summary>
        private static CultureInfo _cultureInfo;

        static CultureInfoResourceManager()
        {
            // Captured once, when the type is first used, from the UI culture of the thread that
            // triggers that.
            _cultureInfo = CultureInfo.CurrentUICulture;
        }

        /// <summary>
        /// The current CultureInfo. When this changes, the ResourceManagers will return new resources.
        /// </summary>
        public static CultureInfo CultureInfo
        {
            get
            {
                // If the culture was set to null, the next read replaces it with the current UI
                // culture, or with the invariant culture when that is null.
                if (_cultureInfo == null) { _cultureInfo = CultureInfo.CurrentUICulture ?? CultureInfo.InvariantCulture; }
                return _cultureInfo;
            }
            set
            {
                // CultureInfo does not overload ==, so this compares references. A different
                // object for the same culture still counts as a change and fires the event.
                if (_cultureInfo == value) { return; }
                _cultureInfo = value;
                // Handlers run synchronously on the setter's thread, one call per subscribed
                // instance.
                FireCultureInfoChanged();
            }
        }
        #endregion

        #region private instance fields

        /// <summary>
        /// Per-instance backing delegate for PropertyChanged, updated with the same lock-free
        /// pattern.
        /// </summary>
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Static field of the resource type that receives the shared culture; may be null, in
        /// which case nothing is written.
        /// </summary>
        private FieldInfo _resourceCultureField;

        #endregion fields

        #region events

        /// <summary>
        /// Event raised when a property is changed on a component.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler oldHandler;
                System.ComponentModel.PropertyChangedEventHandler newHandler;
                do
                {
                    oldHandler = _propertyChanged;
                    newHandler = (System.ComponentModel.PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                } while (Interlocked.CompareExchange(ref _propertyChanged, newHandler, oldHandler) != oldHandler);
            }
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler oldHandler;
                System.ComponentModel.PropertyChangedEventHandler newHandler;
                do
                {
                    oldHandler = _propertyChanged;
                    newHandler = (System.ComponentModel.PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                } while (Interlocked.CompareExchange(ref _propertyChanged, newHandler, oldHandler) != oldHandler);
            }
        }

        #endregion events

        /// <summary>
        /// Creates a manager for a resource class and keeps the class's culture field in step with CultureInfo.
        /// </summary>
        public CultureInfoResourceManager(string baseName, Assembly assembly, FieldInfo resourceCultureField)
            : base(baseName, assembly)
        {
            _resourceCultureField = resourceCultureField;
            // Subscribing here makes every later change to the shared culture reach this instance.
            CultureInfoChanged += OnCultureInfoChanged;
        }

        #region methods

        /// <summary>
        /// Replaces all existing ResourceManagers with new instances which are aware of the CultureInfo.
        /// </summary>
        public static void ReplaceAllResourceManagers(Assembly assembly) {
            if (assembly == null) { throw new ArgumentNullException("assembly"); }
            string[] names = assembly.GetManifestResourceNames();
            if (names == null) { return; }
            foreach (var name in names)
            {
                if (String.IsNullOrWhiteSpace(name)) { continue; }
                // For example, "My.Lib.Strings.resources" becomes type name "My.Lib.Strings".
                // Resources with no matching type are skipped.
                Type resourceType = assembly.GetType(name.Replace(".resources", String.Empty));
                if (resourceType != null)
                {
                    FieldInfo fieldInfo = resourceType.GetField("resourceMan",
                        BindingFlags.Static | BindingFlags.NonPublic);
                    if (fieldInfo == null) { continue; }
                    // Skipping managers already of this type lets the method be called repeatedly
                    // without creating extra instances.
                    if (fieldInfo.GetValue(null) is CultureInfoResourceManager) { continue; }
                    FieldInfo cultureFieldInfo = resourceType.GetField("resourceCulture",
                        BindingFlags.Static | BindingFlags.NonPublic);
                    // Replacement happens only when both static fields exist; the type's full name
                    // serves as the resource base name.
                    if (cultureFieldInfo != null) { fieldInfo.SetValue(null, new CultureInfoResourceManager(resourceType.FullName, assembly, cultureFieldInfo)); }
                }
            }
        }

        /// <summary>
        /// Returns an object.
        /// </summary>
        public override object GetObject(string name, CultureInfo culture)
        {
            // Null means the shared culture, not the thread's UI culture the base class would use.
            if (culture == null) { culture = CultureInfo; }
            return base.GetObject(name, culture);
        }

        /// <summary>
        /// Returns a string.
        /// </summary>
        public override string GetString(string name, CultureInfo culture)
        {
            if (culture == null) { culture = CultureInfo; }
            return base.GetString(name, culture);
        }

        #endregion methods

        #region protected methods

        /// <summary>
        /// Applies the current culture to the resource class and raises the PropertyChanged event.
        /// </summary>
        protected virtual void OnCultureInfoChanged(object sender, EventArgs e)
        {
            // Writes the shared culture into the resource type's static field, so code reading
            // that field sees the same culture.
            if (_resourceCultureField != null) { _resourceCultureField.SetValue(null, CultureInfo); }
            var handler = _propertyChanged;
            // A null property name tells listeners that all properties changed, so bindings
            // re-read every resource.
            if (handler != null) { handler(this, new System.ComponentModel.PropertyChangedEventArgs(null)); }
        }
        #endregion protected methods
        #region properties

        /// <summary>
        /// An indexer for the resources, using the current culture info.
        /// </summary>
        public object this[string name] => GetObject(name, CultureInfo);

        /// <summary>
        /// The current culture info.
        /// </summary>
        public CultureInfo CurrentCulture => CultureInfo;

        #endregion properties
    }
}
