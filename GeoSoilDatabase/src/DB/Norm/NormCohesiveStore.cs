/*
 * Builds one GeoSoilEntity for a cohesive soil ID by joining several GeoDBEntities rows and
 * deriving moduli and strength values from them. Get loads the soil row and the user row for the
 * same ID and reads the user's IL value. It uses IL to pick a SoilState, then loads the
 * characteristic row for that soil and state and the property row for the user's type. It copies
 * or computes every entity field through small helpers that pass values as object and cast them
 * back. The class is static and keeps no state, and any missing row ends in null rather than a
 * partly filled entity.
 */
using System;

namespace GeoSoilDatabase.DB.Norm
{
    public static class NormCohesiveStore
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static GeoSoilEntity Get(GeoDBEntities geoDBEntities, int soilID)
        {
            // An ID of 0 returns null before any query is made.
            if (soilID == 0)
            {
                return null;
            }

            // Both rows are fetched before anything is checked; a missing soil row is not rejected
            // until after the characteristic and property lookups have also run.
            CohesiveSoil cohesiveSoil = (CohesiveSoil)GetCohesiveSoil(soilID, geoDBEntities);
            UserCohesiveSoil userCohesiveSoil = (UserCohesiveSoil)GetUserCohesiveSoil(soilID, geoDBEntities);
            // A missing user row or a null IL value yields null before IL is read.
            if (userCohesiveSoil == null || !userCohesiveSoil.IL.HasValue)
            {
                return null;
            }
            // This one IL value drives the state choice, both capacities, E0, FiU and Cu, and is
            // also stored on the entity as G_IDIL.
            double IL = userCohesiveSoil.IL.Value;
            // The state is chosen from the whole geoDBEntities.SoilState set using IL; null means
            // no state matched, and the method gives up.
            SoilState soilState = NormCommonCalc.GetSoilState(geoDBEntities.SoilState, IL, true);
            if (soilState == null)
            {
                return null;
            }

            // The characteristic row is keyed by both the soil ID and the chosen state, so one
            // soil can have different moisture and density per state. The property row is keyed by
            // the user's TypeID, not by the soil ID.
            CharactCohesive charactCohesive = (CharactCohesive)GetCharactCohesive(soilID, (int)soilState.StateID, geoDBEntities);
            // TypeID is read with .Value, which throws InvalidOperationException on an empty
            // nullable, so a user row with an IL value is expected to carry a TypeID too.
            CohesiveProperty cohesiveProperty = (CohesiveProperty)GetCohesiveProperty((int)userCohesiveSoil.TypeID.Value, geoDBEntities);
            if (cohesiveSoil == null || userCohesiveSoil == null || charactCohesive == null)
            {
                return null;
            }

            if (cohesiveProperty == null)
            {
                return null;
            }

            // From here on all four rows are non-null. Each nullable column read with .Value below
            // must hold a value, or InvalidOperationException is thrown instead of null being
            // returned.
            GeoSoilEntity result = new GeoSoilEntity();
            SetIDIL(result, IL);
            SetConsolid(result, GetUserConsolidationType(userCohesiveSoil));
            SetIsVisible(result, userCohesiveSoil.Active.Value);
            SetName(result, GetUserName(userCohesiveSoil));
            SetZc(result, userCohesiveSoil.CriticalDepth.Value);
            SetType(result, GetSoilType(cohesiveSoil));
            SetSymbol(result, GetSoilSymbol(cohesiveSoil));
            // One calculation serves both capacities: the flag false gives Q and true gives T,
            // each from the same soil row and IL.
            SetCapacityQ(result, GetCapacityTQ(cohesiveSoil, IL, false));
            SetCapacityT(result, GetCapacityTQ(cohesiveSoil, IL, true));
            SetGammaS(result, cohesiveSoil.SoilSolidDensity.Value);
            // The three colour channels are narrowed to byte and packed into a single int by
            // NormCommonCalc.GetUserColor.
            result.G_Color = GetUserColor((byte)userCohesiveSoil.ColourR.Value, (byte)userCohesiveSoil.ColourG.Value, (byte)userCohesiveSoil.ColourB.Value);
            result.G_NaturalMoisture = charactCohesive.Moisture.Value;
            SetGammaD(result, charactCohesive.WetDensity.Value);
            SetCompSoil(result, GetSoilStateName(soilState));

            // Beta is used twice, for E from E0 and for M from M0.
            double beta = cohesiveProperty.ConsolidationIndex.Value;
            // E0 uses the property row's consolidation type, while G_Consolid above comes from the
            // user row's own ConsolidationType column; the two are read separately.
            double E0 = GetE0(GetPropertyConsolidationType(cohesiveProperty), IL);
            double poisson = cohesiveProperty.Poisson.Value;
            SetEo(result, E0);
            result.G_Beta = beta;
            SetE(result, NormCommonCalc.GetE(E0, beta));
            // M0 needs E0 and poisson, so it must follow the E0 line, and M must follow M0.
            double M0 = GetM0(E0, poisson);
            SetMo(result, M0);
            SetM(result, GetM(M0, beta));
            SetNi(result, poisson);
            // FiU is stored on the entity first because the Mi line reads it back from there;
            // moving SetMi above this line would compute Mi from the default 0.
            SetFiU(result, GetFiU(cohesiveProperty, IL));
            // The friction coefficient is computed with a fixed first argument of 1.0 and the
            // angle in radians, as GetMiFrictionCoef takes it.
            SetMi(result, GetMiFrictionCoef(1.0, ReadFiU(result)));
            SetCu(result, GetCu(cohesiveProperty, IL));
            // A cohesive soil has no moisture type, shown as "-" as for special soils; a norm soil
            // takes the norm calculation method.
            SetMoistureType(result, "-");
            // The method label comes from the resource string table rather than a literal.
            SetCalcMet(result, Resource.Strings.CalcMet_MAN);
            SetIsCohesive(result, true);
            // Group is always empty for entities built here.
            result.G_Group = string.Empty;
            return result;
        }

        /// <summary>
        /// Each row getter takes the context as object and casts it to GeoDBEntities before handing
        /// it to NormRowStore; any other type throws InvalidCastException, and a null passes
        /// through the cast unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCohesiveSoil(int cohesiveSoil_soilID, object e)
        {
            return NormRowStore.GetCohesiveSoilRow(cohesiveSoil_soilID, (GeoDBEntities)e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUserCohesiveSoil(int cohesiveSoil_soilID, object e)
        {
            return NormRowStore.GetUserCohesiveSoilRow(cohesiveSoil_soilID, (GeoDBEntities)e);
        }

        /// <summary>
        /// Looks up the characteristic row by soil ID and state ID together.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCharactCohesive(int cohesiveSoil_soilID, int soilState_StateID, object e)
        {
            return NormRowStore.GetCharactCohesiveRow(cohesiveSoil_soilID, soilState_StateID, (GeoDBEntities)e);
        }

        /// <summary>
        /// Looks up the property row by the user's type ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCohesiveProperty(int userCohesiveSoil_TypeID, object e)
        {
            return NormRowStore.GetCohesivePropertyRow(userCohesiveSoil_TypeID, (GeoDBEntities)e);
        }

        /// <summary>
        /// Every setter casts its target to GeoSoilEntity, so a null target throws
        /// NullReferenceException and any other type throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetIDIL(object e, double value)
        {
            ((GeoSoilEntity)e).G_IDIL = value;
        }

        /// <summary>
        /// The consolidation type travels as object and SetConsolid casts it back to string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUserConsolidationType(object e)
        {
            return ((UserCohesiveSoil)e).ConsolidationType;
        }

        /// <summary>
        /// Stores the user's consolidation type as text; a null value is stored as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConsolid(object e, object n)
        {
            ((GeoSoilEntity)e).G_Consolid = (string)n;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetIsVisible(object e, bool value)
        {
            ((GeoSoilEntity)e).G_IsVisible = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUserName(object e)
        {
            return ((UserCohesiveSoil)e).Name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetName(object e, object n)
        {
            ((GeoSoilEntity)e).G_Name = (string)n;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetZc(object e, double value)
        {
            ((GeoSoilEntity)e).G_Zc = value;
        }

        /// <summary>
        /// Reads the type text from the soil row, not from the user row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSoilType(object e)
        {
            return ((CohesiveSoil)e).Type;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetType(object e, object n)
        {
            ((GeoSoilEntity)e).G_Type = (string)n;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSoilSymbol(object e)
        {
            return ((CohesiveSoil)e).SoilSymbol;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSymbol(object e, object n)
        {
            ((GeoSoilEntity)e).G_Symbol = (string)n;
        }

        /// <summary>
        /// Casts the row to CohesiveSoil and hands it, IL and the flag to NormCohesiveCalc; the
        /// flag selects T when true and Q when false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetCapacityTQ(object e, double IL, bool isGetT)
        {
            return NormCohesiveCalc.GetCohesiveCapacityTQ((CohesiveSoil)e, IL, isGetT);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCapacityQ(object e, double value)
        {
            ((GeoSoilEntity)e).G_CapacityQ = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCapacityT(object e, double value)
        {
            ((GeoSoilEntity)e).G_CapacityT = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGammaS(object e, double value)
        {
            ((GeoSoilEntity)e).G_GammaS = value;
        }

        /// <summary>
        /// Passes the three channels through to NormCommonCalc.GetUserColor, which returns the
        /// packed int stored in G_Color.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetUserColor(byte colourR, byte colourG, byte colourB)
        {
            return NormCommonCalc.GetUserColor(colourR, colourG, colourB);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGammaD(object e, double value)
        {
            ((GeoSoilEntity)e).G_GammaD = value;
        }

        /// <summary>
        /// Returns the state's SoilState1 column, which Get stores as G_CompSoil.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSoilStateName(object e)
        {
            return ((SoilState)e).SoilState1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCompSoil(object e, object n)
        {
            ((GeoSoilEntity)e).G_CompSoil = (string)n;
        }

        /// <summary>
        /// Reads the consolidation type from the property row; GetE0 then casts it to string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPropertyConsolidationType(object e)
        {
            return ((CohesiveProperty)e).ConsolidationType;
        }

        /// <summary>
        /// Casts the consolidation type back to string and asks NormCohesiveCalc for E0 from it and
        /// IL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetE0(object e, double IL)
        {
            return NormCohesiveCalc.GetCohesiveE0((string)e, IL);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEo(object e, double value)
        {
            ((GeoSoilEntity)e).G_Eo = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetE(object e, double value)
        {
            ((GeoSoilEntity)e).G_E = value;
        }

        /// <summary>
        /// Delegates to NormCommonCalc.GetM0 with E0 and the Poisson value from the property row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetM0(double E0, double poisson)
        {
            return NormCommonCalc.GetM0(E0, poisson);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMo(object e, double value)
        {
            ((GeoSoilEntity)e).G_Mo = value;
        }

        /// <summary>
        /// Delegates to NormCommonCalc.GetM with M0 and beta.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetM(double M0, double beta)
        {
            return NormCommonCalc.GetM(M0, beta);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetM(object e, double value)
        {
            ((GeoSoilEntity)e).G_M = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNi(object e, double value)
        {
            ((GeoSoilEntity)e).G_Ni = value;
        }

        /// <summary>
        /// Computes FiU from the property row and IL through NormCohesiveCalc.GetCohesiveFIU.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetFiU(object e, double IL)
        {
            return NormCohesiveCalc.GetCohesiveFIU((CohesiveProperty)e, IL);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFiU(object e, double value)
        {
            ((GeoSoilEntity)e).G_FiU = value;
        }

        /// <summary>
        /// Reads back the FiU already stored on the entity, so it only gives a meaningful result
        /// after SetFiU has run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ReadFiU(object e)
        {
            return ((GeoSoilEntity)e).G_FiU;
        }

        /// <summary>
        /// Passes both arguments through to NormCommonCalc.GetMiFrictionCoef unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetMiFrictionCoef(double Sn, double FIU_inRadian)
        {
            return NormCommonCalc.GetMiFrictionCoef(Sn, FIU_inRadian);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMi(object e, double value)
        {
            ((GeoSoilEntity)e).G_Mi = value;
        }

        /// <summary>
        /// Cu comes from NormCohesiveCalc.GetCohesiveC, using the property row and IL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetCu(object e, double IL)
        {
            return NormCohesiveCalc.GetCohesiveC((CohesiveProperty)e, IL);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCu(object e, double value)
        {
            ((GeoSoilEntity)e).G_Cu = value;
        }

        /// <summary>
        /// Casts the moisture type to string; Get always passes the literal "-".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMoistureType(object e, object n)
        {
            ((GeoSoilEntity)e).G_MoistureType = (string)n;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCalcMet(object e, object n)
        {
            ((GeoSoilEntity)e).G_CalcMet = (string)n;
        }

        /// <summary>
        /// Marks the entity as cohesive; Get always sets this to true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetIsCohesive(object e, bool value)
        {
            ((GeoSoilEntity)e).G_IsCohesive = value;
        }
    }
}
