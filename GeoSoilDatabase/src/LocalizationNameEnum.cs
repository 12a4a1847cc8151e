namespace GeoSoilDatabase
{
    /// <summary>
    /// Language of the soil database, numbered by the country calling code; None (0) is read as US.
    /// </summary>
    public enum LocalizationNameEnum
    {
        None = 0,
        US_001 = 1,
        FR_033 = 33,
        GB_044 = 44,
        PL_048 = 48,
        PL = PL_048,
        English = GB_044
    }
}
