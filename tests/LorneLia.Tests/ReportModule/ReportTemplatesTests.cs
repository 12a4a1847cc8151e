using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ReportModule.Report;
using Xunit;

namespace LorneLia.Tests
{
    public class ReportTemplatesTests
    {
        // The markers ReportService fills in every template.
        private static readonly string[] Markers =
        {
            "%MRK.BETAB%", "%MRK.COEFFPL%", "%MRK.CONCOMMENT%", "%MRK.DELTAA%", "%MRK.DESIGNAP%", "%MRK.Description%",
            "%MRK.ElementName%", "%MRK.FY%", "%MRK.GAMMAC%", "%MRK.GAMMAGM%", "%MRK.GAMMAGN%", "%MRK.GAMMAM0%",
            "%MRK.GAMMAPHI%", "%MRK.GAMMAQN%", "%MRK.GAMMARE%", "%MRK.H0%", "%MRK.HA%", "%MRK.HD%", "%MRK.KLAPRZ%",
            "%MRK.L1%", "%MRK.L2%", "%MRK.L3%", "%MRK.L4%", "%MRK.L5%", "%MRK.L6%", "%MRK.L7%", "%MRK.MMAX%",
            "%MRK.Nr1%", "%MRK.Nr2%", "%MRK.Nr22%", "%MRK.Nr3%", "%MRK.P1%", "%MRK.P2%", "%MRK.P3%", "%MRK.P4%",
            "%MRK.P5%", "%MRK.P6%", "%MRK.PK%", "%MRK.PROD%", "%MRK.ProjectName%", "%MRK.QK%", "%MRK.SFORCE%",
            "%MRK.T%", "%MRK.TYP%", "%MRK.WEL%", "%MRK.WMIN%", "%MRK.WMIN2%", "%MRK.WPL%", "%MRK.Wx%", "%MRK.Wy%",
            "%MRK.Wz%", "%MRK.ZWL%", "%MRK.ZWP%"
        };

        [Fact]
        public void EachPrintoutTemplateHoldsEveryMarkerOnceAndTheElevenTables()
        {
            Assembly assembly = typeof(TableElements).Assembly;
            foreach (string name in new[] { "Raport.rtf", "Raport_en-US.rtf", "Raport_pl-PL.rtf", "Raport_fr-FR.rtf" })
            {
                // Found as the parser and Save find it: the first resource whose name holds the file name.
                string resource = assembly.GetManifestResourceNames().First(n => n.Contains(name));
                string text;
                using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
                {
                    text = reader.ReadToEnd();
                }

                // The parser keeps only the first copy of a marker, so each stands once.
                var found = Regex.Matches(text, @"%MRK\.[^%]+%").Cast<Match>().Select(m => m.Value).OrderBy(m => m, System.StringComparer.Ordinal);
                Assert.Equal(Markers.OrderBy(m => m, System.StringComparer.Ordinal), found);
                // PrepareTables fills the tables 5 to 8 and 11; a table ends where a row is followed
                // by a paragraph outside it.
                Assert.Equal(11, Regex.Matches(text, @"\\row\s*\\pard(?!\\intbl)").Count);
            }
        }
    }
}
