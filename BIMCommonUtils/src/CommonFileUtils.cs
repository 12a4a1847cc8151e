/*
 * Builds folder paths under a company-named directory and creates any missing level before
 * returning, so callers get a path that exists. The public application lookups use the user's
 * Personal folder, while GetAuthorFolder uses the machine-wide common application data folder
 * instead.
 */
using System;
using System.IO;

namespace BIMCommonUtils
{
    public class CommonFileUtils
    {
        internal static string GetAuthorFolder()
        {
            string folderName = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                Texts.CommonPaths.CompanyName);
            CreateFolder(folderName);
            return folderName;
        }

        public static string GetApplicationFolder(string applicationName)
        {
            return GetApplicationDocumentsFolder(applicationName);
        }

        static string GetAuthorFolderInUserProfile()
        {
            string folderName = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Texts.CommonPaths.CompanyName);
            CreateFolder(folderName);
            return folderName;
        }

        public static string GetApplicationDocumentsFolder(string applicationName)
        {
            // If applicationName is empty, Path.Combine returns the company folder itself.
            string folderName = Path.Combine(GetAuthorFolderInUserProfile(), applicationName);
            CreateFolder(folderName);
            return folderName;
        }

        public static void CreateFolder(string path)
        {
            // Directory.CreateDirectory already accepts an existing folder and creates missing
            // parents, so this check only skips the call.
            if (Directory.Exists(path))
            {
                return;
            }
            Directory.CreateDirectory(path);
        }
    }
}
