using LifeBookCreator.Common.BaseClasses;
using LifeBookCreator.Infrastructure;
using LifeBookCreator.Modules.SelectionOverView.Views;
using Prism.Regions;

namespace LifeBookCreator.Modules.SelectionOverView
{
    /// <summary>
    /// Prism module that puts the start screen into the content region.
    /// </summary>
    public class SelectionViewModule : LifeBookCreatorModule
    {
        public SelectionViewModule(RegionManager regionManager)
            : base(regionManager)
        {
        }
        public override void Initialize()
        {
            // Registers the view type, so the region creates it and resolves its view model when
            // the region is shown.
            RegionManager.RegisterViewWithRegion(LifeBookCreatorRegionName.ContentRegion.ToString(), typeof(SelectionView));
        }
    }
}
