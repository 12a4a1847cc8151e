using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using WelvidexInfo.FlexPDE;
using GeoSoilDatabase;
using MenuModule.Resource;
using ResultsModule;
using SheetPileWallClassModel;

namespace MenuModule.ViewModel
{
    /// <summary>
    /// Serialized as a project file holding both the wall model and the results service, so both
    /// members need public getters and setters.
    /// </summary>
    [Serializable]
    public class FilePattern
    {
        /// <summary>
        /// Service des résultats
        /// </summary>
        public IResultsService Service { get; set; }

        /// <summary>
        /// Paroi de palplanches
        /// </summary>
        public SheetPileWallModel SheetPileModel { get; set; }

        /// <summary>
        /// Constructeur
        /// </summary>
        public FilePattern()
        {
            // Every construction, including the one a serializer does when reading a project file,
            // stops a running solver engine first.
            if (FlexPDEManager.sFlexPDEEngine.IsRunning())
            {
                FlexPDEManager.sFlexPDEEngine.ShutDown();
            }
        }

        /// <summary>
        /// Reads a project as SaveToFile writes it. Gives null, and the message to show, for a stream
        /// that holds no project or one whose soils come from another database language.
        /// </summary>
        public static FilePattern Open(Stream stream, LocalizationNameEnum databaseLanguage, out string message)
        {
            FilePattern filePattern;

            try
            {
                filePattern = new BinaryFormatter().Deserialize(stream) as FilePattern;
            }
            catch (Exception)
            {
                filePattern = null;
            }

            message = null;

            if (filePattern == null || filePattern.Service == null || filePattern.SheetPileModel == null)
                message = Strings.MessageBox_FaultFile;
            else if (filePattern.Service.GetGeoDataService.DatabaseLanguage != databaseLanguage)
                message = Strings.MessageBox_FileDBLanguageFault;

            return message == null ? filePattern : null;
        }
    }
}
