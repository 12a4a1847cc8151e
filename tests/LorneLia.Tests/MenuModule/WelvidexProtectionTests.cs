/*
 * Checks that without a licence ValidateFeature refuses the feature, yet FeatureName still records
 * the feature's name.
 */
using MenuModule;
using Xunit;

namespace LorneLia.Tests
{
    public class WelvidexProtectionTests
    {
        [Fact]
        public void ValidateFeatureIsRefusedWithoutALicence()
        {
            Assert.False(WelvidexProtection.ValidateFeature("2026", "SheetPileWall", true, "en"));
            Assert.Equal("SheetPileWall", WelvidexProtection.FeatureName);
        }
    }
}
