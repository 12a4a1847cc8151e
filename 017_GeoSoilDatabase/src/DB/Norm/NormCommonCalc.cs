using System;
using System.Data.Objects;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace GeoSoilDatabase.DB.Norm
{
	/// <summary>
	/// Static helpers shared by the norm calculations: line fitting, soil state lookup and modulus
	/// conversions.
	/// </summary>
	public static class NormCommonCalc
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetLineY(double x, double A, double B)
		{
			return A * x + B;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SoilState GetSoilState(ObjectQuery<SoilState> soilStateCollection, double IDL, bool isSet_IL)
		{
			SoilState soilState = null;
			if (soilStateCollection != null)
			{
				IQueryable<SoilState> queryable;
				if (!isSet_IL)
				{
					// Rows whose IDMin equals IDMax are skipped, so degenerate ranges never match;
					// bounds are inclusive on both sides.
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
				// Only the first matching row is used; with no match, or with a null collection,
				// the result is null.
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
			// With poisson 0.25 the divisor is 1.25*0.5/0.75 = 0.8333, so M0 = 1.2*E0; poisson 1.0
			// divides by zero.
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
		public static double GetMiFrictionCoef(double Sn, double FIU_inDegree)
		{
			// The friction angle is reduced by 0.8*Sn before conversion to radians; for example Sn
			// 1, 30 degrees gives tan(24 deg) = 0.445.
			return Math.Tan(0.8 * Sn * FIU_inDegree * 3.1415926535897931 / 180.0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetUserColor(byte colourR, byte colourG, byte colourB)
		{
			int result = 0;
			Color color = Color.FromRgb(colourR, colourG, colourB);
			// Color.ToString gives "#AARRGGBB"; removing three characters drops '#' and alpha, so
			// red 255,0,0 yields 0xFF0000.
			string text = color.ToString();
			text = text.Remove(0, 3);
			result = int.Parse(text, System.Globalization.NumberStyles.HexNumber);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GetLineParametersAB(double x1, double x2, double y1, double y2, out double A, out double B)
		{
			// Equal x1 and x2 give an infinite or NaN slope.
			A = (y2 - y1) / (x2 - x1);
			B = y1 - A * x1;
		}
	}
}
