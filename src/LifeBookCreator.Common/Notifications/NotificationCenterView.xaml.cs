using System.Windows.Controls;

namespace LifeBookCreator.Common.Notifications
{
    public partial class NotificationCenterView : UserControl
    {
        /// <summary>
        /// Shows the program's one notification centre, which is its DataContext.
        /// </summary>
        public NotificationCenterView(INotificationCenter notificationCenter)
        {
            InitializeComponent();
            DataContext = notificationCenter;
        }
    }
}
