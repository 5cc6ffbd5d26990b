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

        public bool IsEnded { get; internal set; }

        /// <summary>
        /// Closes the dialog; the task of <see cref="DialogHost.Show"/> ends with null.
        /// </summary>
        public void Close()
        {
            this.Close(null);
        }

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
        public DialogClosingEventArgs(DialogSession session, object parameter)
        {
            this.Session = session;
            this.Parameter = parameter;
        }

        public object Parameter { get; }

        public DialogSession Session { get; }
    }
}
