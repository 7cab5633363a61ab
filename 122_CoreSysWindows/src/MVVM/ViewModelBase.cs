/*
 * Base classes for view models. Requests such as message boxes, save-as dialogs, validation,
 * snackbars and "finished" are raised as events the view subscribes to, and property changes are
 * sent to the UI thread. OnChange posts the notification to the application dispatcher when called
 * from another thread and runs it inline otherwise. ViewModelDialog adds window closing, help and
 * a dialog result. Both levels drop their event subscribers in CleanUpMemory, the derived one
 * first.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;
using Core.Sys.NoRes;

namespace Core.Sys.Windows.MVVM
{
    public abstract class ViewModelBase<TEventArgsType> : DataErrorInfoBase, IViewModel<TEventArgsType>, INotifyPropertyChangedHandler where TEventArgsType : ViewModelBaseEventArgs
    {
        #region Private properties

        private Dispatcher _dispatcher;

        #endregion

        #region Overridable methods

        public virtual void OnAfterInitialized()
        {
        }

        public virtual event Action<MessageType, string, MessageBoxInfo, MessageBoxAutoId> ShowMessage;
        public event Action<SaveAsArgs, Action<SaveAsArgs>> ShowSaveAsDialogEvent;
        public event Func<bool> ValidateEvent;
        public event EventHandler<TEventArgsType> ViewModelFinished;
        public event Action<string> ShowSnackbarEvent;
        public event Action<string, string, RelayCommandBase, object> ShowSnackbarWithActionEvent;

        #endregion

        #region Exposed methods

        protected bool RunValidation()
        {
            return SysFunc.RunFunc(ValidateEvent, true);
        }

        protected void ShowMessageBox(MessageType type, string message, MessageBoxInfo info, MessageBoxAutoId autoId)
        {
            SysAction.RunAction(ShowMessage, type, message, info, autoId);
        }

        protected void ShowSaveAsDialog([NotNull] SaveAsArgs args, [NotNull] Action<SaveAsArgs> onComplete)
        {
            SysAction.RunAction(ShowSaveAsDialogEvent, args, onComplete);
        }
        
        protected void FinishWithViewModel([CanBeNull] TEventArgsType args)
        {
            SysFunc.Call(ViewModelFinished, this, args);
        }

        /// <summary>
        /// Same call as FinishWithViewModel, but public so that code outside the view model can end
        /// it.
        /// </summary>
        public void ForceFinish([CanBeNull] TEventArgsType args)
        {
            SysFunc.Call(ViewModelFinished, this, args);
        }

        /// <summary>
        /// Removes the view's subscriptions to these four events and marks the instance as cleaned.
        /// </summary>
        public virtual void CleanUpMemory()
        {
            ShowMessage              = null;
            ShowSaveAsDialogEvent    = null;
            ValidateEvent            = null;
            ViewModelFinished        = null;
            MemoryCleaned            = true;
        }

        public bool MemoryCleaned { get; private set; }

        protected void ShowSnackbar(string info)
        {
            ShowSnackbarEvent?.Invoke(info);
        }

        protected void ShowSnackbarWithAction(string info, string actionText, RelayCommandBase actionCommand, object actionParameter)
        {
            ShowSnackbarWithActionEvent?.Invoke(info, actionText, actionCommand, actionParameter);
        }
        #endregion
        #region PropertyChanged

        private Dispatcher Dispatcher
        {
            get
            {
                // Only a non-null dispatcher is cached, so while Application.Current is null, as
                // in design mode, each call looks again.
                if (_dispatcher != null) return _dispatcher;
                // Dispatcher is null in DesignMode, PropertyChanged will check for nulls
                _dispatcher = Application.Current == null ? null : Application.Current.Dispatcher;
                return _dispatcher;
            }
        }

        private void DispatchToUI(Action a)
        {
            // With no dispatcher, or on the dispatcher's own thread, the action runs at once;
            // otherwise BeginInvoke queues it and returns without waiting, so the handlers run
            // later on the UI thread.
            if (Dispatcher == null || Dispatcher.CheckAccess())
            {
                SysAction.RunAction(a);
            }
            else
            {
                Dispatcher.BeginInvoke(a);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange([CanBeNull] string name)
        {
            // The handler list is copied first, so the queued call notifies the subscribers
            // present at this moment even if they unsubscribe before it runs. A null name produces
            // event args with a null property name, which WPF bindings read as all properties
            // changed.
            var pc = PropertyChanged;
            if (pc != null)
            {
                DispatchToUI(() => pc(this, new PropertyChangedEventArgs(name)));
            }
        }

        public void OnChange<TEventType>([CanBeNull] Expression<Func<TEventType>> propertyExpression)
        {
            DispatchToUI(() => INotifyPropertyChangedExtensions.OnChange((INotifyPropertyChangedHandler)this, propertyExpression));
        }

        #endregion

        /// <summary>
        /// Creates a fresh DependencyObject on each read and asks DesignerProperties whether it is
        /// running in a designer.
        /// </summary>
        public bool IsInDesignMode => DesignerProperties.GetIsInDesignMode(new DependencyObject());
    }

    public class ViewModelBaseEventArgs : EventArgs
    {
    }


    public abstract class ViewModelDialog<EventArgsType> : ViewModelBase<EventArgsType> where EventArgsType : ViewModelBaseEventArgs
    {
        #region Private properties

        private bool? _dialogResult;

        #endregion

        #region Protected properties

        /// <summary>
        /// Help id handed to ShowHelpEvent unless a derived dialog sets another one.
        /// </summary>
        protected int _helpId = -10;

        #endregion

        #region Overridable methods

        public event Action WindowClosedEvent;
        public event Action<int> ShowHelpEvent;
        public event Action CloseWindowEvent;

        public override void CleanUpMemory()
        {
            WindowClosedEvent = null;
            ShowHelpEvent     = null;
            CloseWindowEvent  = null;
            base.CleanUpMemory();
        }

        #endregion

        #region Exposed properties

        public bool? DialogResult
        {
            get
            {
                return _dialogResult;
            }
            protected set
            {
                _dialogResult = value;
                OnChange("DialogResult");
            }
        }

        #endregion

        #region Virtual methods

        public virtual bool OnClosing()
        {
            return true;
        }

        public virtual void ShowHelp()
        {
            SysAction.RunAction(ShowHelpEvent, _helpId);
        }

        /// <summary>
        /// Asks the view to close first, then runs the closed notification.
        /// </summary>
        public virtual void CloseWindow()
        {
            SysAction.RunAction(CloseWindowEvent);
            DialogClosed();
        }

        public virtual void DialogClosed()
        {
            // The delegate is copied, invoked, and then each of its subscribers is removed, so
            // each handler runs once per close and a second call returns at once. A handler added
            // while the list runs is not in the copy and stays subscribed.
            var listener = WindowClosedEvent;
            if (listener == null) return;

            listener();

            var subscribers = listener.GetInvocationList();
            foreach (Action subscriber in subscribers) WindowClosedEvent -= subscriber;
        }

        #endregion

        public delegate void ShowHelpAction(int helpId);
    }
}
