using LifeBookCreator.Common.BaseClasses;
using LifeBookCreator.Infrastructure;
using LifeBookCreator.Modules.LifeBooksOverView.Views;
using Prism.Regions;

namespace LifeBookCreator.Modules.LifeBooksOverView
{
    /// <summary>
    /// Prism module that puts the overview of the life book projects into the content region.
    /// </summary>
    public class LifeBooksOverViewModule : LifeBookCreatorModule
    {
        public LifeBooksOverViewModule(RegionManager regionManager)
            : base(regionManager)
        {
        }

        public override void Initialize()
        {
            RegionManager.RegisterViewWithRegion(LifeBookCreatorRegionName.ContentRegion.ToString(), typeof(LifeBooksView));
        }
    }
}
