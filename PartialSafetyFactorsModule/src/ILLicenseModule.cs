/*
 * Each construction runs the static setup hook first, then passes the new instance to
 * CheckProtection.
 */
using static ObfuscatorRuntime.ProtectionHooks;

internal partial class ILLicenseModule
{
    public ILLicenseModule()
    {
        InitializeProtection();
        CheckProtection(this);
    }

    internal static void InitializeProtection()
    {
        PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
    }
}
