using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using SheetPileWallModule.View;
using SheetPileWallModule.ViewModel;

namespace SheetPileWallModule
{
    /// <summary>
    /// Registers the wall service, one for the whole program unless the shell has registered it
    /// already, and puts the wall screen into the side menu's wall panels and the results screen
    /// into the results tab. The results and unit services come from the ResultsModule.
    /// </summary>
    public class SheetPileWallModuleClass : IModule
    {
        private readonly IRegionManager regionManager;
        private readonly IUnityContainer container;

        public SheetPileWallModuleClass(IRegionManager regionManager, IUnityContainer container)
        {
            this.regionManager = regionManager;
            this.container = container;
        }

        public void Initialize()
        {
            if (!this.container.IsRegistered<ISheetPileWallService>())
            {
                this.container.RegisterSingleton<ISheetPileWallService, SheetPileWallService>();
            }
            this.container.RegisterType<ISheetPileWallView, SheetPileWallView>();

            // One wall view model for the program, built before any Open, so that Open reaches it
            // through ControlUpdate; each wall panel gets its own view of it.
            ISheetPileWallViewModel viewModel = this.container.Resolve<SheetPileWallViewModel>();
            this.regionManager.RegisterViewWithRegion("SheetPileWallView", () =>
            {
                ISheetPileWallView view = this.container.Resolve<ISheetPileWallView>();
                view.CurrentViewModel = viewModel;
                return view;
            });
            this.regionManager.RegisterViewWithRegion("ResultsView", typeof(ResultsView));
        }
    }
}
