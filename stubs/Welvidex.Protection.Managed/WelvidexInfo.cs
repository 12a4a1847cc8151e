// Stand-in for the outside licence library Welvidex.Protection.Managed, whose licence host (server or
// dongle) can't be had. It always refuses: no feature is ever checked out.
namespace Welvidex.Protection.Managed
{
    public enum LanguageCode
    {
        English,
        German,
        French
    }

    public class WelvidexInfo
    {
        public WelvidexInfo(string appVersionYear, LanguageCode languageCode)
        {
        }

        /// <summary>The licence host refuses every feature.</summary>
        public bool CheckOut(string featureName, int featureNumber, bool doSilentCheck)
        {
            return false;
        }
    }
}
