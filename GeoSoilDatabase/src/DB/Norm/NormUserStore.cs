/*
 * Loads one user-defined soil row from a culture-specific table and maps it onto a new
 * GeoSoilEntity. Get returns null when the ID is zero, when the culture has no matching table
 * branch, or when no row has that ID. Otherwise it copies the row's numeric values and fills in
 * several derived fields. The soil-state and moisture names are looked up through NormRowStore,
 * and the friction coefficient and colour come from NormCommonCalc.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace GeoSoilDatabase.DB.Norm
{
    public static class NormUserStore
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GeoSoilEntity Get(GeoDBEntities geoDBEntities, int userSoilID, LocalizationNameEnum cultureDBName)
        {
            IUserSoil userSoil;
            GeoSoilEntity geoSoil = null;
            IQueryable<UserSoil> userSoils;
            IQueryable<UserSoil033> userSoils033;
            IQueryable<UserSoil044> userSoils044;

            if (userSoilID == 0)
            {
                return null;
            }

            userSoil = null;

            // Each culture reads its own table. Any culture not named in these branches leaves
            // userSoil null, so the method returns null.
            if (cultureDBName == LocalizationNameEnum.PL_048)
            {
                userSoils = geoDBEntities.UserSoil.Where(x => x.UserSoilID == userSoilID);
                // First runs only after Count finds a match, so a missing ID yields null instead
                // of an exception.
                if (userSoils.Count() > 0)
                {
                    userSoil = userSoils.First();
                }
            }
            else if (cultureDBName == LocalizationNameEnum.FR_033)
            {
                userSoils033 = geoDBEntities.UserSoil033.Where(x => x.UserSoilID == userSoilID);
                if (userSoils033.Count() > 0)
                {
                    userSoil = userSoils033.First<UserSoil033>();
                }
            }
            else if (cultureDBName == default(LocalizationNameEnum)
                || cultureDBName == LocalizationNameEnum.US_001
                || cultureDBName == LocalizationNameEnum.GB_044)
            {
                userSoils044 = geoDBEntities.UserSoil044.Where(x => x.UserSoilID == userSoilID);
                if (userSoils044.Count() > 0)
                {
                    userSoil = userSoils044.First<UserSoil044>();
                }
            }

            if (userSoil == null)
            {
                return geoSoil;
            }

            // Nullable columns below are read with .Value, so each must hold a value for this
            // mapping to succeed.
            geoSoil = new GeoSoilEntity();
            geoSoil.G_MoistureType = "";
            // "IL" is a starting value. Cohesive soils overwrite it with ConsolidationType, and
            // non-cohesive soils with a numeric SoilState overwrite it with "". A non-cohesive
            // soil whose SoilState is not numeric keeps "IL".
            geoSoil.G_Consolid = "IL";
            geoSoil.G_GammaS = userSoil.SoilSolidDensity.Value;
            geoSoil.G_GammaD = userSoil.WetDensity.Value;
            geoSoil.G_NaturalMoisture = userSoil.Moisture.Value;
            geoSoil.G_Ni = userSoil.Poisson.Value;
            geoSoil.G_M = userSoil.ConsolidometerModulus.Value;
            geoSoil.G_Mo = userSoil.InitialConsolidometerModulus.Value;
            geoSoil.G_Beta = userSoil.ConsolidationIndex.Value;
            geoSoil.G_E = userSoil.Young.Value;
            geoSoil.G_Eo = userSoil.InitialYoung.Value;
            geoSoil.G_FiU = userSoil.ShearAngle.Value;
            // Mi is derived from the shear angle just assigned, so G_FiU must be set before this
            // line.
            geoSoil.G_Mi = NormCommonCalc.GetMiFrictionCoef(1.0, geoSoil.G_FiU);
            geoSoil.G_Cu = userSoil.Cohesion.Value;
            // The single Cohesion column supplies both G_Cu and G_C.
            geoSoil.G_C = userSoil.Cohesion.Value;
            geoSoil.G_Type = userSoil.Type;
            geoSoil.G_Name = userSoil.Name;
            geoSoil.G_Symbol = userSoil.SoilSymbol;
            geoSoil.G_IsCohesive = userSoil.CohesiveSoil.Value;

            int soilStateID = 0;
            // SoilState is stored as text. If it does not parse as an integer, G_CompSoil is left
            // unset.
            if (int.TryParse(userSoil.SoilState, out soilStateID))
            {
                SoilState soilState = NormRowStore.GetSoilStateRow(soilStateID, geoDBEntities);
                if (soilState != null)
                {
                    geoSoil.G_CompSoil = soilState.SoilState1;
                }
            }

            if (geoSoil.G_IsCohesive)
            {
                geoSoil.G_MoistureType = "";
                geoSoil.G_Consolid = userSoil.ConsolidationType;
                if (geoSoil.G_Consolid == string.Empty)
                {
                    geoSoil.G_Consolid = "";
                }
            }
            else
            {
                int moistureID = 0;
                // Non-cohesive soils reuse the same SoilState text, here as a moisture-type ID
                // rather than a soil-state ID.
                if (int.TryParse(userSoil.SoilState, out moistureID))
                {
                    MoistureType moistureType = NormRowStore.GetMoistureTypeRow(moistureID, geoDBEntities);
                    geoSoil.G_MoistureType = moistureType.MoistureType1;
                    geoSoil.G_Consolid = "";
                }
            }

            geoSoil.G_IDIL = userSoil.IL_S_ID.Value;
            geoSoil.G_IsVisible = userSoil.Active.Value;
            geoSoil.G_Color = NormCommonCalc.GetUserColor((byte)userSoil.ColourR.Value, (byte)userSoil.ColourG.Value, (byte)userSoil.ColourB.Value);

            string geoMethodType = userSoil.GeoMethodType;
            // A null or empty method type falls back to "PISSM", so G_CalcMet is never empty.
            if (geoMethodType == null || geoMethodType == string.Empty)
            {
                geoMethodType = "PISSM";
            }

            geoSoil.G_CalcMet = geoMethodType;
            geoSoil.G_CapacityQ = userSoil.PileEndCapacity.Value;
            geoSoil.G_CapacityT = userSoil.PileSurfCapacity.Value;
            geoSoil.G_Group = string.Empty;
            geoSoil.G_Zc = userSoil.CriticalDepth.Value;

            return geoSoil;
        }
    }
}
