/*
 * WPF user control whose constructor receives its view model and makes it the data context.
 */
using System.Windows.Controls;

using LifeBookCreator.Modules.LifeBooksOverView.ViewModels;

namespace LifeBookCreator.Modules.LifeBooksOverView.Views
{
    /// <summary>
    /// Interaction logic for LifeBooksView.xaml
    /// </summary>
    public partial class LifeBooksView : UserControl
    {
        public LifeBooksView(LifeBooksViewModel viewModel)
        {
            InitializeComponent();
            // Bindings declared in this control's XAML resolve against this view model.
            DataContext = viewModel;
        }
    }
}
