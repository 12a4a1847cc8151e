/*
 * Covers the Culture class in Dialogs. It tests the UI, report and national-annex cultures that it
 * keeps under a current-user registry key, the CultureChanging event whose handler can cancel a
 * change, and the search GetLocalizedFileName makes for culture-specific files. Each test deletes
 * that registry key and restores the thread's UI culture in finally, because Culture changes both.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using Dialogs;
using Microsoft.Win32;
using Xunit;

namespace LorneLia.Tests
{
    public class CultureTests
    {
        [Fact]
        public void CulturesAreStoredInTheRegistryAndAChangeCanBeVetoed()
        {
            CultureInfo threadCulture = Thread.CurrentThread.CurrentUICulture;
            // Passing false makes the delete pass silently when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(Culture.CultureRegKey, false);
            try
            {
                Assert.Equal(@"Software\LorneLia\Culture", Culture.CultureRegKey);

                // Nothing stored: the national annex falls back to a supported UI culture.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(Culture.pl_PL);
                Assert.Equal(Culture.pl_PL, Culture.CurrentNationalAnnexName);

                // Setting CurrentCulture also sets the thread's UI culture, and the report culture
                // lands in the registry value read back below.
                Culture.CurrentCulture = CultureInfo.GetCultureInfo(Culture.fr_FR);
                Culture.CurrentReportCulture = CultureInfo.GetCultureInfo(Culture.pl_PL);
                Culture.CurrentNationalAnnex = CultureInfo.GetCultureInfo(Culture.en_US);

                Assert.Equal(Culture.fr_FR, Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal(Culture.fr_FR, Culture.CurrentCultureName);
                Assert.Equal(Culture.pl_PL, Culture.CurrentReportCultureName);
                Assert.Equal(Culture.en_US, Culture.CurrentNationalAnnexName);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Culture.CultureRegKey))
                    Assert.Equal(Culture.pl_PL, key.GetValue(Culture.ReportCultureRegValue));

                CultureChangingEventArgs seen = null;
                // The handler records the event data and sets SkipChanges, which must leave the
                // report culture at pl-PL.
                System.EventHandler<CultureChangingEventArgs> veto = (sender, e) => { seen = e; e.SkipChanges = true; };
                Culture.CultureChanging += veto;
                try
                {
                    Culture.CurrentReportCulture = CultureInfo.GetCultureInfo(Culture.en_US);
                }
                finally
                {
                    // Removing the handler in finally stops the static event from vetoing later
                    // changes made elsewhere.
                    Culture.CultureChanging -= veto;
                }

                Assert.Equal(CultureType.ReportCulture, seen.CultureType);
                // The event carries both the culture in force and the one requested, so a handler
                // can judge the change from both.
                Assert.Equal(Culture.pl_PL, seen.PreviousCulture.Name);
                Assert.Equal(Culture.en_US, seen.NextCulture.Name);
                Assert.Equal(Culture.pl_PL, Culture.CurrentReportCultureName);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(Culture.CultureRegKey, false);
                Thread.CurrentThread.CurrentUICulture = threadCulture;
            }
        }

        [Fact]
        public void LocalizedFileIsChosenByCultureThenLanguageThenPlainName()
        {
            CultureInfo threadCulture = Thread.CurrentThread.CurrentUICulture;
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                // For fr-FR the search tries Report.fr-FR.rtf, then Report.fr.rtf, then
                // Report.rtf. Each file written below adds a more specific match, which must then
                // win.
                Culture.CurrentReportCulture = CultureInfo.GetCultureInfo(Culture.fr_FR);
                File.WriteAllText(Path.Combine(folder, "Report.rtf"), "");
                Assert.Equal(Path.Combine(folder, "Report.rtf"), Culture.GetLocalizedFileName(folder, "Report.rtf", CultureType.ReportCulture));

                File.WriteAllText(Path.Combine(folder, "Report.fr.rtf"), "");
                Assert.Equal(Path.Combine(folder, "Report.fr.rtf"), Culture.GetLocalizedFileName(folder, "Report.rtf", CultureType.ReportCulture));

                File.WriteAllText(Path.Combine(folder, "Report.fr-FR.rtf"), "");
                Assert.Equal(Path.Combine(folder, "Report.fr-FR.rtf"), Culture.GetLocalizedFileName(folder, "Report.rtf", CultureType.ReportCulture));

                // A missing file or a missing folder gives string.Empty rather than null or an
                // exception.
                Assert.Equal(string.Empty, Culture.GetLocalizedFileName(folder, "Missing.rtf", CultureType.ReportCulture));
                Assert.Equal(string.Empty, Culture.GetLocalizedFileName(Path.Combine(folder, "none"), "Report.rtf", CultureType.ReportCulture));
            }
            finally
            {
                Directory.Delete(folder, true);
                // Setting the report culture above wrote to the registry, so the key is removed
                // here as well.
                Registry.CurrentUser.DeleteSubKeyTree(Culture.CultureRegKey, false);
                Thread.CurrentThread.CurrentUICulture = threadCulture;
            }
        }
    }
}
