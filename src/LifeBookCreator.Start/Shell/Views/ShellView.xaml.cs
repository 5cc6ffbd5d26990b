/*
 * Main window that receives its view model by injection, binds to it and lets it decide on
 * closing.
 */
using System.Windows;
using LifeBookCreator.Start.Shell.ViewModels;

namespace LifeBookCreator.Start.Shell.Views
{
    public partial class ShellView : Window
    {
        public ShellView(ShellViewModel viewModel)
        {
            InitializeComponent();

            this.DataContext = viewModel;
            this.Closing += viewModel.OnWindowClosingAsync;
        }
    }
}
