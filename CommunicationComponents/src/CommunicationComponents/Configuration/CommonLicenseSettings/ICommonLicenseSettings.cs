using CommonControls.Configuration;

namespace CommunicationComponents.Configuration.CommonLicenseSettings
{
    /// <summary>
    /// Settings of the licence mode dialog: the licence files, the activation pages and the chosen
    /// protection mode.
    /// </summary>
    public interface ICommonLicenseSettings : ICommonAppSettings
    {
        string LicenseFolder { get; }

        string TrialLicenseFolder { get; }

        string LicenseFilename { get; }

        string TrialLicenseFilename { get; }

        string TrialLicenseOrderNumber { get; }

        string RegisterTrialAddress { get; }

        string ActivateTrialAddress { get; }

        string ActivateNodelockedAddress { get; }

        string ServerAddress { get; set; }

        ProtectionMode ProtMode { get; set; }
    }
}
