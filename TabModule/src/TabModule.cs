/*
 * On Initialize, registers the tab view and view model in the Unity container and adds a factory
 * to "TabContentRegion"; the region calls it to resolve a view model and show its CurrentView.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using TabModule.View;
using TabModule.ViewModel;

namespace TabModule
{
    public class TabModule : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;

        public TabModule(IRegionManager regionManager, IUnityContainer container)
        {
            _regionManager = regionManager;
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterType<ITabView, TabView>();
            _container.RegisterType<ITabViewModel, TabViewModel>();
            _regionManager.RegisterViewWithRegion("TabContentRegion",
                () => (_container.Resolve<ITabViewModel>()).CurrentView);
        }
    }
}
