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
        /// Ends the program by shutting the application down. WPF raises the window's Closing once more on the
        /// way and ignores a cancel there, so the window closes whatever its closing handler answers.
        /// </summary>
        public static readonly DelegateCommand ApplicationExitCommand = new DelegateCommand(() => Application.Current.Shutdown());
    }
}
