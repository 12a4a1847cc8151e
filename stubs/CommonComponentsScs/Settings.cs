// Stand-in for the vendor's CommonComponentsScs.Configuration.Settings: the program's shared settings
// for the contact, updates and licence pages. Every page address is built on the WebAddress setting,
// which the file CommonComponentsScs.config beside the program sets and which points at this machine
// unless that file says otherwise. The settings are loaded and saved by CommonAppSettings.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using CommonControls.Configuration;
using CommunicationComponents.Configuration.CommonCommunicationSettings;
using CommunicationComponents.Configuration.CommonLicenseSettings;

namespace CommonComponentsScs.Configuration
{
    public class Settings : CommonAppSettings, ICommonAppSettings, ICommonCommunicationSettings, ICommonLicenseSettings
    {
        private static Settings instance;

        public static Settings Instance()
        {
            return instance ?? (instance = new Settings());
        }

        public override string GetConfPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommonComponentsScs.config");
        }

        /// <summary>
        /// The web server of the contact, updates and licence pages.
        /// </summary>
        [DefaultValue("http://localhost/")]
        public string WebAddress { get; set; }

        [DefaultValue("")]
        public string ServerAddress { get; set; }

        [DefaultValue(ProtectionMode.StandAloneMode)]
        public ProtectionMode ProtMode { get; set; }

        [SkipThis]
        public new string VersionInfo
        {
            get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString(); }
            set { }
        }

        [SkipThis]
        public string ContactAddress { get { return WebAddress + "contact/{0}/{1}"; } }

        [SkipThis]
        public string OfflineContactFile { get { return "contact.html"; } }

        [SkipThis]
        public string UpdatesAddress { get { return WebAddress + "updates/{0}_{1}"; } }

        [SkipThis]
        public string RegisterTrialAddress { get { return WebAddress + "trial/register"; } }

        [SkipThis]
        public string ActivateTrialAddress { get { return WebAddress + "trial/activate"; } }

        [SkipThis]
        public string ActivateNodelockedAddress { get { return WebAddress + "nodelocked/activate"; } }

        [SkipThis]
        public string LicenseFolder { get { return "License"; } }

        [SkipThis]
        public string TrialLicenseFolder { get { return "TrialLicense"; } }

        [SkipThis]
        public string LicenseFilename { get { return "license.lic"; } }

        [SkipThis]
        public string TrialLicenseFilename { get { return "trial.lic"; } }

        [SkipThis]
        public string TrialLicenseOrderNumber { get { return string.Empty; } }
    }
}
