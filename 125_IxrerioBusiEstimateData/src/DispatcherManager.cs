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
            // The getter returns the calling thread's dispatcher and ignores the stored value, so
            // CheckAccess is always true and actions run inline.
            get { return Dispatcher.CurrentDispatcher; }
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
