// Stand-in for Prism's Prism.Regions.IRegionManager: Prism is not served here (see README).
using System;

namespace Prism.Regions
{
    /// <summary>
    /// The regions, and navigation of a region to a view.
    /// </summary>
    public interface IRegionManager
    {
        RegionCollection Regions { get; }

        void RequestNavigate(string regionName, Uri source);
    }
}
