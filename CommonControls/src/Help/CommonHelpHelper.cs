using System.IO;
using System.Windows.Forms;

namespace CommonControls.Help
{
    /// <summary>
    /// Helper class to assist in generically displaying .CHM files.
    /// </summary>
    public class CommonHelpHelper
    {
        /// <summary>
        /// Launches the help for a .CHM file.
        /// </summary>
        /// <param name="chmFile"></param>
        public static void ShowHelp(string chmFile)
        {
            try
            {
                // A missing file is skipped silently rather than reported, and the empty catch
                // below also swallows any failure from the help system.
                if (File.Exists(chmFile))
                {
                    // The hidden form only gives the help call an owner window, and creating its
                    // handle makes it usable without showing it.
                    Form form = new Form();
                    form.CreateControl();
                    // The "::" suffix makes the help viewer open this fixed topic inside the
                    // compiled help file.
                    System.Windows.Forms.Help.ShowHelp(form, chmFile + "::" + @"server_admin_client_setup.htm");
                }
            }
            catch
            {

            }
        }
    }
}
