/*
 * Keeps one process-wide table of unit XElements, keyed by GroupsEnum member names, that every
 * RevitUnitSettings instance and the static unit properties read and write. The first constructor
 * call fills the table with each group's non-imperial default from UnitsHelper. Later
 * constructions return early and see whatever units have been changed since. SetRevitUnit accepts
 * either a table key or an outside group name, converts the latter through
 * GetGroupEnumFromGroupName, and passes the resulting key to SetRevitUnitProperGroup, which
 * replaces the entry only when UnitsHelper finds the named unit. Until an instance has been
 * constructed the table is null, so any property access before then throws NullReferenceException.
 */
namespace BIMCommonUtils.Converters.Units
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    #region Documentation Code Comments
    /// <summary>
    /// This class represents the Revit Unit Settings that we support with this application
    /// </summary>
    #endregion
    public class RevitUnitSettings : IAbstractSettings
    {
        #region Documentation Code Comments
        /// <summary>
        /// Dictionary of unit XElements keyed by group name
        /// </summary>
        #endregion
        private static Dictionary<string, XElement> dict;

        #region Documentation Code Comments
        /// <summary>
        /// Set once the shared unit dictionary has been filled
        /// </summary>
        #endregion
        private static bool initialized;

        #region Documentation Code Comments
        /// <summary>
        /// This represent's the Revit Unit Settings properties that we support
        /// Returns List of Revit Unit Settings that we supports
        /// </summary>
        #endregion
        public Dictionary<string, XElement> ListOfProperties
        {
            // Returns the shared static table itself, so entries added or replaced through it
            // change the units seen by every instance and by every static property.
            get { return dict; }
        }
        
        #region Documentation Code Comments
        /// <summary>
        /// This represent's the Revit Unit Settings properties
        /// </summary>
        #endregion
        public Dictionary<string, XElement> Dictionary
        {
            // Same object as ListOfProperties; either name reaches the one shared table.
            get { return dict; }
        }
        #region Documentation Code Comments

        /// <summary>
        /// Gets/Sets PipeSize Unit
        /// </summary>
        #endregion

        public XElement PipeSizeUnit
        {
            // The key is the enum member's name, "PIPE_SIZE", the same string the constructor used
            // for Add. The indexer throws KeyNotFoundException if that entry has been removed from
            // the table.
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPE_SIZE)]; }
            // Because the table is static, setting this on one instance changes it for all of
            // them. A null value is stored as given.
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPE_SIZE)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets pipe friction unit
        /// </summary>
        #endregion

        public XElement FrictionUnit
        {
            // Like every property here, this indexes the table by the enum name, so it fails with
            // NullReferenceException if no constructor has run yet.
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_FRICTION)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_FRICTION)] = value; }
        }

        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Flow Unit
        /// </summary>
        #endregion

        public XElement FlowUnit
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_FLOW)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_FLOW)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Piping Temperature Unit
        /// </summary>
        #endregion

        public XElement PipingTemperatureUnit
        {
            // This entry is the unit SetRevitUnitProperGroup hands to GetDisplay in its
            // temperature branch.
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_TEMPERATURE)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_TEMPERATURE)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Temperature
        /// </summary>
        #endregion

        public static XElement Temperature
        {
            // The static properties read the field directly, so they work without an instance at
            // hand only after some constructor call has filled the table.
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Temperature)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Temperature)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets None Symbol
        /// </summary>
        #endregion

        public static XElement NoneSymbol
        {
            // SetRevitUnit falls back to this None entry when it cannot map a group name, so an
            // unrecognised name can change what this returns.
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.None)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.None)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Stress
        /// </summary>
        #endregion

        public static XElement Stress
        {
            // Stress and the other groups with no case in GetGroupEnumFromGroupName can be changed
            // through SetRevitUnit only by passing their exact key, for example "Stress".
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Stress)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Stress)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Standalone Length
        /// </summary>
        #endregion

        public static XElement StandaloneLength
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.StandaloneLength)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.StandaloneLength)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Flow
        /// </summary>
        #endregion

        public static XElement Flow
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Flow)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Flow)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Power
        /// </summary>
        #endregion

        public static XElement Power
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Power)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Power)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Area
        /// </summary>
        #endregion

        public static XElement Area
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Area)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.Area)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets ThermalTransmitters
        /// </summary>
        #endregion

        public static XElement ThermalTransmitters
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.ThermalTransmitters)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.ThermalTransmitters)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets LinearHeatTransferCoefficient
        /// </summary>
        #endregion

        public static XElement LinearHeatTransferCoefficient
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.LinearHeatTransferCoefficient)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.LinearHeatTransferCoefficient)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Coefficient of heat transfer unit
        /// </summary>
        #endregion

        public XElement CoeffOfHeatTransfer
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Velocity Unit
        /// </summary>
        #endregion

        public XElement VelocityUnit
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_VELOCITY)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_VELOCITY)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets RoughnessUnit
        /// </summary>
        #endregion

        public static XElement RoughnessUnit
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.HVAC_ROUGHNESS)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.HVAC_ROUGHNESS)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets RevitLength
        /// </summary>
        #endregion

        public static XElement RevitLength
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.LENGTH)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.LENGTH)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets PipingViscosity
        /// </summary>
        #endregion

        public static XElement PipingViscosityUnit
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_VISCOSITY)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_VISCOSITY)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets Piping Density Unit
        /// </summary>
        #endregion

        public static XElement PipingDensityUnit
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_DENSITY)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_DENSITY)] = value; }
        }
        #region Documentation Code Comments
        /// <summary>
        /// Gets/Sets AirFlow Unit
        /// </summary>
        #endregion

        public static XElement AirFlowUnit
        {
            get { return dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.HVAC_AIR_FLOW)]; }
            set { dict[Enum.GetName(typeof(GroupsEnum), GroupsEnum.HVAC_AIR_FLOW)] = value; }
        }

        #region Documentation Code Comments
        /// <summary>
        /// Constructor
        /// </summary>
        #endregion

        public RevitUnitSettings()
        {
            // Fixed to false, so every default loaded below is the group's non-imperial unit.
            bool imperial = false;
            // Later constructions return here and keep the existing table, including units changed
            // since the first call, instead of reloading the defaults.
            if (initialized)
            {
                return;
            }
            XElement groupUnit = null;
            
            // A new table replaces the field only while initialized is false, so a constructor
            // that threw part-way through is retried from an empty table.
            dict = new Dictionary<string, XElement>();
            
            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_FRICTION, imperial));
            // Dictionary.Add throws ArgumentException on a duplicate key, so each group must
            // appear only once in this sequence. The key is the enum member's name, which the
            // properties and SetRevitUnit also use.
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_FRICTION), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_VELOCITY, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_VELOCITY), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.PIPE_SIZE, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPE_SIZE), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_FLOW, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_FLOW), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_TEMPERATURE, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_TEMPERATURE), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.HVAC_ROUGHNESS, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.HVAC_ROUGHNESS), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.LENGTH, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.LENGTH), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_DENSITY, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_DENSITY), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_VISCOSITY, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.PIPING_VISCOSITY), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.HVAC_AIR_FLOW, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.HVAC_AIR_FLOW), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.Temperature, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.Temperature), groupUnit);

            // None gets an entry too, which is what lets SetRevitUnit route an unrecognised group
            // name to it instead of throwing.
            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.None, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.None), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.Stress, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.Stress), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.StandaloneLength, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.StandaloneLength), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.Flow, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.Flow), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.Power, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.Power), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.Area, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.Area), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.ThermalTransmitters, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.ThermalTransmitters), groupUnit);

            groupUnit = (XElement)(UnitsHelper.GetDefaultUnit(GroupsEnum.LinearHeatTransferCoefficient, imperial));
            dict.Add(Enum.GetName(typeof(GroupsEnum), GroupsEnum.LinearHeatTransferCoefficient), groupUnit);

            // Set only after all twenty groups are added; if any GetDefaultUnit call throws first,
            // the flag stays false and the next constructor starts over.
            initialized = true;
        }

        #region Documentation Code Comments
        /// <summary>
        /// implements Revit Unit Not Supported delegate
        /// </summary>
        #endregion
        public delegate void RevitUnitNotSupported(string groupName, string baseUnitName, string revitUnitName);

        #region Documentation Code Comments
        /// <summary>
        /// event for when Revit Unit error occurs
        /// </summary>
        #endregion
        private RevitUnitNotSupported onRevitUnitNotSupported;
        /// <summary>
        /// Handlers are stored per instance in onRevitUnitNotSupported, unlike the shared unit
        /// table. Add and remove update that field with a compare-and-swap loop instead of a lock.
        /// </summary>
        public event RevitUnitNotSupported OnRevitUnitNotSupported
        {
            add
            {
                // Takes a snapshot of the current handler list to build the new list from.
                RevitUnitNotSupported initialValue = onRevitUnitNotSupported;
                RevitUnitNotSupported comparand;
                do
                {
                    comparand = initialValue;
                    var trueValue = (RevitUnitNotSupported)Delegate.Combine(comparand, value);
                    // CompareExchange stores the combined list only if the field still holds the
                    // snapshot, and returns whatever it found there. Example: the snapshot is A,
                    // another thread stores A+B first, so the exchange returns A+B. That differs
                    // from the snapshot, so the loop retries and builds A+B+value.
                    initialValue = System.Threading.Interlocked.CompareExchange<RevitUnitNotSupported>(ref onRevitUnitNotSupported, trueValue, comparand);
                }
                while ((object)initialValue != (object)comparand);
            }
            remove
            {
                RevitUnitNotSupported revitUnitNotSupported = onRevitUnitNotSupported;
                RevitUnitNotSupported comparand;
                do
                {
                    comparand = revitUnitNotSupported;
                    // Delegate.Remove drops the last occurrence of value's invocation list. If
                    // value is not subscribed, the list comes back unchanged and the exchange
                    // stores the same list.
                    var falseValue = (RevitUnitNotSupported)Delegate.Remove(comparand, value);
                    revitUnitNotSupported = System.Threading.Interlocked.CompareExchange<RevitUnitNotSupported>(ref onRevitUnitNotSupported, falseValue, comparand);
                }
                while ((object)revitUnitNotSupported != (object)comparand);
            }
        }

        #region Documentation Code Comments
        /// <summary>
        /// This method will get group enum back from group name
        /// </summary>
        /// <param name="groupName">The name of Revit Enum Group</param>
        /// <returns>Returns the GroupsEnum enumeration type</returns>
        #endregion

        public GroupsEnum GetGroupEnumFromGroupName(string groupName)
        {
            GroupsEnum groupEnum = default(GroupsEnum);
            // The match is exact and case-sensitive; a null name matches no case and falls to the
            // default branch.
            switch (groupName)
            {
                // Eight of the cases are the enum names themselves, which SetRevitUnit already
                // finds as keys. Only the three cases whose text differs from the key widen what a
                // caller can pass.
                case "PIPING_FRICTION":
                    groupEnum = GroupsEnum.PIPING_FRICTION;
                    break;

                case "PIPING_VELOCITY":
                    groupEnum = GroupsEnum.PIPING_VELOCITY;
                    break;

                case "PIPE_SIZE":
                    groupEnum = GroupsEnum.PIPE_SIZE;
                    break;

                case "PIPING_FLOW":
                    groupEnum = GroupsEnum.PIPING_FLOW;
                    break;

                case "PIPING_TEMPERATURE":
                    groupEnum = GroupsEnum.PIPING_TEMPERATURE;
                    break;

                // This text maps to HVAC_COEFFICIENT_OF_HEAT_TRANSFER even though it is not that
                // key.
                case "PROHVAC_COEFFICIENT_OF_HEAT_TRANSFER":
                    groupEnum = GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER;
                    break;

                // Needs the space and this exact casing; "HVAC_ROUGHNESS" itself is not a case
                // here and returns None.
                case "Hvac Roughness":
                    groupEnum = GroupsEnum.HVAC_ROUGHNESS;
                    break;

                case "PIPING_DENSITY":
                    groupEnum = GroupsEnum.PIPING_DENSITY;
                    break;

                case "PIPING_VISCOSITY":
                    groupEnum = GroupsEnum.PIPING_VISCOSITY;
                    break;

                // Maps to the LENGTH key, which RevitLength reads.
                case "STRUCTURAL_LENGTH":
                    groupEnum = GroupsEnum.LENGTH;
                    break;

                case "HVAC_AIR_FLOW":
                    groupEnum = GroupsEnum.HVAC_AIR_FLOW;
                    break;

                // Any other name returns None, including real keys such as "Stress", "Area" or
                // "Power", because those have no case of their own.
                default:
                    groupEnum = GroupsEnum.None;
                    break;
            }

            return groupEnum;
        }

        #region Documentation Code Comments
        /// <summary>
        /// This method will set Revit Unit based on group name
        /// </summary>
        /// <param name="groupName">The name of Revit Enum Group</param>
        /// <param name="unitName">The name of the unit as required by the Revit API</param>
        #endregion
        public void SetRevitUnitProperGroup(string groupName, string unitName)
        {
            XElement result;
            // Looks up the named unit within the group. The same call is made again below to get
            // the value that is stored.
            result = (XElement)UnitsHelper.GetUnitByName(groupName, unitName);
            // When the helper returns null, the group's current entry is left unchanged and no
            // error is raised.
            if (result != null)
            {
                // The key is groupName exactly as passed, so a name that is not yet in the table
                // adds a new entry rather than replacing one. SetRevitUnit only ever passes names
                // that are already keys.
                dict[groupName] = (XElement)UnitsHelper.GetUnitByName(groupName, unitName);
            }

            // Matches only the exact text "PipingTemperatureUnit". The constructor's keys are enum
            // names such as "PIPING_TEMPERATURE", so this branch runs only when that text is
            // passed directly or has been added as a key.
            if (groupName == "PipingTemperatureUnit")
            {
                string emptyUnit;
                // Formats the value 100.0 with the current piping temperature unit. Reading
                // PipingTemperatureUnit throws KeyNotFoundException if the PIPING_TEMPERATURE
                // entry is missing.
                emptyUnit = (string)(UnitsHelper.GetDisplay(100.0, PipingTemperatureUnit));
            }
        }

        #region Documentation Code Comments
        /// <summary>
        /// This method will set Revit Unit
        /// </summary>
        /// <param name="groupName">The name of Revit Enum Group</param>
        /// <param name="unitName">The name of the unit as required by the Revit API</param>
        /// <param name="rounding">Rounding value, not used</param>
        #endregion
        public void SetRevitUnit(string groupName, string unitName, double rounding)
        {
            string group;
            // Existing keys are checked first, so any key, such as "Stress" or "PIPE_SIZE", is
            // used directly without going through the name mapping.
            bool   containsKey = Enumerable.Contains(dict.Keys, groupName);
            
            switch (containsKey)
            {
                case true:
                    // Example: SetRevitUnit("PIPE_SIZE", u, 0) finds the key here and updates the
                    // PIPE_SIZE entry if UnitsHelper recognises u.
                    SetRevitUnitProperGroup(groupName, unitName);
                    break;
                
                default:
                    // Not a key, so the name is treated as an outside name. Example: "Hvac
                    // Roughness" gives "HVAC_ROUGHNESS". An unrecognised name such as "Foo" gives
                    // "None", which the constructor always adds, so on a filled table it updates
                    // the None entry instead of throwing.
                    group = GetGroupEnumFromGroupName(groupName).ToString();
                    containsKey = Enumerable.Contains(dict.Keys, group);
                    if (!containsKey)
                    {
                        // Reached only when the converted key is missing, for example after that
                        // entry was removed through ListOfProperties or Dictionary.
                        throw new UnitsHelperException("Group name " + groupName + " not found. Please verify group name");
                    }
                    // The converted key is passed on, not the caller's text, so an existing entry
                    // is replaced rather than a new one added.
                    SetRevitUnitProperGroup(group, unitName);
                    break;
            }
        }
    }
}
