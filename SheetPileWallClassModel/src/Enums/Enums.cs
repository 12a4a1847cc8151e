/*
 * Enumerations that name the wall kinds, wall profiles, construction types, computational
 * approaches and partial factor combinations used by the sheet pile wall model.
 */
namespace SheetPileWallClassModel.Enums
{
    public enum WallTypes
    {
        Cantilevered,
        EarthSupported,
        AnchoredShortEmbedded,
        Embankment
    }

    /// <summary>
    /// Anchored and Anclado share the value 0, so turning that value into a name may give either
    /// one; compare values, not names.
    /// </summary>
    public enum WallProfiles
    {
        Anchored,
        Pilote,
        // The wall module's name for the anchored wall that the model sets by default.
        Anclado = Anchored
    }

    public enum ConstructionTypes
    {
        AnchoredWall,
        RetainingWall,
        PrestressedAncore
    }

    public enum ComputationalApproach
    {
        DA2,
        AccountFordesignApproachToGeotechnicalProblems,
        NotAccountForDesignApproachToGeotechnicalProblems,
        AccountForOnlyUltimateLimitStatesManageLoad
    }

    /// <summary>
    /// Members get implicit values 0 to 9 in declared order, so inserting a member earlier changes
    /// the numbers of all later ones.
    /// </summary>
    public enum FactorsCombinations
    {
        A1M1R1,
        A1M2R1,
        A2M1R4,
        A1M1R2,
        A1M2R3,
        A2M2R3,
        NotUsePartialFactors,
        fovp_alfa1_0__fovg_alfa1_0,
        fovp_alfa1_0__fovg_gribon1_0,
        fovp_alfa1_2__fovg_alfag0_9__foggr1_1
    }
}
