/*
 * Shared arithmetic for the norm calculations: line fitting and evaluation, soil-state lookup by
 * an index range, and stiffness, friction and colour conversions. GetLineParametersAB turns two
 * points into slope A and intercept B, and callers evaluate the line as A*x+B. No method holds
 * state, so the call order does not matter.
 */
using System;
using System.Data.Objects;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GeoSoilDatabase.DB.Norm
{
	public static class NormCommonCalc
	{
		/// <summary>
		/// A hidden switch of the norm tables, answered by the obfuscator's runtime.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IfEnvFlagOK(int flag)
		{
			return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(flag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetLineY(double x, double A, double B)
		{
			return A * x + B;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SoilState GetSoilState(IQueryable<SoilState> soilStateCollection, double IDL, bool isSet_IL)
		{
			SoilState soilState = null;
			if (soilStateCollection != null)
			{
				IQueryable<SoilState> queryable;
				// IDL is matched against the ID range, or against the IL range when isSet_IL is
				// set. Both bounds are inclusive, and a row whose min equals its max is skipped.
				if (!isSet_IL)
				{
					queryable = (from state in soilStateCollection
					where IDL >= state.IDMin && IDL <= state.IDMax && state.IDMin != state.IDMax
					select state);
				}
				else
				{
					queryable = (from state in soilStateCollection
					where IDL >= state.ILMin && IDL <= state.ILMax && state.ILMin != state.ILMax
					select state);
				}
				IQueryable<SoilState> queryable2 = queryable;
				// No match returns null. When several ranges contain the value, the row the query
				// yields first wins, since no ordering is applied.
				if (queryable2.Count<SoilState>() > 0)
				{
					soilState = queryable2.First<SoilState>();
				}
			}
			return soilState;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetM0(double E0, double poisson)
		{
			// The divisor is (1+ν)(1-2ν)/(1-ν), so M0 = E0(1-ν)/((1+ν)(1-2ν)). For example, ν 0.25
			// gives a divisor of 0.8333 and M0 = 1.2·E0, while ν 0.5 makes the divisor zero.
			double num = (1.0 + poisson) * (1.0 - 2.0 * poisson) / (1.0 - poisson);
			return E0 / num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetE(double E0, double beta)
		{
			return E0 / beta;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetM(double M0, double beta)
		{
			return M0 / beta;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetMiFrictionCoef(double Sn, double FIU_inRadian)
		{
			// The friction angle, in radians as every soil carries it, is reduced by 0.8*Sn; for
			// example Sn 1, 30 degrees gives tan(24 deg) = 0.445.
			return Math.Tan(0.8 * Sn * FIU_inRadian);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetUserColor(byte colourR, byte colourG, byte colourB)
		{
			// The colour as 0xRRGGBB, so red 255,0,0 yields 0xFF0000.
			return (colourR << 16) | (colourG << 8) | colourB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GetLineParametersAB(double x1, double x2, double y1, double y2, out double A, out double B)
		{
			// Equal x values divide by zero. Points (1.0, 100) and (0.67, 67) give A 100 and B 0.
			A = (y2 - y1) / (x2 - x1);
			B = y1 - A * x1;
		}
	}
}
