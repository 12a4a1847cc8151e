/*
 * Builds profiles with Profile, which chains each GeoSoilDataModel to the layer before it and sets
 * its thickness after adding it to the service's collection. The tests check that depths follow
 * that chain, and that a BinaryFormatter round trip restricted by SavedTypesBinder keeps the
 * database language. They also check that CopySelected rebuilds the chain and stops replaced
 * layers from raising service events.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BIMCommonUtils;
using GeoSoilDatabase;
using GeoSoilDatabase.DB;
using GeoSoilProfile;
using Xunit;

namespace LorneLia.Tests
{
    /// <summary>
    /// The profile's layer chain as the data service keeps it, and its save to a file.
    /// </summary>
    public class GeoSoilProfileTests
    {
        private static GeoDataService Profile(params double[] thicknesses)
        {
            var service = new GeoDataService();
            GeoSoilDataModel previous = null;
            foreach (double h in thicknesses)
            {
                // Each layer takes the one above as its previous model. The first gets null, so
                // its top is at zero depth.
                var layer = new GeoSoilDataModel(previous);
                service.GetCollection().Add(layer);
                layer.H = h;
                previous = layer;
            }
            return service;
        }

        [Fact]
        public void LayersFollowTheThicknessOfTheLayersAbove()
        {
            GeoDataService service = Profile(2, 3, 1);
            var raised = new List<string>();
            service.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            var layers = service.GetCollection();

            // Bottoms build up downward: 0 - 2 = -2, then -2 - 3 = -5, then -5 - 1 = -6.
            Assert.Equal(new[] { -2d, -5d, -6d }, new[] { layers[0].Z, layers[1].Z, layers[2].Z });
            Assert.True(service.ParametersEnabled);

            // Thickening the top layer to 4 pushes the second one down: its top becomes -4 and its
            // bottom -7, and its H stays 3.
            layers[0].H = 4;

            Assert.Equal(-4d, layers[1].Ztop);
            Assert.Equal(-7d, layers[1].Z);
            Assert.Equal(3d, layers[1].H);
            Assert.Contains("H", raised);

            // A bottom that is not below the layer's top is refused.
            layers[1].Z = -3;
            // -3 lies above the second layer's top of -4, so Z keeps -7.
            Assert.Equal(-7d, layers[1].Z);
        }

        [Fact]
        public void SavedProfileLoadsWithItsDatabaseLanguageAndChain()
        {
            GeoDataService saved = Profile(2, 3);
            saved.GetCollection()[0].G_Name = "Glina";
            saved.IsWaterPresent = true;
            saved.WaterLevel = -1.5;
            saved.DatabaseLanguage = LocalizationNameEnum.PL_048;

            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, saved);
            stream.Position = 0;
            // Opening reads only the profile's own types; a file holding any other type is refused.
            formatter.Binder = new SavedTypesBinder(typeof(GeoDataService), typeof(GeoSoilDataModel));
            var file = (GeoDataService)formatter.Deserialize(stream);
            var other = new MemoryStream();
            // The ArrayList wrapper is not admitted, so reading it throws even though it holds
            // nothing but a profile.
            formatter.Serialize(other, new System.Collections.ArrayList { saved });
            other.Position = 0;
            Assert.Throws<SerializationException>(() => formatter.Deserialize(other));

            Assert.Equal(LocalizationNameEnum.PL_048, file.DatabaseLanguage);
            // The saved language must differ from a new service's default, or the first check
            // could pass without the language ever being stored.
            Assert.NotEqual(new GeoDataService().DatabaseLanguage, file.DatabaseLanguage);

            var loaded = new GeoDataService();
            // After CopySelected the loaded layers are chained to each other, so a change of
            // thickness in the first one still moves the second.
            loaded.CopySelected(file);
            var layers = loaded.GetCollection();

            Assert.Equal("Glina", layers[0].G_Name);
            Assert.True(loaded.IsWaterPresent);
            Assert.Equal(-1.5, loaded.WaterLevel);
            Assert.Same(layers[0], layers[1].GetPreviousModel());
            layers[0].H = 1;
            // With the first layer 1 thick, the second, 3 thick, ends at -1 - 3 = -4.
            Assert.Equal(-4d, layers[1].Z);

            // Opening another profile detaches the layers it replaces.
            GeoSoilDataModel replaced = layers[1];
            loaded.CopySelected(Profile(1));
            var raised = new List<string>();
            loaded.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            replaced.H = 2;
            Assert.Empty(raised);
        }
    }
}
