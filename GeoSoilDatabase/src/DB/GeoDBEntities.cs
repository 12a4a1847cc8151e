/*
 * Serves each table of the SQLite soil catalogue as an in-memory IQueryable of its entity class.
 * The constructor reduces the given connection string to its SQLite part. Each typed property
 * calls Set<T>, which on first use reads every row of the table named after T, fills new T objects
 * by matching column names to property names, and caches the list for the rest of the context's
 * life. Dispose only empties that cache, and IUserSoil gives the user-soil row classes one common
 * shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.EntityClient;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;

namespace GeoSoilDatabase.DB
{
    /// <summary>
    /// Data context of the soil catalogue (GeoDB.db). The project's Entity Framework v1 model of
    /// this name cannot run under Mono, whose System.Data.Entity carries none of the EDM schema
    /// resources, so each entity set is read from its SQLite table with plain ADO.NET and queried
    /// in memory. Columns carry the names of the entity properties.
    /// </summary>
    public class GeoDBEntities : IDisposable
    {
        /// <summary>
        /// The SQLite connection string that each first read of a table opens a fresh connection
        /// with.
        /// </summary>
        private readonly string connectionString;

        /// <summary>
        /// One cached list per entity type, held as a LINQ-to-objects queryable, so queries run in
        /// memory and rows written to the database after the first read are not seen by this
        /// context.
        /// </summary>
        private readonly Dictionary<Type, IQueryable> sets = new Dictionary<Type, IQueryable>();

        /// <param name="connectionString">An entity connection string, as GeoDBStore builds it, or a SQLite one.</param>
        public GeoDBEntities(string connectionString)
        {
            // When the parsed string carries no provider connection string, the whole given string
            // is used unchanged; otherwise only its provider part reaches SQLite.
            var entityBuilder = new EntityConnectionStringBuilder(connectionString);
            this.connectionString = string.IsNullOrEmpty(entityBuilder.ProviderConnectionString) ? connectionString : entityBuilder.ProviderConnectionString;
        }

        /// <summary>
        /// Only the first call of each property touches the database; every later call returns the
        /// same cached queryable.
        /// </summary>
        public IQueryable<Grunty> Grunty { get { return Set<Grunty>(); } }
        public IQueryable<GlobalSoilID> GlobalSoilID { get { return Set<GlobalSoilID>(); } }
        public IQueryable<CohesiveSoil> CohesiveSoil { get { return Set<CohesiveSoil>(); } }
        public IQueryable<UserCohesiveSoil> UserCohesiveSoil { get { return Set<UserCohesiveSoil>(); } }
        public IQueryable<CharactCohesive> CharactCohesive { get { return Set<CharactCohesive>(); } }
        public IQueryable<CohesiveProperty> CohesiveProperty { get { return Set<CohesiveProperty>(); } }
        public IQueryable<NonCohesiveSoil> NonCohesiveSoil { get { return Set<NonCohesiveSoil>(); } }
        public IQueryable<UserNonCohesiveSoil> UserNonCohesiveSoil { get { return Set<UserNonCohesiveSoil>(); } }
        public IQueryable<CharactNonCohesive> CharactNonCohesive { get { return Set<CharactNonCohesive>(); } }
        public IQueryable<NonCohesiveProperty> NonCohesiveProperty { get { return Set<NonCohesiveProperty>(); } }
        public IQueryable<MoistureType> MoistureType { get { return Set<MoistureType>(); } }
        public IQueryable<SoilState> SoilState { get { return Set<SoilState>(); } }
        public IQueryable<SpecialSoil> SpecialSoil { get { return Set<SpecialSoil>(); } }
        public IQueryable<UserSoil> UserSoil { get { return Set<UserSoil>(); } }
        public IQueryable<UserSoil033> UserSoil033 { get { return Set<UserSoil033>(); } }
        public IQueryable<UserSoil044> UserSoil044 { get { return Set<UserSoil044>(); } }

        /// <summary>
        /// Reads the table named as the entity type once per context, in StateID/ID order of the
        /// table's rows.
        /// </summary>
        private IQueryable<T> Set<T>() where T : new()
        {
            IQueryable set;
            if (!sets.TryGetValue(typeof(T), out set))
            {
                var rows = new List<T>();
                using (var connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                    // The table name is the type's simple name in brackets, so UserSoil033 reads
                    // its own table rather than UserSoil's; rows come back in rowid order.
                    using (var command = new SQLiteCommand("SELECT * FROM [" + typeof(T).Name + "] ORDER BY rowid", connection))
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var row = new T();
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                // GetProperty matches the column name exactly and
                                // case-sensitively. A column with no such public property is
                                // skipped, and a NULL leaves the property at its default: null for
                                // nullable types, 0 for plain long.
                                var property = typeof(T).GetProperty(reader.GetName(i));
                                if (property == null || reader.IsDBNull(i))
                                {
                                    continue;
                                }
                                // Nullable properties convert to their underlying type, e.g. an
                                // integer column holding 1 set into a bool? becomes true, and the
                                // invariant culture keeps text-to-number conversion apart from the
                                // user's locale. A value that cannot convert throws before
                                // anything is cached, so the next access reads the table again.
                                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                                property.SetValue(row, Convert.ChangeType(reader.GetValue(i), type, CultureInfo.InvariantCulture), null);
                            }
                            rows.Add(row);
                        }
                    }
                }
                set = rows.AsQueryable();
                sets[typeof(T)] = set;
            }
            // The cast holds because each entry is stored under its own element type.
            return (IQueryable<T>)set;
        }

        public void Dispose()
        {
            // Each read already closed its connection, so only the cache is dropped and a later
            // property access reads the table anew.
            sets.Clear();
        }
    }

    /// <summary>
    /// A user soil row of one of the regional user-soil tables (UserSoil, UserSoil033, UserSoil044).
    /// </summary>
    public interface IUserSoil
    {
        long UserSoilID { get; set; }
        string Name { get; set; }
        string Type { get; set; }
        string SoilSymbol { get; set; }
        string SoilState { get; set; }
        string ConsolidationType { get; set; }
        string GeoMethodType { get; set; }
        bool? CohesiveSoil { get; set; }
        bool? Active { get; set; }
        double? SoilSolidDensity { get; set; }
        double? WetDensity { get; set; }
        double? Moisture { get; set; }
        double? Poisson { get; set; }
        double? ConsolidometerModulus { get; set; }
        double? InitialConsolidometerModulus { get; set; }
        double? ConsolidationIndex { get; set; }
        double? Young { get; set; }
        double? InitialYoung { get; set; }
        double? ShearAngle { get; set; }
        double? Cohesion { get; set; }
        double? IL_S_ID { get; set; }
        double? PileEndCapacity { get; set; }
        double? PileSurfCapacity { get; set; }
        double? CriticalDepth { get; set; }
        long? ColourR { get; set; }
        long? ColourG { get; set; }
        long? ColourB { get; set; }
    }
}
