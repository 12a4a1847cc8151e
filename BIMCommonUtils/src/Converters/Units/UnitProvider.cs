/*
 * Declares three enumerations for unit handling: unit unions, the attributes a unit carries, and
 * unit groups. None of them sets explicit values, so each member's integer is its position
 * counting from zero. Inserting, removing or reordering members shifts every later value and
 * breaks anything stored or compared as a number.
 */
namespace BIMCommonUtils.Converters.Units
{
    /// <summary>
    /// Members run from 0 to 22, from TestUnitUnion through RobotStress2Union.
    /// </summary>
    public enum RobotUnitProviderEnum
    {
        TestUnitUnion,
        RobotStructureDimensionUnion,
        RobotSectionDimensionUnion,
        RobotDiametersRCBarsUnion,
        RobotAreaUnion,
        RobotMomentInertiaUnion,
        RobotForceUnion,
        RobotMomentUnion,
        RobotStressUnion,
        RobotDisplacementUnion,
        RobotAngleUnion,
        RobotWeightUnion,
        RobotMassUnion,
        RobotForceByLengthUnion,
        RobotForceByAngleUnion,
        RobotDensityUnion,
        RobotSpecificWeightUnion,
        RobotForceXStructureDimensionByAngleUnion,
        RobotForceXSectionDimensionByAngleUnion,
        RobotNoneUnion,
        RobotForce2Union,
        RobotDensityOfReinforcementUnion,
        RobotStress2Union
    }

    /// <summary>
    /// Key is 0 and IsRobotDatabaseUnit is 9.
    /// </summary>
    public enum UnitAttributes
    {
        Key,
        IsImperial,
        UnitFactor,
        UnitName,
        UnitSymbol,
        FormattedUnitSymbol,
        Precision,
        IsDatabaseUnit,
        OperationType,
        IsRobotDatabaseUnit
    }

    /// <summary>
    /// The first block takes 0 through 26, StandaloneLength through HVAC_AIR_FLOW. The blank line
    /// does not affect numbering, so ROBOT_STRUCTURE_DIMENSION is 27 and ROBOT_STRESS2 is 49.
    /// </summary>
    public enum GroupsEnum
    {
        StandaloneLength,
        Area,
        VolumeUnit,
        MassUnit,
        Angle,
        Force,
        Stress,
        Torque,
        Density,
        None,
        NoneInt,
        Temperature,
        Flow,
        Power,
        ThermalTransmitters,
        LinearHeatTransferCoefficient,
        PIPING_VELOCITY,
        PIPING_FRICTION,
        PIPE_SIZE,
        PIPING_FLOW,
        PIPING_TEMPERATURE,
        HVAC_COEFFICIENT_OF_HEAT_TRANSFER,
        HVAC_ROUGHNESS,
        LENGTH,
        PIPING_DENSITY,
        PIPING_VISCOSITY,
        HVAC_AIR_FLOW,

        ROBOT_STRUCTURE_DIMENSION,
        ROBOT_SECTION_DIMENSION,
        DensityOfReinforcement,
        ROBOT_DIAMETERS_RC_BARS,
        ROBOT_AREA,
        ROBOT_MOMENT_INERTIA,
        ROBOT_FORCE,
        ROBOT_MOMENT,
        ROBOT_DISPLACEMENT,
        ROBOT_ANGLE,
        ROBOT_WEIGHT,
        ROBOT_MASS,
        ROBOT_STRESS,
        ROBOT_FORCE_BY_LENGTH,
        ROBOT_FORCE_BY_ANGLE,
        ROBOT_DENSITY,
        ROBOT_SPECIFIC_WEIGHT,
        ROBOT_FORCE_X_SECTION_DIMENSION_BY_ANGLE,
        ROBOT_FORCE_X_STRUCTURE_DIMENSION_BY_ANGLE,
        ROBOT_NONE,
        ROBOT_FORCE2,
        ROBOT_DENSITY_OF_REINFORCEMENT,
        ROBOT_STRESS2
    }
}
