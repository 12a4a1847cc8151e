using System;
using System.Data.SQLite;
using System.IO;

namespace GeoSoilDatabase.DB
{
    /// <summary>
    /// Place of the soil catalogue: GeoDB.db in the program's folder, built from the GeoDB.sql
    /// shipped there when it is missing or older than the script.
    /// </summary>
    public static class LocationGeoDB
    {
        public const string DataBaseFileName = "GeoDB.db";

        public const string DataBaseScriptName = "GeoDB.sql";

        /// <summary>
        /// Connection string of the catalogue, "Data Source=" and its path, as GeoDBStore expects.
        /// </summary>
        public static string GetConnectionString()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string dbPath = Path.Combine(folder, DataBaseFileName);
            string scriptPath = Path.Combine(folder, DataBaseScriptName);

            if (!File.Exists(dbPath) || File.GetLastWriteTimeUtc(dbPath) < File.GetLastWriteTimeUtc(scriptPath))
            {
                // Built aside and moved in whole, so a failed build never leaves a half database.
                string tempPath = dbPath + ".tmp";
                File.Delete(tempPath);
                using (var connection = new SQLiteConnection("Data Source=" + tempPath))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(File.ReadAllText(scriptPath), connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                File.Delete(dbPath);
                File.Move(tempPath, dbPath);
            }

            return "Data Source=" + dbPath;
        }
    }
}
