using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BIMCommonUtils.Resources;
using GeoCommonUtils;
using Xunit;

namespace LorneLia.Tests
{
    [Collection("CultureInfoResourceManager")]
    public class ProjectPropertiesTests
    {
        [Fact]
        public void LanguagesSurviveSaveAndRestore()
        {
            CultureInfo culture = CultureInfoResourceManager.CultureInfo;
            ProjectProperties properties = ProjectProperties.GetThis;
            properties.WorkingLanguage = "pl-PL";
            properties.PrintoutLanguage = "fr-FR";
            properties.IsMetricStructureDimension = true;
            try
            {
                var formatter = new BinaryFormatter();
                var stream = new MemoryStream();
                formatter.Serialize(stream, properties);
                stream.Position = 0;
                var restored = (ProjectProperties)formatter.Deserialize(stream);

                Assert.NotSame(properties, restored);
                Assert.Equal("pl-PL", restored.WorkingLanguage);
                Assert.Equal("fr-FR", restored.PrintoutLanguage);
                Assert.True(restored.IsMetricStructureDimension);
                Assert.Equal("pl-PL", CultureInfoResourceManager.CultureInfo.Name);
            }
            finally
            {
                properties.WorkingLanguage = "en-US";
                properties.PrintoutLanguage = "en-US";
                properties.IsMetricStructureDimension = false;
                CultureInfoResourceManager.CultureInfo = culture;
            }
        }
    }
}
