/*
 * Holds the current unit definition, an XElement, for each of twenty quantity groups in one static
 * dictionary keyed by the GroupsEnum member name, and every instance shares it. The first
 * constructor call fills it with the metric defaults from UnitsHelper, and later constructions
 * leave it alone, so a unit changed through one instance is seen by all. The instance and static
 * properties are get/set wrappers over single dictionary entries. SetRevitUnit accepts either an
 * enum member name or an external "UT_..." group name, translates the latter through
 * GetGroupEnumFromGroupName, and passes it to SetRevitUnitProperGroup, which replaces the entry
 * only when UnitsHelper finds a unit with that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace BIMCommonUtils.Converters.Units
{
    /// <summary>
    /// Every instance reads and writes the same static dictionary, so creating an instance mainly
    /// makes sure the defaults are loaded before any static property is used.
    /// </summary>
    public class RevitUnitSettings : IAbstractSettings
    { 

        /// <summary>
        /// Handler type for OnRevitUnitNotSupported; subscribers receive a single string.
        /// </summary>
        public delegate void RevitUnitNotSupported(string value);
        public event RevitUnitNotSupported OnRevitUnitNotSupported;

        /// <summary>
        /// Shared by all instances and by the static properties. It stays null until the first
        /// constructor call, so reading a static property before any instance exists throws
        /// NullReferenceException.
        /// </summary>
        private static Dictionary<string, XElement> listOfProperties;
        /// <summary>
        /// Set only at the end of the constructor, after all twenty Add calls succeed. If a
        /// UnitsHelper call throws partway, the flag stays false and the next construction rebuilds
        /// the dictionary from scratch.
        /// </summary>
        private static bool isInitialized = false;

        /// <summary>
        /// Used when we do not want to load settings from a file but from processing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RevitUnitSettings()
        {
            // Fixed to false, so the defaults loaded here are always the non-imperial ones
            // returned by UnitsHelper.GetDefaultUnit.
            bool is_imperial = false;
            XElement mylist;

            // Later constructions return before touching the dictionary. This keeps units already
            // changed through SetRevitUnit or the setters from being reset to their defaults.
            if (isInitialized)
                return;

            // Initialize dictionary
            listOfProperties = new Dictionary<string, XElement>();

            // Get defaults
            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_FRICTION, is_imperial);
            // Each group's default is stored under its enum member name, for example
            // GroupsEnum.PIPE_SIZE becomes key "PIPE_SIZE", and the property getters and
            // SetRevitUnit look entries up by that same string. Add throws on a duplicate key, but
            // the dictionary is new and each enum name is added once.
            ListOfProperties.Add(GroupsEnum.PIPING_FRICTION.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_VELOCITY, is_imperial);
            ListOfProperties.Add(GroupsEnum.PIPING_VELOCITY.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.PIPE_SIZE, is_imperial); ;
            ListOfProperties.Add(GroupsEnum.PIPE_SIZE.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_FLOW, is_imperial);
            ListOfProperties.Add(GroupsEnum.PIPING_FLOW.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_TEMPERATURE, is_imperial); ;
            ListOfProperties.Add(GroupsEnum.PIPING_TEMPERATURE.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER, is_imperial);
            ListOfProperties.Add(GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.HVAC_ROUGHNESS, is_imperial);
            ListOfProperties.Add(GroupsEnum.HVAC_ROUGHNESS.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.LENGTH, is_imperial);
            ListOfProperties.Add(GroupsEnum.LENGTH.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_DENSITY, is_imperial);
            ListOfProperties.Add(GroupsEnum.PIPING_DENSITY.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.PIPING_VISCOSITY, is_imperial);
            ListOfProperties.Add(GroupsEnum.PIPING_VISCOSITY.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.HVAC_AIR_FLOW, is_imperial);
            ListOfProperties.Add(GroupsEnum.HVAC_AIR_FLOW.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.Temperature, is_imperial);
            ListOfProperties.Add(GroupsEnum.Temperature.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.None, is_imperial);
            // The None group also gets an entry. GetGroupEnumFromGroupName falls back to None, so
            // this is the key SetRevitUnit finds for group names it does not recognise.
            ListOfProperties.Add(GroupsEnum.None.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.Stress, is_imperial);
            ListOfProperties.Add(GroupsEnum.Stress.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.StandaloneLength, is_imperial);
            ListOfProperties.Add(GroupsEnum.StandaloneLength.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.Flow, is_imperial);
            ListOfProperties.Add(GroupsEnum.Flow.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.Power, is_imperial);
            ListOfProperties.Add(GroupsEnum.Power.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.Area, is_imperial);
            ListOfProperties.Add(GroupsEnum.Area.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.ThermalTransmitters, is_imperial);
            ListOfProperties.Add(GroupsEnum.ThermalTransmitters.ToString(), mylist);

            mylist = UnitsHelper.GetDefaultUnit(GroupsEnum.LinearHeatTransferCoefficient, is_imperial);
            ListOfProperties.Add(GroupsEnum.LinearHeatTransferCoefficient.ToString(), mylist);

            // Setting the flag last means it is true only once every group has a default entry.
            isInitialized = true;
        }

        /// <summary>
        /// Returns the shared static dictionary itself, so callers that add or remove keys change
        /// what every instance and every static property sees.
        /// </summary>
        public Dictionary<string, XElement> ListOfProperties
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties;
            }
        }

        /// <summary>
        /// Returns the same dictionary reference as ListOfProperties under a second name.
        /// </summary>
        public Dictionary<string, XElement> Dictionary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties;
            }
        }

        /// <summary>
        /// Unit used to display pipe sizes.
        /// </summary>
        public XElement PipeSizeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Like every property below, the getter uses the indexer and throws
                // KeyNotFoundException if the entry was removed from the shared dictionary. The
                // setter replaces the entry or adds it back.
                return ListOfProperties[GroupsEnum.PIPE_SIZE.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ListOfProperties[GroupsEnum.PIPE_SIZE.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit used to display friction.
        /// </summary>
        public XElement FrictionUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ListOfProperties[GroupsEnum.PIPING_FRICTION.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ListOfProperties[GroupsEnum.PIPING_FRICTION.ToString()] = value;
            }
        }

        /// <summary>  
        /// Unit used to display Flow.  
        /// </summary>  
        public XElement FlowUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ListOfProperties[GroupsEnum.PIPING_FLOW.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ListOfProperties[GroupsEnum.PIPING_FLOW.ToString()] = value;
            }
        }

        /// <summary>  
        /// Unit used to display Temperature.  
        /// </summary>  
        public XElement PipingTemperatureUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ListOfProperties[GroupsEnum.PIPING_TEMPERATURE.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ListOfProperties[GroupsEnum.PIPING_TEMPERATURE.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit used to display temperature.
        /// </summary>
        public static XElement Temperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Static properties read the field directly instead of going through
                // ListOfProperties. They work without an instance but still need some constructor
                // to have filled the dictionary first.
                return listOfProperties[GroupsEnum.Temperature.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.Temperature.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit for no symbol, used when None is the unit
        /// </summary>
        public static XElement NoneSymbol
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.None.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.None.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit stored under key "Stress". SetRevitUnit reaches it only by that exact enum name,
        /// because no "UT_" name maps to it.
        /// </summary>
        public static XElement Stress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.Stress.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.Stress.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit for Standalone length
        /// </summary>
        public static XElement StandaloneLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.StandaloneLength.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.StandaloneLength.ToString()] = value;
            }
        }
        /// <summary>
        /// Unit for Flow
        /// </summary>
        public static XElement Flow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.Flow.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.Flow.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit for Power
        /// </summary>
        public static XElement Power
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.Power.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.Power.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit for Area
        /// </summary>
        public static XElement Area
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.Area.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.Area.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit for ThermalTransmitters
        /// </summary>
        public static XElement ThermalTransmitters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.ThermalTransmitters.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.ThermalTransmitters.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit for LinearHeatTransferCoefficient
        /// </summary>
        public static XElement LinearHeatTransferCoefficient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.LinearHeatTransferCoefficient.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.LinearHeatTransferCoefficient.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit for CoefficientOfHeatTransfer
        /// </summary>
        public XElement CoeffOfHeatTransfer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ListOfProperties[GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ListOfProperties[GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER.ToString()] = value;
            }
        }

        /// <summary>
        /// Unit for VelocityUnit
        /// </summary>
        public XElement VelocityUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ListOfProperties[GroupsEnum.PIPING_VELOCITY.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ListOfProperties[GroupsEnum.PIPING_VELOCITY.ToString()] = value;
            }
        }
        /// <summary>
        /// Roughness Unit
        /// </summary>
        public static XElement RoughnessUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.HVAC_ROUGHNESS.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.HVAC_ROUGHNESS.ToString()] = value;
            }
        }
        /// <summary>
        /// Unit stored under key "LENGTH", which SetRevitUnit also reaches from the external name
        /// "UT_Length".
        /// </summary>
        public static XElement RevitLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.LENGTH.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.LENGTH.ToString()] = value;
            }
        }
        /// <summary>
        /// Dynamic Viscocity Unit
        /// </summary>
        public static XElement PipingViscosityUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.PIPING_VISCOSITY.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.PIPING_VISCOSITY.ToString()] = value;
            }
        }
        /// <summary>
        /// Unit stored under key "PIPING_DENSITY", which SetRevitUnit also reaches from
        /// "UT_Piping.Density".
        /// </summary>
        public static XElement PipingDensityUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.PIPING_DENSITY.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.PIPING_DENSITY.ToString()] = value;
            }
        }
        /// <summary>
        /// Unit for AirFlowUnit
        /// </summary>
        public static XElement AirFlowUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return listOfProperties[GroupsEnum.HVAC_AIR_FLOW.ToString()];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                listOfProperties[GroupsEnum.HVAC_AIR_FLOW.ToString()] = value;
            }
        }

        /// <summary>
        /// Retrieve GroupsEnum from name.
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GroupsEnum GetGroupEnumFromGroupName(string groupName)
        {
            // Any string not matched below, including null, leaves this as None. Matching is exact
            // and case-sensitive. For example, "UT_PipeSize" gives PIPE_SIZE, "UT_Piping.FlowRate"
            // gives PIPING_FLOW, and "UT_Pipesize" gives None.
            GroupsEnum dimensionType = GroupsEnum.None;

            // Only eleven of the twenty groups have an external name here. Groups such as Stress,
            // Power or Area can be set through SetRevitUnit only by their enum member name.
            switch (groupName)
            {
                case "UT_HVAC.AirFlow":
                    dimensionType = GroupsEnum.HVAC_AIR_FLOW;
                    break;
                case "UT_HVAC.CoefficientOfHeatTransfer":
                    dimensionType = GroupsEnum.HVAC_COEFFICIENT_OF_HEAT_TRANSFER;
                    break;
                // The HVAC friction name maps to the PIPING_FRICTION group, so both share one
                // dictionary entry and one FrictionUnit property.
                case "UT_HVAC.Friction":
                    dimensionType = GroupsEnum.PIPING_FRICTION;
                    break;
                case "UT_HVAC.Roughness":
                    dimensionType = GroupsEnum.HVAC_ROUGHNESS;
                    break;
                case "UT_HVAC.Velocity":
                    dimensionType = GroupsEnum.PIPING_VELOCITY;
                    break;
                case "UT_Length":
                    dimensionType = GroupsEnum.LENGTH;
                    break;
                case "UT_PipeSize":
                    dimensionType = GroupsEnum.PIPE_SIZE;
                    break;
                case "UT_Piping.Density":
                    dimensionType = GroupsEnum.PIPING_DENSITY;
                    break;
                case "UT_Piping.FlowRate":
                    dimensionType = GroupsEnum.PIPING_FLOW;
                    break;
                case "UT_Piping.GeneralTemperature":
                    dimensionType = GroupsEnum.PIPING_TEMPERATURE;
                    break;
                // The string is matched exactly as written here, so callers must pass this
                // spelling to reach PIPING_VISCOSITY.
                case "UT_Piping.Viscocity":
                    dimensionType = GroupsEnum.PIPING_VISCOSITY;
                    break;
            }

            return dimensionType;
        }



        /// <summary>
        /// Changes a revit unit
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="unitName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRevitUnitProperGroup(string groupName, string unitName)
        {
            // The lookup takes the dictionary key string and the unit name. A null result means
            // UnitsHelper has no such unit, and the current entry is kept unchanged with no error.
            XElement newunit = UnitsHelper.GetUnitByName(groupName, unitName);

            if (newunit != null)
            {
                // The indexer assignment replaces an existing entry or adds the key if it is
                // absent. The stored element is the result of a fresh GetUnitByName call with the
                // same arguments.
                ListOfProperties[groupName] = UnitsHelper.GetUnitByName(groupName, unitName);
            }

            // Only the piping temperature group continues past here. For it, the newly stored unit
            // is passed to UnitsHelper.GetDisplay with the value 100, and the returned string is
            // not used afterwards.
            if (groupName != GroupsEnum.PIPING_TEMPERATURE.ToString())
                return;
            //Reload
            string temp = UnitsHelper.GetDisplay(100, PipingTemperatureUnit);
        }

        /// <summary>
        /// Sets a group's unit given either its dictionary key, an enum member name such as
        /// "PIPE_SIZE", or an external name such as "UT_PipeSize".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRevitUnit(string groupName, string unitName, double rounding)
        {
            string typeGrp;

            // A name that is already a dictionary key is used as is and skips translation.
            // Contains uses the dictionary's default ordinal string comparison, so "pipe_size" is
            // not a key.
            if (!ListOfProperties.Keys.Contains(groupName))
            {
                // Example: "UT_PipeSize" is not a key, so it translates to PIPE_SIZE, and the unit
                // is set under "PIPE_SIZE". An unknown name such as "UT_Foo" translates to None.
                // Because the constructor added a "None" key, that call goes to the None group
                // rather than to the exception.
                typeGrp = GetGroupEnumFromGroupName(groupName).ToString();
                if (ListOfProperties.Keys.Contains(typeGrp))
                {
                    SetRevitUnitProperGroup(typeGrp, unitName);
                }
                else
                {
                    // Reached only when the translated enum name is missing from the dictionary,
                    // for example after its entry was removed through ListOfProperties.
                    throw new UnitsHelperException("Error: Imperial group name not found for group " + groupName + ".");
                }

                // Returning here keeps the translated branch from also reaching the direct call
                // below with the untranslated name.
                return;
            }

            // Neither path throws for an unknown unit name; SetRevitUnitProperGroup just keeps the
            // old unit when the lookup returns null.
            SetRevitUnitProperGroup(groupName, unitName);
        }
    }
}
