/*
 * Shared state for a connection attempt. ConnectionResults carries the setup flag and the shutdown
 * info, plus a ConnectionDelegates whose On* methods forward to optional callbacks.
 */
using Core.Data;

namespace Core.Busi.VelmeRo
{
    public class ConnectionDelegates
    {
        public NeedToShutdownHandler NeedToShutdownFunction;
        public AfterConnectHandler AfterConnectFunction;
        public ConnectionStatusHandler ConnectionStatusFunction;

        /// <summary>
        /// Each On* method does nothing when its callback is unassigned.
        /// </summary>
        public void OnNeedToShutdown(ShutdownInfo shutdownInfo)
        {
            if (NeedToShutdownFunction != null)
                NeedToShutdownFunction(shutdownInfo);
        }

        public void OnAfterConnect(ConnectionResults connectionResults)
        {
            if (AfterConnectFunction != null)
                AfterConnectFunction(connectionResults);
        }

        public void OnConnectionStatusChanged(string status)
        {
            if (ConnectionStatusFunction != null)
                ConnectionStatusFunction(status);
        }

        public static bool CanCancelConnection()
        {
            // Cancelling is refused while a service pack is in progress.
            return ServicePackData.IsServicePacking == false;
        }
    }
    public class ConnectionResults
    {
        public bool UseSetup;
        /// <summary>
        /// The value is read straight from ShutdownInfo, so it changes when that object is reset.
        /// </summary>
        public bool ShuttingDown{get{return ShutdownInfo.ShuttingDown;}}

        public void Reset()
        {
            // ShutdownForDisabledAddress and the delegates are left unchanged.
            UseSetup = false; 
            ShutdownInfo.Reset();
        }

        public bool ShutdownForDisabledAddress = true;
        public readonly ShutdownInfo ShutdownInfo = new ShutdownInfo();
        public readonly ConnectionDelegates ConnectionDelegates = new ConnectionDelegates();
    }
}
