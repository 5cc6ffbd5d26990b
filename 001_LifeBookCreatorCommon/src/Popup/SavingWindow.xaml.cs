using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;

namespace LifeBookCreator.Common.Popup
{
    /// <summary>
    /// Shows its text while the task runs and closes its dialog with <c>true</c> when the task has ended.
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
            this.Loaded += this.SavingWindow_Loaded;
        }

        public string PopupText
        {
            get { return (string)this.GetValue(PopupTextProperty); }
            set { this.SetValue(PopupTextProperty, value); }
        }

        private async void SavingWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.SavingWindow_Loaded;
            await this.task;
            DialogHost.CloseDialogCommand.Execute(true, this);
        }
    }
}
