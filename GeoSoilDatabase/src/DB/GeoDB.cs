/*
 * Wraps one SQLite soil table behind a single data adapter built from a stored select query, so
 * that reads, writes and schema changes all go through the same connection string. GetAllGrunty
 * fills a fresh DataTable that callers edit and then pass back to UpdateGrunty, AddColumnToGrunty
 * or AddRowToGrunty, which push the pending row changes back to the database. GetSoilCollection
 * reads the table again and maps each row onto a GeoSoilEntity by fixed column names. The
 * constructor must run InitializeData before any of these, since they all use the adapter it
 * creates.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;

namespace GeoSoilDatabase.DB
{
    /// <summary>
    /// Подключение к базе данных грунтов
    /// </summary>
    public class GeoDB
    {
        /// <summary>
        /// строка подключения
        /// </summary>
        private string connectionString = string.Empty;

        /// <summary>
        /// Shared by every read and write; created once in InitializeData and reused for the
        /// object's lifetime.
        /// </summary>
        private SQLiteDataAdapter DA_soils;

        /// <summary>
        /// Подключение к заданной базе данных
        /// </summary>
        /// <param name="connectionString">Строка подключения</param>
        public GeoDB(string connectionString)
        {
            this.connectionString = connectionString;
            InitializeData();
        }

        /// <summary>
        /// Иницилизация 
        /// </summary>
        private void InitializeData()
        {
            // The adapter holds only the connection string, so Fill and Update open and close
            // their own connection on each call.
            DA_soils = new SQLiteDataAdapter(Properties.Resources.SelectSoilLibrary, this.connectionString);

            // The builder is never used directly, but creating it registers it with the adapter,
            // which then generates the INSERT, UPDATE and DELETE commands that Update needs from
            // the select query.
            SQLiteCommandBuilder builder = new SQLiteCommandBuilder(DA_soils);
        }

        /// <summary>
        /// Получение таблицы грунтов из базы данных
        /// </summary>
        /// <returns>Таблица грунтов</returns>
        public DataTable GetAllGrunty()
        {
            DataTable soils = new DataTable("SoilLibrary");
            // Each call returns a new, unchanged table, so edits made in an earlier table are not
            // visible here until they are saved.
            DA_soils.Fill(soils);
            return soils;
        }

        /// <summary>
        /// Обновление грунтов в базе данных
        /// </summary>
        /// <param name="modifiedTable">Таблица изменённых грунов</param>
        public void UpdateGrunty(DataTable modifiedTable)
        {
            // Only rows whose state is Added, Modified or Deleted are sent, each as an INSERT,
            // UPDATE or DELETE; unchanged rows cost nothing.
            DA_soils.Update(modifiedTable);
        }

        public void AddColumnToGrunty(DataTable modifiedTable)
        {
            DataColumn column;
            column = new DataColumn();
            column.DataType = typeof(double);

            // If the table already has a column of this name, Columns.Add throws before the ALTER
            // runs, so the database is left untouched.
            column.ColumnName = "G_NaturalMoisture";

            // Update writes rows, not schema, so the column is added to the stored table as well.
            modifiedTable.Columns.Add(column);
            using (SQLiteConnection connection = new SQLiteConnection(this.connectionString))
            using (SQLiteCommand alter = new SQLiteCommand("ALTER TABLE SoilLibrary ADD COLUMN G_NaturalMoisture REAL", connection))
            {
                connection.Open();
                alter.ExecuteNonQuery();
            }
            // Runs after the ALTER so that any pending row changes are written against the widened
            // table.
            UpdateGrunty(modifiedTable);
        }

        /// <summary>
        /// Add row to the soil library and update it.
        /// </summary>
        /// <param name="modifiedTable">Modified table.</param>
        public void AddRowToGrunty(DataTable modifiedTable)
        {
            DataRow row;
            // NewRow gives a detached row with the table's schema, where columns without defaults
            // hold DBNull.
            row = modifiedTable.NewRow();
        
            // Adding the row marks it Added, which is what makes the following Update send it as
            // an INSERT.
            modifiedTable.Rows.Add(row);
            UpdateGrunty(modifiedTable);
        }

        /// <summary>
        /// Get soil library from internal database.
        /// </summary>
        /// <returns>Soil library.</returns>
        public GeoSoilCollection GetSoilCollection()
        {
            // Reads from the database again instead of using any table a caller is editing, so
            // only saved data is mapped.
            DataTable DataBase = this.GetAllGrunty();
            GeoSoilCollection geoSoilCollection = new GeoSoilCollection();

            for (int i = 0; i < DataBase.Rows.Count; i++)
            {
                GeoSoilEntity geoSoilEntity = new GeoSoilEntity();

                // Field<T> on a value type throws if the cell is DBNull, so each row needs a value
                // in every non-string column read below.
                geoSoilEntity.G_IsVisible = DataBase.Rows[i].Field<bool>("G_IsVisible");

                geoSoilEntity.G_GammaS = DataBase.Rows[i].Field<double>("Gamma_s");
                geoSoilEntity.G_NaturalMoisture = DataBase.Rows[i].Field<double>("Moisture_Natural");
                geoSoilEntity.G_M = DataBase.Rows[i].Field<double>("M0");
                geoSoilEntity.G_Mo = DataBase.Rows[i].Field<double>("M_0");
                geoSoilEntity.G_E = DataBase.Rows[i].Field<double>("E0");
                geoSoilEntity.G_FiU = DataBase.Rows[i].Field<double>("Fi_u");
                geoSoilEntity.G_Symbol = DataBase.Rows[i].Field<string>("Sym");
                geoSoilEntity.G_CapacityQ = DataBase.Rows[i].Field<double>("Q_bt");

                geoSoilEntity.G_CapacityT = DataBase.Rows[i].Field<double>("T_bt");
                geoSoilEntity.G_CompSoil = DataBase.Rows[i].Field<string>("CompSoil");
                
                geoSoilEntity.G_GammaMin = DataBase.Rows[i].Field<double>("Gamma_m");
                geoSoilEntity.G_GammaMax = DataBase.Rows[i].Field<double>("Gamma_b");
                geoSoilEntity.G_CalcMet = DataBase.Rows[i].Field<string>("Calc_met");
                geoSoilEntity.G_F = DataBase.Rows[i].Field<double>("f");
                geoSoilEntity.G_Type = DataBase.Rows[i].Field<string>("Type");
                geoSoilEntity.G_Name = DataBase.Rows[i].Field<string>("Name");
                geoSoilEntity.G_Consolid = DataBase.Rows[i].Field<string>("Consolid");
                geoSoilEntity.G_MoistureType = DataBase.Rows[i].Field<string>("Moisture_Type");
                geoSoilEntity.G_IDIL = DataBase.Rows[i].Field<double>("IL");

                geoSoilEntity.G_GammaD = DataBase.Rows[i].Field<double>("Gamma_d");
                geoSoilEntity.G_FrictionAngle2 = DataBase.Rows[i].Field<double>("Fi_II");
                geoSoilEntity.G_C = DataBase.Rows[i].Field<double>("C");
                geoSoilEntity.G_Cu = DataBase.Rows[i].Field<double>("Cu");
                geoSoilEntity.G_Mi = DataBase.Rows[i].Field<double>("mi");
                geoSoilEntity.G_Ni = DataBase.Rows[i].Field<double>("Ni");
                geoSoilEntity.G_Eo = DataBase.Rows[i].Field<double>("E_0");
                geoSoilEntity.G_Beta = DataBase.Rows[i].Field<double>("Beta");
                geoSoilEntity.G_qMax = DataBase.Rows[i].Field<double>("Q_max");


                geoSoilEntity.G_IsCohesive = DataBase.Rows[i].Field<bool>("IsCohesive");
                geoSoilEntity.G_Group = DataBase.Rows[i].Field<string>("Group");
                geoSoilEntity.G_Zc = DataBase.Rows[i].Field<double>("Zc");
                // SQLite integers come back as Int64, so the colour is read as a 64-bit value
                // rather than an int.
                geoSoilEntity.G_Color = DataBase.Rows[i].Field<Int64>("Color");

                geoSoilCollection.Add(geoSoilEntity);
            }

            return geoSoilCollection;
        }
    }
}
