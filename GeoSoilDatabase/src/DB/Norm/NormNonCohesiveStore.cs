/*
 * Builds a soil description record for one non-cohesive soil by chaining table lookups and then
 * deriving strength and stiffness values from them. The soil row supplies the group. The user row
 * supplies the density index, the moisture, the colour and the depth. The density index selects
 * the soil state. Group, state and moisture together select the characteristic row, and the group
 * alone selects the property row. Any lookup that yields nothing makes the whole result null, so
 * callers receive either a fully filled entity or nothing.
 */
using System;

namespace GeoSoilDatabase.DB.Norm
{
    public static class NormNonCohesiveStore
    {
        /// <summary>
        /// Returns null for a zero ID or for any missing row along the chain, before any entity is
        /// created.
        /// </summary>
        public static GeoSoilEntity Get(GeoDBEntities geoDBEntities, int soilID)
        {
            if (soilID == 0) return null;
            GeoSoilEntity geoSoilEntity = null;
            var nonCohesiveSoil = (NonCohesiveSoil)NormRowStore.GetNonCohesiveSoilRow(soilID, geoDBEntities);
            if (nonCohesiveSoil == null) return null;
            var nonCohesivePropertyGroup = (string)nonCohesiveSoil.Group;
            var userNonCohesiveSoil = (UserNonCohesiveSoil)NormRowStore.GetUserNonCohesiveSoilRow(soilID, geoDBEntities);
            // The user row's ID value becomes the density index that later drives the state
            // lookup, capacities, E0 and friction angle, so it must have a value.
            if (userNonCohesiveSoil == null || !userNonCohesiveSoil.ID.HasValue) return null;
            double densityIndex = userNonCohesiveSoil.ID.Value;
            var soilState = NormCommonCalc.GetSoilState(geoDBEntities.SoilState, densityIndex, false);
            var userNonCohesiveSoilMoistureID = (int)userNonCohesiveSoil.MoistureID.Value;
            var moistureType = (MoistureType)NormRowStore.GetMoistureTypeRow(userNonCohesiveSoilMoistureID, geoDBEntities);
            if (soilState == null || moistureType == null) return null;
            var soilStateStateID = (int)soilState.StateID;
            var moistureTypeMoistureType1 = (int)moistureType.MoistureID;
            // This lookup needs the group, state and moisture IDs already resolved above, which is
            // why it comes after both null checks.
            var charactNonCohesive = (CharactNonCohesive)NormRowStore.GetCharactNonCohesiveRow(nonCohesivePropertyGroup, soilStateStateID, moistureTypeMoistureType1, geoDBEntities);
            if (charactNonCohesive == null) return null;
            var nonCohesiveProperty = (NonCohesiveProperty)NormRowStore.GetNonCohesivePropertyRow(nonCohesivePropertyGroup, geoDBEntities);
            if (nonCohesiveProperty == null) return null;
            geoSoilEntity = new GeoSoilEntity();

            geoSoilEntity.G_IDIL = densityIndex;
            geoSoilEntity.G_Consolid = "";
            geoSoilEntity.G_IsVisible = userNonCohesiveSoil.Active.Value;
            geoSoilEntity.G_Name = userNonCohesiveSoil.Name;
            var colourR = (byte)userNonCohesiveSoil.ColourR.Value;
            var colourG = (byte)userNonCohesiveSoil.ColourG.Value;
            var colourB = (byte)userNonCohesiveSoil.ColourB.Value;
            geoSoilEntity.G_Color = NormCommonCalc.GetUserColor(colourR, colourG, colourB);
            geoSoilEntity.G_Zc = userNonCohesiveSoil.CriticalDepth.Value;
            geoSoilEntity.G_Group = nonCohesiveSoil.Group;
            geoSoilEntity.G_Type = nonCohesiveSoil.Type;
            geoSoilEntity.G_Symbol = nonCohesiveSoil.SoilSymbol;
            // The same capacity routine is called twice, with its last argument false for Q and
            // true for T.
            geoSoilEntity.G_CapacityQ = NormNonCohesiveCalc.GetNonCohesiveCapacityTQ(nonCohesiveSoil, densityIndex, false);
            geoSoilEntity.G_CapacityT = NormNonCohesiveCalc.GetNonCohesiveCapacityTQ(nonCohesiveSoil, densityIndex, true);
            geoSoilEntity.G_NaturalMoisture = charactNonCohesive.Moisture.Value;
            geoSoilEntity.G_GammaD = charactNonCohesive.WetDensity.Value;
            geoSoilEntity.G_CompSoil = soilState.SoilState1;
            geoSoilEntity.G_GammaS = nonCohesiveProperty.SoilSolidDensity.Value;
            double beta = nonCohesiveProperty.ConsolidationIndex.Value;
            double e0 = NormNonCohesiveCalc.GetNonCohesiveE0(nonCohesiveProperty, densityIndex);
            double poisson = nonCohesiveProperty.Poisson.Value;
            geoSoilEntity.G_Eo = e0;
            geoSoilEntity.G_Beta = beta;
            // E0 feeds E with beta and feeds M0 with Poisson's ratio, and M0 then feeds M, so E0
            // and M0 must be computed before these calls.
            geoSoilEntity.G_E = NormCommonCalc.GetE(e0, beta);
            double m0 = NormCommonCalc.GetM0(e0, poisson);
            geoSoilEntity.G_Mo = m0;
            geoSoilEntity.G_M = NormCommonCalc.GetM(m0, beta);
            geoSoilEntity.G_Ni = poisson;
            geoSoilEntity.G_FiU = NormNonCohesiveCalc.GetNonCohesiveFIU(nonCohesiveProperty, densityIndex);
            // Uses the friction angle assigned on the previous line, so these two assignments must
            // stay in this order.
            geoSoilEntity.G_Mi = NormCommonCalc.GetMiFrictionCoef(1, geoSoilEntity.G_FiU);
            // Both cohesion values are set to zero because this record describes a non-cohesive
            // soil.
            geoSoilEntity.G_Cu = 0;
            geoSoilEntity.G_C = 0;
            geoSoilEntity.G_MoistureType = (string)moistureType.MoistureType1;
            geoSoilEntity.G_CalcMet = Resource.Strings.CalcMet_MAN;
            geoSoilEntity.G_IsCohesive = false;
            var result = geoSoilEntity;
            return result;
        }
    }
}
