/*
 * Builds company-named folder paths under the user's Documents folder or the machine-wide
 * application data folder, creating each folder if it is missing. Per-application folders go under
 * the user-level company folder. Every getter routes through CreateFolder, so callers receive a
 * path that exists on disk.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Runtime.CompilerServices;
using BIMCommonUtils.Texts;

namespace BIMCommonUtils
{
    public class CommonFileUtils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMachineSettingsFolder()
        {
            string machineSettingsFolder = "";
            // Uses CommonApplicationData, which is shared by all users of the machine, unlike the
            // per-user Documents root below.
            machineSettingsFolder = Path.Combine(
                Environment.GetFolderPath(
                Environment.SpecialFolder.CommonApplicationData),
                CommonPaths.CompanyName);

            CreateFolder(machineSettingsFolder);
            return machineSettingsFolder;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetApplicationFolder(string applicationName)
        {
            // Returns the same Documents-based path as GetApplicationDocumentsFolder.
            return GetApplicationDocumentsFolder(applicationName);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetUserSettingsFolder()
        {
            string applicationDataFolder = "";
            applicationDataFolder = Path.Combine(
                Environment.GetFolderPath(
                Environment.SpecialFolder.Personal), CommonPaths.CompanyName);

                CreateFolder(applicationDataFolder);
            return applicationDataFolder;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetApplicationDocumentsFolder(string applicationName)
        {
            string documentsFolder = "";
            // The result is Documents, then the company name, then applicationName.
            documentsFolder = Path.Combine(GetUserSettingsFolder(), applicationName);
            CreateFolder(documentsFolder);
            return documentsFolder;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateFolder(string path)
        {
            // Directory.Exists is false for a plain file, so CreateDirectory then throws
            // IOException.
            if (Directory.Exists(path)) return;
            var _ = Directory.CreateDirectory(path);
        }
    }
}
