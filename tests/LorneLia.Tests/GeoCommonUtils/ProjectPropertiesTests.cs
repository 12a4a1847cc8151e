/*
 * Checks that the ProjectProperties singleton survives a BinaryFormatter round trip restricted by
 * SavedTypesBinder, and that the shared CultureInfoResourceManager culture is then pl-PL. The
 * singleton and the shared culture are changed before the round trip and reset in finally. The
 * collection attribute keeps this from running alongside other code that changes that culture.
 */
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BIMCommonUtils;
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
                // The start reads the settings file with only the settings' own types admitted.
                var formatter = new BinaryFormatter { Binder = new SavedTypesBinder(typeof(ProjectProperties)) };
                var stream = new MemoryStream();
                formatter.Serialize(stream, properties);
                stream.Position = 0;
                var restored = (ProjectProperties)formatter.Deserialize(stream);
                var other = new MemoryStream();
                // A Hashtable is not among the admitted types, so the binder must make its
                // deserialisation throw SerializationException.
                formatter.Serialize(other, new System.Collections.Hashtable { { "_workingLanguage", "de-DE" } });
                other.Position = 0;
                Assert.Throws<SerializationException>(() => formatter.Deserialize(other));

                Assert.NotSame(properties, restored);
                Assert.Equal("pl-PL", restored.WorkingLanguage);
                Assert.Equal("fr-FR", restored.PrintoutLanguage);
                Assert.True(restored.IsMetricStructureDimension);
                Assert.Equal("pl-PL", CultureInfoResourceManager.CultureInfo.Name);
            }
            finally
            {
                // The singleton is shared, so its fields are reset to en-US and non-metric for
                // whatever runs next.
                properties.WorkingLanguage = "en-US";
                properties.PrintoutLanguage = "en-US";
                properties.IsMetricStructureDimension = false;
                CultureInfoResourceManager.CultureInfo = culture;
            }
        }
    }
}
