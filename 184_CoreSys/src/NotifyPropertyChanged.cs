/*
 * Base class that raises PropertyChanged on the WPF application's dispatcher thread. The
 * dispatcher is looked up from Application.Current on first use and then cached. With no
 * application, for example under unit tests, the event runs on the caller's thread.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;

namespace Core.Sys
{
    /// <summary>
    /// General (ui-thread-safe) implementation of the INotifyPropertyChanged interface.
    /// </summary>
    public abstract class NotifyPropertyChanged : INotifyPropertyChangedHandler
    {
        private Dispatcher _dispatcher;

        private Dispatcher Dispatcher
        {
            get
            {
                if (_dispatcher == null)
                {
                    _dispatcher = Application.Current == null ? null : Application.Current.Dispatcher;
                }
                return _dispatcher;
            }
        }

        private void DispatchToUI(System.Action a)
        {
            // Runs the action inline when there is no dispatcher or when the caller is already on
            // its thread. Otherwise BeginInvoke queues it, so the caller does not wait.
            if (Dispatcher == null || Dispatcher.CheckAccess())
            {
                SysAction.RunAction(a);
            }
            else
            {
                Dispatcher.BeginInvoke(a);
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnChange([CanBeNull] string property)
        {
            // Copied to a local so that a handler removed after the null check cannot make the
            // call fail.
            var handler = PropertyChanged;
            if (handler != null)
            {
                DispatchToUI(() => handler(this, new System.ComponentModel.PropertyChangedEventArgs(property)));
            }
        }

        public void OnChange<T>([CanBeNull] Expression<Func<T>> propertyExpression)
        {
            // The property name is extracted inside the dispatched action, not on the calling
            // thread.
            DispatchToUI(() => INotifyPropertyChangedExtensions.OnChange(this, propertyExpression));
        }
    }
}
