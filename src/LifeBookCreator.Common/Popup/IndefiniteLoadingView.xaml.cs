using System.Windows.Controls;

namespace LifeBookCreator.Common.Popup
{
    /// <summary>
    /// A waiting display without progress, shown while a long task runs.
    /// </summary>
    public partial class IndefiniteLoadingView : UserControl
    {
        public IndefiniteLoadingView()
        {
            InitializeComponent();
        }
    }
}
