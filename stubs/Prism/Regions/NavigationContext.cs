// Stand-in for Prism's Prism.Regions.NavigationContext: Prism is not served here (see README).
namespace Prism.Regions
{
    /// <summary>
    /// What one navigation hands to the target: its parameters.
    /// </summary>
    public class NavigationContext
    {
        public NavigationContext(NavigationParameters parameters)
        {
            this.Parameters = parameters ?? new NavigationParameters();
        }

        public NavigationParameters Parameters { get; }
    }
}
