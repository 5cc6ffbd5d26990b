// Stand-in for Prism's Prism.Commands.DelegateCommandBase: Prism is not served here (see README).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// An <see cref="ICommand"/> that raises CanExecuteChanged on the thread that created it, on demand or when an
    /// observed property changes.
    /// </summary>
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;

        private readonly List<PropertyObserver> observers = new List<PropertyObserver>();

        /// <summary>
        /// Only CanExecuteChanged is offered here; Prism's class also implements IActiveAware, with
        /// IsActive and IsActiveChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Tells the bound controls to query CanExecute again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            var handler = this.CanExecuteChanged;
            if (handler == null)
            {
                return;
            }

            if (this.synchronizationContext != null && this.synchronizationContext != SynchronizationContext.Current)
            {
                this.synchronizationContext.Post(state => handler(this, EventArgs.Empty), null);
            }
            else
            {
                handler(this, EventArgs.Empty);
            }
        }

        bool ICommand.CanExecute(object parameter)
        {
            return this.CanExecuteCore(parameter);
        }

        void ICommand.Execute(object parameter)
        {
            this.ExecuteCore(parameter);
        }

        protected abstract bool CanExecuteCore(object parameter);

        protected abstract void ExecuteCore(object parameter);

        /// <summary>
        /// Re-queries CanExecute whenever a property on the path, such as <c>() => MediaPlayer.IsPlaying</c>, changes.
        /// </summary>
        protected void ObservesPropertyCore<T>(Expression<Func<T>> propertyExpression)
        {
            var path = new Stack<PropertyInfo>();
            var expression = propertyExpression.Body;
            while (expression is MemberExpression member && member.Member is PropertyInfo property)
            {
                path.Push(property);
                expression = member.Expression;
            }

            if (!(expression is ConstantExpression owner) || path.Count == 0)
            {
                throw new NotSupportedException("Only a property path on an object can be observed.");
            }

            // Observing the same path twice adds a second observer, so CanExecuteChanged is raised
            // twice per change; Prism instead throws ArgumentException for an expression that is
            // already observed.
            var observer = new PropertyObserver(path.ToArray(), this.RaiseCanExecuteChanged);
            observer.Observe(owner.Value);
            this.observers.Add(observer);
        }

        /// <summary>
        /// Follows one property of a path and the rest of the path below its current value.
        /// </summary>
        private sealed class PropertyObserver
        {
            private readonly PropertyInfo property;

            private readonly PropertyObserver next;

            private readonly Action changed;

            private INotifyPropertyChanged source;

            public PropertyObserver(PropertyInfo[] path, Action changed)
                : this(path, 0, changed)
            {
            }

            private PropertyObserver(PropertyInfo[] path, int index, Action changed)
            {
                this.property = path[index];
                this.changed = changed;
                if (index + 1 < path.Length)
                {
                    this.next = new PropertyObserver(path, index + 1, changed);
                }
            }

            public void Observe(object owner)
            {
                if (this.source != null)
                {
                    this.source.PropertyChanged -= this.Source_PropertyChanged;
                }

                this.source = owner as INotifyPropertyChanged;
                if (this.source != null)
                {
                    this.source.PropertyChanged += this.Source_PropertyChanged;
                }

                this.next?.Observe(owner == null ? null : this.property.GetValue(owner));
            }

            private void Source_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == this.property.Name)
                {
                    this.next?.Observe(this.property.GetValue(sender));
                    this.changed();
                }
            }
        }
    }
}
