/*
 * Entity classes filled by GeoDBEntities.Set. Each is read from the SQLite table of the same
 * simple name, and each public property takes the column of the same exact name. A column value
 * must convert to its property type through Convert.ChangeType. Properties without a nullable
 * type, such as the long ids, stay 0 when the column is NULL, while nullable ones stay null.
 * Renaming a class or property therefore breaks its mapping without an error: the column is
 * skipped and the value keeps its default.
 */
namespace GeoSoilDatabase.DB
{
    // Entity classes of GeoDBEntities: one class a table of GeoDB.sql, one property a column.

    public class Grunty
    {
        /// <summary>
        /// GruntID is the only plain long here, so a row with a NULL in that column reads as 0
        /// rather than failing.
        /// </summary>
        public long GruntID { get; set; }
        public string G_Name { get; set; }
        public string G_Symbol { get; set; }
        public string G_Group { get; set; }
        public string G_Type { get; set; }
        public string G_Consolid { get; set; }
        public string G_MoistureType { get; set; }
        public string G_CompSoil { get; set; }
        public string G_CalcMet { get; set; }
        public double? G_Ni { get; set; }
        public double? G_E { get; set; }
        public double? G_M { get; set; }
        public double? G_GammaMin { get; set; }
        public double? G_Mo { get; set; }
        /// <summary>
        /// G_Color is one nullable long, unlike the separate ColourR, ColourG and ColourB columns
        /// that the user-soil classes carry.
        /// </summary>
        public long? G_Color { get; set; }
        public double? G_Gamma { get; set; }
        public double? G_GammaMax { get; set; }
        public double? G_CapacityT { get; set; }
        public double? G_CapacityQ { get; set; }
        public double? G_FiU { get; set; }
        public double? G_FrictionAngle2 { get; set; }
        public double? G_Eo { get; set; }
        public double? G_Zc { get; set; }
        public double? G_F { get; set; }
        public double? G_C { get; set; }
        public double? G_Cu { get; set; }
        public double? G_Mi { get; set; }
        public double? G_NaturalMoisture { get; set; }
        public double? G_Cni { get; set; }
        public double? G_qMax { get; set; }
        /// <summary>
        /// The bool? properties take whatever ChangeType makes of the stored value: a stored
        /// integer 0 reads as false and any other integer as true.
        /// </summary>
        public bool? G_IsCohesive { get; set; }
        public double? G_IDIL { get; set; }
        public double? G_GammaS { get; set; }
        public bool? G_IsVisible { get; set; }
    }

    public class GlobalSoilID
    {
        /// <summary>
        /// All four ids are plain long, so a NULL in any of them reads as 0, which a query cannot
        /// tell apart from a stored 0.
        /// </summary>
        public long GlobalID { get; set; }
        public long CohesiveSoilID { get; set; }
        public long NonCohesiveSoilID { get; set; }
        public long SpecialSoilID { get; set; }
    }

    public class CohesiveSoil
    {
        /// <summary>
        /// SoilID is the only non-nullable member; the other numeric columns may be NULL and then
        /// stay null.
        /// </summary>
        public long SoilID { get; set; }
        public string SoilSymbol { get; set; }
        public string Type { get; set; }
        public double? SoilSolidDensity { get; set; }
        public double? PileEndCapacity_L_0 { get; set; }
        public double? PileEndCapacity000 { get; set; }
        public double? PileEndCapacity050 { get; set; }
        public double? PileEndCapacity075 { get; set; }
        public double? PileSurfCapacity_L_0 { get; set; }
        public double? PileSurfCapacity000 { get; set; }
        public double? PileSurfCapacity050 { get; set; }
        public double? PileSurfCapacity075 { get; set; }
        public double? FrictionCoefA { get; set; }
        public double? FrictionCoefB { get; set; }
    }

    public class UserCohesiveSoil
    {
        public long CohSoilID { get; set; }
        public string Name { get; set; }
        public double? IL { get; set; }
        public long? TypeID { get; set; }
        public string ConsolidationType { get; set; }
        /// <summary>
        /// Active is bool?, so a NULL column yields null, which a filter on Active == true drops
        /// along with the false rows.
        /// </summary>
        public bool? Active { get; set; }
        public double? CriticalDepth { get; set; }
        public long? ColourR { get; set; }
        public long? ColourG { get; set; }
        public long? ColourB { get; set; }
    }

    public class CharactCohesive
    {
        /// <summary>
        /// Each row holds two plain long ids, both 0 when NULL; Set enforces no uniqueness on them,
        /// so a pair stored twice comes back twice.
        /// </summary>
        public long SoilID { get; set; }
        public long StateID { get; set; }
        public double? WetDensity { get; set; }
        public double? Moisture { get; set; }
    }

    public class CohesiveProperty
    {
        public long TypeID { get; set; }
        public string ConsolidationType { get; set; }
        public double? ConsolidationIndex { get; set; }
        public double? Poisson { get; set; }
        public double? ShearAngleCurveCoefA { get; set; }
        public double? ShearAngleCurveCoefB { get; set; }
    }

    public class NonCohesiveSoil
    {
        public long SoilID { get; set; }
        public string SoilSymbol { get; set; }
        public string Group { get; set; }
        public string Type { get; set; }
        public double? PileEndCapacity100 { get; set; }
        public double? PileEndCapacity067 { get; set; }
        public double? PileEndCapacity033 { get; set; }
        public double? PileEndCapacity020 { get; set; }
        public double? PileSurfCapacity100 { get; set; }
        public double? PileSurfCapacity067 { get; set; }
        public double? PileSurfCapacity033 { get; set; }
        public double? PileSurfCapacity020 { get; set; }
    }

    public class UserNonCohesiveSoil
    {
        public long NonCohSoilID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// ID is a nullable double, not a long like NonCohSoilID; an integer stored in the column
        /// converts to a double as well.
        /// </summary>
        public double? ID { get; set; }
        public long? MoistureID { get; set; }
        public bool? Active { get; set; }
        public double? CriticalDepth { get; set; }
        public long? ColourR { get; set; }
        public long? ColourG { get; set; }
        public long? ColourB { get; set; }
    }

    public class CharactNonCohesive
    {
        /// <summary>
        /// Group is a string, so a query compares it with C# string equality, which is ordinal and
        /// case-sensitive under LINQ to objects.
        /// </summary>
        public string Group { get; set; }
        public long StateID { get; set; }
        public long MoistureID { get; set; }
        public double? WetDensity { get; set; }
        public double? Moisture { get; set; }
    }

    public class NonCohesiveProperty
    {
        public string Group { get; set; }
        public double? ConsolidationIndex { get; set; }
        public double? Poisson { get; set; }
        public double? SoilSolidDensity { get; set; }
        public double? ShearAngleCurveCoefA { get; set; }
        public double? ShearAngleCurveCoefB { get; set; }
    }

    public class MoistureType
    {
        public long MoistureID { get; set; }
        /// <summary>
        /// The property is named MoistureType1, so the table's column must carry that exact name
        /// for the text to load.
        /// </summary>
        public string MoistureType1 { get; set; }
    }

    public class SoilState
    {
        public long StateID { get; set; }
        /// <summary>
        /// Likewise the column must be named SoilState1. IDMin to ILMax are nullable and stay null
        /// when their column is NULL.
        /// </summary>
        public string SoilState1 { get; set; }
        public double? IDMin { get; set; }
        public double? IDMax { get; set; }
        public double? ILMin { get; set; }
        public double? ILMax { get; set; }
    }

    public class SpecialSoil
    {
        /// <summary>
        /// SpecialSoil has the user-soil columns but keys on SoilID and does not implement
        /// IUserSoil, so code written against that interface cannot take these rows.
        /// </summary>
        public long SoilID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string SoilSymbol { get; set; }
        public string SoilState { get; set; }
        public string ConsolidationType { get; set; }
        public string GeoMethodType { get; set; }
        public bool? CohesiveSoil { get; set; }
        public bool? Active { get; set; }
        public double? SoilSolidDensity { get; set; }
        public double? WetDensity { get; set; }
        public double? Moisture { get; set; }
        public double? Poisson { get; set; }
        public double? ConsolidometerModulus { get; set; }
        public double? InitialConsolidometerModulus { get; set; }
        public double? ConsolidationIndex { get; set; }
        public double? Young { get; set; }
        public double? InitialYoung { get; set; }
        public double? ShearAngle { get; set; }
        public double? Cohesion { get; set; }
        public double? IL_S_ID { get; set; }
        public double? PileEndCapacity { get; set; }
        public double? PileSurfCapacity { get; set; }
        public double? CriticalDepth { get; set; }
        public long? ColourR { get; set; }
        public long? ColourG { get; set; }
        public long? ColourB { get; set; }
    }

    /// <summary>
    /// UserSoil implements IUserSoil with auto-properties alone. UserSoil033 and UserSoil044
    /// inherit every property, and because Set takes the table name from the type argument, each
    /// reads its own table into objects of its own class.
    /// </summary>
    public class UserSoil : IUserSoil
    {
        /// <summary>
        /// UserSoilID is the one non-nullable property, so a NULL in its column reads as 0.
        /// </summary>
        public long UserSoilID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string SoilSymbol { get; set; }
        public string SoilState { get; set; }
        public string ConsolidationType { get; set; }
        public string GeoMethodType { get; set; }
        public bool? CohesiveSoil { get; set; }
        public bool? Active { get; set; }
        public double? SoilSolidDensity { get; set; }
        public double? WetDensity { get; set; }
        public double? Moisture { get; set; }
        public double? Poisson { get; set; }
        public double? ConsolidometerModulus { get; set; }
        public double? InitialConsolidometerModulus { get; set; }
        public double? ConsolidationIndex { get; set; }
        public double? Young { get; set; }
        public double? InitialYoung { get; set; }
        public double? ShearAngle { get; set; }
        public double? Cohesion { get; set; }
        public double? IL_S_ID { get; set; }
        public double? PileEndCapacity { get; set; }
        public double? PileSurfCapacity { get; set; }
        public double? CriticalDepth { get; set; }
        public long? ColourR { get; set; }
        public long? ColourG { get; set; }
        public long? ColourB { get; set; }
    }

    /// <summary>The French user soils: the columns of UserSoil in a table of their own.</summary>
    public class UserSoil033 : UserSoil
    {
    }

    /// <summary>The British user soils: the columns of UserSoil in a table of their own.</summary>
    public class UserSoil044 : UserSoil
    {
    }
}
