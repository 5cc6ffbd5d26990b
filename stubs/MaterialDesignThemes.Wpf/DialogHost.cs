// Stand-in for MaterialDesignThemes' DialogHost: the library is not served here (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Shows its content and, while a dialog is open, the dialog's content over it. <see cref="Show"/> opens a
    /// dialog in the loaded host with the identifier; its task ends with the value the dialog is closed with,
    /// through <see cref="CloseDialogCommand"/> (its CommandParameter) or <see cref="DialogSession.Close(object)"/>.
    /// While a dialog is open, the host's own content is disabled and takes no input.
    /// </summary>
    public class DialogHost : ContentControl
    {
        public static readonly RoutedCommand CloseDialogCommand = new RoutedCommand(nameof(CloseDialogCommand), typeof(DialogHost));

        public static readonly DependencyProperty IdentifierProperty = DependencyProperty.Register(
            nameof(Identifier), typeof(object), typeof(DialogHost));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(DialogHost));

        public static readonly DependencyProperty DialogContentProperty = DependencyProperty.Register(
            nameof(DialogContent), typeof(object), typeof(DialogHost));

        private static readonly List<DialogHost> LoadedHosts = new List<DialogHost>();

        private DialogSession session;

        private DialogClosingEventHandler closingHandler;

        private TaskCompletionSource<object> completion;

        static DialogHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogHost), new FrameworkPropertyMetadata(typeof(DialogHost)));
        }

        public DialogHost()
        {
            this.Loaded += (sender, e) => { lock (LoadedHosts) { LoadedHosts.Add(this); } };
            this.Unloaded += (sender, e) => { lock (LoadedHosts) { LoadedHosts.Remove(this); } };
            this.CommandBindings.Add(new CommandBinding(
                CloseDialogCommand,
                (sender, e) => this.session?.Close(e.Parameter),
                (sender, e) => e.CanExecute = this.session != null));
        }

        public object DialogContent
        {
            get { return this.GetValue(DialogContentProperty); }
            set { this.SetValue(DialogContentProperty, value); }
        }

        public object Identifier
        {
            get { return this.GetValue(IdentifierProperty); }
            set { this.SetValue(IdentifierProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            set { this.SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Opens the content as a dialog in the loaded host with the identifier.
        /// </summary>
        /// <returns>A task that ends with the value the dialog is closed with.</returns>
        public static Task<object> Show(object content, object dialogIdentifier, DialogOpenedEventHandler openedEventHandler, DialogClosingEventHandler closingEventHandler)
        {
            List<DialogHost> hosts;
            lock (LoadedHosts)
            {
                hosts = LoadedHosts.ToList();
            }

            var host = hosts.FirstOrDefault(candidate => candidate.Dispatcher.Invoke(() => Equals(candidate.Identifier, dialogIdentifier)));

            if (host == null)
            {
                throw new InvalidOperationException($"No loaded DialogHost has the Identifier '{dialogIdentifier}'.");
            }

            return host.Dispatcher.Invoke(() => host.Open(content, openedEventHandler, closingEventHandler));
        }

        internal void Close(DialogSession closingSession, object parameter)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(() => this.Close(closingSession, parameter));
                return;
            }

            if (closingSession != this.session || closingSession.IsEnded)
            {
                return;
            }

            this.closingHandler?.Invoke(this, new DialogClosingEventArgs());
            closingSession.IsEnded = true;
            this.session = null;
            this.closingHandler = null;
            this.IsOpen = false;
            this.DialogContent = null;
            var closedCompletion = this.completion;
            this.completion = null;
            CommandManager.InvalidateRequerySuggested();
            closedCompletion.TrySetResult(parameter);
        }

        private Task<object> Open(object content, DialogOpenedEventHandler openedEventHandler, DialogClosingEventHandler closingEventHandler)
        {
            if (this.session != null)
            {
                throw new InvalidOperationException("The DialogHost is already open.");
            }

            this.completion = new TaskCompletionSource<object>();
            this.session = new DialogSession(this);
            this.closingHandler = closingEventHandler;
            this.DialogContent = content;
            this.IsOpen = true;
            openedEventHandler?.Invoke(this, new DialogOpenedEventArgs(this.session));
            CommandManager.InvalidateRequerySuggested();
            return this.completion.Task;
        }
    }
}
