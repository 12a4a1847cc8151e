/*
 * Registers the positioning view and view model with the Unity container, then attaches four views
 * to named Prism regions: three by type and the positioning one through its resolved view model.
 */
namespace PilesModule
{
    using Microsoft.Practices.Composite.Modularity;
    using Microsoft.Practices.Composite.Regions;
    using Unity;
    using global::PilesModule.View;
    using global::PilesModule.ViewModel;

    public class PilesModule : IModule
    {
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;

        public PilesModule(IRegionManager regionManager, IUnityContainer container)
        {
            this.regionManager = regionManager;
            this.container = container;
        }

        public void Initialize()
        {
            this.container.RegisterType<IPositioningView, PositioningView>();
            this.container.RegisterType<IPositioningViewModel, PositioningViewModel>();



            // The region is filled by a delegate, so the view model and its CurrentView are
            // created only when the region asks; the two RegisterType calls above must run first
            // so these interfaces resolve.
            this.regionManager.RegisterViewWithRegion("PositioningView", () => this.container.Resolve<IPositioningViewModel>().CurrentView);

            this.regionManager.RegisterViewWithRegion("LocalizationView", typeof(LocalizationView));
            this.regionManager.RegisterViewWithRegion("ParametersView", typeof(ParametersView));
            this.regionManager.RegisterViewWithRegion("SolveModelView", typeof(SolveModelView));
        }
    }
}
