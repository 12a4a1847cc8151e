using System.IO;

namespace BIMCommonUtils
{
    /// <summary>
    /// The company's folders: the common one of all users, and a working folder of each program
    /// in the user's documents.
    /// </summary>
    public static class SpecialFoldersHelper
    {
        public static string CommonFolderPath
        {
            get { return CommonFileUtils.GetAuthorFolder(); }
        }

        public static string WorkingFolderPath(string workingFolderName)
        {
            return CommonFileUtils.GetApplicationDocumentsFolder(workingFolderName);
        }

        public static string GetPathInRelationToCommonFolder(string path)
        {
            return Path.Combine(CommonFolderPath, path);
        }

        public static string GetPathInRelationToWorkingFolder(string workingFolderName, string path)
        {
            return Path.Combine(WorkingFolderPath(workingFolderName), path);
        }
    }
}
