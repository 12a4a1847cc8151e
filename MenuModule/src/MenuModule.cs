/*
 * Registers the menu's view and view-model types with the Unity container when the module is
 * initialized, then attaches a factory to a named region that resolves a view model and displays
 * its CurrentView. The region manager and container arrive through the constructor and are kept
 * for Initialize.
 */
using System.Runtime.CompilerServices;
using System.Windows;

using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Injection;
using Microsoft.Practices.Composite.Regions;
using MenuModule.View;
using MenuModule.ViewModel;

namespace MenuModule
{
    public class MenuModule : IModule
    {
        #region Fields

        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;

        #endregion Fields

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuModule(IRegionManager regionManager, IUnityContainer container)
        {
            _regionManager = regionManager;
            _container = container;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            // The empty InjectionMember array adds no extra injection settings, so Unity builds
            // the types through their constructors alone.
            _container.RegisterType<IMenuView, global::MenuModule.View.MenuView>(new InjectionMember[0]);
            _container.RegisterType<IMenuViewModel, global::MenuModule.ViewModel.MenuViewModel>(new InjectionMember[0]);
            // The factory runs only when the region asks for its view, so both registrations above
            // must already be in place.
            _regionManager.RegisterViewWithRegion(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(290), () => _container.Resolve<IMenuViewModel>().CurrentView);
        }
    }
}
