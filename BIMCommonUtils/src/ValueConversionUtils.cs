/*
 * Helpers that parse doubles and compare them within a tolerance. Public Eq, Lt and Gt use
 * Constants.DeltaInDoubleComparsion, while the Complex variants and the range checks use
 * Constants.DoublePrecissionDeltaInDoubleComparsion. All of them delegate to three private
 * primitives that take the tolerance explicitly. The ordering primitives need a gap of at least
 * the tolerance, so close values count as neither greater nor less.
 */
namespace BIMCommonUtils
{
    using System;
    using System.Globalization;

    public class ValueConversionUtils
    {
        public static double ParseValue(object value, CultureInfo info)
        {
            // The value goes through a string that is formatted and parsed with the same culture,
            // so the decimal separators match; non-numeric text makes double.Parse throw.
            return double.Parse(Convert.ToString(value, info), info);
        }

        public static bool Eq(double value, double value2)
        {
            return Eq(value, value2, Constants.DeltaInDoubleComparsion);
        }

        public static bool Lt(double value, double topBorder)
        {
            return LessThan(value, topBorder, Constants.DeltaInDoubleComparsion);
        }

        public static bool Gt(double value, double bottomBorder)
        {
            return GreaterThatn(value, bottomBorder, Constants.DeltaInDoubleComparsion);
        }

        public static bool ComplexEq(double value, double value2)
        {
            return Eq(value, value2, Constants.DoublePrecissionDeltaInDoubleComparsion);
        }

        public static bool ComplexLt(double value, double topBorder)
        {
            return LessThan(value, topBorder, Constants.DoublePrecissionDeltaInDoubleComparsion);
        }

        public static bool ComplexGt(double value, double bottomBorder)
        {
            return GreaterThatn(value, bottomBorder, Constants.DoublePrecissionDeltaInDoubleComparsion);
        }

        /// <summary>
        /// Values are equal only when their distance is strictly below g, so a distance of exactly
        /// g counts as unequal.
        /// </summary>
        private static bool Eq(double c, double e, double g)
        {
            bool result;

            double diff = Math.Abs(e - c);

            if (diff >= g)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        private static bool GreaterThatn(double c, double e, double g)
        {
            bool result;

            // True only when c exceeds e by at least g: with g = 0.1, c = 1.05 and e = 1 give 0.05
            // < 0.1, so the result is false.
            bool inCorrectOrder = !(c - e < g);

            if (inCorrectOrder)
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        private static bool LessThan(double c, double e, double g)
        {
            bool result;

            bool inCorrectOrder = !(e - c < g);

            if (!inCorrectOrder)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// True only when the value lies inside the range, at least one tolerance away from each
        /// border; note that topBorder comes before bottomBorder.
        /// </summary>
        public static bool IsInRangeStrong(double value, double topBorder, double bottomBorder)
        {
            return GreaterThatn(value, bottomBorder, Constants.DoublePrecissionDeltaInDoubleComparsion) && LessThan(value, topBorder, Constants.DoublePrecissionDeltaInDoubleComparsion);
        }

        public static bool IsInRange(double value, double topBorder, double bottomBorder)
        {
            bool result;

            bool ltData = GreaterThatn(value, bottomBorder, Constants.DoublePrecissionDeltaInDoubleComparsion) && LessThan(value, topBorder, Constants.DoublePrecissionDeltaInDoubleComparsion);
            if (ltData)
            {
                result = true;
            }
            else
            {
                // A value on a border is accepted, but here it is compared with the
                // DeltaInDoubleComparsion tolerance rather than the one used for the interior
                // test.
                result = Eq(value, bottomBorder) || Eq(value, topBorder);
            }

            // An inverted range, with bottom above top by at least the tolerance, makes the result
            // false whatever the value.
            result &= LessThan(bottomBorder, topBorder, Constants.DoublePrecissionDeltaInDoubleComparsion) || Eq(bottomBorder, topBorder, Constants.DoublePrecissionDeltaInDoubleComparsion);

            return result;
        }
    }
}
