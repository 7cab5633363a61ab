/*
 * Command objects for ICommand binding that run a stored delegate and report an enabled flag
 * through CanExecute. RelayCommandBase owns the flag and raises CanExecuteChanged whenever it
 * actually changes. RelayCommand and RelayCommand<T> supply Execute, and the MenuRelayCommand pair
 * first notify Executed subscribers and then call the base Execute. RemoveCommand repeats the same
 * flag logic on its own around an Action<object>. Each command starts enabled only if it was given
 * a non-null handler.
 */
#region Using Directives

using System;
using System.Windows.Controls;
using System.Windows.Input;

#endregion

namespace Core.Sys
{
    /// <summary>
    /// Item command with custom event OnExecuted
    /// </summary>
    public class MenuRelayCommand : RelayCommand
    {
        #region Events

        /// <summary>
        /// Subscribers run before the wrapped handler, with no arguments.
        /// </summary>
        public event VoidDelegate Executed;

        #endregion

        #region Constructors

        public MenuRelayCommand(Action handler)
            : base(handler)
        {
        }

        #endregion

        #region Methods

        public override void Execute(object parameter)
        {
            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from leaving a null delegate to invoke.
            var onExec = Executed;
            if (onExec != null)
                onExec();
            // The handler runs after the subscribers, so an exception thrown by a subscriber keeps
            // it from running.
            base.Execute(parameter);
        }

        #endregion
    }

    /// <summary>
    /// Item command with custom event OnExecuted
    /// </summary>
    /// <typeparam name="T">class of parameter</typeparam>
    public class MenuRelayCommand<T> : RelayCommand<T>
    {
        #region Events

        public event VoidDelegate Executed;

        #endregion

        #region Constructors

        public MenuRelayCommand(Action<T> handler)
            : base(handler)
        {
        }

        #endregion

        #region Methods

        public override void Execute(object parameter)
        {
            var onExec = Executed;
            if (onExec != null)
                onExec();

            base.Execute(parameter);
        }

        #endregion
    }

    public class RelayCommand<T> : RelayCommandBase
    {
        #region Fields

        /// <summary>
        /// May be null, in which case the command stays disabled.
        /// </summary>
        private Action<T> _handler;

        #endregion

        #region Constructors

        public RelayCommand(Action<T> handler)
        {
            _handler = handler;
            // The setter raises CanExecuteChanged only on a real change, and nothing can be
            // subscribed yet during construction.
            if (_handler != null)
                IsEnabled = true;
        }

        #endregion

        #region Methods

        public override void Execute(object parameter)
        {
            // The unboxing cast throws for a parameter of the wrong type, or for null when T is a
            // value type. Execute does not consult IsEnabled.
            SysAction.RunAction(_handler, (T)parameter);
        }

        #endregion
    }

    public class RelayCommand : RelayCommandBase
    {
        #region Fields

        /// <summary>
        /// One shared, enabled instance whose Execute does nothing; setting IsEnabled on it affects
        /// every place that uses it.
        /// </summary>
        public static readonly RelayCommand DoNothingCommand = new RelayCommand(() => { });
        private readonly Action _handler;

        #endregion

        #region Constructors

        public RelayCommand(Action handler)
        {
            _handler = handler;
            // Writes the field directly, so no event is raised.
            if (_handler != null)
                _isEnabled = true;
        }

        #endregion

        #region Public Methods

        public override void Execute(object parameter)
        {
            // Runs the handler regardless of IsEnabled.
            _handler();
        }

        #endregion
    }

    public abstract class RelayCommandBase : ICommand
    {
        #region Fields

        /// <summary>
        /// Protected internal so that derived constructors can set the flag without raising the
        /// event.
        /// </summary>
        protected internal bool _isEnabled;

        #endregion

        #region Public Properties

        /// <summary>
        /// Only stored here; nothing in these classes reads it.
        /// </summary>
        public Control Control { get; set; }

        public bool IsEnabled
        {
            get { return this._isEnabled; }
            set
            {
                if (value != this._isEnabled)
                {
                    this._isEnabled = value;
                    // Bound controls re-query CanExecute only after this raises CanExecuteChanged.
                    this.InvalidateCanExecute();
                }
            }
        }

        #endregion

        #region Public Events

        public event EventHandler CanExecuteChanged;

        #endregion

        #region Public Methods

        /// <summary>
        /// Virtual so that derived commands can add checks that depend on the parameter; the base
        /// ignores the parameter.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return this.IsEnabled;
        }

        public abstract void Execute(object parameter);

        /// <summary>
        /// Public so callers can force a re-query even when the flag has not changed.
        /// </summary>
        public void InvalidateCanExecute()
        {
            SysEventHandler.RunEvent(this.CanExecuteChanged, this, EventArgs.Empty);
        }

        #endregion
    }

    /// <summary>
    /// Same enabled semantics as RelayCommandBase, but implemented separately, and the parameter is
    /// passed to the handler uncast.
    /// </summary>
    public class RemoveCommand : ICommand
    {
        #region Data members

        #region Private members

        private Action<object> _handler;
        private bool _isEnabled;

        #endregion

        #endregion

        #region Constructor

        #region Public methods

        public RemoveCommand(Action<object> handler)
        {
            _handler = handler;
            if (_handler != null)
                IsEnabled = true;
        }

        #endregion

        #endregion

        #region Services

        #region Public methods

        public bool IsEnabled
        {
            get { return this._isEnabled; }
            set
            {
                // The event delegate is read once, before the change, and that copy is the one
                // invoked.
                var CanExecuteChanged = this.CanExecuteChanged;
                if (value != _isEnabled)
                {
                    _isEnabled = value;
                    if (CanExecuteChanged != null)
                        CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #endregion

        #region ICommand Members

        #region Public methods

        public void Execute(object parameter)
        {
            // Runs the handler regardless of IsEnabled.
            _handler(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return IsEnabled;
        }

        #endregion

        #region Public events

        public event EventHandler CanExecuteChanged;

        #endregion

        #endregion
    }
}
