namespace GeoCommonUtils.Enum
{
    /// <summary>
    /// The context the program runs in; the program sets StandAlone (1) for its own run.
    /// </summary>
    public enum ContextApplicationEnum
    {
        StandAlone = 1,
        Integrated,
        AmendmentCreation,
        macro
    }
}
