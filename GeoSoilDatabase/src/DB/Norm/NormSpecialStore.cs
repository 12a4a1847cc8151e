/*
 * Builds a GeoSoilEntity from the first SpecialSoil row with the given SoilID. It copies nullable
 * database values into doubles and derives the friction coefficient from the shear angle. It fills
 * the soil state and moisture type through NormRowStore lookups. It returns null for a zero ID or
 * when no row matches.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using GeoSoilDatabase.DB;
namespace GeoSoilDatabase.DB.Norm
{
	public static class NormSpecialStore
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GeoSoilEntity Get(GeoDBEntities geoDBEntities, int soilID)
		{
			// A zero ID returns null before the database is queried.
			if (soilID == 0)
			{
				return null;
			}
			SpecialSoil specialSoil = null;
			GeoSoilEntity geoSoilEntity = null;
			IQueryable<SpecialSoil> query = geoDBEntities.SpecialSoil.Where(t => t.SoilID == soilID);
			// With no matching row, specialSoil stays null and null is returned; with several,
			// only the first is used.
			if (query.Count() > 0)
			{
				specialSoil = query.First();
			}
			if (specialSoil == null)
			{
				return geoSoilEntity;
			}
			geoSoilEntity = new GeoSoilEntity();
			// Each nullable column is read with .Value, which throws InvalidOperationException if
			// that column is null.
			geoSoilEntity.G_GammaS = (double)specialSoil.SoilSolidDensity.Value;
			geoSoilEntity.G_GammaD = (double)specialSoil.WetDensity.Value;
			geoSoilEntity.G_NaturalMoisture = (double)specialSoil.Moisture.Value;
			geoSoilEntity.G_Ni = (double)specialSoil.Poisson.Value;
			geoSoilEntity.G_M = (double)specialSoil.ConsolidometerModulus.Value;
			geoSoilEntity.G_Mo = (double)specialSoil.InitialConsolidometerModulus.Value;
			geoSoilEntity.G_Beta = (double)specialSoil.ConsolidationIndex.Value;
			geoSoilEntity.G_E = (double)specialSoil.Young.Value;
			geoSoilEntity.G_Eo = (double)specialSoil.InitialYoung.Value;
			geoSoilEntity.G_FiU = (double)specialSoil.ShearAngle.Value;
			// Mi is computed from G_FiU, so the shear angle must be assigned first.
			geoSoilEntity.G_Mi = NormCommonCalc.GetMiFrictionCoef(1.0, geoSoilEntity.G_FiU);
			geoSoilEntity.G_Cu = (double)specialSoil.Cohesion.Value;
			// Both cohesion fields take the same Cohesion column.
			geoSoilEntity.G_C = (double)specialSoil.Cohesion.Value;
			geoSoilEntity.G_Type = specialSoil.Type;
			geoSoilEntity.G_Name = specialSoil.Name;
			geoSoilEntity.G_Symbol = specialSoil.SoilSymbol;
			geoSoilEntity.G_IsCohesive = specialSoil.CohesiveSoil.Value;

			int stateID = 0;
			// SoilState holds the ID as text; non-numeric text leaves G_CompSoil unset.
			bool flag = int.TryParse(specialSoil.SoilState, out stateID);
			if (flag)
			{
				SoilState soilState = (SoilState)NormRowStore.GetSoilStateRow(stateID, geoDBEntities);
				if (soilState != null)
				{
					geoSoilEntity.G_CompSoil = soilState.SoilState1;
				}
			}

			// Cohesive soils get "-" for moisture type, and an empty consolidation type also
			// becomes "-".
			if (geoSoilEntity.G_IsCohesive)
			{
				geoSoilEntity.G_MoistureType = "-";
				geoSoilEntity.G_Consolid = specialSoil.ConsolidationType;
				if (geoSoilEntity.G_Consolid == string.Empty)
				{
					geoSoilEntity.G_Consolid = "-";
				}
			}
			else
			{
				int moistureID = 0;
				// The same SoilState text is parsed here as a moisture-type ID.
				flag = int.TryParse(specialSoil.SoilState, out moistureID);
				if (flag)
				{
					MoistureType moistureType = (MoistureType)NormRowStore.GetMoistureTypeRow(moistureID, geoDBEntities);
					geoSoilEntity.G_MoistureType = moistureType.MoistureType1;
					geoSoilEntity.G_Consolid = "-";
				}
			}

			geoSoilEntity.G_IDIL = (double)specialSoil.IL_S_ID.Value;
			geoSoilEntity.G_IsVisible = specialSoil.Active.Value;
			// The RGB columns are cast to byte before being combined into one colour value.
			geoSoilEntity.G_Color = (long)NormCommonCalc.GetUserColor((byte)specialSoil.ColourR.Value, (byte)specialSoil.ColourG.Value, (byte)specialSoil.ColourB.Value);
			geoSoilEntity.G_CalcMet = specialSoil.GeoMethodType;
			geoSoilEntity.G_CapacityQ = (double)specialSoil.PileEndCapacity.Value;
			geoSoilEntity.G_CapacityT = (double)specialSoil.PileSurfCapacity.Value;
			geoSoilEntity.G_Group = string.Empty;
			geoSoilEntity.G_Zc = (double)specialSoil.CriticalDepth.Value;
			return geoSoilEntity;
		}
	}
}
