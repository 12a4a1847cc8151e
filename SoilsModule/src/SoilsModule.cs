/*
 * Registers the soils view and view model types with the Unity container during module
 * initialization, then tells the region manager to fill "SoilsRegion" with the CurrentView of a
 * resolved view model.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Unity.Injection;
using System.Runtime.CompilerServices;
using SoilsModule.View;
using SoilsModule.ViewModel;

namespace SoilsModule
{
	public class SoilsModule : IModule
	{
		private readonly IRegionManager regionManager;

		private readonly IUnityContainer container;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SoilsModule(IRegionManager regionManager, IUnityContainer container)
		{
			this.regionManager = regionManager;
			this.container = container;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Initialize()
		{
			this.container.RegisterType<ISoilsView, SoilsView>(new InjectionMember[0]);
			this.container.RegisterType<ISoilsViewModel, SoilsViewModel>(new InjectionMember[0]);
			// The lambda defers resolution until the region asks for its view, so both
			// registrations above must already be in place.
			this.regionManager.RegisterViewWithRegion("SoilsRegion", () => this.container.Resolve<ISoilsViewModel>().CurrentView);
		}
	}
}
