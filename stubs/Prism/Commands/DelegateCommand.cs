// Stand-in for Prism's Prism.Commands.DelegateCommand: Prism is not served here (see README).
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Prism.Commands
{
    /// <summary>
    /// A command without parameter that calls the given delegates.
    /// </summary>
    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action executeMethod;

        private readonly Func<bool> canExecuteMethod;

        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        /// <summary>
        /// Runs the command; the returned task is complete when the delegate has returned.
        /// </summary>
        public Task Execute()
        {
            this.executeMethod();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Re-queries CanExecute when the property on the given path changes.
        /// </summary>
        public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            this.ObservesPropertyCore(propertyExpression);
            return this;
        }

        protected override bool CanExecuteCore(object parameter)
        {
            return this.canExecuteMethod();
        }

        protected override void ExecuteCore(object parameter)
        {
            this.Execute();
        }
    }

    /// <summary>
    /// A command that hands its parameter, cast to <typeparamref name="T"/>, to the given delegates.
    /// </summary>
    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> executeMethod;

        private readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : this(executeMethod)
        {
            this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        /// <summary>
        /// A command made without a can-execute method can always run, with a null parameter too. One made with a
        /// can-execute method is asked only once its parameter is a <typeparamref name="T"/>; before that, such as
        /// while a control's CommandParameter binding has not yet given its value, it cannot run.
        /// </summary>
        protected override bool CanExecuteCore(object parameter)
        {
            return this.canExecuteMethod == null || (parameter is T typedParameter && this.canExecuteMethod(typedParameter));
        }

        protected override void ExecuteCore(object parameter)
        {
            this.executeMethod((T)parameter);
        }
    }
}
