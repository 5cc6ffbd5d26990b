using System.Windows;
using System.Windows.Threading;

namespace LifeBookCreator.Common.Helper
{
    /// <summary>
    /// Gives access to the program's UI thread.
    /// </summary>
    public static class DispatcherHelper
    {
        /// <summary>
        /// Gets the dispatcher of the running application's UI thread.
        /// </summary>
        public static Dispatcher UIDispatcher
        {
            get { return Application.Current.Dispatcher; }
        }
    }
}
