// Stand-in for Prism's Prism.Regions.INavigationAware: Prism is not served here (see README).
namespace Prism.Regions
{
    /// <summary>
    /// Implemented by views or their view models that take part in region navigation.
    /// </summary>
    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);

        void OnNavigatedTo(NavigationContext navigationContext);
    }
}
