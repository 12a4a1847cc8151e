/*
 * Round-trips a project through BinaryFormatter and checks FilePattern.Open on the bytes.
 * SaveProject builds a results service over the sand-clay-gravel profile with a chosen database
 * language and a wall with zD of -4.5, then serializes both inside one FilePattern. Each test
 * opens new streams over those bytes. Open returns the pattern with a null message when it
 * succeeds. It returns null with a localized message when the stream is cut or when the requested
 * database language differs from the saved one.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GeoSoilDatabase;
using MenuModule.Resource;
using MenuModule.ViewModel;
using ResultsModule;
using SheetPileWallClassModel;
using Xunit;

namespace LorneLia.Tests
{
    public class FilePatternTests
    {
        /// <summary>The project file as the menu's SaveToFile writes it.</summary>
        private static byte[] SaveProject(LocalizationNameEnum databaseLanguage)
        {
            var service = new ResultsService(SoilProfile.SandClayGravel());
            service.GetGeoDataService.DatabaseLanguage = databaseLanguage;
            var model = new SheetPileWallModel();
            model.WallGeometry.zD = -4.5;

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new FilePattern { Service = service, SheetPileModel = model });
            return stream.ToArray();
        }

        [Fact]
        public void OpenReadsTheProjectThatWasSaved()
        {
            string message;
            FilePattern read = FilePattern.Open(new MemoryStream(SaveProject(LocalizationNameEnum.US_001)), LocalizationNameEnum.US_001, out message);

            Assert.Null(message);
            // The profile ends in an empty, uninitialized row, so only the initialized soils are
            // compared.
            Assert.Equal(new[] { "sand", "clay", "gravel" }, read.Service.GetGeoDataService.GetCollection().Where(s => s.IsInitialized).Select(s => s.G_Name));
            Assert.Equal(-4.5, read.SheetPileModel.WallGeometry.zD);
        }

        [Fact]
        public void OpenRefusesADamagedFileAndOneOfAnotherDatabaseLanguage()
        {
            string message;
            byte[] saved = SaveProject(LocalizationNameEnum.US_001);

            // Only the first half of the bytes is offered, so deserialization cannot finish and
            // Open reports the fault-file message.
            Assert.Null(FilePattern.Open(new MemoryStream(saved, 0, saved.Length / 2), LocalizationNameEnum.US_001, out message));
            Assert.Equal(Strings.MessageBox_FaultFile, message);
            Assert.StartsWith("The file is not valid.", message);

            Assert.Null(FilePattern.Open(new MemoryStream(saved), LocalizationNameEnum.PL_048, out message));
            Assert.Equal(Strings.MessageBox_FileDBLanguageFault, message);
            Assert.StartsWith("The selected Database has not the correct language.", message);
        }
    }
}
