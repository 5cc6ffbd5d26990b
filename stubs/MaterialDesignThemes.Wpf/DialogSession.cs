// Stand-in for MaterialDesignThemes' DialogSession and dialog event args: the library is not served here (see README).
namespace MaterialDesignThemes.Wpf
{
    public delegate void DialogOpenedEventHandler(object sender, DialogOpenedEventArgs eventArgs);

    public delegate void DialogClosingEventHandler(object sender, DialogClosingEventArgs eventArgs);

    /// <summary>
    /// One open dialog of a <see cref="DialogHost"/>.
    /// </summary>
    public class DialogSession
    {
        private readonly DialogHost owner;

        internal DialogSession(DialogHost owner)
        {
            this.owner = owner;
        }

        internal bool IsEnded { get; set; }

        /// <summary>
        /// Closes the dialog; the task of <see cref="DialogHost.Show"/> ends with the parameter.
        /// </summary>
        public void Close(object parameter)
        {
            this.owner.Close(this, parameter);
        }
    }

    public class DialogOpenedEventArgs : System.EventArgs
    {
        public DialogOpenedEventArgs(DialogSession session)
        {
            this.Session = session;
        }

        public DialogSession Session { get; }
    }

    public class DialogClosingEventArgs : System.EventArgs
    {
    }
}
