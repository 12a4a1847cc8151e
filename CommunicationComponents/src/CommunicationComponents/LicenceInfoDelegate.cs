namespace CommunicationComponents
{
    /// <summary>
    /// Lets the host fill in the licence record that LicenseInfo hands out.
    /// </summary>
    public delegate void LicenceInfoDelegate(LicenseInfoRecord record);
}
