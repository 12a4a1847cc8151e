/*
 * Works out where the running application keeps its data, and registers file-type associations in
 * the Windows registry. The entry assembly's name is matched against AppType member names to pick
 * the application. A static map turns that type into a per-application folder name, and the entry
 * assembly name itself is used when the map has no entry. GetDataFolder joins the common
 * application-data folder, a company folder, that application or shared folder, and a subfolder
 * named after the requested kind. Register writes under HKEY_CLASSES_ROOT and only creates keys
 * that are not already there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BIMCommonUtils.Resources 
{
    public static class Workspace 
    {
        #region Public Fields

        public static readonly string CompanySubfolder = "Tinkoff";

        public static readonly string CommonAssemblyName = "BIMCommonUtils.dll";
        public static readonly string EC2AssemblyName = "StructureConstructor.dll";
        public static readonly string EC3AssemblyName = "SteelWorkshopForConstructor.dll";
        public static readonly string EC7AssemblyName = "EC7ForConstructor.dll";
        public static readonly string EC6AssemblyName = "EC6ForConstructor.dll";
        public static readonly string EC3SEAssemblyName = "SteelEditorForConstructor.dll";

        public static readonly string HelpExtension = Share.GetHelpExtension();
        public static readonly string WhiteSpace = " ";
        public static readonly string Underscore = "_";
        public static readonly string Dot = ".";
        public static readonly string Comma = ",";

        #endregion

        #region Private Fields

        /// <summary>
        /// Maps each known application type to the folder name used for its data. It is filled once
        /// by the static constructor, and AppType.Unknown has no entry.
        /// </summary>
        private static readonly Dictionary<AppType, string> sEnglishAssemblyNames = null;

        #endregion

        #region Demo Mode 

        public static bool IsEC2DemoMode = false;
        public static bool IsEC3DemoMode = false;
        public static bool IsEC7DemoMode = false;
        public static bool IsEC6DemoMode = false;
        public static bool IsEC3SEDemoMode = false;

        #endregion

        #region Registry Fields

        private static readonly string DefaultIcon = "DefaultIcon";
        /// <summary>
        /// Produces the usual "path,index" icon reference, e.g. "app.exe,0".
        /// </summary>
        private static readonly string cIconLine = "{0},{1}";
        private static readonly string Command = @"shell\open\command";
        /// <summary>
        /// The exe path is quoted, followed by a quoted "%1", which the shell replaces with the
        /// path of the file being opened.
        /// </summary>
        private static readonly string cHotkeyLine = "\"{0}\" \"%1\"";

        #endregion

        #region Types

        /// <summary>
        /// Projects, Templates, DataBase and AppDataRoot are per application; Common, Materials and
        /// Profiles share the BIMCommonUtils.dll folder; Help sits beside the executable.
        /// </summary>
        public enum SubFolderType
        {
            Common = 0,
            AppDataRoot = 1,
            Projects = 2,
            Templates = 3,
            Materials = 4,
            Profiles = 5,
            Help = 6,
            DataBase = 7,
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Static field initializers run in textual order before this body, so the assembly-name
        /// fields are already set when the map reads them.
        /// </summary>
        static Workspace() 
        {
            sEnglishAssemblyNames = new Dictionary<AppType, string>
                {
                    { AppType.EC2RC, EC2AssemblyName },
                    { AppType.EC3SC, EC3AssemblyName },
                    { AppType.EC7FD, EC7AssemblyName },
                    { AppType.EC6MS, EC6AssemblyName },
                    { AppType.EC3SE, EC3SEAssemblyName },
                };
        }

        #endregion

        #region Public Methods

        public static string GetDataFolder(SubFolderType subFolderType) 
        {
            string lCommonPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string lCompanyFolder = CompanySubfolder;
            string lSubfolder = string.Empty;
            string lFolderName = string.Empty;

            // For example, Projects under an EC2RC host gives CommonApplicationData, then the
            // company folder, then StructureConstructor.dll, then Projects.
            switch (subFolderType)
            {
                case SubFolderType.Projects:
                case SubFolderType.Templates:
                    lSubfolder = GetApplicationSubfolder();
                    lFolderName = subFolderType.ToString();
                    break;
                case SubFolderType.Common:
                    lSubfolder = CommonAssemblyName;
                    break;
                // Help drops the company and application parts and resolves to the executable's
                // folder plus "Help".
                case SubFolderType.Help:
                    lCommonPath = GetAppPath();
                    lCompanyFolder = string.Empty;
                    lSubfolder = string.Empty;
                    lFolderName = subFolderType.ToString();
                    break;
                case SubFolderType.AppDataRoot:
                    lSubfolder = GetApplicationSubfolder();
                    break;
                case SubFolderType.DataBase:
                    lSubfolder = GetApplicationSubfolder();
                    lFolderName = subFolderType.ToString();
                    break;
                case SubFolderType.Materials:
                case SubFolderType.Profiles:
                    lSubfolder = CommonAssemblyName;
                    lFolderName = subFolderType.ToString();
                    break;

                default:
                    throw new ArgumentOutOfRangeException("subFolderType");
            }

            // Path.Combine returns the first path unchanged when the second is empty, so kinds
            // with no folder name stop at the application or shared folder.
            string lResult = Path.Combine(lCommonPath, lCompanyFolder);
            lResult = Path.Combine(lResult, lSubfolder);
            lResult = Path.Combine(lResult, lFolderName);
            return lResult;
        }
        /// <summary>
        /// Returns the simple name of the entry assembly, without extension. It is empty when the
        /// process has no managed entry assembly, and an empty name matches no AppType.
        /// </summary>
        public static string GetApplicationName()
        {
            string lResult;

            Assembly lEntryAssembly = Assembly.GetEntryAssembly();
            if (lEntryAssembly != null)
            {
                lResult = lEntryAssembly.GetName().Name;
            }
            else
            {
                lResult = string.Empty;
            }

            return lResult;
        }
        /// <summary>
        /// Compares the name ordinally and case-sensitively with each enum member name, e.g. an
        /// entry assembly "EC3SC" gives AppType.EC3SC; anything else gives Unknown.
        /// </summary>
        public static AppType GetApplicationType()
        {
            string lEntryAssemblyName = GetApplicationName();
            Array lValues;

            lValues = Enum.GetValues(typeof(AppType));
            foreach (AppType lValue in lValues)
            {
                if (lEntryAssemblyName.Equals(lValue.ToString()))
                {
                    return lValue;
                }
            }

            return AppType.Unknown;
        }
        public static string GetApplicationSubfolder() 
        {
            AppType lApp = GetApplicationType();
            // Unknown, or any type missing from the map, makes the indexer throw
            // KeyNotFoundException. The catch then falls back to the entry assembly name, so a
            // host named MyTool gets a folder MyTool.
            try
            {
                return sEnglishAssemblyNames[lApp];
            }
            catch
            {
                return GetApplicationName();
            }
        }
        /// <summary>
        /// The directory holding the entry assembly's file; GetDataFolder uses it as the base for
        /// Help.
        /// </summary>
        public static string GetAppPath()
        {
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }
        public static string GetHelpFullName() 
        {
            return string.Empty;
        }

        /// <summary>
        /// An empty or null extension does nothing, and "abc" becomes ".abc" before use.
        /// </summary>
        public static void Register(string extension, string progId, string description, string executeable, string iconFile, int iconIdx)
        {
            if (string.IsNullOrEmpty(extension)) return;

            // extension MUST start with a dot
            if (extension[0] != Dot[0]) extension = Dot + extension;


            // Existing extension or ProgID keys are never overwritten. If the extension already
            // exists but the ProgID does not, the ProgID is still created, while the extension
            // keeps its old link. Any exception, such as missing write rights, ends the method
            // with no error.
            try
            {
                // set the extension to link to the progId
                using (var hKeyExtension = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension))
                    if (hKeyExtension == null)
                        using (var hKeyExtLinkTo = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(extension))
                            hKeyExtLinkTo.SetValue(string.Empty, progId);

                // link the progId and icons/commands etc.
                using (var hKeyProgId = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(progId))
                    if (hKeyProgId == null)
                        using (var hKeyDesc = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(progId))
                        {
                            // The default value of the ProgID key is the description text shown
                            // for the file type.
                            hKeyDesc.SetValue(string.Empty, description);

                            using (var hKeyIcon = hKeyDesc.CreateSubKey(DefaultIcon))
                                hKeyIcon.SetValue(string.Empty, String.Format(cIconLine, iconFile, iconIdx));

                            // Writes the open verb, so opening a file runs the executable with the
                            // file path as its argument.
                            using (var hKeyCommand = hKeyDesc.CreateSubKey(Command))
                                hKeyCommand.SetValue(string.Empty, string.Format(cHotkeyLine, executeable));
                        }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
