/*
 * Checks that once ReplaceAllResourceManagers has swapped a resource class's manager, setting the
 * shared CultureInfoResourceManager.CultureInfo moves that class's Culture at once. The shared
 * culture is saved first and restored in finally.
 */
using System.Globalization;
using BIMCommonUtils.Resources;
using BIMCommonUtils.Texts;
using Xunit;

namespace LorneLia.Tests
{
    /// <summary>
    /// A collection with the same name keeps xUnit from running this alongside
    /// ProjectPropertiesTests, which also changes the shared static culture.
    /// </summary>
    [Collection("CultureInfoResourceManager")]
    public class CultureInfoResourceManagerTests
    {
        [Fact]
        public void ReplacedManagersFollowTheCultureAtOnce()
        {
            CultureInfo culture = CultureInfoResourceManager.CultureInfo;
            try
            {
                CultureInfoResourceManager.ReplaceAllResourceManagers(typeof(ValidationMessages).Assembly);
                Assert.IsType<CultureInfoResourceManager>(ValidationMessages.ResourceManager);

                CultureInfoResourceManager.CultureInfo = new CultureInfo("pl-PL");
                Assert.Equal("pl-PL", ValidationMessages.Culture.Name);
                Assert.Equal("The value must be a number.", ValidationMessages.ValueNaN);
            }
            finally
            {
                CultureInfoResourceManager.CultureInfo = culture;
            }
        }
    }
}
