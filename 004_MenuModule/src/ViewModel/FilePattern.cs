using System;
using System.Xml.Serialization;

using WelvidexInfo.FlexPDE;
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
    }
}
