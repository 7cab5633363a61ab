/*
 * Carries the XC service commands over a WCF named pipe. A client class opens a duplex channel to
 * a host's xcservicecommands endpoint. A single-instance service class hosts that endpoint and
 * forwards each call to a handler delegate set by its owner. Completion notices flow the other
 * way: the service's DownloadComplete and ImportComplete fan out to every subscribed callback
 * channel, and the client's callback object passes them to the handlers set on the client. On the
 * client, a failing command aborts and discards the channel, and the next call through Proxy
 * builds a new one. On the service, a missing handler yields false, Unknown or zeroed results
 * instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Core.Busi;
using Core.Sys;
using Ixrerio.Data.Res;
using static Ixrerio.Busi.XCMilUpdateMgr;

namespace Ixrerio.Busi
{
    // Concrete client implementation
    public class XCServiceCommand : IXCServiceCommand
    {
        #region Service Members

        /// <summary>
        /// The open channel, or null when none is held; null tells Proxy and IsClientConnected that
        /// the next call must build a new channel.
        /// </summary>
        private IXCServiceCommandIPC _proxy;
        private readonly string _host;

        private XCServiceCommandCallback _xcServiceCommandCallback;

        private XCServiceCommandCallback XCServiceCommandCallback
        {
            // Built once and reused by every channel Proxy creates, so completion handlers set on
            // this client survive when a failed channel is replaced.
            get { return _xcServiceCommandCallback ?? (_xcServiceCommandCallback = new XCServiceCommandCallback()); }
        }

        /// <summary>
        /// Stored on the shared callback object rather than here, so a handler assigned after the
        /// channel exists still receives the next download notice.
        /// </summary>
        public DownloadCompleteHandler DownloadCompleteCallback
        {
            get
            {
                return XCServiceCommandCallback.DownloadCompleteCallback;
            }
            set
            {
                XCServiceCommandCallback.DownloadCompleteCallback = value;
            }
        }

        /// <summary>
        /// Same as DownloadCompleteCallback but for import notices, using the same
        /// DownloadCompleteHandler signature.
        /// </summary>
        public DownloadCompleteHandler ImportCompleteCallback
        {
            get
            {
                return XCServiceCommandCallback.ImportCompleteCallback;
            }
            set
            {
                XCServiceCommandCallback.ImportCompleteCallback = value;
            }
        }
        #endregion

        #region Client Interfaces and Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public XCServiceCommand() : this("localhost/{846782F9-B6B1-4961-96CF-7DCA8287F63B}", 5)
        {
        }

        public XCServiceCommand(int retry) : this("localhost/{846782F9-B6B1-4961-96CF-7DCA8287F63B}", retry)
        {
        }

        /// <summary>
        /// Tries VerifyConnection up to retry + 1 times while the pipe is missing or times out,
        /// sleeping one second between tries; with the default of 5 that is six tries and about
        /// five seconds. All exceptions are caught inside the loop, so the constructor does not
        /// throw for a failed connection; callers check IsClientConnected afterwards.
        /// </summary>
        public XCServiceCommand(string host, int retry)
        {
            _host = host;
            do
            {
                try
                {
                    Proxy.VerifyConnection();
                    // Setting retry to -1 is how success ends the loop; the verified channel stays
                    // in _proxy.
                    retry = -1;
                }
                catch (Exception exception)
                {
                    if (exception is EndpointNotFoundException
                        || exception is TimeoutException)
                    {
                        _proxy = null;
                        // Trace with retry 1: the first failure leaves 0, sleeps and tries again;
                        // the second failure leaves -1 and exits without sleeping.
                        if (--retry >= 0)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                    else
                    {
                        // Any other failure is not retried: the channel is dropped and the loop ends.
                        _proxy = null;
                        retry = -1;
                    }
                }
            } while (retry >= 0);
        }

        /// <summary>
        /// Only tells whether a channel object is held; it does not check the pipe, and Proxy's
        /// lazy creation can make it true without any call having succeeded.
        /// </summary>
        public bool IsClientConnected
        {
            get { return (_proxy != null); }
        }

        /// <summary>
        /// Abort clears _proxy, so reading Proxy afterwards creates a new channel. A channel that
        /// cannot be made is dropped, as in the calls below, and the client stays not connected.
        /// </summary>
        public void ReInitialize()
        {
            Abort();
            try
            {
                // Building the channel does not contact the service; the pipe is first used by the
                // next command, so success here says nothing about the service being up.
                _proxy = Proxy;
            }
            catch (Exception)
            {
                _proxy = null;
            }
        }

        /// <summary>
        /// Abort the connection with the service
        /// </summary>
        private void Abort()
        {
            if (_proxy != null)
            {
                // Errors from Abort are ignored and Dispose still runs in finally, so _proxy
                // always ends up null.
                try
                {
                    (_proxy as IClientChannel).Abort();
                }
                catch (Exception)
                {
                }
                finally
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Close the connection with the service. This function is idempotent.
        /// </summary>
        public void Close()
        {
            if (_proxy != null)
            {
                try
                {
                    ((ICommunicationObject)_proxy).Close();
                }
                catch (Exception)
                {
                    // A failed graceful close falls back to Abort, which already clears _proxy, so
                    // the Dispose in finally then finds null and does nothing.
                    Abort();
                }
                finally
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Dispose of the proxy object
        /// </summary>
        private void Dispose()
        {
            // Abort and Close both reset _proxy through here; the finally clears it even when
            // disposing the channel throws.
            if (_proxy != null)
            {
                try
                {
                    (_proxy as IClientChannel).Dispose();
                }
                catch (Exception)
                {
                }
                finally
                {
                    _proxy = null;
                }
            }
        }

        /// <summary>
        /// Every command reaches the service through here, so a channel dropped by a failure is
        /// rebuilt on the next call.
        /// </summary>
        private IXCServiceCommandIPC Proxy
        {
            get
            {
                if (_proxy == null)
                {
                    // Transport security and the one-minute send and ten-minute receive timeouts
                    // match the service's binding; a call with no reply within the send timeout
                    // fails with TimeoutException, which the constructor retries.
                    Binding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
                    binding.SendTimeout = TimeSpan.FromMinutes(1);
                    binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
                    XCServiceCommandCallback.DownloadCompleteCallback = DownloadCompleteCallback;
                    // Passing the shared callback object makes this a duplex channel, so the
                    // service can call DownloadComplete and ImportComplete back on it.
                    _proxy = DuplexChannelFactory<IXCServiceCommandIPC>.
                        CreateChannel(
                            XCServiceCommandCallback,
                            binding,
                            new EndpointAddress(
                                string.Format("{0}://{1}/{2}", "net.pipe",
                                _host, "xcservicecommands")
                            )
                        );
                }
                return _proxy;
            }
        }
        #endregion

        #region IXCServiceCommand methods

        /// <summary>
        /// If the call fails the channel is dropped; a later channel is a new session to the
        /// service, so this must be called again on it before notices arrive.
        /// </summary>
        public bool SubscribeToCallbacks()
        {
            try
            {
                Proxy.SubscribeToCallbacks();
            }
            catch (Exception)
            {
                Abort();
            }
            return true;
        }

        public bool UnsubscribeFromCallbacks()
        {
            try
            {
                Proxy.UnsubscribeFromCallbacks();
            }
            catch (Exception)
            {
                Abort();
            }
            return true;
        }

        /// <summary>
        /// Only asks the service to start; any result comes later through DownloadCompleteCallback,
        /// and only if this client has subscribed.
        /// </summary>
        public bool DownloadNow()
        {
            try
            {
                Proxy.DownloadNow();
            }
            catch (Exception)
            {
                Abort();
            }
            return true;
        }

        /// <summary>
        /// Passes the path to the service's ImportNowHandler; import results come back through
        /// ImportCompleteCallback to subscribed clients.
        /// </summary>
        public bool ImportNow(string smartObjectPath)
        {
            try
            {
                Proxy.ImportNow(smartObjectPath);
            }
            catch (Exception)
            {
                Abort();
            }
            return true;
        }

        /// <summary>
        /// One-way in the contract, so nothing comes back; only a failure to send is seen, and it
        /// drops the channel.
        /// </summary>
        public void SetMonitorIsOpen(bool value)
        {
            try
            {
                Proxy.SetMonitorIsOpen(value);
            }
            catch (Exception)
            {
                Abort();
            }
        }

        public void AbortUpdate()
        {
            try
            {
                Proxy.AbortUpdate();
            }
            catch (Exception)
            {
                Abort();
            }
        }

        /// <summary>
        /// Starts as Unknown, which is also what a failed call returns.
        /// </summary>
        public XCServiceOperationalState PauseUpdate(TimeSpan duration)
        {
            XCServiceOperationalState success = XCServiceOperationalState.Unknown;
            try
            {
                success = Proxy.PauseUpdate(duration);
            }
            catch (Exception)
            {
                Abort();
            }
            return success;
        }

        /// <summary>
        /// False both when the service declines and when the call fails.
        /// </summary>
        public bool ResumeUpdate()
        {
            bool success = false;
            try
            {
                success = Proxy.ResumeUpdate();
            }
            catch (Exception)
            {
                Abort();
            }
            return success;
        }

        public XCServiceOperationalState GetOperationalState()
        {
            XCServiceOperationalState state = XCServiceOperationalState.Unknown;
            try
            {
                state = Proxy.GetOperationalState();
            }
            catch (Exception)
            {
                Abort();
            }
            return state;
        }

        public bool GetUpdateInfo([NotNull] out string department, out int pctComplete, out int departmentsComplete, out int totalDepartments)
        {
            // Defaults are set before the call so each out parameter holds a value if the call
            // throws; the caller then gets false with RS.GLOBAL_UNKNOWN and zeros.
            var success = false;
            department = RS.GLOBAL_UNKNOWN;
            pctComplete = departmentsComplete = totalDepartments = 0;
            try
            {
                success = Proxy.GetUpdateInfo(out department, out pctComplete, out departmentsComplete, out totalDepartments);
            }
            catch (Exception)
            {
                Abort();
            }
            return success;
        }

        #endregion
    }

    // Callback implementation
    class XCServiceCommandCallback : IXCServiceCommandCallback
    {
        /// <summary>
        /// Set through the client class; when null, notices are received and ignored.
        /// </summary>
        public DownloadCompleteHandler DownloadCompleteCallback
        {
            get;
            set;
        }

        public DownloadCompleteHandler ImportCompleteCallback
        {
            get;
            set;
        }

        /// <summary>
        /// Called by WCF when the service sends DownloadComplete over this channel; it passes the
        /// values on unchanged.
        /// </summary>
        public void DownloadComplete(bool success, UpdateResult result, string message)
        {
            if (DownloadCompleteCallback != null)
            {
                DownloadCompleteCallback(success, result, message);
            }
        }

        public void ImportComplete(bool success, UpdateResult result, string message)
        {
            if (ImportCompleteCallback != null)
            {
                ImportCompleteCallback(success, result, message);
            }
        }
    }

    // Concrete service implementation
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.Single)]
    public class XCServiceCommandService : IXCServiceCommandIPC, IDisposable
    {
        #region IXCServiceCommand Delegates

        /// <summary>
        /// One delegate type per operation shape; each service method below calls the matching
        /// field.
        /// </summary>
        public delegate bool XCServiceIPCHandler();
        public delegate bool XCServiceImportHandler(String smartObjectPath);
        public delegate void XCServiceNotifyHandler(Boolean value);
        public delegate XCServiceOperationalState XCServiceOperationalStateHandler();
        public delegate XCServiceOperationalState XCServicePauseHandler(TimeSpan duration);
        public delegate Boolean XCServiceInfoHandler(out string department, out int pctComplete, out int departmentsComplete, out int totalDepartments);

        /// <summary>
        /// Public fields read at call time, so the owner can set or replace them after the host is
        /// open. A null field gives the defaults noted at each method, and a delegate combining
        /// several methods returns only the last one's result.
        /// </summary>
        public XCServiceIPCHandler DownloadNowHandler;
        public XCServiceImportHandler ImportNowHandler;
        public XCServiceNotifyHandler MonitorIsOpenHandler;
        public Action AbortHandler;
        public XCServicePauseHandler PauseHandler;
        public XCServiceIPCHandler ResumeHandler;
        public XCServiceOperationalStateHandler GetStateHandler;
        public XCServiceInfoHandler GetUpdateInfoHandler;

        #endregion

        #region Service Members

        /// <summary>
        /// Static, so it is shared by all instances in the process and is not cleared by Close.
        /// Each entry is a client's callback channel, added on subscribe and removed on unsubscribe
        /// or when a notice cannot be delivered.
        /// </summary>
        private static readonly List<IXCServiceCommandCallback> subscribers =
            new List<IXCServiceCommandCallback>();

        private ServiceHost _host;
        private bool _disposed;

        #endregion

        #region Service Constructors and Interfaces

        public XCServiceCommandService()
            : this("localhost/{846782F9-B6B1-4961-96CF-7DCA8287F63B}")
        {
        }

        public XCServiceCommandService(string host)
        {
            var uri = new Uri(string.Format("{0}://{1}",
                "net.pipe", host));

            // Handing this instance to ServiceHost requires InstanceContextMode.Single, set on the
            // class; every client's calls run on this one object, so its handler fields serve all
            // clients.
            _host = new ServiceHost(this, uri);

            Binding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
            binding.SendTimeout = TimeSpan.FromMinutes(1);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(10);

            _host.AddServiceEndpoint(typeof(IXCServiceCommandIPC), binding,
                    "xcservicecommands");
            _disposed = false;
            // Opening in the constructor means a built object is already listening; a failure to
            // open, such as the address being in use, is thrown from the constructor.
            _host.Open();
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call with disposing true closes the host; _disposed is set either way.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing) Close();
            }
            _disposed = true;
        }

        /// <summary>
        /// Close the open client connection to the XCS.
        /// </summary>
        public void Close()
        {
            // Clearing _host makes repeated calls, direct or through Dispose, do nothing after the
            // first.
            if (_host != null)
            {
                _host.Close();
                _host = null;
            }
        }

        #endregion

        #region IXCServiceCommand methods

        public bool SubscribeToCallbacks()
        {
            try
            {
                // OperationContext.Current exists only while a WCF call is being served; reached
                // in-process, this throws and the method returns false.
                IXCServiceCommandCallback callback =
                    OperationContext.Current.GetCallbackChannel<IXCServiceCommandCallback>();
                // The Contains check keeps one entry per channel, so a client that subscribes
                // twice still gets each notice once.
                if (!subscribers.Contains(callback))
                {
                    subscribers.Add(callback);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool UnsubscribeFromCallbacks()
        {
            try
            {
                IXCServiceCommandCallback callback =
                    OperationContext.Current.GetCallbackChannel<IXCServiceCommandCallback>();
                // An absent channel is skipped, and the call still returns true.
                if (subscribers.Contains(callback))
                {
                    subscribers.Remove(callback);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Always true; the client relies on the round trip itself, which throws when the pipe is
        /// unreachable, to test the connection.
        /// </summary>
        public bool VerifyConnection()
        {
            return true;
        }

        /// <summary>
        /// False when no handler is set, otherwise the handler's own answer.
        /// </summary>
        public bool DownloadNow()
        {
            return (DownloadNowHandler != null)
                && DownloadNowHandler();
        }

        /// <summary>
        /// Not in the IPC contract, so clients cannot call it; the hosting process calls it to push
        /// a notice to every subscriber.
        /// </summary>
        public void DownloadComplete(bool success, UpdateResult result, string message)
        {
            // Iterates a copy from ToList so subscribers.Remove inside the loop does not disturb
            // the enumeration. Example: with subscriber A Opened and B Faulted, A is called and B
            // is removed without a call.
            subscribers.ToList().ForEach(
                delegate(IXCServiceCommandCallback callback)
                {
                    if (((ICommunicationObject)callback).State == CommunicationState.Opened)
                    {
                        try
                        {
                            // One-way, so this returns once the message is sent and does not wait
                            // for the client's handler.
                            callback.DownloadComplete(success, result, message);
                        }
                        catch (CommunicationException)
                        {
                            // A channel whose send fails with a communication error or timeout is
                            // dropped, so later notices skip it.
                            subscribers.Remove(callback);
                        }
                        catch (TimeoutException)
                        {
                            subscribers.Remove(callback);
                        }
                    }
                    else
                    {
                        subscribers.Remove(callback);
                    }
                }
            );
        }

        public bool ImportNow(string smartObjectPath)
        {
            return (ImportNowHandler != null) &&
                ImportNowHandler(smartObjectPath);
        }

        /// <summary>
        /// Same fan-out and pruning as DownloadComplete, delivering ImportComplete instead.
        /// </summary>
        public void ImportComplete(bool success, UpdateResult result, string message)
        {
            subscribers.ToList().ForEach(
                delegate (IXCServiceCommandCallback callback)
                {
                    if (((ICommunicationObject)callback).State == CommunicationState.Opened)
                    {
                        try
                        {
                            callback.ImportComplete(success, result, message);
                        }
                        catch (CommunicationException)
                        {
                            subscribers.Remove(callback);
                        }
                        catch (TimeoutException)
                        {
                            subscribers.Remove(callback);
                        }
                    }
                    else
                    {
                        subscribers.Remove(callback);
                    }
                }
            );
        }

        public void SetMonitorIsOpen(bool value)
        {
            if (MonitorIsOpenHandler != null)
            {
                MonitorIsOpenHandler(value);
            }
        }

        public void AbortUpdate()
        {
            if (AbortHandler != null)
            {
                AbortHandler();
            }
        }


        /// <summary>
        /// Unknown when no PauseHandler is set.
        /// </summary>
        public XCServiceOperationalState PauseUpdate(TimeSpan duration)
        {
            XCServiceOperationalState success = XCServiceOperationalState.Unknown;
            if (PauseHandler != null)
            {
                success = PauseHandler(duration);
            }
            return success;
        }

        public bool ResumeUpdate()
        {
            return (ResumeHandler != null) && ResumeHandler();
        }

        public XCServiceOperationalState GetOperationalState()
        {
            XCServiceOperationalState state = XCServiceOperationalState.Unknown;
            if (GetStateHandler != null)
            {
                state = GetStateHandler();
            }
            return state;
        }

        /// <summary>
        /// Parameter names differ from the interface but positions match; without a handler it
        /// returns false with the literal Unknown and zeros.
        /// </summary>
        public bool GetUpdateInfo(out string departmentName, out int percentComplete, out int departmentsCompleted, out int totalDepartments)
        {
            var success = false;
            if (GetUpdateInfoHandler != null)
            {
                success = GetUpdateInfoHandler(out departmentName, out percentComplete, out departmentsCompleted, out totalDepartments);
            }
            else
            {
                departmentName = "Unknown";
                percentComplete = departmentsCompleted = totalDepartments = 0;
            }
            return success;
        }

        #endregion
    }
}
