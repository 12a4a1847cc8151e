// Stand-in for Prism v2 (Microsoft.Practices.Composite.*), which no registry serves: only the members the
// parts call. Modules are listed in a catalog and initialised from the Unity container; a view registered
// with a region name fills every ContentControl carrying that name under the shell's region manager,
// including controls created after the registration.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Unity.Lifetime;

namespace Microsoft.Practices.Composite.Modularity
{
    /// <summary>A module: registers its types and views when the bootstrapper initialises it.</summary>
    public interface IModule
    {
        void Initialize();
    }

    /// <summary>The module types to initialise, in the order they were added.</summary>
    public class ModuleCatalog
    {
        private readonly List<Type> modules = new List<Type>();

        public IEnumerable<Type> Modules
        {
            get { return modules; }
        }

        public ModuleCatalog AddModule(Type moduleType)
        {
            modules.Add(moduleType);
            return this;
        }
    }
}

namespace Microsoft.Practices.Composite.Regions
{
    /// <summary>Holds the views registered for each region name.</summary>
    public interface IRegionManager
    {
        void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);

        void RegisterViewWithRegion(string regionName, Type viewType);
    }
}

namespace Microsoft.Practices.Composite.Events
{
    /// <summary>The event aggregator a view model is handed; no part calls a member of it.</summary>
    public interface IEventAggregator
    {
    }
}

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    /// <summary>
    /// Region manager and its attached properties: RegionName marks a ContentControl as a region,
    /// RegionManager (inherited down the element tree) says which manager fills it.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnRegionManagerChanged));

        private readonly IUnityContainer container;
        private readonly Dictionary<string, List<Func<object>>> views = new Dictionary<string, List<Func<object>>>();
        private readonly List<WeakReference> regions = new List<WeakReference>();

        public RegionManager(IUnityContainer container)
        {
            this.container = container;
        }

        public static string GetRegionName(DependencyObject element)
        {
            return (string)element.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject element, string regionName)
        {
            element.SetValue(RegionNameProperty, regionName);
        }

        public static IRegionManager GetRegionManager(DependencyObject element)
        {
            return (IRegionManager)element.GetValue(RegionManagerProperty);
        }

        public static void SetRegionManager(DependencyObject element, IRegionManager regionManager)
        {
            element.SetValue(RegionManagerProperty, regionManager);
        }

        public void RegisterViewWithRegion(string regionName, Type viewType)
        {
            RegisterViewWithRegion(regionName, () => container.Resolve(viewType));
        }

        public void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            List<Func<object>> list;
            if (!views.TryGetValue(regionName, out list))
                views[regionName] = list = new List<Func<object>>();
            list.Add(getContentDelegate);

            foreach (WeakReference reference in regions.ToArray())
            {
                ContentControl region = reference.Target as ContentControl;
                if (region != null)
                    Fill(region);
            }
        }

        private void Attach(ContentControl region)
        {
            regions.RemoveAll(reference => !reference.IsAlive);
            if (!regions.Exists(reference => reference.Target == region))
                regions.Add(new WeakReference(region));
            Fill(region);
        }

        // A ContentControl shows one view: the first one registered under its name.
        private void Fill(ContentControl region)
        {
            string regionName = GetRegionName(region);
            List<Func<object>> list;
            if (region.Content == null && regionName != null && views.TryGetValue(regionName, out list))
                region.Content = list[0]();
        }

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement frameworkElement = element as FrameworkElement;
            if (frameworkElement != null)
            {
                frameworkElement.Loaded -= OnLoaded;
                frameworkElement.Loaded += OnLoaded;
            }
            TryAttach(element);
        }

        // Set on the shell after its regions exist: the regions below it are attached at once.
        private static void OnRegionManagerChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (DependencyPropertyHelper.GetValueSource(element, RegionManagerProperty).BaseValueSource == BaseValueSource.Local)
                AttachTree(element);
            else
                TryAttach(element);
        }

        private static void AttachTree(DependencyObject element)
        {
            TryAttach(element);
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                DependencyObject childElement = child as DependencyObject;
                if (childElement != null)
                    AttachTree(childElement);
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            TryAttach((DependencyObject)sender);
        }

        private static void TryAttach(DependencyObject element)
        {
            ContentControl region = element as ContentControl;
            RegionManager manager = GetRegionManager(element) as RegionManager;
            if (region != null && manager != null && GetRegionName(region) != null)
                manager.Attach(region);
        }
    }
}

namespace Microsoft.Practices.Composite.UnityExtensions
{
    /// <summary>
    /// Starts a Prism application: the Unity container, the shell with the region manager on it,
    /// then the modules of the catalog.
    /// </summary>
    public abstract class UnityBootstrapper
    {
        protected IUnityContainer Container { get; private set; }

        public void Run()
        {
            Container = new UnityContainer();
            Container.RegisterType<IRegionManager, RegionManager>(new ContainerControlledLifetimeManager());
            ConfigureContainer();

            DependencyObject shell = CreateShell();
            if (shell != null)
                RegionManager.SetRegionManager(shell, Container.Resolve<IRegionManager>());

            foreach (Type moduleType in GetModuleCatalog().Modules)
                ((IModule)Container.Resolve(moduleType)).Initialize();
        }

        protected virtual void ConfigureContainer()
        {
        }

        protected abstract DependencyObject CreateShell();

        protected virtual ModuleCatalog GetModuleCatalog()
        {
            return new ModuleCatalog();
        }
    }
}
