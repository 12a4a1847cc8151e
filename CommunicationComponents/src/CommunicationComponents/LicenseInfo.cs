/*
 * Builds license details on demand by giving a new empty record to the subscribers of a static
 * event, which fill it in.
 */
namespace CommunicationComponents
{
    public partial class LicenseInfo
    {
        public static LicenseInfoRecord GetLicenseInfo()
        {
            LicenseInfoRecord licenseInfoRecord;
            // With no subscriber this returns null, not an empty record.
            if (LicenseInfo.LicenseInfoEvent == null)
            {
                return null;
            }
            licenseInfoRecord = new LicenseInfoRecord();

            // Every subscribed handler receives this same record, so later handlers see earlier
            // changes.
            LicenseInfo.LicenseInfoEvent(licenseInfoRecord);
            return licenseInfoRecord;
        }
    
        public static event LicenceInfoDelegate LicenseInfoEvent;
    }
}
