/*
 * Recomputes a soil's normative parameters from database tables whenever one of its inputs
 * changes: consolidation, moisture type, name, or the IL/ID state value. Each method opens its own
 * GeoDBEntities context from the shared static EntityConnectionString, so that string must be set
 * first. Rows are looked up through NormRowStore. Values are derived through NormCohesiveCalc,
 * NormNonCohesiveCalc and NormCommonCalc, and the results are written back into the GeoSoilEntity
 * passed by ref. ModifiedIDIL dispatches to ModifiedIL or ModifiedID, and ModifiedIL in turn calls
 * ModifiedConsolid, so one state change can refresh density, moisture, moduli, friction, cohesion
 * and capacities together.
 */
using System;
using System.Data.EntityClient;
using System.Linq;

namespace GeoSoilDatabase.DB.Norm
{
    public static class NormParameter
    {
        /// <summary>
        /// Every method here uses this as the connection string for a new GeoDBEntities context.
        /// While it equals string.Empty, the modifier methods return false or null without opening
        /// a connection. GetCapacityQ and GetCapacityT do not test it.
        /// </summary>
        public static string EntityConnectionString = string.Empty;

        /// <summary>
        /// ModifiedNormName uses this culture for its final user-soil lookup. ModifiedUserSoilName
        /// uses its own cultureDBName argument instead.
        /// </summary>
        public static LocalizationNameEnum CultureDBName = LocalizationNameEnum.GB_044;

        /// <summary>
        /// Modyfikacja parametru konsolidacja
        /// </summary>
        /// <param name="geoSoilEntity">Modyfikowany grunt</param>
        /// <param name="g_Consolid">Modyfikowane skojarzenie w bazie konsolidacji</param>
        public static bool ModifiedConsolid(ref GeoSoilEntity geoSoilEntity, string g_Consolid, double Sb)
        {
            // Returns true only when the cohesive property row exists and all derived values have
            // been written. On every false path the soil is left unchanged. Sb goes straight into
            // the friction coefficient calculation, and ModifiedIL passes 1.1 for it.
            bool result = false;

            // Only four fixed consolidation values read from ProtectedStrings are accepted. Any
            // other value, including null, returns false before a connection is opened.
            if (!(g_Consolid == ProtectedStrings.Get(21816) || g_Consolid == ProtectedStrings.Get(21822) || g_Consolid == ProtectedStrings.Get(21828) || g_Consolid == ProtectedStrings.Get(21810)))
                return result;

            if (EntityConnectionString == string.Empty)
            {
                return result;
            }

            using (GeoDBEntities conDB = new GeoDBEntities(EntityConnectionString))
            {
                try
                {
                    // The row found by the consolidation value supplies the consolidation index
                    // (beta) and the Poisson ratio used below.
                    CohesiveProperty row = NormRowStore.GetCohesivePropertyRow(g_Consolid, conDB);

                    result = false;

                    if (row != null)
                    {
                        // The order of these steps matters. E0 depends on the consolidation and
                        // the current G_IDIL. E and M0 are derived from E0, and M from M0 and
                        // beta. Mi combines Sb with FIU. Because G_IDIL is read here, callers must
                        // store the new state on the soil before calling, as ModifiedIL does.
                        double iL = geoSoilEntity.G_IDIL;
                        double beta = (double)row.ConsolidationIndex;
                        double poisson = (double)row.Poisson;
                        double E0 = NormCohesiveCalc.GetCohesiveE0(g_Consolid, iL);
                        double E = NormCommonCalc.GetE(E0, beta);
                        double M0 = NormCommonCalc.GetM0(E0, poisson);
                        double M = NormCommonCalc.GetM(M0, beta);
                        double FIU = NormCohesiveCalc.GetCohesiveFIU(row, iL);
                        double Mi = NormCommonCalc.GetMiFrictionCoef(Sb, FIU);
                        double C = NormCohesiveCalc.GetCohesiveC(row, iL);

                        geoSoilEntity.G_Consolid = g_Consolid;
                        geoSoilEntity.G_Beta = beta;
                        geoSoilEntity.G_Ni = poisson;
                        geoSoilEntity.G_Eo = E0;
                        geoSoilEntity.G_E = E;
                        geoSoilEntity.G_Mo = M0;
                        geoSoilEntity.G_M = M;
                        geoSoilEntity.G_FiU = FIU;
                        geoSoilEntity.G_Mi = Mi;
                        geoSoilEntity.G_Cu = C;
                        // The same cohesion value fills both G_Cu and G_C.
                        geoSoilEntity.G_C = C;

                        result = true;
                    }
                    else
                    {
                        result = false;
                    }

                    return result;
                }
                finally
                {
                    if (conDB != null)
                        conDB.Dispose();
                }
            }
        }

        /// <summary>
        /// Modyfikacja parametru rodzaj wilgotności
        /// </summary>
        /// <param name="geoSoilEntity">Modyfikowany grunt</param>
        /// <param name="g_MoistureType">Modyfikowane skojarzenie w bazie wilgotności</param>
        public static bool ModifiedMoistureType(ref GeoSoilEntity geoSoilEntity, string g_MoistureType)
        {
            // Sets the moisture type, then fills wet density and natural moisture from the
            // non-cohesive characteristics table. That row is found by soil group, soil state and
            // moisture ID together.
            bool result = false;

            // Only three fixed moisture values read from ProtectedStrings are accepted. Any other
            // value, or a missing connection string, returns false.
            if (EntityConnectionString == string.Empty || !(g_MoistureType == ProtectedStrings.Get(21834) || g_MoistureType == ProtectedStrings.Get(21864) || g_MoistureType == ProtectedStrings.Get(21884)))
                return result;

            using (GeoDBEntities conDB = new GeoDBEntities(EntityConnectionString))
            {
                try
                {
                    MoistureType moistureType = NormRowStore.GetMoistureTypeRow(g_MoistureType, conDB);

                    bool retValue = false;

                    // The soil state is chosen from the soil's current G_IDIL, with the flag set
                    // to false. ModifiedIL makes the same lookup but passes true.
                    SoilState soilState = NormCommonCalc.GetSoilState(conDB.SoilState, geoSoilEntity.G_IDIL, false);

                    if (soilState == null || moistureType == null)
                    {
                        return retValue;
                    }

                    string kod_grunt = geoSoilEntity.G_Group;

                    // An empty group code returns false before the characteristics lookup, so no
                    // field of the soil has been changed at that point.
                    if (kod_grunt == string.Empty)
                    {
                        return retValue;
                    }

                    CharactNonCohesive moistureTypeModifiedRow;
                    // The lookup key combines the group code, the state's StateID and the moisture
                    // type's MoistureID, each taken from the rows fetched above.
                    moistureTypeModifiedRow = (CharactNonCohesive)NormRowStore.GetCharactNonCohesiveRow(kod_grunt, (int)soilState.StateID, (int)moistureType.MoistureID, conDB);

                    geoSoilEntity.G_MoistureType = g_MoistureType;
                    geoSoilEntity.G_GammaD = (double)moistureTypeModifiedRow.WetDensity;
                    // Casting to long drops any fractional part of the stored moisture.
                    geoSoilEntity.G_NaturalMoisture = (long)moistureTypeModifiedRow.Moisture;

                    retValue = true;

                    return retValue;
                }
                finally
                {
                    if (conDB != null)
                        conDB.Dispose();
                }
            }
        }

        /// <summary>
        /// Modyfikacja parametru nazwa gruntu
        /// </summary>
        /// <param name="g_Name">Modyfikowane skojarzenie w odpowiedniej bazie gruntowej</param>
        public static GeoSoilEntity ModifiedName(string g_Name, LocalizationNameEnum cultureDBName)
        {
            // A missing connection string or an empty name gives null. PL_048 goes through the
            // full norm lookup chain; every other culture searches only the user-soil table for
            // that culture.
            if (EntityConnectionString == string.Empty)
                return null;

            if (g_Name == null || g_Name == string.Empty)
                return null;
            else if (cultureDBName == LocalizationNameEnum.PL_048)
                return ModifiedNormName(g_Name);
            else
                return ModifiedUserSoilName(g_Name, cultureDBName);
        }

        /// <summary>
        /// Tries four tables in a fixed order and returns the first match: special soils, user
        /// cohesive soils, user non-cohesive soils, then user soils for CultureDBName. A name
        /// present in more than one table therefore resolves to the earliest. If no table matches,
        /// it returns null.
        /// </summary>
        public static GeoSoilEntity ModifiedNormName(string g_Name)
        {
            if (EntityConnectionString == string.Empty)
                return null;

            if (g_Name == null || g_Name == string.Empty)
                return null;

            using (GeoDBEntities conDB = new GeoDBEntities(EntityConnectionString))
            {
                try
                {
                    SpecialSoil specialSoilRow = NormRowStore.GetSpecialSoilRow(g_Name, conDB);
                    if (specialSoilRow != null)
                    {
                        return (GeoSoilEntity)NormSpecialStore.Get(conDB, (int)specialSoilRow.SoilID);
                    }

                    UserCohesiveSoil userCohesiveSoilRow = NormRowStore.GetUserCohesiveSoilRow(g_Name, conDB);
                    if (userCohesiveSoilRow != null)
                    {
                        return (GeoSoilEntity)NormCohesiveStore.Get(conDB, (int)userCohesiveSoilRow.CohSoilID);
                    }

                    UserNonCohesiveSoil userNonCohesiveSoilRow = NormRowStore.GetUserNonCohesiveSoilRow(g_Name, conDB);
                    if (userNonCohesiveSoilRow != null)
                    {
                        return (GeoSoilEntity)NormNonCohesiveStore.Get(conDB, (int)userNonCohesiveSoilRow.NonCohSoilID);
                    }

                    // This step uses the static CultureDBName, not the culture that was passed to
                    // ModifiedName.
                    IUserSoil userSoilRow = NormRowStore.GetUserSoilRow(g_Name, conDB, CultureDBName);
                    if (userSoilRow != null)
                    {
                        return (GeoSoilEntity)NormUserStore.Get(conDB, (int)userSoilRow.UserSoilID, CultureDBName);
                    }

                    return null;
                }
                finally
                {
                    if (conDB != null)
                        conDB.Dispose();
                }
            }
        }

        //<summary>
        //Funkcja ustawia normowy grunt dla przekazanej nazwy, jej nazwy sztucznej albo symbolu
        //</summary>
        public static GeoSoilEntity ModifiedUserSoilName(string g_Name, LocalizationNameEnum cultureDBName)
        {
            if (EntityConnectionString == string.Empty)
                return null;

            if (g_Name == null || g_Name == string.Empty)
                return null;

            using (GeoDBEntities conDB = new GeoDBEntities(EntityConnectionString))
            {
                // The name, which may be its artificial name or its symbol, is resolved only
                // against the user-soil table for the given culture. The using block alone
                // disposes the context.
                IUserSoil userSoilRow = NormRowStore.GetUserSoilRow(g_Name, conDB, cultureDBName);

                if (userSoilRow == null)
                {
                    return null;
                }

                GeoSoilEntity retSoil = (GeoSoilEntity)NormUserStore.Get(conDB, (int)userSoilRow.UserSoilID, cultureDBName);

                return retSoil;
            }
        }

        /// <summary>
        /// Modyfikacja parametru stan gruntu IL
        /// </summary>
        /// <param name="geoSoilEntity">Modyfikowany grunt</param>
        /// <param name="g_IL">Modyfikowany stan gruntu IL</param>
        public static bool ModifiedIL(ref GeoSoilEntity geoSoilEntity, double IL)
        {
            // Finds the cohesive soil by G_Symbol and the soil state from IL, then writes wet
            // density, moisture and IL onto the soil. After that it reruns ModifiedConsolid with
            // the soil's existing G_Consolid. If ModifiedConsolid returns false, the density,
            // moisture and G_IDIL written before it stay changed and the capacities are not
            // updated.
            bool result = false;

            if (EntityConnectionString == string.Empty)
                return result;

            using (GeoDBEntities conDB = new GeoDBEntities(EntityConnectionString))
            {
                try
                {
                    string soilSymbol = geoSoilEntity.G_Symbol;

                    CohesiveSoil cohesiveSoilRow = NormRowStore.GetCohesiveSoilRow(soilSymbol, conDB);
                    if (cohesiveSoilRow == null)
                    {
                        return result;
                    }

                    int cohesiveSoil_SoilID = (int)cohesiveSoilRow.SoilID;

                    // The flag is true here, while ModifiedMoistureType passes false for the same
                    // state lookup.
                    SoilState soilState = NormCommonCalc.GetSoilState(conDB.SoilState, IL, true);
                    if (soilState == null)
                    {
                        return result;
                    }

                    int soilState_StateID = (int)soilState.StateID;

                    CharactCohesive result01 = (CharactCohesive)NormRowStore.GetCharactCohesiveRow(cohesiveSoil_SoilID, soilState_StateID, conDB);

                    geoSoilEntity.G_GammaD = (double)result01.WetDensity;
                    geoSoilEntity.G_NaturalMoisture = (long)result01.Moisture;

                    // ModifiedConsolid receives this fixed value as Sb for its friction
                    // coefficient.
                    Double d_gammaDPerMoisture = 1.1;

                    // G_IDIL must be stored before ModifiedConsolid runs, because that method
                    // reads it to compute E0, FIU and cohesion.
                    geoSoilEntity.G_IDIL = IL;

                    result = ModifiedConsolid(ref geoSoilEntity, geoSoilEntity.G_Consolid, d_gammaDPerMoisture);

                    if (result)
                    {
                        // The bool argument selects which capacity is computed: false gives Q and
                        // true gives T. GetCapacityQ and GetCapacityT use the same convention.
                        geoSoilEntity.G_CapacityQ = NormCohesiveCalc.GetCohesiveCapacityTQ(cohesiveSoilRow, IL, false);
                        geoSoilEntity.G_CapacityT = NormCohesiveCalc.GetCohesiveCapacityTQ(cohesiveSoilRow, IL, true);
                        result = true;
                    }

                    return result;
                }
                finally
                {
                    if (conDB != null)
                        conDB.Dispose();
                }
            }
        }

        /// <summary>
        /// Modyfikacja parametru wskaźnika porowatości
        /// </summary>
        /// <param name="geoSoilEntity">Modyfikowany grunt</param>
        /// <param name="g_ID">Modyfikowany wskaźnik porowatości</param>
        public static bool ModifiedID(ref GeoSoilEntity geoSoilEntity, double ID)
        {
            // Non-cohesive counterpart of ModifiedIL. It stores ID, refreshes the
            // moisture-dependent values, then derives moduli, friction and capacities from the
            // non-cohesive property and soil rows.
            bool result = false;

            if (EntityConnectionString == string.Empty)
                return result;

            using (GeoDBEntities conDB = new GeoDBEntities(EntityConnectionString))
            {
                string g_rodzaj_wilgotnosci = geoSoilEntity.G_MoistureType;

                // G_IDIL is set first so that ModifiedMoistureType reads the new value when it
                // picks the soil state. Its return value is not checked, so the steps below run
                // whether or not the moisture update succeeded.
                geoSoilEntity.G_IDIL = ID;

                ModifiedMoistureType(ref geoSoilEntity, g_rodzaj_wilgotnosci);

                string groupName = geoSoilEntity.G_Group;

                // The property row is looked up by group code. If it is missing, the method
                // returns false, but G_IDIL and possibly the moisture values have already been
                // changed.
                NonCohesiveProperty nonCohesiveRow = NormRowStore.GetNonCohesivePropertyRow(groupName, conDB);

                if (nonCohesiveRow == null)
                {
                    return result;
                }

                double beta = (double)nonCohesiveRow.ConsolidationIndex;
                double poisson = (double)nonCohesiveRow.Poisson;
                double E0 = NormNonCohesiveCalc.GetNonCohesiveE0(nonCohesiveRow, ID);
                double E = NormCommonCalc.GetE(E0, beta);
                double M0 = NormCommonCalc.GetM0(E0, poisson);
                double M = NormCommonCalc.GetM(M0, beta);
                double FIU_inRadian = NormNonCohesiveCalc.GetNonCohesiveFIU(nonCohesiveRow, ID);
                // This fixed 1.0 takes the place that Sb fills in ModifiedConsolid.
                double Sn = 1.0;
                double Mi = NormCommonCalc.GetMiFrictionCoef(Sn, FIU_inRadian);

                geoSoilEntity.G_Beta = beta;
                geoSoilEntity.G_Ni = poisson;
                geoSoilEntity.G_Eo = E0;
                geoSoilEntity.G_E = E;
                geoSoilEntity.G_Mo = M0;
                geoSoilEntity.G_M = M;
                geoSoilEntity.G_FiU = FIU_inRadian;
                geoSoilEntity.G_Mi = Mi;
                // Cohesion is set to zero. Unlike ModifiedConsolid, this method does not write
                // G_Cu or G_Consolid.
                geoSoilEntity.G_C = 0.0;

                // The result is true only when the non-cohesive soil row for G_Symbol exists. The
                // moduli and friction values above have already been written even when the result
                // is false.
                NonCohesiveSoil nonCohesiveSoilRow = NormRowStore.GetNonCohesiveSoilRow(geoSoilEntity.G_Symbol, conDB);
                if (nonCohesiveSoilRow != null)
                {
                    geoSoilEntity.G_CapacityQ = NormNonCohesiveCalc.GetNonCohesiveCapacityTQ(nonCohesiveSoilRow, ID, false);
                    geoSoilEntity.G_CapacityT = NormNonCohesiveCalc.GetNonCohesiveCapacityTQ(nonCohesiveSoilRow, ID, true);

                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Modyfikacja parametru stanu i rodzaju wilgotności gruntu
        /// </summary>
        /// <param name="geoSoilEntity">Modyfikowany grunt</param>
        /// <param name="g_IDIL">Modyfikowany stan i rodzaj wilgotności gruntu</param>
        public static bool ModifiedIDIL(ref GeoSoilEntity geoSoilEntity, double IDIL)
        {
            // Chooses which recalculation to run. If the ProtectedStrings.GetBoolean(40) flag is
            // set, ModifiedIL is always used. Otherwise one of four consolidation values leads to
            // ModifiedIL, and one of three moisture types leads to ModifiedID. Consolidation is
            // checked first, so a soil matching both takes the ModifiedIL path.
            bool result = false;

            if (ProtectedStrings.GetBoolean(40))
            {
                return ModifiedIL(ref geoSoilEntity, IDIL);
            }

            String consolid = geoSoilEntity.G_Consolid;

            if (consolid == ProtectedStrings.Get(21898) || consolid == ProtectedStrings.Get(21904) || consolid == ProtectedStrings.Get(21910) || consolid == ProtectedStrings.Get(21916))
            {
                return ModifiedIL(ref geoSoilEntity, IDIL);
            }

            String moistureType = geoSoilEntity.G_MoistureType;

            if (moistureType == ProtectedStrings.Get(21922) || moistureType == ProtectedStrings.Get(21952) || moistureType == ProtectedStrings.Get(21972))
            {
                return ModifiedID(ref geoSoilEntity, IDIL);
            }

            // This fallback branch stores IDIL on the soil directly. The two recalculation
            // branches above leave that to ModifiedIL and ModifiedID.
            geoSoilEntity.G_IDIL = IDIL;

            // The fallback always returns false, even though IDIL has been stored.
            return result;
        }

        /// <summary>
        /// Get value CapacityQ from database for given parameters
        /// </summary>
        /// <param name="soilSymbol">Name of soil</param>
        /// <param name="isCohesive">Is soil cohesive</param>
        /// <param name="IDIL">ID or IL parameter</param>
        public static double GetCapacityQ(String soilSymbol, bool isCohesive, double IDIL)
        {
            // Returns the Q capacity for the soil symbol. isCohesive selects both the table and
            // the calculation, so IDIL is read as IL for cohesive soils and as ID for non-cohesive
            // ones. If no row matches the symbol, it returns 0.
            double ret = 0;

            using (GeoDBEntities conDB = new GeoDBEntities(EntityConnectionString))
            {
                if (isCohesive)
                {
                    CohesiveSoil cohesiveSoilRow = NormRowStore.GetCohesiveSoilRow(soilSymbol, conDB);

                    if (cohesiveSoilRow != null)
                        ret = NormCohesiveCalc.GetCohesiveCapacityTQ(cohesiveSoilRow, IDIL, false);
                }
                else
                {
                    NonCohesiveSoil nonCohesiveSoilRow = NormRowStore.GetNonCohesiveSoilRow(soilSymbol, conDB);

                    if (nonCohesiveSoilRow != null)
                        ret = NormNonCohesiveCalc.GetNonCohesiveCapacityTQ(nonCohesiveSoilRow, IDIL, false);
                }
            }

            return ret;
        }

        /// <summary>
        /// Get value T capacity from database for given parameters
        /// </summary>
        /// <param name="soilSymbol">Name of soil</param>
        /// <param name="isCohesive">Is soil cohesive</param>
        /// <param name="IDIL">ID or IL parameter</param>
        public static double GetCapacityT(String soilSymbol, bool isCohesive, double IDIL)
        {
            // Same lookup as GetCapacityQ, but passes true to get the T capacity. If no row
            // matches the symbol, it returns 0.
            double ret = 0;

            using (GeoDBEntities conDB = new GeoDBEntities(EntityConnectionString))
            {
                if (isCohesive)
                {
                    CohesiveSoil cohesiveSoilRow = NormRowStore.GetCohesiveSoilRow(soilSymbol, conDB);

                    if (cohesiveSoilRow != null)
                        ret = NormCohesiveCalc.GetCohesiveCapacityTQ(cohesiveSoilRow, IDIL, true);
                }
                else
                {
                    NonCohesiveSoil nonCohesiveSoilRow = NormRowStore.GetNonCohesiveSoilRow(soilSymbol, conDB);

                    if (nonCohesiveSoilRow != null)
                        ret = NormNonCohesiveCalc.GetNonCohesiveCapacityTQ(nonCohesiveSoilRow, IDIL, true);
                }
            }

            return ret;
        }
    }
}
