namespace CommunicationComponents.Configuration.CommonCommunicationSettings
{
    /// <summary>
    /// Addresses of the contact and updates pages.
    /// </summary>
    public interface ICommonCommunicationSettings
    {
        /// <summary>
        /// The contact page: a format with {0} for the version and {1} for the UI culture.
        /// </summary>
        string ContactAddress { get; }

        /// <summary>
        /// The contact page shipped beside the program, shown when the contact page fails.
        /// </summary>
        string OfflineContactFile { get; }

        /// <summary>
        /// The updates file without its extension: a format with {0} for the version and {1} for
        /// the UI culture.
        /// </summary>
        string UpdatesAddress { get; }
    }
}
