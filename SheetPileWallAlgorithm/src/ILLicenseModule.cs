/*
 * Sets up a runtime helper and then passes the newly built instance to an imported static hook;
 * InitializeRuntime can also be called on its own.
 */
using System.Runtime.CompilerServices;
using static ObfuscatorRuntime.BIMCommonUtilsHooks;

internal partial class ILLicenseModule
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ILLicenseModule()
    {
        InitializeRuntime();
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitializeRuntime()
    {
        PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
    }
}
