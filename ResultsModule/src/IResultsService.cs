using System.Collections.ObjectModel;
using GeoSoilProfile;
using GeoSoilProfile.SoilViewer;
using ResultsModule.Component;

namespace ResultsModule
{
    /// <summary>
    /// The results of the soil profile, shared by every module: one instance, saved with the
    /// project.
    /// </summary>
    public interface IResultsService
    {
        /// <summary>
        /// Builds CalculatedResults again from the soil profile of GetGeoDataService.
        /// </summary>
        void CalculateResults();

        /// <summary>
        /// The water levels have changed: the layers are split again.
        /// </summary>
        void ResetSoilCollectionData();

        /// <summary>
        /// The layers of the right side of the wall, split at the water level.
        /// </summary>
        ObservableCollectionExtended<CalculationDataModel> CalculatedResults { get; }
        IGeoDataService GetGeoDataService { get; }
        bool IsAnySoil { get; }
        ObservableCollection<KResults> KxResults { get; }
        ObservableCollection<KResults> kxResults { get; }
        ObservableCollection<KResults> KtResults { get; }
        ObservableCollection<KResults> ktResults { get; }
        ObservableCollection<PileDataModel> PileParameters { get; }
    }
}
