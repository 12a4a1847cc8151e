/*
 * Declares the contract for a sheet pile wall service. It exposes the excavation depth, one soil
 * data collection with left and right counterparts, SplitSoils and Calculate operations, and links
 * to its view model and a results service.
 */
namespace SheetPileWallModule
{
    using System.Linq.Expressions;

    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Regions;
    using Unity;
    using SheetPileWallModule.ViewModel;
    using GeoSoilProfile;
    using ResultsModule;
    using ResultsModule.Component;
    using SheetPileWallAlgorithm;

    public interface ISheetPileWallService
    {
        /// <summary>
        /// This property has only a getter, so callers can't set the depth through this interface.
        /// </summary>
        double DepthExcavation { get; }
        ObservableCollectionExtended<CalculationDataModel> SoilCollectionData { get; set; }
        ObservableCollectionExtended<CalculationDataModel> SoilCollectionDataLeft { get; set; }
        ObservableCollectionExtended<CalculationDataModel> SoilCollectionDataRight { get; set; }
        void SplitSoils();
        void Calculate();
        ISheetPileWallViewModel SheetPileWallViewModel { get; set; }
        IResultsService ResultsService { get; set; }
    }
}
