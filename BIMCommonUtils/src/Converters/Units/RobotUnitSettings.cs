/*
 * Keeps the chosen display unit for each unit group in one process-wide map from group name to
 * unit XElement, seeded with defaults from UnitsHelper. The static Instance is built when the type
 * initializes, so its constructor fills that shared map, and later instances find it filled and
 * add nothing. The named properties read and write single entries. SetXElement adds entries for
 * new group names only, GetUnitFactor reads the factor of a named unit, and SetRobotUnit swaps the
 * unit stored for a group and notifies subscribers on Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Xml.Linq;
using BIMCommonUtils;

namespace BIMCommonUtils.Converters.Units
{
    /// <summary>
    /// All state is static, so every instance reads and writes the same map and the same two
    /// no-unit elements.
    /// </summary>
    public class RobotUnitSettings : IAbstractSettings, INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Static initializers run in textual order and _dictionary has none, so building this
        /// instance runs the constructor while the map is still null; it is the object that seeds
        /// the defaults.
        /// </summary>
        public static readonly RobotUnitSettings Instance = new RobotUnitSettings();
        /// <summary>
        /// Keys are GroupsEnum names as produced by ToString, for example "ROBOT_FORCE".
        /// </summary>
        private static Dictionary<string, XElement> _dictionary;
        /// <summary>
        /// Also stored in the map under the None key at construction; the NoUnit setter replaces
        /// only this field, so that map entry keeps the first element.
        /// </summary>
        private static XElement _noUnit;
        private static XElement _noUnitInt;
        /// <summary>
        /// SetRobotUnit raises this event through Instance only, so handlers attached to any other
        /// instance are never called by it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns the same live map as Dictionary; changes made through it bypass SetXElement and
        /// raise no PropertyChanged.
        /// </summary>
        public Dictionary<string, XElement> ListOfProperties
        {
            get
            {
                return _dictionary;
            }
        }

        public Dictionary<string, XElement> Dictionary
        {
            get
            {
                return _dictionary;
            }

        }

        public XElement NoUnit
        {
            get { return _noUnit; }
            set { _noUnit = value; }
        }

        public XElement NoUnitInt
        {
            get { return _noUnitInt; }
            set { _noUnitInt = value; }
        }

        /// <summary>
        /// PIPE_SIZE is not among the groups seeded by the constructor, so this getter throws
        /// KeyNotFoundException unless the key was added first, for example through SetXElement or
        /// this setter.
        /// </summary>
        public XElement TestUnit
        {
            get { return _dictionary[GroupsEnum.PIPE_SIZE.ToString()]; }
            set { _dictionary[GroupsEnum.PIPE_SIZE.ToString()] = value; }
        }

        /// <summary>
        /// Each group getter indexes the map and throws KeyNotFoundException if the key is missing.
        /// Each setter adds or replaces the entry without raising PropertyChanged.
        /// </summary>
        public XElement RobotStructureDimension
        {
            get { return _dictionary[GroupsEnum.ROBOT_STRUCTURE_DIMENSION.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_STRUCTURE_DIMENSION.ToString()] = value; }
        }

        public XElement Force
        {
            get { return _dictionary[GroupsEnum.Force.ToString()]; }
            set { _dictionary[GroupsEnum.Force.ToString()] = value; }
        }

        public XElement StandaloneLength
        {
            get { return _dictionary[GroupsEnum.StandaloneLength.ToString()]; }
            set { _dictionary[GroupsEnum.StandaloneLength.ToString()] = value; }
        }

        public XElement Area
        {
            get { return _dictionary[GroupsEnum.Area.ToString()]; }
            set { _dictionary[GroupsEnum.Area.ToString()] = value; }
        }

        public XElement VolumeUnit
        {
            get { return _dictionary[GroupsEnum.VolumeUnit.ToString()]; }
            set { _dictionary[GroupsEnum.VolumeUnit.ToString()] = value; }
        }

        public XElement RobotSectionDimension
        {
            get { return _dictionary[GroupsEnum.ROBOT_SECTION_DIMENSION.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_SECTION_DIMENSION.ToString()] = value; }
        }

        public XElement RobotDiametersRCBars
        {
            get { return _dictionary[GroupsEnum.ROBOT_DIAMETERS_RC_BARS.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_DIAMETERS_RC_BARS.ToString()] = value; }
        }

        public XElement RobotArea
        {
            get { return _dictionary[GroupsEnum.ROBOT_AREA.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_AREA.ToString()] = value; }
        }

        public XElement RobotMomentInertia
        {
            get { return _dictionary[GroupsEnum.ROBOT_MOMENT_INERTIA.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_MOMENT_INERTIA.ToString()] = value; }
        }

        public XElement RobotForce
        {
            get { return _dictionary[GroupsEnum.ROBOT_FORCE.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_FORCE.ToString()] = value; }
        }

        public XElement RobotMoment
        {
            get { return _dictionary[GroupsEnum.ROBOT_MOMENT.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_MOMENT.ToString()] = value; }
        }

        public XElement RobotStress
        {
            get { return _dictionary[GroupsEnum.ROBOT_STRESS.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_STRESS.ToString()] = value; }
        }

        public XElement RobotStress2
        {
            get { return _dictionary[GroupsEnum.ROBOT_STRESS2.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_STRESS2.ToString()] = value; }
        }

        public XElement RobotDisplacement
        {
            get { return _dictionary[GroupsEnum.ROBOT_DISPLACEMENT.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_DISPLACEMENT.ToString()] = value; }
        }

        public XElement RobotAngle
        {
            get { return _dictionary[GroupsEnum.ROBOT_ANGLE.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_ANGLE.ToString()] = value; }
        }

        public XElement RobotWeight
        {
            get { return _dictionary[GroupsEnum.ROBOT_WEIGHT.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_WEIGHT.ToString()] = value; }
        }

        public XElement RobotMass
        {
            get { return _dictionary[GroupsEnum.ROBOT_MASS.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_MASS.ToString()] = value; }
        }

        public XElement RobotForceByLength
        {
            get { return _dictionary[GroupsEnum.ROBOT_FORCE_BY_LENGTH.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_FORCE_BY_LENGTH.ToString()] = value; }
        }

        public XElement RobotForceByAngle
        {
            get { return _dictionary[GroupsEnum.ROBOT_FORCE_BY_ANGLE.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_FORCE_BY_ANGLE.ToString()] = value; }
        }

        public XElement RobotDensity
        {
            get { return _dictionary[GroupsEnum.ROBOT_DENSITY.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_DENSITY.ToString()] = value; }
        }

        public XElement RobotSpecificWeight
        {
            get { return _dictionary[GroupsEnum.ROBOT_SPECIFIC_WEIGHT.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_SPECIFIC_WEIGHT.ToString()] = value; }
        }

        public XElement RobotForceXStructureDimensionByAngle
        {
            get { return _dictionary[GroupsEnum.ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE.ToString()] = value; }
        }

        public XElement RobotForceXSectionDimensionByAngle
        {
            get { return _dictionary[GroupsEnum.ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE.ToString()] = value; }
        }

        public XElement RobotDensityOfReinforcement
        {
            get { return _dictionary[GroupsEnum.ROBOT_DENSITY_OF_REINFORCEMENT.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_DENSITY_OF_REINFORCEMENT.ToString()] = value; }
        }

        public XElement RobotForce2
        {
            get { return _dictionary[GroupsEnum.ROBOT_FORCE2.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_FORCE2.ToString()] = value; }
        }

        public XElement RobotNone
        {
            get { return _dictionary[GroupsEnum.ROBOT_NONE.ToString()]; }
            set { _dictionary[GroupsEnum.ROBOT_NONE.ToString()] = value; }
        }
        #endregion

        /// <summary>
        /// The first instance fills the shared map with the default unit of each group.
        /// </summary>
        public RobotUnitSettings()
        {
            // The map is filled once per process; any later constructor call skips the whole
            // block.
            if (_dictionary == null)
            {
                _dictionary = new Dictionary<string, XElement>();
                _noUnit = UnitsHelper.GetDefaultUnit(GroupsEnum.None, false);
                _noUnitInt = UnitsHelper.GetDefaultUnit(GroupsEnum.NoneInt, false);
                // Dictionary.Add throws ArgumentException on a duplicate key, so each group may
                // appear only once in this list and must not repeat None or NoneInt.
                foreach (GroupsEnum group in new[] { GroupsEnum.ROBOT_STRUCTURE_DIMENSION, GroupsEnum.ROBOT_SECTION_DIMENSION,
                    GroupsEnum.ROBOT_DIAMETERS_RC_BARS, GroupsEnum.ROBOT_AREA, GroupsEnum.StandaloneLength, GroupsEnum.Area,
                    GroupsEnum.VolumeUnit, GroupsEnum.ROBOT_MOMENT_INERTIA, GroupsEnum.ROBOT_FORCE, GroupsEnum.ROBOT_FORCE2,
                    GroupsEnum.ROBOT_DENSITY_OF_REINFORCEMENT, GroupsEnum.ROBOT_MOMENT, GroupsEnum.ROBOT_STRESS,
                    GroupsEnum.ROBOT_STRESS2, GroupsEnum.ROBOT_DISPLACEMENT, GroupsEnum.ROBOT_ANGLE, GroupsEnum.ROBOT_WEIGHT,
                    GroupsEnum.ROBOT_MASS, GroupsEnum.ROBOT_FORCE_BY_LENGTH, GroupsEnum.ROBOT_FORCE_BY_ANGLE,
                    GroupsEnum.ROBOT_DENSITY, GroupsEnum.ROBOT_SPECIFIC_WEIGHT, GroupsEnum.ROBOT_NONE,
                    GroupsEnum.ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE, GroupsEnum.ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE,
                    GroupsEnum.Force })
                {
                    _dictionary.Add(group.ToString(), UnitsHelper.GetDefaultUnit(group, false));
                }
                // The None and NoneInt entries share the element references held in _noUnit and
                // _noUnitInt.
                _dictionary.Add(GroupsEnum.None.ToString(), _noUnit);
                _dictionary.Add(GroupsEnum.NoneInt.ToString(), _noUnitInt);
            }
        }

        /// <summary>
        /// Nastaví nový XElement pokud již neexistuje
        /// </summary>
        /// <param name="groupName">Název klíče</param>
        /// <param name="xElement">XElement dle klíče</param>
        public void SetXElement(string groupName, XElement xElement)
        {
            // Adds only: an existing group keeps its element, and a new element for it is ignored
            // without error.
            if (!_dictionary.Keys.Contains(groupName))
            {
                _dictionary[groupName] = xElement;
            }
        }
        
        /// <summary>
        /// Returns the factor parsed from the UnitFactor attribute, or -1 when the group is not in
        /// the map, the unit is not found, or the value is not a positive number.
        /// </summary>
        public double GetUnitFactor(string groupName, string unitName)
        {
            double unitFactor = -1;
            XElement unitXElement = null;
            string unitFactorValue = string.Empty;

            // The map only decides which group names are accepted; the unit element itself comes
            // from UnitsHelper, not from the stored entry.
            if (_dictionary.Keys.Contains(groupName))
            {
                unitXElement = UnitsHelper.GetUnitByName(groupName, unitName);

                if (unitXElement != null)
                {
                    unitFactorValue = unitXElement.Attribute(UnitAttributes.UnitFactor.ToString()).Value;
                    // Parsing uses en-US with NumberStyles.Number, so "0.001" gives 0.001 and
                    // "1,000" gives 1000 no matter what the current culture is. A failed parse
                    // leaves 0, which the next check maps to -1.
                    double.TryParse(unitFactorValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), out unitFactor);

                    // Zero and negative factors are folded into the same -1 sentinel as a missing
                    // unit, so callers test for -1 only.
                    if (unitFactor <= 0)
                        unitFactor = -1;
                }
            }

            return unitFactor;
        }

        /// <summary>
        /// Passes precision -1, which leaves the unit's Precision attribute unchanged.
        /// </summary>
        public void SetRobotUnit(string groupName, string unitName, double rounding)
        {
            int unitPrecision = -1;
            SetRobotUnit(groupName, unitName, rounding, unitPrecision);
        }

        /// <summary>
        /// Throws UnitsHelperException for a group that is not in the map. An unknown unit name in
        /// a known group is ignored: nothing is stored and no event is raised.
        /// </summary>
        public void SetRobotUnit(string groupName, string unitName, double rounding, int unitPrecision)
        {
            XElement unitXElement = null;

            if (_dictionary.Keys.Contains(groupName))
            {
                unitXElement = UnitsHelper.GetUnitByName(groupName, unitName);

                if (unitXElement != null)
                {
                    // The attribute is written as "0." followed by the number, so a precision of 3
                    // gives "0.3" and 12 gives "0.12".
                    if (unitPrecision > -1)
                    {
                        unitXElement.Attribute(UnitAttributes.Precision.ToString()).Value = "0." + unitPrecision.ToString();
                    }

                    // Stores the result of a second lookup rather than unitXElement; the precision
                    // just written is kept only if UnitsHelper returns the same element both
                    // times.
                    _dictionary[groupName] = UnitsHelper.GetUnitByName(groupName, unitName);

                    // Copying the delegate before the null check keeps a handler removed between
                    // the check and the call from causing a NullReferenceException.
                    PropertyChangedEventHandler handler = Instance.PropertyChanged;

                    if (handler != null)
                    {
                        // An empty property name tells WPF bindings that every property may have
                        // changed, so all the group properties are read again.
                        handler(Instance, new PropertyChangedEventArgs(string.Empty));
                    }
                }
            }
            else throw new UnitsHelperException("Element for group: " + groupName + " does not exists!");
        }

    }
}
