/*
 * Pins the tolerances of the ValueConversionUtils comparisons and its parsing with an explicit
 * culture. The thread culture is swapped for this and restored in finally.
 */
using System.Globalization;
using System.Threading;
using BIMCommonUtils;
using Xunit;

namespace LorneLia.Tests
{
    public class ValueConversionUtilsTests
    {
        [Fact]
        public void ComparesWithinToleranceAndParses()
        {
            // Eq accepts a difference of 0.0004 but not 0.002, while ComplexEq refuses 0.0004 and
            // accepts 0.000004, so ComplexEq's tolerance is the tighter one.
            Assert.True(ValueConversionUtils.Eq(2.0004, 2.0));
            Assert.False(ValueConversionUtils.Eq(2.002, 2.0));
            Assert.False(ValueConversionUtils.ComplexEq(2.0004, 2.0));
            Assert.True(ValueConversionUtils.ComplexEq(2.000004, 2.0));
            // Gt and Lt ignore differences that fall within Eq's tolerance, but ComplexGt, with
            // its tighter tolerance, already counts 2.0004 as greater.
            Assert.False(ValueConversionUtils.Gt(2.0004, 2.0));
            Assert.True(ValueConversionUtils.ComplexGt(2.0004, 2.0));
            Assert.False(ValueConversionUtils.Lt(1.9996, 2.0));

            // The bounds are passed upper first. With 10 and 0, IsInRange accepts 10.000001 within
            // tolerance and IsInRangeStrong refuses the bound 10 itself. 5 with the bounds swapped
            // is refused.
            Assert.True(ValueConversionUtils.IsInRange(10.000001, 10, 0));
            Assert.False(ValueConversionUtils.IsInRangeStrong(10, 10, 0));
            Assert.False(ValueConversionUtils.IsInRange(5, 0, 10));

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The given culture parses, whatever the thread's culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(2.5, ValueConversionUtils.ParseValue("2.5", CultureInfo.InvariantCulture));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
