// Stand-in for Prism's region collection: Prism is not served here (see README).
using System.Collections.Generic;

namespace Prism.Regions
{
    /// <summary>
    /// The regions by name.
    /// </summary>
    public class RegionCollection
    {
        private readonly Dictionary<string, Region> regions = new Dictionary<string, Region>();

        public Region this[string regionName]
        {
            get
            {
                if (!this.regions.TryGetValue(regionName, out var region))
                {
                    throw new KeyNotFoundException($"There is no region named '{regionName}'.");
                }

                return region;
            }
        }

        internal void Add(Region region)
        {
            this.regions[region.Name] = region;
        }
    }
}
