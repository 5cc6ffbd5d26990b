// Stand-in for Prism's single-active region: Prism is not served here (see README).
using System.Collections.Generic;
using System.Windows.Controls;

namespace Prism.Regions
{
    /// <summary>
    /// A named place in a <see cref="ContentControl"/> that holds views and shows the one active view.
    /// </summary>
    public class Region
    {
        private readonly ContentControl host;

        private readonly List<object> views = new List<object>();

        private object activeView;

        public Region(string name, ContentControl host)
        {
            this.Name = name;
            this.host = host;
        }

        public IEnumerable<object> ActiveViews
        {
            get { return this.activeView == null ? new object[0] : new[] { this.activeView }; }
        }

        public string Name { get; }

        public IEnumerable<object> Views
        {
            get { return this.views; }
        }

        /// <summary>
        /// Adds a view; the first view added becomes the active one.
        /// </summary>
        public void Add(object view)
        {
            this.views.Add(view);
            if (this.activeView == null)
            {
                this.Activate(view);
            }
        }

        /// <summary>
        /// Shows the view in the host.
        /// </summary>
        public void Activate(object view)
        {
            this.activeView = view;
            this.host.Content = view;
        }
    }
}
