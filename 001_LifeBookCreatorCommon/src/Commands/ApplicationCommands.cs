using System.Windows;
using Prism.Commands;

namespace LifeBookCreator.Common.Commands
{
    /// <summary>
    /// Commands of the whole program.
    /// </summary>
    public static class ApplicationCommands
    {
        /// <summary>
        /// Ends the program. It shuts the application down rather than closing the window, so the window's
        /// closing question is not asked again.
        /// </summary>
        public static readonly DelegateCommand ApplicationExitCommand = new DelegateCommand(() => Application.Current.Shutdown());
    }
}
