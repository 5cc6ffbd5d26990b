// Stand-in for Prism's Prism.Regions.NavigationContext: Prism is not served here (see README).
using System;

namespace Prism.Regions
{
    /// <summary>
    /// What one navigation is about: the region, the target and its parameters.
    /// </summary>
    public class NavigationContext
    {
        public NavigationContext(Region region, Uri uri, NavigationParameters parameters)
        {
            this.Region = region;
            this.Uri = uri;
            this.Parameters = parameters ?? new NavigationParameters();
        }

        public NavigationParameters Parameters { get; }

        public Region Region { get; }

        public Uri Uri { get; }
    }
}
