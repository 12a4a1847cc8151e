/*
 * Reads a version date from each of two SQLite database files and reports whether the dates are
 * equal. EqualDBVersions passes each path to GetDBVersionDate, which opens the file, runs a query
 * and keeps the last row's value as a string. CompareDBDate then parses both strings as DateTime
 * values and compares them.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GeoSoilDatabase.DB
{
	public static class GeoDBCompareVersion
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool EqualDBVersions(string existingDBPath, string newDBPath)
		{
			return CompareDBDate(GetDBVersionDate(existingDBPath), GetDBVersionDate(newDBPath));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetDBVersionDate(string dbPath)
		{
			string text = string.Empty;
			// The connection string is a looked-up prefix with the raw file path appended.
			using (SQLiteConnection sQLiteConnection = new SQLiteConnection(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(20590) + dbPath))
			{
				sQLiteConnection.Open();
				SQLiteCommand sQLiteCommand = new SQLiteCommand(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(20618), sQLiteConnection);
				// CloseConnection ties the connection's lifetime to the reader.
				SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
				List<string> list = new List<string>();
				while (sQLiteDataReader.Read())
				{
					list.Add(sQLiteDataReader[OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(20662)].ToString().Trim());
				}

				sQLiteDataReader.Close();
				sQLiteConnection.Close();
				// With no rows, text stays empty; with rows "a" then "b", the result is "b".
				if (list.Count > 0)
				{
					text = list.Last();
				}
			}

			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CompareDBDate(string existingDBVersionDate, string newVersionDate)
		{
			// DateTime.Parse uses the current culture and throws on an empty or unparsable string,
			// so a database that yields no rows makes EqualDBVersions throw rather than return
			// false.
			DateTime val = DateTime.Parse(existingDBVersionDate);
			DateTime val2 = DateTime.Parse(newVersionDate);
			return val == val2;
		}
	}
}
