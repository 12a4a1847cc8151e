/*
 * Keeps one process-wide table of display units, keyed by group name, for the mass, volume,
 * density and two no-unit groups. The table and the initialized flag are static, so the first
 * instance built fills it with default units and every later instance shares it. The property
 * setters and SetUserUnit store a unit XElement and then call NotifyPropertyChanged, which raises
 * this instance's PropertyChanged and then the static OnUnitsSettingsChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace BIMCommonUtils.Converters.Units
{
    public delegate void UnitsSettingsChangedEventHandler(object sender, EventArgs e);

    public partial class StandaloneUnitsSettings : IAbstractSettings, INotifyPropertyChanged
    {
        public Dictionary<string, XElement> ListOfProperties
        {
            get
            {
                return properties;
            }
        }

        public Dictionary<string, XElement> Dictionary
        {
            get
            {
                return properties;
            }
        }

        public XElement NoUnit
        {
            get
            {
                return properties[GroupsEnum.None.ToString()];
            }
            set
            {
                properties[GroupsEnum.None.ToString()] = value;
                NotifyPropertyChanged(GroupsEnum.None.ToString(), value);
            }
        }

        public XElement VolumeUnit
        {
            get
            {
                return properties[GroupsEnum.VolumeUnit.ToString()];
            }
            set
            {
                properties[GroupsEnum.VolumeUnit.ToString()] = value;
                NotifyPropertyChanged(GroupsEnum.VolumeUnit.ToString(), value);
            }
        }

        public XElement MassUnit
        {
            get
            {
                return properties[GroupsEnum.MassUnit.ToString()];
            }
            set
            {
                properties[GroupsEnum.MassUnit.ToString()] = value;
                NotifyPropertyChanged(GroupsEnum.MassUnit.ToString(), value);
            }
        }

        public XElement Density
        {
            get
            {
                return properties[GroupsEnum.Density.ToString()];
            }
            set
            {
                properties[GroupsEnum.Density.ToString()] = value;
                NotifyPropertyChanged(GroupsEnum.Density.ToString(), value);
            }
        }

        public XElement NoUnitInt
        {
            get
            {
                return properties[GroupsEnum.NoneInt.ToString()];
            }
            set
            {
                properties[GroupsEnum.NoneInt.ToString()] = value;
                NotifyPropertyChanged(GroupsEnum.NoneInt.ToString(), value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Static, so listeners hear changes from any instance; it is raised only from
        /// NotifyPropertyChanged and only after that instance's PropertyChanged check passes.
        /// </summary>
        public static event UnitsSettingsChangedEventHandler OnUnitsSettingsChanged;

        /// <summary>
        /// Returns at once when this instance has no PropertyChanged subscriber, so neither event
        /// fires then, although a setter has already stored its value. Otherwise newValue is
        /// written only under a key that already exists, and the event name is the group key, for
        /// example "None" for NoUnit.
        /// </summary>
        public void NotifyPropertyChanged(string info, XElement newValue)
        {
            if (PropertyChanged == null)
            {
                return;
            }
            if (properties.ContainsKey(info))
            {
                properties[info] = newValue;
            }
            PropertyChanged(this, new PropertyChangedEventArgs(info));
            if (OnUnitsSettingsChanged != null)
            {
                OnUnitsSettingsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// ListOfProperties and Dictionary return this map itself, so a caller's edits change the
        /// units every instance sees.
        /// </summary>
        private static Dictionary<string, XElement> properties;

        /// <summary>
        /// Only the first construction builds the map; later ones return at once and keep whatever
        /// units were set since.
        /// </summary>
        public StandaloneUnitsSettings()
        {
            if (initialized)
            {
                return;
            }
            properties = new Dictionary<string, XElement>();
            XElement value4 = UnitsHelper.GetDefaultUnit(GroupsEnum.MassUnit, false);
            properties.Add(GroupsEnum.MassUnit.ToString(), value4);
            XElement value3 = UnitsHelper.GetDefaultUnit(GroupsEnum.VolumeUnit, false);
            properties.Add(GroupsEnum.VolumeUnit.ToString(), value3);
            XElement value5 = UnitsHelper.GetDefaultUnit(GroupsEnum.Density, false);
            properties.Add(GroupsEnum.Density.ToString(), value5);
            XElement value = UnitsHelper.GetDefaultUnit(GroupsEnum.None, false);
            properties.Add(GroupsEnum.None.ToString(), value);
            XElement value2 = UnitsHelper.GetDefaultUnit(GroupsEnum.NoneInt, false);
            properties.Add(GroupsEnum.NoneInt.ToString(), value2);
            // Set last, after all five entries are added, so a later constructor never sees a
            // half-filled map.
            initialized = true;
        }

        /// <summary>
        /// An unknown group throws UnitsHelperException. A known group with an unknown unit name
        /// returns without change or event.
        /// </summary>
        public void SetUserUnit(string groupName, string unitName, double rounding)
        {
            if (!properties.Keys.Contains(groupName))
            {
                throw new UnitsHelperException("Key \"" + groupName + "\" not found.");
            }
            XElement unitByName = UnitsHelper.GetUnitByName(groupName, unitName);
            if (unitByName == null)
            {
                return;
            }
            properties[groupName] = unitByName;
            NotifyPropertyChanged(groupName, unitByName);
        }

        private static bool initialized;
    }
}
