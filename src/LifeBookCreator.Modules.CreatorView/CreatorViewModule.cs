using LifeBookCreator.Common.BaseClasses;
using LifeBookCreator.Infrastructure;
using LifeBookCreator.Modules.CreatorView.Views;
using Prism.Regions;

namespace LifeBookCreator.Modules.CreatorView
{
    public class CreatorViewModule : LifeBookCreatorModule
    {
        public CreatorViewModule(RegionManager regionManager) : base(regionManager)
        {
        }

        public override void Initialize()
        {
            // Adds the overview to the content region; the region name string comes from the enum
            // member's name.
            RegionManager.RegisterViewWithRegion(LifeBookCreatorRegionName.ContentRegion.ToString(), typeof(CreatorOverView));
        }
    }
}
