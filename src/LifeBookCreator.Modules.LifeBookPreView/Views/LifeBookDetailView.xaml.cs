/*
 * Shows the preview with the injected view model as its data context and hands that view model the
 * myBook control, which ShowNextPage and ShowPreviousPage animate.
 */
using System.Windows.Controls;

namespace LifeBookCreator.Modules.LifeBookPreView.Views
{
    /// <summary>
    /// Interaction logic for LifeBookDetailView.xaml
    /// </summary>
    public partial class LifeBookDetailView : UserControl
    {
        public LifeBookDetailView(ViewModels.LifeBookDetailViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.MitsuBook = myBook;
        }
    }
}
