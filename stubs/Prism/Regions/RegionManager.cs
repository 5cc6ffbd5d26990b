// Stand-in for Prism's Prism.Regions.RegionManager: Prism is not served here (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace Prism.Regions
{
    /// <summary>
    /// Creates a region for each <see cref="ContentControl"/> that carries the attached RegionName, fills it with
    /// the views registered for it (made by the container) and navigates it by view name. The program has one
    /// window, so its regions are kept for the whole application; the shell makes them before any module
    /// registers a view.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        private static readonly RegionCollection AllRegions = new RegionCollection();

        private readonly IUnityContainer container;

        public RegionManager(IUnityContainer container)
        {
            this.container = container;
        }

        public RegionCollection Regions
        {
            get { return AllRegions; }
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        /// <summary>
        /// Adds a view of the type, made by the container, to the region.
        /// </summary>
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            AllRegions[regionName].Add(this.container.Resolve(viewType));
            return this;
        }

        public void RequestNavigate(string regionName, Uri source)
        {
            this.RequestNavigate(regionName, source, new NavigationParameters());
        }

        /// <summary>
        /// Activates the view whose type name is the target, in the region: a view the region holds and that
        /// agrees to be the target, else one made by the container from its navigation registration. The active
        /// views hear OnNavigatedFrom, the target OnNavigatedTo, each with the parameters.
        /// </summary>
        public void RequestNavigate(string regionName, Uri target, NavigationParameters navigationParameters)
        {
            var region = this.Regions[regionName];
            var context = new NavigationContext(navigationParameters);
            var viewName = target.OriginalString;

            var view = region.Views.FirstOrDefault(candidate => candidate.GetType().Name == viewName
                && NavigationTargets(candidate).All(aware => aware.IsNavigationTarget(context)));
            if (view == null)
            {
                view = this.container.Resolve<object>(viewName);
                region.Add(view);
            }

            foreach (var activeView in region.ActiveViews.ToList())
            {
                foreach (var aware in NavigationTargets(activeView))
                {
                    aware.OnNavigatedFrom(context);
                }
            }

            region.Activate(view);
            foreach (var aware in NavigationTargets(view))
            {
                aware.OnNavigatedTo(context);
            }
        }

        /// <summary>
        /// The view and its DataContext, where they take part in navigation.
        /// </summary>
        private static IEnumerable<INavigationAware> NavigationTargets(object view)
        {
            if (view is INavigationAware awareView)
            {
                yield return awareView;
            }

            if (view is FrameworkElement element && element.DataContext is INavigationAware awareModel && !ReferenceEquals(awareModel, view))
            {
                yield return awareModel;
            }
        }

        private static void OnRegionNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var regionName = e.NewValue as string;
            if (!(target is ContentControl host) || string.IsNullOrEmpty(regionName))
            {
                return;
            }

            AllRegions.Add(new Region(regionName, host));
        }
    }
}
