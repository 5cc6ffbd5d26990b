using System.Windows.Controls;

namespace LifeBookCreator.Common.Popup
{
    /// <summary>
    /// Asks the question that is its DataContext; Yes closes the dialog with <c>true</c>, No with <c>false</c>.
    /// </summary>
    public partial class ConfirmationWindow : UserControl
    {
        public ConfirmationWindow()
        {
            InitializeComponent();
        }
    }
}
