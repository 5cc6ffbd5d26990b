/*
 * Hosts the template picker and binds it to the given view model, which supplies the template list
 * and selection.
 */
using System.Windows.Controls;

namespace LifeBookCreator.Common.Popup
{
    /// <summary>
    /// Interaction logic for TemplateSelectionWindow.xaml
    /// </summary>
    public partial class TemplateSelectionWindow : UserControl
    {
        public TemplateSelectionWindow(TemplateSelectionWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
