using Prism.Mvvm;
using Prism.Regions;

namespace LifeBookCreator.Common.BaseClasses
{
    /// <summary>
    /// The base of the screens' view models: it keeps the region manager and takes part in navigation.
    /// </summary>
    public abstract class ViewModelBase : BindableBase, INavigationAware
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBase"/> class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        protected ViewModelBase(RegionManager regionManager)
        {
            this.RegionManager = regionManager;
        }

        /// <summary>
        /// Gets the region manager.
        /// </summary>
        protected RegionManager RegionManager { get; }

        public abstract bool IsNavigationTarget(NavigationContext navigationContext);

        public abstract void OnNavigatedFrom(NavigationContext navigationContext);

        public abstract void OnNavigatedTo(NavigationContext navigationContext);
    }
}
