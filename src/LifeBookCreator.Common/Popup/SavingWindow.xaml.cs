using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;

namespace LifeBookCreator.Common.Popup
{
    /// <summary>
    /// Shows its text while the task runs and closes its dialog with <c>true</c> when the task has ended
    /// well, else with <c>false</c>.
    /// </summary>
    public partial class SavingWindow : UserControl
    {
        public static readonly DependencyProperty PopupTextProperty = DependencyProperty.Register(
            nameof(PopupText), typeof(string), typeof(SavingWindow));

        private readonly Task task;

        public SavingWindow(Task task)
        {
            InitializeComponent();
            this.task = task;
            Loaded += SavingWindow_Loaded;
        }

        public string PopupText
        {
            get { return (string)GetValue(PopupTextProperty); }
            set { SetValue(PopupTextProperty, value); }
        }

        private async void SavingWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= SavingWindow_Loaded;
            // A failed task closes the dialog with false, so its caller reports no success.
            await Task.WhenAny(task);
            DialogHost.CloseDialogCommand.Execute(task.Status == TaskStatus.RanToCompletion, this);
        }
    }
}
