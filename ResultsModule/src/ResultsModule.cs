using GeoSoilProfile;
using Microsoft.Practices.Composite.Modularity;
using Unity;

namespace ResultsModule
{
    /// <summary>
    /// Registers the services the other modules are handed: the soil profile the soil tables edit
    /// and one results service for the whole program, unless the shell has registered them
    /// already, so that each stays one instance. It must be initialised before the modules that
    /// use them.
    /// </summary>
    public class ResultsModule : IModule
    {
        private readonly IUnityContainer container;

        public ResultsModule(IUnityContainer container)
        {
            this.container = container;
        }

        public void Initialize()
        {
            if (!container.IsRegistered<IGeoDataService>())
            {
                container.RegisterInstance(GeoSoilViewModel.ProfileData);
            }
            if (!container.IsRegistered<IResultsService>())
            {
                container.RegisterSingleton<IResultsService, ResultsService>();
            }
            container.RegisterType<IUnitService, UnitService>();
        }
    }
}
