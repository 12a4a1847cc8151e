namespace PilesModule.ViewModel
{
    using GeoSoilProfile;
    using global::PilesModule.View;

    /// <summary>
    /// Shows the pile's place in the project's soil profile.
    /// </summary>
    public class PositioningViewModel : IPositioningViewModel
    {
        public PositioningViewModel(IPositioningView view, IGeoDataService geoDataService)
        {
            this.GeoDataService = geoDataService;
            this.CurrentView = view;
            this.CurrentView.CurrentViewModel = this;
        }

        /// <summary>
        /// The soil profile the viewer draws.
        /// </summary>
        public IGeoDataService GeoDataService { get; private set; }

        public IPositioningView CurrentView { get; set; }
    }
}
