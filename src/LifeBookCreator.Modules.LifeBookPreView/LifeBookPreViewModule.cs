using LifeBookCreator.Common.BaseClasses;
using LifeBookCreator.Modules.LifeBookPreView.Views;
using LifeBookCreator.Infrastructure;
using Prism.Regions;

namespace LifeBookCreator.Modules.LifeBookPreView
{
    /// <summary>
    /// Prism module that places the preview view into the shared content region.
    /// </summary>
    public class LifeBookPreViewModule : LifeBookCreatorModule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LifeBookPreViewModule"/> class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        public LifeBookPreViewModule(RegionManager regionManager)
            : base(regionManager)
        {
        }

        /// <summary>
        /// Initialize the project view.
        /// </summary>
        public override void Initialize()
        {
            // Registers the view type, so Prism builds the view and its view model when the
            // content region first shows it.
            RegionManager.RegisterViewWithRegion(LifeBookCreatorRegionName.ContentRegion.ToString(), typeof(LifeBookDetailView));
        }
    }
}
