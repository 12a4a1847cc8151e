/*
 * Builds lists of soil definitions from the database for a given localization.
 * GetDefaultSoilCollection is the entry point. For PL_048 it first loads the norm soils referenced
 * by the GlobalSoilID table and then appends the user soils; for any other culture it returns just
 * the user soils. GetUserSoilCollection picks a user soil table by culture and turns each row's ID
 * into a soil through NormUserStore. Each of the two loaders opens its own GeoDBEntities context
 * from the connection string, so one PL_048 call opens two.
 */
using System;
using System.Linq;
using GeoSoilDatabase;
using GeoSoilDatabase.DB.Norm;

using System.Runtime.CompilerServices;

namespace GeoSoilDatabase.DB
{
    public static class GeoDBGlobalSoilID
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GeoSoilCollection GetUserSoilCollection(string entityConnectionString, LocalizationNameEnum cultureDbName)
        {

            // The result is an empty collection, not null, when the culture matches none of the
            // branches below.
            GeoSoilCollection customSoilCollection = new GeoSoilCollection();
            GeoDBEntities context = new GeoDBEntities(entityConnectionString);

            if (cultureDbName == LocalizationNameEnum.PL_048)
            {
                #region Norma

                foreach (var item in context.UserSoil)
                {
                    int userSoilID = (int)item.UserSoilID;
                    customSoilCollection.Add(NormUserStore.Get(context, userSoilID, LocalizationNameEnum.PL_048));
                }
                #endregion
            }
            else if (cultureDbName == LocalizationNameEnum.GB_044)
            {
                #region BS
                // This branch reads the same UserSoil044 table as the US branch and passes US_001
                // to the store, so GB_044 yields the same soils as US_001.
                foreach (var item in context.UserSoil044)
                {
                    int userSoilID = (int)item.UserSoilID;
                    customSoilCollection.Add(NormUserStore.Get(context, userSoilID, LocalizationNameEnum.US_001));
                }

                #endregion
            }
            else if (cultureDbName == LocalizationNameEnum.FR_033)
            {
                #region EN

                foreach (var item in context.UserSoil033)
                {

                    int userSoilID = (int)item.UserSoilID;
                    // Only this branch passes the caller's culture to the store unchanged.
                    customSoilCollection.Add(NormUserStore.Get(context, userSoilID, cultureDbName));
                }

                #endregion
            }
            else if (cultureDbName == 0 || cultureDbName == LocalizationNameEnum.US_001)
            {
                #region US

                // Zero, the enum's default value, is handled like US_001, so an unset culture
                // lands here.
                foreach (var item in context.UserSoil044)
                {
                    int userSoilID = (int)item.UserSoilID;
                    customSoilCollection.Add(NormUserStore.Get(context, userSoilID, LocalizationNameEnum.US_001));
                }
                #endregion
            }

            return customSoilCollection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GeoSoilCollection GetDefaultSoilCollection(string entityConnectionString, LocalizationNameEnum cultureDbName)
        {
            GeoSoilCollection defSoilCollection = null, userSoilCollection;

            if (cultureDbName == LocalizationNameEnum.PL_048)
            {
                #region globalTable

                defSoilCollection = GetDefaultNormSoilCollection(entityConnectionString);

                #endregion
            }

            // defSoilCollection is non-null only after the PL_048 branch has run; for every other
            // culture the user soils alone are returned.
            if (defSoilCollection == null)
            {
                defSoilCollection = GetUserSoilCollection(entityConnectionString, cultureDbName);
            }
            else
            {
                userSoilCollection = GetUserSoilCollection(entityConnectionString, cultureDbName);

                if (userSoilCollection != null && userSoilCollection.Count() > 0)
                {
                    // User soils are appended after the norm soils, so norm entries stay first in
                    // the list.
                    foreach (var item in userSoilCollection)
                    {
                        defSoilCollection.Add(item);//add custom
                    }
                }
            }
            return defSoilCollection;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GeoSoilCollection GetDefaultNormSoilCollection(string entityConnectionString)
        {

            GeoDBEntities context = 
                new GeoDBEntities
                    (entityConnectionString);
            GeoSoilCollection defSoilCollection = 
                new GeoSoilCollection();

            foreach (var item in context.GlobalSoilID)
            {
                // Id is reassigned before each test, and a zero ID means the row has no soil of
                // that kind.
                int Id = 0;

                // One row can add up to three soils, in the order cohesive, non-cohesive, special.
                // For example, a row with IDs 5, 0, 7 adds cohesive soil 5 and then special soil
                // 7.
                if ((Id = (int)item.CohesiveSoilID) != 0)//400 grunt spoisty
                {
                    defSoilCollection.Add(NormCohesiveStore.Get(context, Id));
                }
                if ((Id = (int)item.NonCohesiveSoilID) != 0)//300 grunt niespoisty
                {
                    defSoilCollection.Add(NormNonCohesiveStore.Get(context, Id));
                }
                if ((Id = (int)item.SpecialSoilID) != 0)// 500 grunt szczegolny
                {
                    defSoilCollection.Add(NormSpecialStore.Get(context, Id));
                }
            }
            return defSoilCollection;
        }
    }
}
