using Prism.Modularity;
using Prism.Regions;

namespace LifeBookCreator.Common.BaseClasses
{
    /// <summary>
    /// The base of the program's modules: it keeps the region manager with which each module registers its view.
    /// </summary>
    public abstract class LifeBookCreatorModule : IModule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LifeBookCreatorModule"/> class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        protected LifeBookCreatorModule(RegionManager regionManager)
        {
            this.RegionManager = regionManager;
        }

        /// <summary>
        /// Gets the region manager.
        /// </summary>
        protected RegionManager RegionManager { get; }

        public abstract void Initialize();
    }
}
