/*
 * Holds one shared set of unit definitions, as XElement values keyed by group name, and announces
 * changes to them. The first constructor call fills a static dictionary with each group's default
 * unit. Later instances reuse that same dictionary. The typed properties and SetUserUnit write
 * into it and then call NotifyPropertyChanged. That method raises the per-instance PropertyChanged
 * event and the static OnUnitsSettingsChanged event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.CompilerServices;


namespace BIMCommonUtils.Converters.Units
{
    public partial class StandaloneUnitsSettings : IAbstractSettings, INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Static, so every instance reads and writes the same map, and a unit set through one
        /// instance is seen by all.
        /// </summary>
        private static Dictionary<string, XElement> _dictionary;
        /// <summary>
        /// This and Dictionary return the same static dictionary object, not copies.
        /// </summary>
        public Dictionary<string, XElement> ListOfProperties => _dictionary;
        public Dictionary<string, XElement> Dictionary => _dictionary;
        public XElement NoUnit
        {
            // Throws KeyNotFoundException if the dictionary has no "None" key, as with the other
            // getters.
            get => _dictionary[nameof(GroupsEnum.None)];
            set
            {
                _dictionary[nameof(GroupsEnum.None)] = value;
                NotifyPropertyChanged(nameof(GroupsEnum.None), value);
            }
        }

        public XElement VolumeUnit
        {
            get => _dictionary[nameof(GroupsEnum.VolumeUnit)];
            set
            {
                _dictionary[nameof(GroupsEnum.VolumeUnit)] = value;
                NotifyPropertyChanged(nameof(GroupsEnum.VolumeUnit), value);
            }
        }

        public XElement MassUnit
        {
            get => _dictionary[nameof(GroupsEnum.MassUnit)];
            set
            {
                _dictionary[nameof(GroupsEnum.MassUnit)] = value;
                NotifyPropertyChanged(nameof(GroupsEnum.MassUnit), value);
            }
        }

        public XElement Density
        {
            get => _dictionary[nameof(GroupsEnum.Density)];
            set
            {
                _dictionary[nameof(GroupsEnum.Density)] = value;
                NotifyPropertyChanged(nameof(GroupsEnum.Density), value);
            }
        }

        public XElement NoUnitInt
        {
            get => _dictionary[nameof(GroupsEnum.NoneInt)];
            set
            {
                _dictionary[nameof(GroupsEnum.NoneInt)] = value;
                NotifyPropertyChanged(nameof(GroupsEnum.NoneInt), value);
            }
        }

        
        public static event UnitsSettingsChangedEventHandler OnUnitsSettingsChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyPropertyChanged(string info, XElement newValue)
        {
            // With no PropertyChanged subscriber on this instance, it returns before raising
            // either event, so OnUnitsSettingsChanged stays silent too. The setters have already
            // stored the value by then.
            if (PropertyChanged == null) return;
            if (_dictionary.ContainsKey(info))
                _dictionary[info] = newValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            OnUnitsSettingsChanged?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// Set once the first constructor has filled the dictionary, so later constructions return
        /// at once. They keep the current units, including user changes, instead of resetting to
        /// defaults.
        /// </summary>
        static bool _isImpereial = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandaloneUnitsSettings()
        {
            XElement unit;

            if (_isImpereial)
                return;

            unit = null;
            // Keys are the enum names, e.g. GroupsEnum.None gives "None", which matches the nameof
            // keys the properties use.
            _dictionary = new Dictionary<string, XElement>();
            unit = UnitsHelper.GetDefaultUnit(GroupsEnum.MassUnit, false);
            _dictionary.Add(GroupsEnum.MassUnit.ToString(), unit);
            unit = UnitsHelper.GetDefaultUnit(GroupsEnum.VolumeUnit, false);
            _dictionary.Add(GroupsEnum.VolumeUnit.ToString(), unit);
            unit = UnitsHelper.GetDefaultUnit(GroupsEnum.Density, false);
            _dictionary.Add(GroupsEnum.Density.ToString(), unit);
            unit = UnitsHelper.GetDefaultUnit(GroupsEnum.None, false);
            _dictionary.Add(GroupsEnum.None.ToString(), unit);
            unit = UnitsHelper.GetDefaultUnit(GroupsEnum.NoneInt, false);
            _dictionary.Add(GroupsEnum.NoneInt.ToString(), unit);

            _isImpereial = true;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUserUnit(string groupName, string unitName, double rounding)
        {
            XElement unit;
            // An unknown group throws. A known group whose unit name GetUnitByName cannot resolve
            // returns quietly, keeping the old unit and raising no event.
            if (!_dictionary.Keys.Contains(groupName)) 
                throw new UnitsHelperException("Group " + groupName + " is not defined.");
            else
            {
                unit = UnitsHelper.GetUnitByName(groupName, unitName);
                if (unit == null)
                    return;
                
                _dictionary[groupName] = unit;
                NotifyPropertyChanged(groupName, unit);
            }
                
        }
    }
}
