// Stand-in for the obfuscator's pieces that CommonControls calls: the hidden constants of the XML
// store's search and the WPFWindow preparation hook. It holds none of the hidden values: each
// constant is an empty string, and the hook does nothing.

/// <summary>The hidden constants of XmlDBState's search paths.</summary>
public static class HKBEHKOCALBLDGICLMJPLFLAJNAMNBNIDNDC
{
    public static readonly string _23UaNrl2RoUjhc2uhgsK = string.Empty;
    public static readonly string _G2zOUb9Jw0tBEGlthuR0 = string.Empty;
    public static readonly string _Lu3tTFa5X2G1N5rPMlrK = string.Empty;
    public static readonly string _N9zYhxVO7XmDl1dLJM53 = string.Empty;
    public static readonly string _QPIgVHEL6fqec6kabN6n = string.Empty;
    public static readonly string _boPRM37nnOUFmZBGDyt8 = string.Empty;
    public static readonly string _hCXsNH85ulPLlIBRi8EU = string.Empty;
    public static readonly string _myNwihI12zOL1CaCoekR = string.Empty;
    public static readonly string _pL61vZkErwGTYEVwC0Je = string.Empty;
    public static readonly string _runyGElgmLRUVdCc3WBT = string.Empty;
    public static readonly string _ut0mLxXhKv4rZxdNXC6e = string.Empty;
    public static readonly string _x4UsOxsnDY36aHAWS9Wq = string.Empty;
}

namespace ObfuscatorRuntime
{
    /// <summary>Hooks that CommonControls' classes call on themselves.</summary>
    public static class CommonControlsHooks
    {
        /// <summary>The window preparation hook: nothing to prepare.</summary>
        public static void Prepare(object target)
        {
        }
    }
}
