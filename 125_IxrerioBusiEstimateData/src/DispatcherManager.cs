using System;
using System.Windows.Threading;
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
    public static class DispatcherManager
    {
        private static Dispatcher _dispatcher;

        public static Dispatcher Dispatcher
        {
            // The getter returns the stored dispatcher, or the calling thread's dispatcher when none
            // has been assigned.
            get { return _dispatcher ?? Dispatcher.CurrentDispatcher; }
            set { _dispatcher = value; }
        }

        public static void BeginInvoke(Action action)
        {
            if (Dispatcher == null || Dispatcher.CheckAccess())
                SysAction.RunAction(action);
            else
                Dispatcher.BeginInvoke(action);
        }
    }
}
