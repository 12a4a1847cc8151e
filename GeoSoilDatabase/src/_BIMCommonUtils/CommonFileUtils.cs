/*
 * Builds per-user folder paths under a company-named folder in the Documents folder and creates
 * each level on demand. GetApplicationFolder delegates to GetApplicationDocumentsFolder, which
 * appends the application name to that company folder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using BIMCommonUtils.Texts;
using GeoSoilDatabase.Properties;

namespace _BIMCommonUtils
{
	public class CommonFileUtils
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string ApplicationDataFolderPath()
		{
			// The company name here comes from CommonPaths, not from Resources as in the Documents
			// path.
			string text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CommonPaths.CompanyName);
			CreateFolder(text);
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetApplicationFolder(string applicationName)
		{
			return GetApplicationDocumentsFolder(applicationName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string ApplicationDocumentsFolderPath()
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Resources.CompanyName);
			CreateFolder(path);
			return path;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetApplicationDocumentsFolder(string applicationName)
		{
			// Gives Documents\<company>\<applicationName>; the parent is already created by
			// ApplicationDocumentsFolderPath before this level is created.
			string path = Path.Combine(ApplicationDocumentsFolderPath(), applicationName);
			CreateFolder(path);
			return path;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CreateFolder(string path)
		{
			// Checking first means an existing folder is left untouched and only a missing one is
			// created.
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}
	}
}
