// Stand-in for Prism's Prism.Regions.IRegionManager: Prism is not served here (see README).
using System;

namespace Prism.Regions
{
    /// <summary>
    /// Registers views with regions and navigates regions to views.
    /// </summary>
    public interface IRegionManager
    {
        RegionCollection Regions { get; }

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        void RequestNavigate(string regionName, Uri source);

        void RequestNavigate(string regionName, Uri target, NavigationParameters navigationParameters);
    }
}
