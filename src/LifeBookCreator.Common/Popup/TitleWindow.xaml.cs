/*
 * Lets the user type a project title in a view bound to this instance, raising PropertyChanged
 * whenever the title is set and rejecting typed text that holds characters not allowed in file
 * names.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;

namespace LifeBookCreator.Common.Popup
{
    public partial class TitleWindow : INotifyPropertyChanged
    {
        private string projectTitle;

        public TitleWindow()
        {
            InitializeComponent();
            // Binding to itself lets the markup's bindings resolve ProjectTitle on this instance.
            this.DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string ProjectTitle
        {
            get { return projectTitle; }
            set
            {
                projectTitle = value;
                OnPropertyChanged("ProjectTitle");
            }
        }
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        
        private static bool HasInvalidFileNameChars(string text)
        {
            return text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0;
        }
        
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only whitespace-only text is trimmed, so "  " becomes "", while "a  " is left alone.
            if (e.Source is TextBox textBox && string.IsNullOrWhiteSpace(textBox.Text))
            {
                textBox.Text = textBox.Text.TrimStart();
                e.Handled = true;
            }
        }

        private void TitleName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the input handled cancels it, so a composition containing any invalid
            // character, such as "/", is dropped whole.
            e.Handled = HasInvalidFileNameChars(e.Text);
        }
    }
}
