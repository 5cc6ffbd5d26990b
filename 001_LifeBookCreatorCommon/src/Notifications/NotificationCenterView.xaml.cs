using System.Windows.Controls;

namespace LifeBookCreator.Common.Notifications
{
    public partial class NotificationCenterView : UserControl
    {
        public NotificationCenterView()
        {
            // Loads the XAML layout, an empty grid named root.
            InitializeComponent();
        }
    }
}
