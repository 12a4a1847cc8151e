/*
 * Computes cohesive-soil parameters for pile design as functions of the liquidity index IL. Side
 * or end capacity comes from piecewise linear interpolation between stored values at IL 0, 0.5 and
 * 0.75. The friction coefficient and shear angle are linear in IL. Modulus and cohesion are
 * polynomials whose coefficients are chosen by a consolidation label. Several calculations first
 * check a numbered flag through NormCommonCalc.IfEnvFlagOK, which can force a zero result or
 * change which inputs are read. The methods share no state, and a final helper finds the soil
 * state row whose IL or ID range holds a given value.
 */
using System;
using System.Linq;
using System.Data.Objects.DataClasses;
using System.Data.Objects;

namespace GeoSoilDatabase.DB.Norm
{
    /// <summary>
    /// 黏性土计算类
    /// </summary>
    public static class NormCohesiveCalc
    {
        /// <summary>
        /// These bounds split IL for GetCohesiveCapacityTQ: below 0 uses the negative-index value,
        /// [0, 0.5) uses the 0 and 0.5 values, and [0.5, 0.75] uses the 0.5 and 0.75 values.
        /// </summary>
        const double C_MINCOHESIVECOEF = 0;   //黏性土规范中应用线性插值法的最低液性指数
        const double C_MIDCOHESIVECOEF = 0.5; //黏性土规范中应用线性插值法的中间液性指数
        const double C_MAXCOHESIVECOEF = 0.75;//黏性土规范中应用线性插值法的最高液性指数

        #region 获取正常黏性土的计算参数

        /// <summary>
        /// 获取正常黏性土的桩极限侧阻力或端阻力
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double GetCohesiveCapacityTQ(CohesiveSoil cohesiveSoil, double IL, bool isGetT)
        {
            // A and B stay 0 when IL is above 0.75, so the method then returns 0.
            double A = 0, B = 0;
            double capacity000;
            double capacity050;
            double capacity075;
            // This stays 0 when flag 52 is set, so a negative IL then returns 0.
            double capacity_L_0 = 0; //指数为负的参数值

            // With flag 52 set, the end-capacity values are read whatever isGetT is.
            if (NormCommonCalc.IfEnvFlagOK(52))
            {
                capacity000 = (double)cohesiveSoil.PileEndCapacity000;
                capacity050 = (double)cohesiveSoil.PileEndCapacity050;
                capacity075 = (double)cohesiveSoil.PileEndCapacity075;
            }
            else if (isGetT) //桩壁极限侧阻力
            {
                capacity_L_0 = (double)cohesiveSoil.PileSurfCapacity_L_0;
                capacity000 = (double)cohesiveSoil.PileSurfCapacity000;
                capacity050 = (double)cohesiveSoil.PileSurfCapacity050;
                capacity075 = (double)cohesiveSoil.PileSurfCapacity075;
            }
            else             //桩端极限阻力
            {
                capacity_L_0 = (double)cohesiveSoil.PileEndCapacity_L_0;
                capacity000 = (double)cohesiveSoil.PileEndCapacity000;
                capacity050 = (double)cohesiveSoil.PileEndCapacity050;
                capacity075 = (double)cohesiveSoil.PileEndCapacity075;
            }

            // Below 0 the slope is 0, so every negative IL returns the stored negative-index value
            // unchanged.
            if (IL < C_MINCOHESIVECOEF)
            {
                A = 0;
                B = capacity_L_0;
            }
            else if (IL < C_MIDCOHESIVECOEF)
            {
                // The line runs through the points at IL 0 and 0.5. An IL of exactly 0.5 skips
                // this branch and uses the upper segment.
                NormCommonCalc.GetLineParametersAB(C_MINCOHESIVECOEF, C_MIDCOHESIVECOEF, capacity000, capacity050, out A, out B);
            }
            else if (IL <= C_MAXCOHESIVECOEF)
            {
                // Upper segment, whose end at 0.75 is inclusive; any IL above it leaves A and B at
                // 0.
                NormCommonCalc.GetLineParametersAB(C_MIDCOHESIVECOEF, C_MAXCOHESIVECOEF, capacity050, capacity075, out A, out B);
            }

            // Evaluated as a line in IL, so A acts as the slope and B as the intercept of the
            // chosen segment.
            return IL * A + B;
        }

        /// <summary>
        /// 获取正常黏性土的摩擦系数
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double GetCohesiveMiFrictionCoef(CohesiveSoil cohesiveSoil, double IL)
        {
            double A, B;

            // Both coefficients come from the soil record, and IL is not clamped to any range
            // here.
            A = (double)cohesiveSoil.FrictionCoefA;
            B = (double)cohesiveSoil.FrictionCoefB;

            return (A * IL + B);
        }


        /// <summary>
        /// 获取正常黏性土的桩身内摩擦角
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double GetCohesiveFIU(CohesiveProperty cohesiveProperty, double IL)
        {
            double A, B;
            double shearAngA = (double)cohesiveProperty.ShearAngleCurveCoefA;
            double shearAngB = (double)cohesiveProperty.ShearAngleCurveCoefB;
            double GIU;//弧度

            A = shearAngA;
            B = shearAngB;

            // The linear fit is in degrees and is converted to radians, so a fitted value A*IL+B
            // of 30 returns about 0.5236.
            GIU = (A * IL + B) * Math.PI / 180;

            return GIU;
        }


        #endregion


        /// <summary>
        /// 获取正常黏性土地区的压缩模量E0
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double GetCohesiveE0(string g_Consolid, double IL)
        {
            double A = 0;
            double B = 0;
            double C = 0;
            double D = 0;

            // Flag 56 skips the label lookup, leaving all four coefficients at 0.
            if (!NormCommonCalc.IfEnvFlagOK(56))
            {
                switch (g_Consolid)
                {
                    case ("正常固结土"):
                        A = -133600;
                        B = 257474;
                        C = -191824;
                        D = 67231;

                        break;

                    case ("上海地区"):
                        A = -132628;
                        B = 226067;
                        C = -149388;
                        D = 49577;
                        break;

                    // For example, IL=0.5 gives -7632.75 + 28113.25 - 43293.5 + 33857 = 11044,
                    // returned as 11044000.
                    case ("天津地区"):
                        A = -61062;
                        B = 112453;
                        C = -86587;
                        D = 33857;

                        break;

                    case ("宁波、深圳地区"):
                        A = -21043;
                        B = 52149;
                        C = -52131;
                        D = 22418;

                        break;

                }
            }

            // If flag 56 is set or g_Consolid matches no case, every coefficient is 0 and the
            // result is 0. The case strings must match the stored text exactly. The polynomial is
            // cubic in IL and is scaled by 1000 to return Pa. For example, "正常固结土" at IL=0 gives
            // 67231000.
            return (A * IL * IL * IL + B * IL * IL + C * IL + D) * 1000; //返回值：Pa

        }


        /// <summary>
        /// 获取正常黏性土的黏聚力C
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double GetCohesiveC(CohesiveProperty cohesiveProperty, double IL)
        {
            double A = 0, B = 0, C = 0, D = 0, E = 0;

            // Here A is the constant term and E the IL^4 term, which is the reverse of the letter
            // order in GetCohesiveE0. E is 0 for every label, so the polynomial is at most cubic.
            if (!NormCommonCalc.IfEnvFlagOK(60))
            {
                // The label is read from the property record here, rather than passed in as a
                // string as in GetCohesiveE0.
                String type = (String)cohesiveProperty.ConsolidationType;

                if (type == "正常固结土")
                {
                    // For example, IL=0.5 gives -8.5 + 31.75 - 45 + 30 = 8.25, returned as 8250
                    // Pa.
                    E = 0;
                    D = -68;
                    C = 127;
                    B = -90;
                    A = 30;
                }
                else if (type == "上海地区")
                {
                    E = 0;
                    D = 0;
                    C = 12.63;
                    B = -42.72;
                    A = 40;
                }
                else if (type == "天津地区")
                {
                    E = 0;
                    D = 0;
                    C = 18.86;
                    B = -53.35;
                    A = 50;
                }
                else if (type == "宁波、深圳地区")
                {
                    E = 0;
                    D = 0;
                    C = 14.92;
                    B = -56.18;
                    A = 60;
                }
            }

            // The labels are those of GetCohesiveE0. An unmatched type or flag 60 yields 0. For example, "上海地区" at IL=0.5 gives 1000*(12.63*0.25 -
            // 42.72*0.5 + 40) = 21797.5 Pa.
            return 1000 * (E * IL * IL * IL * IL + D * IL * IL * IL + C * IL * IL + B * IL + A);  //返回值：Pa

        }


        /// <summary>
        /// 获取黏性土的桩基承载特性ID
        /// </summary>
        /// <param name="soilStateCollection"></param>
        /// <param name="IDL"></param>
        /// <param name="isInputIL"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetCohesiveCampSoilID(IQueryable<SoilState> soilStateCollection, double IDL, bool isInputIL)
        {
            // Flag 64 makes every call return 0, the same value as when no row matches.
            if (NormCommonCalc.IfEnvFlagOK(64))
                return 0;


            int ID = 0;

            // A null collection, or a collection with no matching row, also leaves the result at
            // 0.
            if (soilStateCollection != null)
            {
                if (isInputIL)
                {

                    // Both bounds are inclusive, and rows whose minimum equals their maximum are
                    // excluded, so a zero-width range never matches.
                    var idQuery = from c in soilStateCollection
                                  where (IDL >= c.ILMin) && (IDL <= c.ILMax) && (c.ILMin != c.ILMax)
                                  select c;
                    if (idQuery.Count() > 0)
                    {
                        // If several ranges contain IDL, First takes one of them with no ordering
                        // applied.
                        SoilState soilState = idQuery.First();
                        ID = (int)soilState.StateID;
                    }
                }
                else
                {
                    // This is the same lookup against the ID range, used when isInputIL is false.
                    var idQuery = from c in soilStateCollection
                                  where (IDL >= c.IDMin) && (IDL <= c.IDMax) && (c.IDMin != c.IDMax)
                                  select c;
                    if (idQuery.Count() > 0)
                    {
                        SoilState soilState = idQuery.First();
                        ID = (int)soilState.StateID;
                    }
                }
            }
            return ID;
        }

    }
}
