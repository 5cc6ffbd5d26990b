// Stand-in for Prism's Prism.Regions.NavigationParameters: Prism is not served here (see README).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Regions
{
    /// <summary>
    /// The named values that a navigation hands to the target.
    /// </summary>
    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// Gets the value of the first parameter with the key, or null when there is none.
        /// </summary>
        public object this[string key]
        {
            get { return this.entries.FirstOrDefault(entry => entry.Key == key).Value; }
        }

        public void Add(string key, object value)
        {
            this.entries.Add(new KeyValuePair<string, object>(key, value));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return this.entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
