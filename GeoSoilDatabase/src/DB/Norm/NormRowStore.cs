/*
 * Static helpers that each fetch at most one row from an entity set on a caller-supplied
 * GeoDBEntities context, matched by an id, a symbol, a name, a text column or several keys at
 * once. Every method follows the same path: build a filtered IQueryable, run Count on it, and only
 * when the count is above zero run First on it; otherwise return null. Nothing is cached or kept
 * between calls, so each call asks the store again, and the context's lifetime and disposal stay
 * with the caller. Parameter names are prefixed with the table and column the value is expected to
 * come from. One overload, GetUserSoilRow by name, chooses among three tables from a culture
 * value.
 */
namespace GeoSoilDatabase.DB.Norm
{
    using System.Linq;

    public static class NormRowStore
    {
        #region CohesiveSoil

        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers. Every lookup in
        /// this class carries the same attribute.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CohesiveSoil GetCohesiveSoilRow(int cohesiveSoil_soilID, GeoDBEntities geoDBEntities)
        {
            CohesiveSoil retValue;

            IQueryable<CohesiveSoil> q;

            // Where only builds the query; nothing reaches the store until Count or First is
            // called, and each of those runs its own query.
            q = geoDBEntities.CohesiveSoil.Where(w => w.SoilID == cohesiveSoil_soilID);

            // Count runs a first query just to test for a match, and First below runs a second
            // one. If the matching rows disappear between the two calls, First throws
            // InvalidOperationException instead of returning null.
            if (q.Count() > 0)
            {
                // No ordering is applied, so when several rows share this SoilID, which one comes
                // back is up to the provider.
                retValue = q.First();
            }
            else
            {
                // An unmatched id yields null rather than an exception, so callers must check the
                // result before using it.
                retValue = null;
            }

            return retValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CohesiveSoil GetCohesiveSoilRow(string cohesiveSoil_SoilSymbol, GeoDBEntities geoDBEntities)
        {
            CohesiveSoil retValue;

            IQueryable<CohesiveSoil> q;

            // Same two-query pattern as the id overload, keyed on the SoilSymbol text column. If
            // several rows share a symbol, only one of them is returned.
            q = geoDBEntities.CohesiveSoil.Where(w => w.SoilSymbol == cohesiveSoil_SoilSymbol);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion

        #region UserCohesiveSoil

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static UserCohesiveSoil GetUserCohesiveSoilRow(int cohesiveSoil_soilID, GeoDBEntities geoDBEntities)
        {
            UserCohesiveSoil retValue;

            IQueryable<UserCohesiveSoil> q;

            // Filters on CohSoilID. If several user rows carry the same value, only the first one
            // the provider yields is returned.
            q = geoDBEntities.UserCohesiveSoil.Where(w => w.CohSoilID == cohesiveSoil_soilID);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static UserCohesiveSoil GetUserCohesiveSoilRow(string name, GeoDBEntities geoDBEntities)
        {
            UserCohesiveSoil retValue;

            IQueryable<UserCohesiveSoil> q;

            // Matches the Name column exactly as passed. No trimming or normalising is done here.
            q = geoDBEntities.UserCohesiveSoil.Where(w => w.Name == name);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion

        #region CharactCohesive

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CharactCohesive GetCharactCohesiveRow(int cohesiveSoil_soilID, int soilState_StateID, GeoDBEntities geoDBEntities)
        {
            CharactCohesive retValue;

            IQueryable<CharactCohesive> q;

            // Both keys must match in the same row. A soil id with a state id that has no row
            // gives null, even when rows exist for that soil in other states.
            q = geoDBEntities.CharactCohesive.Where(w => (w.SoilID == cohesiveSoil_soilID) && (w.StateID == soilState_StateID));

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion

        #region CohesiveProperty

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CohesiveProperty GetCohesivePropertyRow(int userCohesiveSoil_TypeID, GeoDBEntities geoDBEntities)
        {
            CohesiveProperty retValue;

            IQueryable<CohesiveProperty> q;

            // Looks up by TypeID. The parameter name suggests the value comes from a
            // UserCohesiveSoil row.
            q = geoDBEntities.CohesiveProperty.Where(w => w.TypeID == userCohesiveSoil_TypeID);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CohesiveProperty GetCohesivePropertyRow(string userCohesiveSoil_ConsolidationType, GeoDBEntities geoDBEntities)
        {
            CohesiveProperty retValue;

            IQueryable<CohesiveProperty> q;

            // The text overload matches ConsolidationType. With duplicate values, the choice among
            // them is not fixed.
            q = geoDBEntities.CohesiveProperty.Where(w => w.ConsolidationType == userCohesiveSoil_ConsolidationType);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion

        #region NonCohesiveSoil

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static NonCohesiveSoil GetNonCohesiveSoilRow(int nonCohesiveSoil_soilID, GeoDBEntities geoDBEntities)
        {
            NonCohesiveSoil retValue;

            IQueryable<NonCohesiveSoil> q;

            // Mirrors the cohesive lookup: SoilID match, and null when no row has it.
            q = geoDBEntities.NonCohesiveSoil.Where(w => w.SoilID == nonCohesiveSoil_soilID);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static NonCohesiveSoil GetNonCohesiveSoilRow(string nonCohesiveSoil_SoilSymbol, GeoDBEntities geoDBEntities)
        {
            NonCohesiveSoil retValue;

            IQueryable<NonCohesiveSoil> q;

            // Keyed on SoilSymbol, with the same single-row, null-on-miss result.
            q = geoDBEntities.NonCohesiveSoil.Where(w => w.SoilSymbol == nonCohesiveSoil_SoilSymbol);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion
        #region UserNonCohesiveSoil

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static UserNonCohesiveSoil GetUserNonCohesiveSoilRow(int nonCohesiveSoil_soilID, GeoDBEntities geoDBEntities)
        {
            UserNonCohesiveSoil retValue;

            IQueryable<UserNonCohesiveSoil> q;

            // Filters on NonCohSoilID. Only one user row is returned even if several share the id.
            q = geoDBEntities.UserNonCohesiveSoil.Where(w => w.NonCohSoilID == nonCohesiveSoil_soilID);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static UserNonCohesiveSoil GetUserNonCohesiveSoilRow(string name, GeoDBEntities geoDBEntities)
        {
            UserNonCohesiveSoil retValue;

            IQueryable<UserNonCohesiveSoil> q;

            // Exact match on Name. A miss returns null.
            q = geoDBEntities.UserNonCohesiveSoil.Where(w => w.Name == name);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion

        #region MoistureType

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MoistureType GetMoistureTypeRow(int userNonCohesiveSoil_MoistureID, GeoDBEntities geoDBEntities)
        {
            MoistureType retValue;

            IQueryable<MoistureType> q;

            // MoistureID is the id that GetCharactNonCohesiveRow takes as its third key.
            q = geoDBEntities.MoistureType.Where(w => w.MoistureID == userNonCohesiveSoil_MoistureID);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MoistureType GetMoistureTypeRow(string moistureType, GeoDBEntities geoDBEntities)
        {
            MoistureType retValue;

            IQueryable<MoistureType> q;

            // The text of the moisture type sits in the MoistureType1 property, and the input
            // string is compared with that property.
            q = geoDBEntities.MoistureType.Where(w => w.MoistureType1 == moistureType);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion

        #region CharactNonCohesive

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CharactNonCohesive GetCharactNonCohesiveRow(string nonCohesiveSoil_Group, int soilState_StateID, int moistureType_MoistureID, GeoDBEntities geoDBEntities)
        {
            CharactNonCohesive retValue;

            IQueryable<CharactNonCohesive> q;

            // All three keys must match in one row: the group string, the state id and the
            // moisture id. For example, group G with state 2 and moisture 1 returns null unless a
            // row holds exactly that combination.
            q = geoDBEntities.CharactNonCohesive.Where(w => (w.Group == nonCohesiveSoil_Group) && (w.StateID == soilState_StateID) && (w.MoistureID == moistureType_MoistureID));

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion

        #region NonCohesiveProperty

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static NonCohesiveProperty GetNonCohesivePropertyRow(string nonCohesiveSoil_Group, GeoDBEntities geoDBEntities)
        {
            NonCohesiveProperty retValue;

            IQueryable<NonCohesiveProperty> q;

            // Keyed on the Group text rather than an id. This is the same group value used as the
            // first key of GetCharactNonCohesiveRow.
            q = geoDBEntities.NonCohesiveProperty.Where(w => w.Group == nonCohesiveSoil_Group);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SpecialSoil GetSpecialSoilRow(string name, GeoDBEntities geoDBEntities)
        {
            SpecialSoil retValue;

            IQueryable<SpecialSoil> q;

            // Returns a SpecialSoil matched by Name, with the same null-on-miss rule as the other
            // lookups.
            q = geoDBEntities.SpecialSoil.Where(w => w.Name == name);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion

        #region UserSoil

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IUserSoil GetUserSoilRow(string name, GeoDBEntities geoDBEntities, LocalizationNameEnum cultureDbName)
        {
            // Declared as the IUserSoil interface because the matched row may be a UserSoil, a
            // UserSoil033 or a UserSoil044, depending on the branch taken.
            IUserSoil retValue;

            IQueryable<UserSoil> q;
            IQueryable<UserSoil033> q_033;
            IQueryable<UserSoil044> q_044;

            // Set up front because no branch has an else that assigns. A culture value not covered
            // by the three conditions below skips every query and returns null.
            retValue = null;

            // PL_048 reads the UserSoil table.
            if (cultureDbName == LocalizationNameEnum.PL_048)
            {
                q = geoDBEntities.UserSoil.Where(w => w.Name == name);

                // When the count is zero, retValue keeps the null set above.
                if (q.Count() > 0)
                {
                    retValue = q.First();
                }
            }
            else if (cultureDbName == LocalizationNameEnum.FR_033)
            {
                // FR_033 reads UserSoil033 with the same name match.
                q_033 = geoDBEntities.UserSoil033.Where(w => w.Name == name);

                if (q_033.Count() > 0)
                {
                    retValue = q_033.First();
                }
            }
            else if (cultureDbName == default(LocalizationNameEnum)
                || cultureDbName == LocalizationNameEnum.US_001
                || cultureDbName == LocalizationNameEnum.GB_044)
            {
                // The enum's default value, US_001 and GB_044 all read UserSoil044. For example, a
                // call with US_001 and a name present only in UserSoil returns null.
                q_044 = geoDBEntities.UserSoil044.Where(w => w.Name == name);

                if (q_044.Count() > 0)
                {
                    retValue = q_044.First();
                }
            }

            // Every branch ends here, so the result is either one row from the chosen table or
            // null.
            return retValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static UserSoil GetUserSoilRow(int userSoil_soilID, GeoDBEntities geoDBEntities)
        {
            UserSoil retValue;

            IQueryable<UserSoil> q;

            // Unlike the name overload, this one takes no culture and always queries UserSoil by
            // UserSoilID.
            q = geoDBEntities.UserSoil.Where(w => w.UserSoilID == userSoil_soilID);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                retValue = null;
            }

            return retValue;
        }
        #endregion
        #region SoilState

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SoilState GetSoilStateRow(int stateID, GeoDBEntities geoDBEntities)
        {
            SoilState retValue;

            IQueryable<SoilState> q;

            // StateID is the same key the CharactCohesive and CharactNonCohesive lookups take as
            // their state parameter.
            q = geoDBEntities.SoilState.Where(w => w.StateID == stateID);

            if (q.Count() > 0)
            {
                retValue = q.First();
            }
            else
            {
                // An unknown state id returns null rather than throwing.
                retValue = null;
            }

            return retValue;
        }
        #endregion
    }
}
