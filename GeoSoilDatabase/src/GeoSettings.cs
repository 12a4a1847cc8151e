/*
 * Keeps one lazily created shared settings object holding the database language, and maps culture
 * names to database localization values. Callers reach the language through GetThis; the static
 * mapping methods touch no instance state.
 */
using System;
using GeoSoilDatabase.DB;

namespace GeoSoilDatabase
{
	public class GeoSettings
	{
		private static GeoSettings instance;

		/// <summary>
		/// Stays GB_044 until a caller sets DatabaseLanguage.
		/// </summary>
		private LocalizationNameEnum databaseLanguage = LocalizationNameEnum.GB_044;

		private GeoSettings()
		{
		}

		public static GeoSettings GetThis
		{
			get
			{
				// Created on first access, so a language set once is seen by every later caller.
				if (GeoSettings.instance == null)
				{
					GeoSettings.instance = new GeoSettings();
				}
				return GeoSettings.instance;
			}
		}

		public LocalizationNameEnum DatabaseLanguage
		{
			get
			{
				return this.databaseLanguage;
			}
			set
			{
				this.databaseLanguage = value;
			}
		}

		public static LocalizationNameEnum GetEnumDBName(System.Globalization.CultureInfo cultureInfo)
		{
			LocalizationNameEnum result = LocalizationNameEnum.None;
			string obj = cultureInfo.Name;
			if (obj == null)
			{
				result = LocalizationNameEnum.None;
			}
			else if (obj.Equals("pl-PL"))
			{
				result = LocalizationNameEnum.PL_048;
			}
			else if (obj.Equals("en-US"))
			{
				result = LocalizationNameEnum.US_001;
			}
			else if (obj.Equals("fr-FR"))
			{
				result = LocalizationNameEnum.FR_033;
			}
			else if (obj.Equals("de-DE"))
			{
				result = LocalizationNameEnum.US_001;
			}
			// Names other than the four matched ones, such as "en-GB", fall through to None.
			return result;
		}

		/// <summary>
		/// Gives the same result as GetEnumDBName for every culture name.
		/// </summary>
		public static LocalizationNameEnum GetEnumDBName2(System.Globalization.CultureInfo cultureInfo)
		{
			LocalizationNameEnum result = LocalizationNameEnum.None;
			string text = cultureInfo.Name;
			if (text == null)
			{
				result = LocalizationNameEnum.None;
			}
			else if (text == "pl-PL")
			{
				result = LocalizationNameEnum.PL_048;
			}
			else if (text == "en-US")
			{
				result = LocalizationNameEnum.US_001;
			}
			else if (text == "fr-FR")
			{
				result = LocalizationNameEnum.FR_033;
			}
			else if (text == "de-DE")
			{
				result = LocalizationNameEnum.US_001;
			}
			return result;
		}
	}
}
