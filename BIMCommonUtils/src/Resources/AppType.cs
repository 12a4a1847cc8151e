namespace BIMCommonUtils.Resources
{
    /// <summary> Identifier of application type using the library.
    ///     
    ///     EC2RC         - R/C Structural design of Eurocode 2
    ///     EC3SC         - Structural design of Eurocode 3
    ///     EC7FD         - Foundations and geotechnical design of Eurocode 7
    ///     EC6MS         - Design of masonry structures of Eurocode 6
    /// </summary>
    public enum AppType
    {
        /// <summary>
        /// Values are explicit, so reordering members does not change them; Unknown is zero and is
        /// the default of an unset field.
        /// </summary>
        Unknown = 0,
        EC2RC = 1,
        EC3SC = 2,
        EC7FD = 3,
        EC6MS = 4,
        /// <summary>
        /// EC3SE is not listed in the summary above.
        /// </summary>
        EC3SE = 5
    }
}
