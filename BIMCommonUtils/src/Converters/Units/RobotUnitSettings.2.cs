/*
 * Holds one process-wide table of Robot unit groups, where each key is a GroupsEnum name and each
 * value is the XML element of the unit currently chosen for that group. The first constructor run
 * fills the table with default units from UnitsHelper, unless the code runs inside a designer.
 * That first run is the one creating the static Instance during type initialisation. Every later
 * instance shares the same static table and fields. Typed properties read and write entries by
 * enum name, while SetXElement, GetUnitFactor and SetRobotUnit take group names as strings.
 * SetRobotUnit swaps a group's unit, can rewrite its precision, and raises PropertyChanged on
 * Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Linq;
using System.Globalization;
using System.Windows;
using System.Resources;
using System.Runtime.CompilerServices;

namespace BIMCommonUtils.Converters.Units
{
    /// <summary>
    /// Class for creation of unit sets for Robot converter
    /// </summary>
    public class RobotUnitSettings : IAbstractSettings, INotifyPropertyChanged
    {
        #region Events
        /// <summary>
        /// Property changed event handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Property of list of groups of XML elements.
        /// </summary>
        public Dictionary<string, XElement> ListOfProperties
        {
            // Returns the shared static dictionary itself rather than a copy, so a caller that
            // adds or removes entries changes what every instance and every typed property sees.
            get { return unitGroups; }
        }

        /// <summary>
        /// Property of list of groups of XML elements.
        /// </summary>
        public Dictionary<string, XElement> Dictionary
        {
            // Same dictionary object as ListOfProperties; both names expose one live table.
            get { return unitGroups; }
        }

        /// <summary>
        /// Property of noUnit group.
        /// </summary>
        public XElement NoUnit
        {
            // Reads the static field set by the first constructor run, or null if that run
            // happened in design mode.
            get { return noUnit; }
            // Replaces only the field; the "None" entry in the table keeps the element stored
            // during construction, so the two can drift apart after this setter runs.
            set { noUnit = value; }
        }

        /// <summary>
        /// Property of noUnitInt group.
        /// </summary>
        public XElement NoUnitInt
        {
            // Reads the static field holding the NoneInt default; like NoUnit, its setter does not
            // touch the table's "NoneInt" entry.
            get { return noUnitInt; }
            set { noUnitInt = value; }
        }

        /// <summary>
        /// Property of PipeSize group.
        /// </summary>
        public XElement TestUnit
        {
            // The constructor never adds a PIPE_SIZE entry, so this getter throws
            // KeyNotFoundException until this setter has stored one; the setter uses the indexer,
            // which adds the key if it is missing.
            get { return unitGroups[GroupsEnum.PIPE_SIZE.ToString()]; }
            set { unitGroups[GroupsEnum.PIPE_SIZE.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotStructureDimension group.
        /// </summary>
        public XElement RobotStructureDimension
        {
            // Like every typed getter here, the indexer throws KeyNotFoundException when the key
            // is absent, for example in design mode where the table stays empty; the setter adds
            // or replaces the entry without raising PropertyChanged.
            get { return unitGroups[GroupsEnum.ROBOT_STRUCTURE_DIMENSION.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_STRUCTURE_DIMENSION.ToString()] = value; }
        }

        /// <summary>
        /// Property of Force group.
        /// </summary>
        public XElement Force
        {
            get { return unitGroups[GroupsEnum.Force.ToString()]; }
            set { unitGroups[GroupsEnum.Force.ToString()] = value; }
        }

        /// <summary>
        /// Property of StandaloneLength group.
        /// </summary>
        public XElement StandaloneLength
        {
            get { return unitGroups[GroupsEnum.StandaloneLength.ToString()]; }
            set { unitGroups[GroupsEnum.StandaloneLength.ToString()] = value; }
        }

        /// <summary>
        /// Property of Area group.
        /// </summary>
        public XElement Area
        {
            get { return unitGroups[GroupsEnum.Area.ToString()]; }
            set { unitGroups[GroupsEnum.Area.ToString()] = value; }
        }

        /// <summary>
        /// Property of VolumeUnit group.
        /// </summary>
        public XElement VolumeUnit
        {
            get { return unitGroups[GroupsEnum.VolumeUnit.ToString()]; }
            set { unitGroups[GroupsEnum.VolumeUnit.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotSectionDimension group.
        /// </summary>
        public XElement RobotSectionDimension
        {
            get { return unitGroups[GroupsEnum.ROBOT_SECTION_DIMENSION.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_SECTION_DIMENSION.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotDiametersRCBars group.
        /// </summary>
        public XElement RobotDiametersRCBars
        {
            get { return unitGroups[GroupsEnum.ROBOT_DIAMETERS_RC_BARS.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_DIAMETERS_RC_BARS.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotArea group.
        /// </summary>
        public XElement RobotArea
        {
            get { return unitGroups[GroupsEnum.ROBOT_AREA.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_AREA.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotMomentInertia group.
        /// </summary>
        public XElement RobotMomentInertia
        {
            get { return unitGroups[GroupsEnum.ROBOT_MOMENT_INERTIA.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_MOMENT_INERTIA.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotForce group.
        /// </summary>
        public XElement RobotForce
        {
            get { return unitGroups[GroupsEnum.ROBOT_FORCE.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_FORCE.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotMoment group.
        /// </summary>
        public XElement RobotMoment
        {
            get { return unitGroups[GroupsEnum.ROBOT_MOMENT.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_MOMENT.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotStress group.
        /// </summary>
        public XElement RobotStress
        {
            get { return unitGroups[GroupsEnum.ROBOT_STRESS.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_STRESS.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotStress2 group.
        /// </summary>
        public XElement RobotStress2
        {
            get { return unitGroups[GroupsEnum.ROBOT_STRESS2.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_STRESS2.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotDisplacement group.
        /// </summary>
        public XElement RobotDisplacement
        {
            get { return unitGroups[GroupsEnum.ROBOT_DISPLACEMENT.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_DISPLACEMENT.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotAngle group.
        /// </summary>
        public XElement RobotAngle
        {
            get { return unitGroups[GroupsEnum.ROBOT_ANGLE.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_ANGLE.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotWeight group.
        /// </summary>
        public XElement RobotWeight
        {
            get { return unitGroups[GroupsEnum.ROBOT_WEIGHT.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_WEIGHT.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotMass group.
        /// </summary>
        public XElement RobotMass
        {
            get { return unitGroups[GroupsEnum.ROBOT_MASS.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_MASS.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotForceByLength group.
        /// </summary>
        public XElement RobotForceByLength
        {
            get { return unitGroups[GroupsEnum.ROBOT_FORCE_BY_LENGTH.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_FORCE_BY_LENGTH.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotForceByAngle group.
        /// </summary>
        public XElement RobotForceByAngle
        {
            get { return unitGroups[GroupsEnum.ROBOT_FORCE_BY_ANGLE.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_FORCE_BY_ANGLE.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotDensity group.
        /// </summary>
        public XElement RobotDensity
        {
            get { return unitGroups[GroupsEnum.ROBOT_DENSITY.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_DENSITY.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotSpecificWeight group.
        /// </summary>
        public XElement RobotSpecificWeight
        {
            get { return unitGroups[GroupsEnum.ROBOT_SPECIFIC_WEIGHT.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_SPECIFIC_WEIGHT.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotForceXStructureDimensionByAngle group.
        /// </summary>
        public XElement RobotForceXStructureDimensionByAngle
        {
            get { return unitGroups[GroupsEnum.ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotForceXSectionDimensionByAngle group.
        /// </summary>
        public XElement RobotForceXSectionDimensionByAngle
        {
            get { return unitGroups[GroupsEnum.ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotDensityOfReinforcement group.
        /// </summary>
        public XElement RobotDensityOfReinforcement
        {
            get { return unitGroups[GroupsEnum.ROBOT_DENSITY_OF_REINFORCEMENT.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_DENSITY_OF_REINFORCEMENT.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotForce2 group.
        /// </summary>
        public XElement RobotForce2
        {
            get { return unitGroups[GroupsEnum.ROBOT_FORCE2.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_FORCE2.ToString()] = value; }
        }

        /// <summary>
        /// Property of RobotNone group.
        /// </summary>
        public XElement RobotNone
        {
            get { return unitGroups[GroupsEnum.ROBOT_NONE.ToString()]; }
            set { unitGroups[GroupsEnum.ROBOT_NONE.ToString()] = value; }
        }

        /// <summary>
        /// Static and keyed by enum name strings, so all RobotUnitSettings objects read and write
        /// one table; it stays null until the first constructor body runs.
        /// </summary>
        private static Dictionary<string, XElement> unitGroups;
        /// <summary>
        /// Creating this during type initialisation means its constructor is always the first to
        /// run, so it is the one that fills the table; PropertyChanged is raised on this object in
        /// SetRobotUnit.
        /// </summary>
        public static readonly RobotUnitSettings Instance = new RobotUnitSettings();
        private static XElement noUnit;
        private static XElement noUnitInt;
        /// <summary>
        /// Guards the one-time fill; static bool starts false, so only the first constructor call
        /// enters the block.
        /// </summary>
        private static bool initialized;

        /// <summary>
        /// Default constructor of RobotUnitSettings.
        /// </summary>
        public RobotUnitSettings()
        {
            // Later constructions skip everything and simply share the already filled static
            // state.
            if (!initialized)
            {
                // A fresh empty table is created before the design-mode check, so in a designer
                // the table exists but has no entries.
                unitGroups = new Dictionary<string, XElement>();
                // A throwaway DependencyObject is used only to query WPF's design-mode flag; in a
                // designer no default units are loaded from UnitsHelper.
                if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    // Dictionary.Add throws ArgumentException on a duplicate key, so each
                    // GroupsEnum value may appear only once in this list; every call passes false
                    // as the second argument to GetDefaultUnit.
                    unitGroups.Add(GroupsEnum.ROBOT_STRUCTURE_DIMENSION.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_STRUCTURE_DIMENSION, false));
                    unitGroups.Add(GroupsEnum.ROBOT_SECTION_DIMENSION.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_SECTION_DIMENSION, false));
                    unitGroups.Add(GroupsEnum.ROBOT_DIAMETERS_RC_BARS.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_DIAMETERS_RC_BARS, false));
                    unitGroups.Add(GroupsEnum.ROBOT_AREA.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_AREA, false));
                    unitGroups.Add(GroupsEnum.StandaloneLength.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.StandaloneLength, false));
                    unitGroups.Add(GroupsEnum.Area.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.Area, false));
                    unitGroups.Add(GroupsEnum.VolumeUnit.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.VolumeUnit, false));
                    unitGroups.Add(GroupsEnum.ROBOT_MOMENT_INERTIA.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_MOMENT_INERTIA, false));
                    unitGroups.Add(GroupsEnum.ROBOT_FORCE.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_FORCE, false));
                    unitGroups.Add(GroupsEnum.ROBOT_FORCE2.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_FORCE2, false));
                    unitGroups.Add(GroupsEnum.ROBOT_DENSITY_OF_REINFORCEMENT.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_DENSITY_OF_REINFORCEMENT, false));
                    unitGroups.Add(GroupsEnum.ROBOT_MOMENT.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_MOMENT, false));
                    unitGroups.Add(GroupsEnum.ROBOT_STRESS.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_STRESS, false));
                    unitGroups.Add(GroupsEnum.ROBOT_STRESS2.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_STRESS2, false));
                    unitGroups.Add(GroupsEnum.ROBOT_DISPLACEMENT.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_DISPLACEMENT, false));
                    unitGroups.Add(GroupsEnum.ROBOT_ANGLE.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_ANGLE, false));
                    unitGroups.Add(GroupsEnum.ROBOT_WEIGHT.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_WEIGHT, false));
                    unitGroups.Add(GroupsEnum.ROBOT_MASS.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_MASS, false));
                    unitGroups.Add(GroupsEnum.ROBOT_FORCE_BY_LENGTH.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_FORCE_BY_LENGTH, false));
                    unitGroups.Add(GroupsEnum.ROBOT_FORCE_BY_ANGLE.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_FORCE_BY_ANGLE, false));
                    unitGroups.Add(GroupsEnum.ROBOT_DENSITY.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_DENSITY, false));
                    unitGroups.Add(GroupsEnum.ROBOT_SPECIFIC_WEIGHT.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_SPECIFIC_WEIGHT, false));
                    unitGroups.Add(GroupsEnum.ROBOT_NONE.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_NONE, false));
                    unitGroups.Add(GroupsEnum.ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE, false));
                    unitGroups.Add(GroupsEnum.ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE, false));
                    // Force is added last among the named groups; its typed property reads this
                    // entry by the same enum name.
                    unitGroups.Add(GroupsEnum.Force.ToString(),
                                   UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.Force, false));
                    // The None default is kept both in the noUnit field and in the table under
                    // "None".
                    noUnit = UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.None, false);
                    // Goes through the NoUnit getter, which returns the noUnit value assigned just
                    // above, so field and table entry start as the same element.
                    unitGroups.Add(GroupsEnum.None.ToString(), NoUnit);
                    // NoneInt follows the same pattern as None: stored in a field and in the
                    // table.
                    noUnitInt = UnitsHelper.GetDefaultUnit(
                                       GroupsEnum.NoneInt, false);
                    unitGroups.Add(GroupsEnum.NoneInt.ToString(), noUnitInt);
                }
                // Set even when design mode skipped loading, so later instances never retry
                // filling the table.
                initialized = true;
            }
        }

        /// <summary>
        /// Method of setting unit of choosen group.
        /// </summary>
        /// <param name="groupName">Name of group</param>
        /// <param name="xElement">XML element.</param>
        public void SetXElement(string groupName, XElement xElement)
        {
            // Group names are matched exactly against existing keys; an unknown name is ignored
            // silently, so this method can only replace entries, never add new groups.
            bool flag = !unitGroups.Keys.Contains(groupName);
            if (!flag)
            {
                // The element is stored as given, with no check for null and no PropertyChanged
                // notification.
                unitGroups[groupName] = xElement;
            }
        }

        /// <summary>
        /// Method of geting unit factor of unit in group.
        /// </summary>
        /// <param name="groupName">Name of group</param>
        /// <param name="unitName">Name of unit</param>
        /// <returns>Unit factor</returns>
        public double GetUnitFactor(string groupName, string unitName)
        {
            // -1 is the failure result for every path below: unknown group, unknown unit,
            // unparsable or non-positive factor.
            double value = -1;
            // The table is used only to check that the group exists; the factor itself comes from
            // the element UnitsHelper looks up, not from the unit currently stored for the group.
            bool flag = !unitGroups.Keys.Contains(groupName);
            if (flag)
            {
                return value;
            }
            // Looks the unit up by group and unit name, so any unit of the group can be queried,
            // not only the selected one.
            XElement xElement = UnitsHelper.GetUnitByName(groupName, unitName);
            bool flag2 = xElement == null;
            if (flag2)
            {
                return value;
            }
            // Attribute returns null when the element has no unit-factor attribute, and reading
            // Value then throws NullReferenceException instead of returning -1.
            string value2 = xElement.Attribute(UnitAttributes.UnitFactor.ToString()).Value;
            // The factor text is parsed with a specific culture named by a string-table entry, so
            // its decimal and group separators decide how the text is read; its return value is
            // ignored, and on failure TryParse leaves value at 0.
            Double.TryParse(
                value2,
                NumberStyles.Number,
                CultureInfo.CreateSpecificCulture(StringTable.Get(1340)),
                out value);
            // Folds parse failures and zero or negative factors into -1; for example a factor text
            // of "0" parses to 0 and comes back as -1, while a text that parses to 2.5 is returned
            // as 2.5.
            bool flag3 = value <= 0.0;
            if (flag3)
            {
                value = -1;
            }
            return value;
        }

        /// <summary>
        /// Method of setting unit and precision.
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="unitName"></param>
        /// <param name="rounding"></param>
        public void SetRobotUnit(string groupName, string unitName, double rounding)
        {
            // -1 falls through the precision check in the four-argument overload, so this overload
            // changes the unit without rewriting its precision.
            int unitPrecision = -1;
            this.SetRobotUnit(groupName, unitName, rounding, unitPrecision);
        }

        /// <summary>
        /// Method of setting unit and precision.
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="unitName"></param>
        /// <param name="rounding"></param>
        /// <param name="unitPrecision"></param>
        public void SetRobotUnit(string groupName, string unitName, double rounding, int unitPrecision)
        {
            // An unknown group is an error here, unlike SetXElement, which ignores it.
            bool flag = !unitGroups.Keys.Contains(groupName);
            if (flag)
            {
                // The message joins two string-table entries around the group name.
                throw new UnitsHelperException(
                    String.Concat(
                        StringTable.Get(1362),
                        groupName,
                        StringTable.Get(1388)
                    )
                 );
            }
            // An unknown unit name returns quietly: the group keeps its current unit and no
            // PropertyChanged is raised.
            XElement unitByName = UnitsHelper.GetUnitByName(groupName, unitName);
            bool flag2 = unitByName == null;
            if (flag2)
            {
                return;
            }
            // Any precision of 0 or more rewrites the attribute; -1 or lower leaves it untouched.
            bool flag4 = unitPrecision <= -1;
            if (!flag4)
            {
                // The new value is a string-table prefix followed by the number in the current
                // culture's format; Attribute returns null if the element lacks a precision
                // attribute, and then setting Value throws NullReferenceException.
                unitByName.Attribute(UnitAttributes.Precision.ToString()).Value = String.Concat(
                    StringTable.Get(1354),
                    unitPrecision.ToString()
                 );
            }
            // The stored element comes from a second lookup by the same names rather than from
            // unitByName.
            unitGroups[groupName] = UnitsHelper.GetUnitByName(groupName, unitName);
            // Copying the delegate to a local before the null check keeps the call valid if the
            // last subscriber detaches between the check and the invocation. Only handlers
            // attached to Instance are read, so subscribers on other instances get no notification
            // even when this method runs on them.
            PropertyChangedEventHandler handler = Instance.PropertyChanged;
            bool flag3 = handler != null;
            if (flag3)
            {
                // An empty property name is the INotifyPropertyChanged convention for all
                // properties changed, so WPF bindings re-read every typed unit property; Instance
                // is the sender whatever object the method was called on.
                handler(Instance, new PropertyChangedEventArgs(String.Empty));
            }
        }
    }
}
