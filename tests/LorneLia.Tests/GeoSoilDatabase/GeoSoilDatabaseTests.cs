/*
 * Reads the shipped soil database through GeoDBStore's entity connection string and checks the
 * soils built from it. It covers the Polish catalogue's count, the values derived from each soil's
 * state index, their recalculation after the index is edited, the lookup that fills a layer from a
 * soil name, and the bounds of the state ranges. One test instead creates a throwaway SQLite file
 * to check that a column is added to SoilLibrary.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using GeoSoilDatabase;
using GeoSoilDatabase.DB;
using GeoSoilDatabase.DB.Norm;
using Xunit;

namespace LorneLia.Tests
{
    /// <summary>
    /// The soil catalogue of the shipped database and the norm parameters derived from the state
    /// index (PN-81/B-03020 method B).
    /// </summary>
    public class GeoSoilDatabaseTests
    {
        private static string Catalogue(LocalizationNameEnum language)
        {
            return new GeoDBStore(LocationGeoDB.GetConnectionString(), language).EntityConnectionString;
        }

        [Fact]
        public void PolishCatalogueDerivesNormSoilsFromTheirStateIndex()
        {
            GeoSoilCollection soils = GeoDBGlobalSoilID.GetDefaultSoilCollection(Catalogue(LocalizationNameEnum.PL_048), LocalizationNameEnum.PL_048);

            Assert.Equal(20, soils.Count);

            // Cohesive: IL 0.25, first consolidation type; E0 and c from the same label.
            GeoSoilEntity clay = soils.Single(s => s.G_Name == "Glina");
            Assert.True(clay.G_IsCohesive);
            Assert.Equal("twardoplastyczny", clay.G_CompSoil);
            Assert.Equal(33279625.0, clay.G_Eo, 3);
            // The divisor from E0 to E depends on the soil: 0.9 here, and 0.8 for the sand edited
            // further down.
            Assert.Equal(33279625.0 / 0.9, clay.G_E, 3);
            // With IL 0.25 the cubic gives -1.0625 + 7.9375 - 22.5 + 30 = 14.375, so Cu is 14375.
            Assert.Equal(1000 * (-68 * Math.Pow(0.25, 3) + 127 * 0.0625 - 90 * 0.25 + 30), clay.G_Cu, 6);
            // -18.7 × 0.25 + 26.0 = 21.325 degrees, converted to radians; Mi is then the tangent
            // of 0.8 of that angle.
            double fiU = (-18.7 * 0.25 + 26.0) * Math.PI / 180;
            Assert.Equal(fiU, clay.G_FiU, 9);
            Assert.Equal(Math.Tan(0.8 * fiU), clay.G_Mi, 9);
            Assert.Equal(21500.0, clay.G_GammaD);
            // The colour packs 150, 100 and 60 into the three low bytes: 150 × 65536 + 100 × 256 +
            // 60 = 9856060.
            Assert.Equal(150 << 16 | 100 << 8 | 60, clay.G_Color);

            // Non-cohesive: ID 0.5, moist; capacities between the 0.33 and 0.67 table points.
            GeoSoilEntity sand = soils.Single(s => s.G_Name == "Piasek średni");
            Assert.False(sand.G_IsCohesive);
            Assert.Equal("średnio zagęszczony", sand.G_CompSoil);
            Assert.Equal("wilgotny", sand.G_MoistureType);
            Assert.Equal(18500.0, sand.G_GammaD);
            Assert.Equal(2900000.0, sand.G_CapacityQ, 3);
            // E0 is quadratic in ID. At 0.5 it gives 54221 × 0.25 + 123102 × 0.5 + 62671 =
            // 137777.25, which is then scaled by 1000.
            Assert.Equal((54221 * 0.25 + 123102 * 0.5 + 62671) * 1000.0, sand.G_Eo, 3);
            // A non-cohesive soil gets no cohesion.
            Assert.Equal(0.0, sand.G_C);

            // Other database languages hold the user soils alone.
            Assert.Empty(GeoDBGlobalSoilID.GetDefaultSoilCollection(Catalogue(LocalizationNameEnum.GB_044), LocalizationNameEnum.GB_044));
        }

        [Fact]
        public void NonCohesiveSoilIsDerivedAgainAfterItsDensityIndexIsEdited()
        {
            string catalogue = Catalogue(LocalizationNameEnum.PL_048);
            GeoSoilEntity sand = GeoDBGlobalSoilID.GetDefaultNormSoilCollection(catalogue).Single(s => s.G_Name == "Piasek drobny");

            // ModifiedID takes the entity by ref, stores the new ID and works out the dependent
            // values again from it; true is expected when it succeeds.
            Assert.True(NormParameter.ModifiedID(ref sand, 0.8));
            Assert.Equal(0.8, sand.G_IDIL);

            // At ID 0.8 it gives 78788 × 0.64 + 57455 × 0.8 + 31467 = 127855.32, then times 1000.
            Assert.Equal((78788 * 0.64 + 57455 * 0.8 + 31467) * 1000.0, sand.G_Eo, 3);
            Assert.Equal(sand.G_Eo / 0.8, sand.G_E, 3);
            // Between the 1.0 and 0.67 table points: 3250 and 2150 kPa.
            Assert.Equal((2150 + (3250 - 2150) * (0.8 - 0.67) / 0.33) * 1000.0, sand.G_CapacityQ, 3);
            // The capacity above interpolates to 2150 + 1100 × 0.13 / 0.33 ≈ 2583.3 kPa. The
            // friction angle is 8 × 0.8 + 28 = 34.4 degrees, expressed in radians.
            Assert.Equal((8 * 0.8 + 28) * Math.PI / 180, sand.G_FiU, 9);
        }

        [Fact]
        public void PickingASoilByNameFillsTheLayerWithItsNormParameters()
        {
            // Only the construction of the GeoDBStore is wanted here; its connection string goes
            // unused.
            Catalogue(LocalizationNameEnum.PL_048);
            NormParameter.CultureDBName = LocalizationNameEnum.PL_048;
            var layer = new GeoSoilDataModel(null);
            layer.G_Name = "Ił";

            // The handler is called directly with the G_Name property name, as a change of name
            // would raise it, and it fills the layer from the catalogue entry with that name.
            ModifyParametersDBPropertyChanged.ModifyParam(layer, new PropertyChangedEventArgs("G_Name"));

            Assert.True(layer.G_IsCohesive);
            Assert.Equal("I", layer.G_Symbol);
            Assert.Equal(0.05, layer.G_IDIL);
            Assert.Equal("宁波、深圳地区", layer.G_Consolid);
            Assert.True(layer.G_Eo > 0);
            Assert.True(layer.G_C > 0);
        }

        [Fact]
        public void ColumnAddedToTheSoilLibraryIsStored()
        {
            // A random file name in the temp folder gives a new, empty SQLite database whose table
            // has only ID and Name.
            string connection = "Data Source=" + Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (var db = new SQLiteConnection(connection))
            using (var create = new SQLiteCommand("CREATE TABLE SoilLibrary (ID INTEGER PRIMARY KEY, Name TEXT)", db))
            {
                db.Open();
                create.ExecuteNonQuery();
            }

            // AddColumnToGrunty is given the table read by one GeoDB instance, and a third
            // instance reads it again, so the new column must reach the file itself.
            new GeoDB(connection).AddColumnToGrunty(new GeoDB(connection).GetAllGrunty());

            Assert.True(new GeoDB(connection).GetAllGrunty().Columns.Contains("G_NaturalMoisture"));
        }

        [Fact]
        public void StateIndexOutsideEveryStateIsRefused()
        {
            using (var db = new GeoDBEntities(Catalogue(LocalizationNameEnum.PL_048)))
            {
                // 0.25 and 0.75 fall in different cohesive states. 1.2 lies beyond every cohesive
                // state and 1.1 beyond every non-cohesive one, so GetSoilState returns null for
                // them.
                Assert.Equal("twardoplastyczny", NormCommonCalc.GetSoilState(db.SoilState, 0.25, true).SoilState1);
                Assert.Equal("miękkoplastyczny", NormCommonCalc.GetSoilState(db.SoilState, 0.75, true).SoilState1);
                Assert.Null(NormCommonCalc.GetSoilState(db.SoilState, 1.2, true));
                Assert.Equal("luźny", NormCommonCalc.GetSoilState(db.SoilState, 0.2, false).SoilState1);
                Assert.Null(NormCommonCalc.GetSoilState(db.SoilState, 1.1, false));
                Assert.Equal(0, NormCohesiveCalc.GetCohesiveCampSoilID(db.SoilState, -1.5, true));
            }
        }
    }
}
