using System.Windows;
using GeoCommonUtils;
using GeoCommonUtils.Enum;
using GeoSoilProfile;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.UnityExtensions;
using ResultsModule;
using SheetPileWallModule;
using Unity;
using Unity.Lifetime;

namespace LorneLia.Desktop
{
    /// <summary>
    /// Starts the program's composition: the container with the shared services, the Shell,
    /// and the modules that fill the Shell's regions.
    /// </summary>
    public class Bootstrapper : UnityBootstrapper
    {
        /// <summary>
        /// The views share one instance of each service; the soil profile is the one the soil
        /// tables edit.
        /// </summary>
        protected override void ConfigureContainer()
        {
            Container.RegisterType<IShellView, Shell>();
            Container.RegisterInstance(GeoSoilViewModel.ProfileData);
            Container.RegisterType<IResultsService, ResultsService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ISheetPileWallService, SheetPileWallService>(new ContainerControlledLifetimeManager());
        }

        protected override DependencyObject CreateShell()
        {
            ShellPresenter presenter = Container.Resolve<ShellPresenter>();
            IShellView view = presenter.View;
            view.ShowView();
            return view as DependencyObject;
        }

        /// <summary>
        /// The stand-alone program has the side menu; every other context the tab layout.
        /// </summary>
        protected override ModuleCatalog GetModuleCatalog()
        {
            ModuleCatalog catalog = new ModuleCatalog().AddModule(typeof(MenuModule.MenuModule))
                .AddModule(typeof(ResultsModule.ResultsModule));
            if (ProjectProperties.GetThis.ContextApplication == ContextApplicationEnum.StandAlone)
                catalog.AddModule(typeof(TabModule.SideMenuModule));
            else
                catalog.AddModule(typeof(TabModule.TabModule)).AddModule(typeof(PilesModule.PilesModule));
            return catalog.AddModule(typeof(SoilsModule.SoilsModule))
                .AddModule(typeof(SheetPileWallModule.SheetPileWallModuleClass))
                .AddModule(typeof(ReportModule.ReportModule));
        }
    }
}
