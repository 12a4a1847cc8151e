/*
 * Builds a databases folder path under the machine-wide application data directory, inside a
 * GeoSoilDB subfolder, and creates that folder on disk before returning the path.
 */
using GeoSoilDatabase.DB.SpecialFolders;
using System;
using System.IO;
using System.Windows;
using GeoSoilDatabase;
using System.Runtime.CompilerServices;
namespace GeoSoilDatabase.DB
{
    public class FileUtil
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetApplicationDataBasesFolder()
        {
            string dataBasesFolderPath= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GeoSoilDB");
            // The last path segment comes from the ResourceGeoDB.DataBasesFolder resource, so
            // changing that value moves the returned folder.
            dataBasesFolderPath = Path.Combine(dataBasesFolderPath, ResourceGeoDB.DataBasesFolder);
            // Creating the folder here lets callers write into the returned path without checking
            // it first; if creation fails, an exception is thrown and no path is returned.
            CreateFolder(dataBasesFolderPath);
            return dataBasesFolderPath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static void CreateFolder(string path)
        {
            // Creation runs only when the folder is absent; an existing folder and its contents
            // are left as they are.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }


    }
}
