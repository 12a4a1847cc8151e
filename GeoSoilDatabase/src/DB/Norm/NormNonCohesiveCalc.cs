/*
 * Derives non-cohesive soil parameters from the density index ID. Pile capacities are tabulated at
 * ID 1.0, 0.67, 0.33 and 0.2 and read linearly between neighbouring points through
 * NormCommonCalc.GetLineParametersAB. E0 is a quadratic in ID chosen by the property's group, and
 * the shear angle is linear in ID, converted from degrees to radians.
 */
using System.Runtime.CompilerServices;

namespace GeoSoilDatabase.DB.Norm
{
	public static class NormNonCohesiveCalc
	{
		private const double ID100 = 1.0;

		private const double ID067 = 0.67;

		private const double ID033 = 0.33;

		private const double ID020 = 0.2;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetNonCohesiveCapacityTQ(NonCohesiveSoil nonCohesiveSoil, double ID, bool isGetT)
		{
			double a = 0.0;
			double b = 0.0;
			double capacity100;
			double capacity067;
			double capacity033;
			double capacity020;
			// isGetT selects the PileSurfCapacity values, otherwise the PileEndCapacity values. An
			// empty nullable throws on .Value.
			if (isGetT)
			{
				capacity100 = nonCohesiveSoil.PileSurfCapacity100.Value;
				capacity067 = nonCohesiveSoil.PileSurfCapacity067.Value;
				capacity033 = nonCohesiveSoil.PileSurfCapacity033.Value;
				capacity020 = nonCohesiveSoil.PileSurfCapacity020.Value;
			}
			else
			{
				capacity100 = nonCohesiveSoil.PileEndCapacity100.Value;
				capacity067 = nonCohesiveSoil.PileEndCapacity067.Value;
				capacity033 = nonCohesiveSoil.PileEndCapacity033.Value;
				capacity020 = nonCohesiveSoil.PileEndCapacity020.Value;
			}
			if (ID > ID067)
			{
				NormCommonCalc.GetLineParametersAB(ID100, ID067, capacity100, capacity067, out a, out b);
			}
			else if (ID > ID033)
			{
				NormCommonCalc.GetLineParametersAB(ID067, ID033, capacity067, capacity033, out a, out b);
			}
			else if (ID >= ID020)
			{
				NormCommonCalc.GetLineParametersAB(ID033, ID020, capacity033, capacity020, out a, out b);
			}
			// Below 0.2, a and b stay 0, so the result is 0. Above 1.0 the top segment is
			// extrapolated. ID 0.5 uses the 0.67 to 0.33 segment.
			return ID * a + b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetNonCohesiveE0(NonCohesiveProperty nonCohesiveProperty, double ID)
		{
			double num = 0.0;
			double num2 = 0.0;
			double num3 = 0.0;
			string group = nonCohesiveProperty.Group;
			if (group == "EIDU")
			{
				num = 54221.0;
				num2 = 123102.0;
				num3 = 62671.0;
			}
			else if (group == "EIDLe")
			{
				num = 78788.0;
				num2 = 57455.0;
				num3 = 31467.0;
			}
			else if (group == "EIDLfIL")
			{
				num = 55736.0;
				num2 = 28284.0;
				num3 = 18471.0;
			}
			// An unmatched group leaves every coefficient at 0 and returns 0. For EIDU at ID 0.5,
			// the bracket is 13555.25 + 61551 + 62671 = 137777.25, which is then multiplied by
			// 1000.
			return (num * ID * ID + num2 * ID + num3) * 1000.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetNonCohesiveFIU(NonCohesiveProperty nonCohesiveProperty, double ID)
		{
			double a = nonCohesiveProperty.ShearAngleCurveCoefA.Value;
			double b = nonCohesiveProperty.ShearAngleCurveCoefB.Value;
			// For example, a 10, b 28 and ID 0.5 give 33 degrees, or about 0.576 rad.
			return (a * ID + b) * 3.1415926535897931 / 180.0;
		}
	}
}
