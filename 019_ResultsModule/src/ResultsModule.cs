using GeoSoilProfile;
using Microsoft.Practices.Composite.Modularity;
using Unity;

namespace ResultsModule
{
    /// <summary>
    /// Registers the services the other modules are handed: one soil profile and one results
    /// service for the whole program. It must be initialised before the modules that use them.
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
            container.RegisterSingleton<IGeoDataService, GeoDataService>();
            container.RegisterSingleton<IResultsService, ResultsService>();
            container.RegisterType<IUnitService, UnitService>();
        }
    }
}
