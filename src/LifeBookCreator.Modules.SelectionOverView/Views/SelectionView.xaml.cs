/*
 * Code-behind for the start screen: it binds the injected view model and starts folder migration
 * once the control has loaded.
 */
using LifeBookCreator.Modules.SelectionOverView.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace LifeBookCreator.Modules.SelectionOverView.Views
{
    public partial class SelectionView : UserControl
    {
        private readonly SelectionViewModel viewModel;
        public SelectionView(SelectionViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Called from the Loaded event so the migration dialog has a loaded host to appear in.
            viewModel.StartFolderMigration();
        }
    }
}
