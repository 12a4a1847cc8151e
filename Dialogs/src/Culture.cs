using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using Microsoft.Win32;

namespace Dialogs
{
	/// <summary>Encapsulate all information required by custom culture selection operations.</summary>
	public static class Culture
	{
		#region Fields

		public static readonly char[] CultureSeparator = { '-' };
		public static readonly string en_US = "en-US";
		public static readonly string fr_FR = "fr-FR";
		public static readonly string pl_PL = "pl-PL";
		public static readonly string ru_RU = "ru-RU";

		public static readonly string UICultureRegValue = "UICulture";
		public static readonly string ReportCultureRegValue = "ReportCulture";
		public static readonly string NationalAnnexRegValue = "NationalAnnex";

		public static event EventHandler<CultureChangingEventArgs> CultureChanging;

		private static readonly string RegistryRootKey = "Software\\";
		private static readonly string RegistryProductKey = "LorneLia";
		private static readonly string RegistryCultureKey = "\\Culture";
		private static CultureInfo uiCulture = null;
		private static CultureInfo reportCulture = null;
		private static CultureInfo nationalAnnex = null;

		#endregion

		#region Actively Used Properties

		/// <summary>Gets or sets the culture used in the user interface</summary>
		public static CultureInfo CurrentCulture
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return GetCurrentCulture(CultureType.UICulture); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { SetCurrentCulture(value, CultureType.UICulture); }
		}

		/// <summary>Gets or sets the culture used in reports</summary>
		public static CultureInfo CurrentReportCulture
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return GetCurrentCulture(CultureType.ReportCulture); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { SetCurrentCulture(value, CultureType.ReportCulture); }
		}

		/// <summary>Gets or sets the culture of the national annex</summary>
		public static CultureInfo CurrentNationalAnnex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return GetCurrentCulture(CultureType.NationalAnnex); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { SetCurrentCulture(value, CultureType.NationalAnnex); }
		}

		/// <summary>Return the current culture. It is taken from the registry; 
		/// if the registry holds none, the initial culture is used</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CultureInfo GetCurrentCulture(CultureType cultureType)
		{
			#region Get the culture for the current type

			CultureInfo cultureInfo;

			if (cultureType == CultureType.UICulture)
			{
				// The first culture seen is cached and never overwritten afterwards, so it stays
				// the fallback for when the registry holds no value.
				if (uiCulture == null)
					uiCulture = CultureInfo.CurrentUICulture;
				// A registry value always takes precedence over the cached initial culture.
				cultureInfo = GetCultureFromRegistry(cultureType);
				if (cultureInfo == null)
					cultureInfo = uiCulture;
			}
			else if (cultureType == CultureType.ReportCulture)
			{
				if (reportCulture == null)
					reportCulture = CultureInfo.CurrentUICulture;
				cultureInfo = GetCultureFromRegistry(cultureType);
				if (cultureInfo == null)
					cultureInfo = reportCulture;
			}
			else if (cultureType == CultureType.NationalAnnex)
			{
				// The initial national annex is narrowed by GetSupportedCulture, which falls back
				// to en-US.
				if (nationalAnnex == null)
					nationalAnnex = GetSupportedCulture(CultureInfo.CurrentUICulture);
				cultureInfo = GetCultureFromRegistry(cultureType);
				if (cultureInfo == null)
					cultureInfo = nationalAnnex;
			}
			else
			{
				// An unknown CultureType also yields en-US.
				return CultureInfo.GetCultureInfo(en_US);
			}

			// en-US is the last resort whenever neither the registry nor the cache gives a
			// culture.
			if (cultureInfo == null)
				return CultureInfo.GetCultureInfo(en_US);
			return cultureInfo;
			#endregion
		}

		/// <summary>Set the current culture of the given type from a CultureInfo </summary>
		/// <param name="culture">CultureInfo to set as current</param>
		/// <param name="cultureType">Type of the culture to set</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetCurrentCulture(CultureInfo culture, CultureType cultureType)
		{
			if (cultureType == CultureType.UICulture)
			{
				if (uiCulture == null)
					uiCulture = CultureInfo.CurrentUICulture;
				// Only the UI culture is applied to the running thread; report culture and
				// national annex live only in the registry.
				Thread.CurrentThread.CurrentUICulture = culture;
			}
			else if (cultureType == CultureType.ReportCulture)
			{
				if (reportCulture == null)
					reportCulture = CultureInfo.CurrentUICulture;
			}
			else if (cultureType == CultureType.NationalAnnex)
			{
				if (nationalAnnex == null)
					nationalAnnex = GetSupportedCulture(CultureInfo.CurrentUICulture);
			}

			// The handler is copied to a local first, so a listener that unsubscribes on another
			// thread between the null check and the call cannot cause a NullReferenceException.
			var cultureChanging = CultureChanging;
			if (cultureChanging != null)
			{
				// The event args are built before the registry is written, so GetCurrentCulture
				// still returns the old value here and listeners see both the old and the new
				// culture.
				var cultureChangingEventArgs = new CultureChangingEventArgs(GetCurrentCulture(cultureType), culture, cultureType);

				cultureChanging(null, cultureChangingEventArgs);

				// A listener can veto the change; the registry then keeps the old value. For
				// UICulture the thread culture above has already been switched by this point.
				if (cultureChangingEventArgs.SkipChanges)
					return;
			}

			// The registry is the only store of the chosen culture; GetCurrentCulture reads it
			// back on every call, so a change shows up there only after this write succeeds.
			SetCultureInRegistry(culture, cultureType);
		}

		#endregion

		#region Other Culture-Related Methods

		/// <summary>Gets the culture used in the user interface for rendering text.</summary>
		/// <returns>The culture being used in the user interface for rendering text.</returns>
		public static CultureInfo CurrentUICulture
		{
			// This returns the culture cached at first use, not any later registry value, once
			// that cache has been filled.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return uiCulture ?? CurrentCulture; }
		}

		/// <summary>Return the current culture name. If it's not initialized yet, 
		/// it will be taken from the registry</summary>
		public static string CurrentCultureName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return GetCurrentCultureName(CultureType.UICulture); }
		}

		/// <summary>Return the current culture name. If it's not initialized yet, 
		/// it will be taken from the registry</summary>
		public static string CurrentReportCultureName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return GetCurrentCultureName(CultureType.ReportCulture); }
		}

		/// <summary>Return the current culture name. If it's not initialized yet, 
		/// it will be taken from the registry</summary>
		public static string CurrentNationalAnnexName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return GetCurrentCultureName(CultureType.NationalAnnex); }
		}

		/// <summary>Return the current culture name. If it's not initialized yet, 
		/// it will be taken from the registry</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetCurrentCultureName(CultureType cultureType)
		{
			var cultureInfo = GetCurrentCulture(cultureType);
			if (cultureInfo == null)
				return string.Empty;
			if (string.IsNullOrEmpty(cultureInfo.Name))
				return string.Empty;
			return cultureInfo.Name;
		}

		/// <summary>Get's the full name of the existing localized file, which corresponds to the desired culture.
		/// The culture name (and then its language part) is inserted before the extension of the file name.
		/// If no localized file exists, the unlocalized file is returned when it exists.
		/// </summary>
		/// <param name="folderName">Name of the folder wherein the unlocalized file is located.</param>
		/// <param name="fileName">Name of the unlocalized file. 
		/// Should be without the culture tags.</param>
		/// <param name="cultureType">Type of the culture to localize for</param>
		/// <returns>Localized file name, or an empty string if no file exists</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLocalizedFileName(string folderName, string fileName, CultureType cultureType)
		{
			string cultureName;
			string fileExtension;
			string fileNameWOExt;
			string localizedFileName;
			string[] cultureParts;

			// A null folder or a folder that does not exist yields an empty string rather than an
			// exception.
			if (folderName == null)
				return string.Empty;

			if (!Directory.Exists(folderName))
				return string.Empty;

			localizedFileName = Path.Combine(folderName, fileName);
			cultureName = GetCurrentCultureName(cultureType);

			// try localizing the fileName first and see if it exists as is
			if (!string.IsNullOrEmpty(cultureName))
			{
				fileNameWOExt = Path.GetFileNameWithoutExtension(fileName);
				fileExtension = Path.GetExtension(fileName);
				// For example, "Data.xml" with culture "fr-FR" becomes "Data.fr-FR.xml", because
				// ChangeExtension on "Data" appends the given text after a dot.
				localizedFileName = Path.Combine(folderName,
					Path.ChangeExtension(fileNameWOExt, cultureName + fileExtension));

				if (File.Exists(localizedFileName))
					return localizedFileName;
				else //try getting language part of culture
				{
					// The language part is tried next, e.g. "fr-FR" gives "fr" and so
					// "Data.fr.xml".
					cultureParts = cultureName.Split(CultureSeparator);
					if (cultureParts.Length > 0)
					{
						localizedFileName = Path.Combine(folderName,
							Path.ChangeExtension(fileNameWOExt, cultureParts[0] + fileExtension));

						if (File.Exists(localizedFileName))
							return localizedFileName;
					}
				}

				// Both localized names failed, so the search falls back to the unlocalized name in
				// the same folder.
				localizedFileName = Path.Combine(folderName, fileName);
			}

			// if localizing the fileName failed to produce an existing file than search the 
			// base folder for the file
			if (File.Exists(localizedFileName))
			{
				// The result is a full path that has been checked to exist.
				return localizedFileName;
			}
			else //no language-localized file was found, and no base file was found
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Get's the name of the localized resource name, which corresponds to the desired culture.
		/// Searches in the folder where the non-localized resourcename is located.
		/// </summary>
		/// <param name="resourceName">Name of the unlocalized resource location in the form: 
		/// ComponentName;component\FolderName\ResourceName. 
		/// Localized resource name will be in the same folder, with the culture name inserted before the extension.
		/// Should be without the culture tags.</param>
		/// <param name="cultureType">Type of the culture to localize for</param>
		/// <returns>Localized resource name</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLocalizedResourceName(string resourceName, CultureType cultureType)
		{
			string cultureName = GetCurrentCultureName(cultureType);
			string fExt, localizedResourceName, fileNameWOExt;
			string folderName;
			string[] cultureParts;

			// try localizing the resource name first and see if it exists as is
			if (!string.IsNullOrEmpty(cultureName))
			{
				folderName = Path.GetDirectoryName(resourceName);
				fileNameWOExt = Path.GetFileNameWithoutExtension(resourceName);
				fExt = Path.GetExtension(resourceName);
				// Same naming as for files, applied to a pack resource path, e.g.
				// "component\Folder\Text.xaml" with "pl-PL" gives
				// "component\Folder\Text.pl-PL.xaml".
				localizedResourceName = Path.Combine(folderName,
					Path.ChangeExtension(fileNameWOExt, cultureName + fExt));

				if (IsValidUriString(localizedResourceName))
					return localizedResourceName;
				else //try getting language part of culture
				{
					// The language part is tried next, e.g. "pl-PL" gives "pl".
					cultureParts = cultureName.Split(CultureSeparator);
					if (cultureParts.Length > 0)
					{
						localizedResourceName = Path.Combine(folderName,
							Path.ChangeExtension(fileNameWOExt, cultureParts[0] + fExt));

						if (IsValidUriString(localizedResourceName))
							return localizedResourceName;
					}
				}
			}

			// if localizing the resource name failed to produce an existing resource name than try the resource name (the last chance!)
			if (IsValidUriString(resourceName))
			{
				return resourceName;
			}

			return string.Empty;
		}

		#endregion

		#region Helper methods

		/// <summary>Return the given culture if it is one of the supported ones, 
		/// otherwise the default culture</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static CultureInfo GetSupportedCulture(CultureInfo cultureInfo)
		{
			if (cultureInfo == null)
				return CultureInfo.GetCultureInfo(en_US);
			String langInt = cultureInfo.Name;
			if (langInt == null)
				return CultureInfo.GetCultureInfo(en_US);
			if (langInt == en_US)
				return cultureInfo;
			else if (langInt == fr_FR)
				return cultureInfo;
			else if (langInt == pl_PL)
				return cultureInfo;
			return CultureInfo.GetCultureInfo(en_US);
		}

		//Resolve if the URI (or file with absolute or relative path) is valid:
		//http://stackoverflow.com/questions/929469/how-to-check-for-valid-uri-in-c
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsValidUriString(string uriString)
		{
			// The name is treated as a relative URI, resolved against the application's resources.
			var uri = new Uri(uriString, UriKind.Relative);

			try
			{
				// GetResourceStream throws IOException when the resource does not exist; the
				// exceptions caught below are turned into false.
				Application.GetResourceStream(uri);
				return true;
			}
			catch (ArgumentNullException)
			{
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (IOException)
			{
				return false;
			}
		}

		/// <summary>Return the culture of the given type stored in the registry, 
		/// or null if none is stored</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static CultureInfo GetCultureFromRegistry(CultureType cultureType)
		{
			try
			{
				using (RegistryKey parent = Registry.CurrentUser.OpenSubKey(CultureRegKey))
				{
					if (parent == null)
						return null;
					string currentCultureRegValue = GetCurrentCultureRegValue(cultureType);

					// GetValueKind throws when the value is missing; that exception is caught
					// below and leads to null.
					RegistryValueKind valueKind = parent.GetValueKind(currentCultureRegValue);

					// Only string values are accepted; any other kind counts as no stored culture.
					if (valueKind != RegistryValueKind.String)
						return null;
					var uiCultureFromRegistry = parent.GetValue(currentCultureRegValue, null) as string;
					if (string.IsNullOrEmpty(uiCultureFromRegistry))
						return null;
					// CreateSpecificCulture maps a neutral name such as "fr" to a specific culture
					// such as "fr-FR".
					return CultureInfo.CreateSpecificCulture(uiCultureFromRegistry);
				}
			}
			catch (Exception ex)
			{
				// All registry and culture errors are swallowed, so callers only ever see null.
				ex.GetBaseException();
			}
			return null;
		}

		/// <summary>Sets the current user culture in registry.</summary>
		/// <param name="culture">Culture to set.</param>
		/// <param name="cultureType">Type of the culture to set.</param>
		/// <returns>true on success else - false</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool SetCultureInRegistry(CultureInfo culture, CultureType cultureType)
		{
			try
			{
				// The key is opened writable; when it does not exist yet, it is created below.
				using (RegistryKey parent = Registry.CurrentUser.OpenSubKey(CultureRegKey, true))
				{
					string currentCultureRegValue = GetCurrentCultureRegValue(cultureType);
					if (parent == null)
					{
						using (var currentUserKey = Registry.CurrentUser.CreateSubKey(Culture.CultureRegKey))
						{
							// The created key is written only when it is not the HKEY_CURRENT_USER
							// root itself.
							if (currentUserKey != null && currentUserKey != Registry.CurrentUser)
							{
								// The culture name is stored as a string so that
								// GetCultureFromRegistry accepts it on reading.
								currentUserKey.SetValue(currentCultureRegValue, culture.Name, RegistryValueKind.String);
								return true;
							}
						}

						return false;
					}
					parent.SetValue(currentCultureRegValue, culture.Name, RegistryValueKind.String);
				}
				return true;
			}
			catch (Exception ex)
			{
				// Any failure is reported only as false; the caller ignores the result.
				ex.GetBaseException();
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetCurrentCultureRegValue(CultureType cultureType)
		{
			switch (cultureType)
			{
				case CultureType.UICulture:
					return UICultureRegValue;
				case CultureType.ReportCulture:
					return ReportCultureRegValue;
				case CultureType.NationalAnnex:
					return NationalAnnexRegValue;
				// An empty value name addresses the default value of the key.
				default:
					return string.Empty;
			}
		}

		public static string CultureRegKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The key path is built on each access from the root, product and culture segments
				// under HKEY_CURRENT_USER.
				StringBuilder stringBuilder = new StringBuilder(RegistryRootKey);
				stringBuilder.Append(RegistryProductKey);
				stringBuilder.Append(RegistryCultureKey);
				return stringBuilder.ToString();
			}
		}

		#endregion
	}
}
