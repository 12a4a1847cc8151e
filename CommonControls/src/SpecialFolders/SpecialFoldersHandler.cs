using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace CommonControls.SpecialFolders
{
    /// <summary>
    /// Wraps the shell call that maps a special-folder identifier to its path.
    /// </summary>
    public static class SpecialFoldersHandler
    {
        [DllImport("shfolder.dll", CharSet=CharSet.Auto)]
        static extern int SHGetFolderPath(IntPtr hwndOwner,int nFolder,
            IntPtr hToken,int dwFlags,
            System.Text.StringBuilder pszPath);
        /// <summary>
        /// Retrieve the path of the selected special folder
        /// </summary>
        /// <param name="folder">One of the SpecialFolderEx options</param>
        /// <returns>a path for the selected special folder</returns>
        public static string GetFolderPath(SpecialFolderEx folder)
        {
            System.Text.StringBuilder sb = null;
            string path = "";
            // The enum is integer-backed, so a cast can carry any int; reject values outside the
            // defined members before passing them to the shell.
            if (!Enum.IsDefined(typeof(SpecialFolderEx), folder))
                throw new ArgumentException("Invalid SpecialFolders enumeration used. Check value for argument 1. Remeber, it is an integer.(" + folder.ToString());
            //initialise the size of the buffer allocated to receive path
            sb = new StringBuilder(260);
            //call the function to get the path of the special folder
            SHGetFolderPath(IntPtr.Zero, (int)folder, IntPtr.Zero, 0, sb);
            //return the path
            path = sb.ToString();

            //check we have permissions to read path
            FileIOPermission f2 = new FileIOPermission(FileIOPermissionAccess.PathDiscovery, path);
            // Throws a SecurityException when the caller lacks path-discovery rights, so the path
            // is returned only to callers allowed to see it.
            f2.Demand();

            return path;
        }

    }
}
