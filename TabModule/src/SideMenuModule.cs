/*
 * Registers the side menu view and its view model with the Unity container, then fills the sidebar
 * menu region with the view that a resolved view model exposes.
 */
#region Usings

using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using TabModule.View;
using TabModule.View.SideMenu;
using TabModule.ViewModel;

#endregion

namespace TabModule
{
    public class SideMenuModule : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;

        public SideMenuModule(IRegionManager regionManager, IUnityContainer container)
        {
            _container = container;
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            _container.RegisterType<ITabView, SideMenuView>();
            _container.RegisterType<ITabViewModel, TabViewModel>();

            // The factory resolves ITabViewModel, so it needs the registrations above it. Without
            // a lifetime manager, each Resolve builds a new TabViewModel, and the region receives
            // that model's CurrentView.
            _regionManager.RegisterViewWithRegion(Constants.SidebarMenu.RegionName, () =>
            {
                var vm = _container.Resolve<ITabViewModel>();
                return vm.CurrentView;
            });
        }
    }
}
