/*
 * Exercises UnitsHelper's unit table, where each unit is an XElement found by group and name.
 * GetBase takes a value to the base unit and GetValueInUnits takes it back, while the display
 * methods format it in the unit. Tests that check formatted text switch the thread to the
 * invariant culture so the decimal separator is a dot, and restore it in finally. A missed lookup
 * by name gives null, but a group with no unit throws UnitsHelperException.
 */
using System.Globalization;
using System.Threading;
using System.Xml.Linq;
using BIMCommonUtils.Converters.Units;
using Xunit;

namespace LorneLia.Tests
{
    public class UnitsHelperTests
    {
        [Fact]
        public void ConvertsThroughTheBaseUnitAndFormatsWithUnitAndPrecision()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                XElement centimetre = UnitsHelper.GetUnitByName("ROBOT_STRUCTURE_DIMENSION", "cm");
                // 25 cm becomes 0.25 in the base unit, so one base unit is a hundred centimetres,
                // and GetValueInUnits reverses the factor.
                Assert.Equal(0.25, UnitsHelper.GetBase(25, centimetre), 12);
                Assert.Equal(25, UnitsHelper.GetValueInUnits(0.25, centimetre), 12);
                // GetDisplayWithUnit uses the unit's own precision, one decimal here, while
                // GetDisplay takes the format it is given and leaves the unit name off.
                Assert.Equal("25.0 cm", UnitsHelper.GetDisplayWithUnit(0.25, centimetre));
                Assert.Equal("25.000", UnitsHelper.GetDisplay(0.25, centimetre, "0.000"));

                XElement kiloNewton = UnitsHelper.GetDefaultUnit(GroupsEnum.Force, false);
                Assert.Equal("kN", UnitsHelper.GetDisplayNameUnit(kiloNewton));
                // 2 kN becomes 2000 in the base unit, so the force group's base is a thousandth of
                // a kilonewton.
                Assert.Equal(2000, UnitsHelper.GetBase(2, kiloNewton), 12);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheProgramsUnitsShowMomentsInKilonewtonMetresAndSectionModuliInCubicCentimetres()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var units = new RobotUnitSettings();
                // 348074.81 in base units is divided by 1000 to give 348.07481, then shown to two
                // decimals as 348.07 kN*m.
                Assert.Equal("348.07 kN*m", UnitsHelper.GetDisplayWithUnit(348074.81, units.RobotMoment));
                // 0.00224 times one million cubic centimetres per base unit is 2240, shown to one
                // decimal.
                Assert.Equal("2240.0 cm3", UnitsHelper.GetDisplayWithUnit(0.00224, units.VolumeUnit));
                Assert.Equal("55.00 kN", UnitsHelper.GetDisplayWithUnit(55000, units.Force));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EveryGroupOfTheRobotSettingsHasOneBaseUnit()
        {
            GroupsEnum[] groups =
            {
                GroupsEnum.ROBOT_STRUCTURE_DIMENSION, GroupsEnum.ROBOT_SECTION_DIMENSION, GroupsEnum.ROBOT_DIAMETERS_RC_BARS,
                GroupsEnum.ROBOT_AREA, GroupsEnum.StandaloneLength, GroupsEnum.Area, GroupsEnum.VolumeUnit,
                GroupsEnum.ROBOT_MOMENT_INERTIA, GroupsEnum.ROBOT_FORCE, GroupsEnum.ROBOT_FORCE2,
                GroupsEnum.ROBOT_DENSITY_OF_REINFORCEMENT, GroupsEnum.ROBOT_MOMENT, GroupsEnum.ROBOT_STRESS,
                GroupsEnum.ROBOT_STRESS2, GroupsEnum.ROBOT_DISPLACEMENT, GroupsEnum.ROBOT_ANGLE, GroupsEnum.ROBOT_WEIGHT,
                GroupsEnum.ROBOT_MASS, GroupsEnum.ROBOT_FORCE_BY_LENGTH, GroupsEnum.ROBOT_FORCE_BY_ANGLE,
                GroupsEnum.ROBOT_DENSITY, GroupsEnum.ROBOT_SPECIFIC_WEIGHT, GroupsEnum.ROBOT_NONE,
                GroupsEnum.ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE, GroupsEnum.ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE,
                GroupsEnum.Force, GroupsEnum.None, GroupsEnum.NoneInt
            };
            foreach (GroupsEnum group in groups)
            {
                XElement baseUnit = UnitsHelper.GetDefaultUnit(group, false);
                // Taking 1 to the base and back must give 1 to 12 decimals; a group with no
                // default unit would already have thrown from GetDefaultUnit.
                Assert.Equal(1, UnitsHelper.GetValueInUnits(UnitsHelper.GetBase(1, baseUnit), baseUnit), 12);
            }
        }

        [Fact]
        public void AGroupWithoutTheUnitEndsInUnitsHelperException()
        {
            // Callers of GetUnitByName must check for null, while GetDefaultUnit and
            // ToRobotInterface report a missing unit by throwing.
            Assert.Null(UnitsHelper.GetUnitByName("ROBOT_STRUCTURE_DIMENSION", "furlong"));
            Assert.Throws<UnitsHelperException>(() => UnitsHelper.GetDefaultUnit(GroupsEnum.Temperature, false));
            Assert.Throws<UnitsHelperException>(() => UnitsHelper.ToRobotInterface(1, GroupsEnum.PIPE_SIZE));
        }
    }
}
