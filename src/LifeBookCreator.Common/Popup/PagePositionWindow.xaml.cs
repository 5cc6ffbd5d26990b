using System.Windows.Controls;

namespace LifeBookCreator.Common.Popup
{
    /// <summary>
    /// Lets the user move a page among the book's pages; OK closes the dialog with the pages, Cancel with nothing.
    /// </summary>
    public partial class PagePositionWindow : UserControl
    {
        public PagePositionWindow(PagePositionWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
