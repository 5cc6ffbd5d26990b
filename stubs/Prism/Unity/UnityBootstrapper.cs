// Stand-in for Prism's Prism.Unity.UnityBootstrapper, on Unity 5: Prism is not served here (see README).
using System;
using System.Windows;
using Prism.Modularity;
using Prism.Regions;
using Unity;

namespace Prism.Unity
{
    /// <summary>
    /// Starts the program: the module catalogue, the container, the shell with its regions, then every module
    /// of the catalogue in order.
    /// </summary>
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; protected set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            this.ModuleCatalog = new ModuleCatalog();
            this.ConfigureModuleCatalog();
            this.Container = new UnityContainer();
            this.ConfigureContainer();
            this.Shell = this.CreateShell();
            if (this.Shell != null)
            {
                this.InitializeShell();
            }

            this.InitializeModules();
        }

        /// <summary>
        /// Registers one region manager for both RegionManager and IRegionManager.
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            var regionManager = new RegionManager(this.Container);
            this.Container.RegisterInstance(regionManager);
            this.Container.RegisterInstance<IRegionManager>(regionManager);
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        /// <summary>
        /// Makes each module of the catalogue through the container and initializes it, in catalogue order.
        /// </summary>
        protected virtual void InitializeModules()
        {
            foreach (var moduleInfo in this.ModuleCatalog.Modules)
            {
                var module = (IModule)this.Container.Resolve(Type.GetType(moduleInfo.ModuleType, true));
                module.Initialize();
            }
        }
    }
}
