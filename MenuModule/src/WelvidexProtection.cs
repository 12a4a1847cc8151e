/*
 * Checks a licence feature through the Welvidex protection library and can launch an external
 * editor. ValidateFeature records the feature name and hooks assembly resolution for the length of
 * the call. It then builds a shared ProtectionChecker the first time it runs and checks the
 * feature out with a fixed feature number. Show runs the editor, waits for it to close and drops
 * the cached checker, so the next validation creates a new one.
 */
using Welvidex.Protection.Managed;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.IO;
using System.Diagnostics;

namespace MenuModule
{
    public static partial class WelvidexProtection
    {
        # region Private Fields

        private static ProtectionChecker _checker;
        /// <summary>
        /// Sent with every check-out, whatever feature name the caller passes.
        /// </summary>
        private static readonly int FeatureNumber = 7000;

        # endregion Private Fields

        /// <summary>
        /// The feature the start checked, which the Licence menu checks again.
        /// </summary>
        public static string FeatureName { get; private set; }

        /// <returns>true if the detected module or solution is valid ; otherwise, false</returns>
        #region Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ValidateFeature(string appVersionYear, string featureName, bool doSilentCheck = false, string lang = "en")
        {
            bool returnValue = false;

            // Set before the try block, so the name is recorded even when the check-out fails or
            // throws.
            FeatureName = featureName;

            // The resolver is attached only while the protection types are loaded and used; the
            // finally block detaches it even on an exception, so repeated calls never stack
            // handlers.
            try
            {
                // Resolve the reference to assembly
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                // Only the first call, or the first after Show, builds the checker; until then the
                // appVersionYear and lang of later calls are ignored.
                initializeProtectionAPI(appVersionYear, lang);

                returnValue = _checker.CheckOut(featureName, FeatureNumber, doSilentCheck);
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            }

            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Show()
        {
            // Blocks the calling thread until the editor exits.
            Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86), "GO", "ModelEditor.exe")).WaitForExit();

            _checker = null;
        }

        #endregion Public Methods

        # region Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            char[] separators = new char[] { ',' };
            string ourStrongAssemblyName = args.Name.Split(separators).FirstOrDefault();
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (ourStrongAssemblyName == null)
            {
                return null;
            }

            if (ourStrongAssemblyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(58)
                || ourStrongAssemblyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(86)
                || ourStrongAssemblyName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(118))
            {
                // Each of the three accepted names is served by the same single file in the folder
                // of the executing assembly.
                string assemblyPath = Path.Combine(assemblyFolder, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(152));

                if (File.Exists(assemblyPath))
                {
                    Assembly myAssembly = Assembly.LoadFrom(assemblyPath);
                    return myAssembly;
                }
            }

            // A null result lets the runtime carry on with its usual load failure, both for names
            // not handled here and when the file is absent.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void initializeProtectionAPI(string appVersionYear, string lang = "en")
        {
            if (_checker != null)
            {
                return;
            }

            // The checker uses English unless lang equals one of the two compared values; null and
            // any other text keep English.
            LanguageCode languageCode = LanguageCode.English;

            if (lang != null)
            {
                if (lang == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(186))
                {
                    languageCode = LanguageCode.German;
                }
                else if (lang == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(194))
                {
                    languageCode = LanguageCode.French;
                }
            }

            _checker = new ProtectionChecker(appVersionYear, languageCode);
        }

        private partial class ProtectionChecker
        {

            // Qualified: the FlexPDE engine's namespace is also named WelvidexInfo.
            private Welvidex.Protection.Managed.WelvidexInfo _welvidexInfo;

            public ProtectionChecker(string appVersionYear, LanguageCode languageCode)
            {
                _welvidexInfo = new Welvidex.Protection.Managed.WelvidexInfo(appVersionYear, languageCode);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool CheckOut(string featureName, int featureNumber, bool doSilentCheck = false)
            {
                bool returnValue = false;

                // The result is the library's answer, passed through unchanged.
                returnValue = _welvidexInfo.CheckOut(featureName, featureNumber, doSilentCheck);

                return returnValue;
            }

        }

        #endregion
    }
}
