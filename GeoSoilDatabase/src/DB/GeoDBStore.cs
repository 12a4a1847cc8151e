/*
 * Loads soil records from a SQLite database through an Entity Framework model and returns them as
 * a GeoSoilCollection. The constructor turns the caller's connection string into an entity
 * connection string and keeps it on the instance. It also copies that string and the culture code
 * into the static NormParameter settings, so building a store changes values shared by other code.
 * GetSoilCollection then opens a GeoDBEntities context with the stored string and maps each Grunty
 * row into a GeoSoilEntity.
 */
using GeoSoilDatabase.DB.Norm;
using System.Collections.Generic;
using System.Data.EntityClient;
using System.Data.SqlClient;

namespace GeoSoilDatabase.DB
{
    public class GeoDBStore
    {
        /// <summary>
        /// Строка подключения
        /// </summary>
        public string EntityConnectionString = string.Empty;

        /// <summary>
        /// Конструктор для работы с базой данных из внешнего файла
        /// </summary>
        /// <param name="connectionString">Строка подключения к базе данных SQLite</param>
        /// <param name="cultureDBName">
        /// Код идентификации языка базы данных.
        /// </param>
        public GeoDBStore(string connectionString, LocalizationNameEnum cultureDBName)
        {
            // The incoming string must have at least 12 characters, because
            // BuildConnectionStringFromConfig removes that many from its start; a shorter string
            // throws ArgumentOutOfRangeException here.
            this.EntityConnectionString = BuildConnectionStringFromConfig(connectionString);
            NormParameter.EntityConnectionString = EntityConnectionString;
            NormParameter.CultureDBName = cultureDBName;
        }

        //--<Область открытых методов>--
        /// <summary>
        /// Метод получения коллекции объектов класса GeoSoilCollection из базы данных
        /// </summary>
        /// <returns>коллекция объектов класса GeoSoilCollection</returns>
        public GeoSoilCollection GetSoilCollection()
        {
            GeoDBEntities dbEntities;
            GeoSoilCollection geoCollection;
            dbEntities = new GeoDBEntities(EntityConnectionString);
            geoCollection = new GeoSoilCollection();
            // If the Grunty table has no rows, the loop does nothing and an empty collection is
            // returned.
            foreach (var item in dbEntities.Grunty)
            {
                // Every column read through .Value must hold a value, because a null there throws
                // and stops the whole load. G_GammaD is filled from G_Gamma and G_Beta from G_Cni,
                // so these property names differ from the column names.
                var geoSoil = new GeoSoilEntity
                {
                    G_Ni = item.G_Ni.Value,
                    G_E = item.G_E.Value,
                    G_M = item.G_M.Value,
                    G_GammaMin = item.G_GammaMin.Value,
                    G_CalcMet = item.G_CalcMet,
                    G_Mo = item.G_Mo.Value,
                    G_Color = item.G_Color.Value,
                    G_GammaD = item.G_Gamma.Value,
                    G_GammaMax = item.G_GammaMax.Value,
                    G_CapacityT = item.G_CapacityT.Value,
                    G_CapacityQ = item.G_CapacityQ.Value,
                    G_FiU = item.G_FiU.Value,
                    G_FrictionAngle2 = item.G_FrictionAngle2.Value,
                    G_Eo = item.G_Eo.Value,
                    G_Zc = item.G_Zc.Value,
                    G_F = item.G_F.Value,
                    G_C = item.G_C.Value,
                    G_Cu = item.G_Cu.Value,
                    G_Mi = item.G_Mi.Value,
                    G_NaturalMoisture = item.G_NaturalMoisture.Value,
                    G_Beta = item.G_Cni.Value,
                    G_qMax = item.G_qMax.Value,
                    G_IsCohesive = item.G_IsCohesive.Value,
                    G_CompSoil = item.G_CompSoil,
                    G_Symbol = item.G_Symbol,
                    G_Group = item.G_Group,
                    G_Type = item.G_Type,
                    G_Name = item.G_Name,
                    G_Consolid = item.G_Consolid,
                    G_MoistureType = item.G_MoistureType,
                    G_IDIL = item.G_IDIL.Value,
                    G_GammaS = item.G_GammaS.Value
                };

                geoSoil.G_IsVisible = item.G_IsVisible.Value;
                geoCollection.Add(geoSoil);
            }
            return geoCollection;
        }

        /// <summary>
        /// Выполняет создание конфигурации подключения
        /// </summary>
        private string BuildConnectionStringFromConfig(string connectionString)
        {
            // Whatever the first 12 characters are, only the rest of the text is kept as the
            // SQLite data source.
            string sqliteProvider = connectionString.Remove(0, 12);
            string provider = "System.Data.SQLite";
            var sqlBuilder = new SqlConnectionStringBuilder();
            // The builder formats the value as a "Data Source=..." pair and quotes it if it
            // contains special characters.
            sqlBuilder.DataSource = sqliteProvider;
            string providerString = sqlBuilder.ToString();
            var embedded = "res://*/GeoDBModel.csdl|res://*/GeoDBModel.ssdl|res://*/GeoDBModel.msl";
            var entityBuilder = new EntityConnectionStringBuilder
            {
                Provider = provider,
                ProviderConnectionString = providerString,
                Metadata = embedded
            };
            // The result joins the provider name, the provider connection string and the metadata
            // paths into one entity connection string.
            return entityBuilder.ToString();
        }
        //--</Область открытых методов>--
    }
}
