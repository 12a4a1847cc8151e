/*
 * Resolves the program's shared and working folder paths by passing every call to
 * SpecialFoldersHelper, adding the fixed working folder name "GeoSoil" where the helper needs one.
 */
using BIMCommonUtils;
using System.Runtime.CompilerServices;

namespace GeoSoilDatabase.DB.SpecialFolders
{
    public static class DataHelper
    {
        #region Общие данные по файлам
        public static string CommonFolderPath
        {
            // NoInlining on every accessor keeps each one a separate call that the JIT will not
            // fold into its callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return SpecialFoldersHelper.CommonFolderPath; }
        }
        public static string WorkingFolderName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "GeoSoil"; }
        }
        public static string WorkingFolderPath
        {
            // Recomputed on each read rather than cached, so it follows whatever the helper
            // returns at that moment.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return SpecialFoldersHelper.WorkingFolderPath(WorkingFolderName); }
        }
        #endregion

        #region Методы и вычисляемые поля

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPathInRelationToCommonFolder(string path)
        {
            return SpecialFoldersHelper.GetPathInRelationToCommonFolder(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPathInRelationToWorkingFolder(string path)
        {
            return SpecialFoldersHelper.GetPathInRelationToWorkingFolder(WorkingFolderName, path);
        }
        #endregion
    }
}
