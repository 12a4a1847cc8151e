/*
 * Exposes each selected unit held in a RobotUnitSettings object as a bindable XElement property
 * and raises PropertyChanged whenever one is assigned. Every Union property, plus Force and
 * Volume, reads and writes straight through to one member of robotUnitSettings, so that object is
 * the only store and must be set before any of them is touched. The GetAll_ properties give the
 * candidate units for a group by building a new UnitsHelper on every read and asking it for one
 * GroupsEnum group. A caller can fill a choice list from a GetAll_ property and keep the current
 * choice in the matching Union property.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BIMCommonUtils.Converters.Units
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that data binding can see unit changes; it holds no
    /// unit values itself, only a reference to the settings object.
    /// </summary>
    public class RobotUnitProvider : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for every selected-unit property below. It is not created here, so while
        /// it is null any Union, Force or Volume getter or setter throws NullReferenceException;
        /// the GetAll_ properties do not use it and work regardless.
        /// </summary>
        public RobotUnitSettings robotUnitSettings { get; set; }

        /// <summary>
        /// Current test unit. Unlike most Robot* units it has no GetAll_ list in this class, so its
        /// choices must come from elsewhere.
        /// </summary>
        public XElement TestUnitUnion
        {
            get => robotUnitSettings.TestUnit;
            set
            {
                robotUnitSettings.TestUnit = value;
                // The event is raised after the value is stored, so a handler that reads the
                // property back sees the new unit. Enum.ToString returns the member name, which
                // here matches this property's own name, so bindings on TestUnitUnion refresh.
                NotifyPropertyChanged(RobotUnitProviderEnum.TestUnitUnion.ToString());
            }
        }

        /// <summary>
        /// Selected unit for structure dimensions; GetAll_RobotStructureDimension supplies its
        /// choices.
        /// </summary>
        public XElement RobotStructureDimensionUnion
        {
            get => robotUnitSettings.RobotStructureDimension;
            set
            {
                robotUnitSettings.RobotStructureDimension = value;
                // Raised on every assignment, even when the same XElement is assigned again,
                // because the setter makes no equality check.
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotStructureDimensionUnion.ToString());
            }
        }

        /// <summary>
        /// Selected unit for section dimensions; choices come from GetAll_RobotSectionDimension.
        /// </summary>
        public XElement RobotSectionDimensionUnion
        {
            get => robotUnitSettings.RobotSectionDimension;
            set
            {
                robotUnitSettings.RobotSectionDimension = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotSectionDimensionUnion.ToString());
            }
        }

        /// <summary>
        /// Selected unit for reinforcement bar diameters, paired with GetAll_RobotDiametersRCBars.
        /// </summary>
        public XElement RobotDiametersRCBarsUnion
        {
            get => robotUnitSettings.RobotDiametersRCBars;
            set
            {
                robotUnitSettings.RobotDiametersRCBars = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotDiametersRCBarsUnion.ToString());
            }
        }

        public XElement RobotAreaUnion
        {
            get => robotUnitSettings.RobotArea;
            set
            {
                robotUnitSettings.RobotArea = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotAreaUnion.ToString());
            }
        }

        public XElement RobotMomentInertiaUnion
        {
            get => robotUnitSettings.RobotMomentInertia;
            set
            {
                robotUnitSettings.RobotMomentInertia = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotMomentInertiaUnion.ToString());
            }
        }

        /// <summary>
        /// Selected unit in the ROBOT_FORCE group. It is stored apart from the plain Force property
        /// further down, which writes a different settings member.
        /// </summary>
        public XElement RobotForceUnion
        {
            get => robotUnitSettings.RobotForce;
            set
            {
                robotUnitSettings.RobotForce = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotForceUnion.ToString());
            }
        }

        /// <summary>
        /// Second force unit, kept in its own settings member and paired with the ROBOT_FORCE2 list
        /// rather than ROBOT_FORCE.
        /// </summary>
        public XElement RobotForce2Union
        {
            get => robotUnitSettings.RobotForce2;
            set
            {
                robotUnitSettings.RobotForce2 = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotForce2Union.ToString());
            }
        }

        public XElement RobotDensityOfReinforcementUnion
        {
            get => robotUnitSettings.RobotDensityOfReinforcement;
            set
            {
                robotUnitSettings.RobotDensityOfReinforcement = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotDensityOfReinforcementUnion.ToString());
            }
        }

        public XElement RobotMomentUnion
        {
            get => robotUnitSettings.RobotMoment;
            set
            {
                robotUnitSettings.RobotMoment = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotMomentUnion.ToString());
            }
        }

        public XElement RobotStressUnion
        {
            get => robotUnitSettings.RobotStress;
            set
            {
                robotUnitSettings.RobotStress = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotStressUnion.ToString());
            }
        }

        /// <summary>
        /// Second stress unit, stored apart from RobotStressUnion and listed from ROBOT_STRESS2.
        /// </summary>
        public XElement RobotStress2Union
        {
            get => robotUnitSettings.RobotStress2;
            set
            {
                robotUnitSettings.RobotStress2 = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotStress2Union.ToString());
            }
        }

        public XElement RobotDisplacementUnion
        {
            get => robotUnitSettings.RobotDisplacement;
            set
            {
                robotUnitSettings.RobotDisplacement = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotDisplacementUnion.ToString());
            }
        }

        public XElement RobotAngleUnion
        {
            get => robotUnitSettings.RobotAngle;
            set
            {
                robotUnitSettings.RobotAngle = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotAngleUnion.ToString());
            }
        }

        public XElement RobotWeightUnion
        {
            get => robotUnitSettings.RobotWeight;
            set
            {
                robotUnitSettings.RobotWeight = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotWeightUnion.ToString());
            }
        }

        public XElement RobotMassUnion
        {
            get => robotUnitSettings.RobotMass;
            set
            {
                robotUnitSettings.RobotMass = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotMassUnion.ToString());
            }
        }

        public XElement RobotForceByLengthUnion
        {
            get => robotUnitSettings.RobotForceByLength;
            set
            {
                robotUnitSettings.RobotForceByLength = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotForceByLengthUnion.ToString());
            }
        }

        public XElement RobotForceByAngleUnion
        {
            get => robotUnitSettings.RobotForceByAngle;
            set
            {
                robotUnitSettings.RobotForceByAngle = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotForceByAngleUnion.ToString());
            }
        }

        public XElement RobotDensityUnion
        {
            get => robotUnitSettings.RobotDensity;
            set
            {
                robotUnitSettings.RobotDensity = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotDensityUnion.ToString());
            }
        }

        public XElement RobotSpecificWeightUnion
        {
            get => robotUnitSettings.RobotSpecificWeight;
            set
            {
                robotUnitSettings.RobotSpecificWeight = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotSpecificWeightUnion.ToString());
            }
        }

        /// <summary>
        /// Combined force-times-structure-dimension-per-angle unit, listed by
        /// GetAll_RobotForceXStructureDimensionByAngle.
        /// </summary>
        public XElement RobotForceXStructureDimensionByAngleUnion
        {
            get => robotUnitSettings.RobotForceXStructureDimensionByAngle;
            set
            {
                robotUnitSettings.RobotForceXStructureDimensionByAngle = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotForceXStructureDimensionByAngleUnion.ToString());
            }
        }

        /// <summary>
        /// Same pattern as the property above but with the section dimension; its list comes from
        /// the ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE group.
        /// </summary>
        public XElement RobotForceXSectionDimensionByAngleUnion
        {
            get => robotUnitSettings.RobotForceXSectionDimensionByAngle;
            set
            {
                robotUnitSettings.RobotForceXSectionDimensionByAngle = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotForceXSectionDimensionByAngleUnion.ToString());
            }
        }

        /// <summary>
        /// Announced under the property's own name rather than RobotUnitProviderEnum.
        /// </summary>
        public XElement Force
        {
            // Reads robotUnitSettings.Force, a member separate from RobotForce, so changing one of
            // them leaves the other unchanged.
            get => robotUnitSettings.Force;
            set
            {
                robotUnitSettings.Force = value;
                NotifyPropertyChanged(nameof(Force));
            }
        }

        /// <summary>
        /// The property is named Volume but stores into VolumeUnit. The event carries
        /// the property name "Volume" rather than the settings field name.
        /// </summary>
        public XElement Volume
        {
            // No GetAll_ list exists for this unit in this class, so its candidate values must
            // come from elsewhere.
            get => robotUnitSettings.VolumeUnit;
            set
            {
                robotUnitSettings.VolumeUnit = value;
                NotifyPropertyChanged(nameof(Volume));
            }
        }

        /// <summary>
        /// Unit for the ROBOT_NONE group, handled like every other Union property.
        /// </summary>
        public XElement RobotNoneUnion
        {
            get => robotUnitSettings.RobotNone;
            set
            {
                robotUnitSettings.RobotNone = value;
                NotifyPropertyChanged(RobotUnitProviderEnum.RobotNoneUnion.ToString());
            }
        }

        /// <summary>
        /// A new UnitsHelper is made on every read and nothing is cached, so two reads may give
        /// different enumerable instances; a binding that compares list identity may see a change
        /// on each read.
        /// </summary>
        public IEnumerable<XElement> GetAll_RobotStructureDimension
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                // Whatever GetUnits returns is passed on unchanged; no filtering, ordering or null
                // check happens here.
                return unit.GetUnits(GroupsEnum.ROBOT_STRUCTURE_DIMENSION);
            }
        }

        public IEnumerable<XElement> GetAll_RobotSectionDimension
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                // Same pattern for section dimensions; the GroupsEnum value alone picks which
                // units come back.
                return unit.GetUnits(GroupsEnum.ROBOT_SECTION_DIMENSION);
            }
        }

        public IEnumerable<XElement> GetAll_RobotDiametersRCBars
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_DIAMETERS_RC_BARS);
            }
        }

        public IEnumerable<XElement> GetAll_RobotArea
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_AREA);
            }
        }

        public IEnumerable<XElement> GetAll_RobotMomentInertia
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_MOMENT_INERTIA);
            }
        }

        public IEnumerable<XElement> GetAll_RobotForce
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                // Lists the ROBOT_FORCE group that RobotForceUnion chooses from, not the group
                // behind the Force property.
                return unit.GetUnits(GroupsEnum.ROBOT_FORCE);
            }
        }

        public IEnumerable<XElement> GetAll_RobotForce2
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                // ROBOT_FORCE2 is a group of its own, kept apart from ROBOT_FORCE, so the two
                // force selections can offer different choices.
                return unit.GetUnits(GroupsEnum.ROBOT_FORCE2);
            }
        }

        public IEnumerable<XElement> GetAll_RobotDensityOfReinforcement
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_DENSITY_OF_REINFORCEMENT);
            }
        }

        public IEnumerable<XElement> GetAll_RobotMoment
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_MOMENT);
            }
        }

        public IEnumerable<XElement> GetAll_RobotStress
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_STRESS);
            }
        }

        public IEnumerable<XElement> GetAll_RobotStress2
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                // ROBOT_STRESS2 pairs with RobotStress2Union, just as ROBOT_STRESS pairs with
                // RobotStressUnion.
                return unit.GetUnits(GroupsEnum.ROBOT_STRESS2);
            }
        }

        public IEnumerable<XElement> GetAll_RobotDisplacement
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_DISPLACEMENT);
            }
        }

        public IEnumerable<XElement> GetAll_RobotAngle
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_ANGLE);
            }
        }

        public IEnumerable<XElement> GetAll_RobotWeight
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_WEIGHT);
            }
        }

        public IEnumerable<XElement> GetAll_RobotMass
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_MASS);
            }
        }

        public IEnumerable<XElement> GetAll_RobotForceByLength
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_FORCE_BY_LENGTH);
            }
        }

        public IEnumerable<XElement> GetAll_RobotForceByAngle
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_FORCE_BY_ANGLE);
            }
        }

        public IEnumerable<XElement> GetAll_RobotDensity
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_DENSITY);
            }
        }

        public IEnumerable<XElement> GetAll_RobotSpecificWeight
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_SPECIFIC_WEIGHT);
            }
        }

        public IEnumerable<XElement> GetAll_RobotForceXSectionDimensionByAngle
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                // This getter and the next come in the reverse order of their Union properties
                // above; each pairing is by GroupsEnum name, not by position in the file.
                return unit.GetUnits(GroupsEnum.ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE);
            }
        }

        public IEnumerable<XElement> GetAll_RobotForceXStructureDimensionByAngle
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                return unit.GetUnits(GroupsEnum.ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE);
            }
        }

        public IEnumerable<XElement> GetAll_RobotNone
        {
            get
            {
                UnitsHelper unit = new UnitsHelper();
                // The list for RobotNoneUnion, fetched the same way as the others through a new
                // helper.
                return unit.GetUnits(GroupsEnum.ROBOT_NONE);
            }
        }

        /// <summary>
        /// Field-like event; it stays null until a handler subscribes, which NotifyPropertyChanged
        /// checks for before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Single raise point for all the property setters. The name it is given must match a bound
        /// property name for listeners to refresh, which is why most setters pass
        /// RobotUnitProviderEnum names and Force and Volume use nameof.
        /// </summary>
        private void NotifyPropertyChanged(string name)
        {
            // With no subscribers the event is null and the call is skipped, so setting a property
            // before any binding exists does not throw.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
