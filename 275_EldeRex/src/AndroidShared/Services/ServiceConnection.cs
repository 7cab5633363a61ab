/*
 * Tracks a bound connection to a local service of type T, exposing the service object once bound
 * and running optional callbacks on connect and disconnect. All state sits behind one lock, and
 * because C# locks are reentrant, the properties can take that lock again inside an already locked
 * block.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace EldeRex.AndroidShared.Services
{
    public class ServiceConnection<T> : Java.Lang.Object, IServiceConnection where T : Service
    {
        private ServiceBinder<T> _binder;
        private readonly object _padlock = new object();
        private Action _serviceConnected;
        private Action _serviceDisconnected;

        public void OnServiceConnected(ComponentName name, IBinder binder)
        {
            lock (_padlock)
            {
                Binder = binder as ServiceBinder<T>;
                // The cast yields null when the binder is not a ServiceBinder<T>, for example one
                // for a different service type; the error is then logged and the connect callback
                // is skipped.
                if (!IsBound)
                {
                    Shared.IoC.IoCContainer.Instance.Resolve<Shared.Logging.IMobileLogger>().Log(Shared.Logging.MessageLevel.Error, Shared.Logging.MessageSensitivity.None,
                        "Service connection failed in ServiceConnection<T>.OnServiceConnected()");
                    return;
                }
                if (_serviceConnected != null)
                    _serviceConnected();
            }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            lock (_padlock)
            {
                // Cleared so that Service returns null until the next connect.
                Binder = null;
                if (_serviceDisconnected != null)
                    _serviceDisconnected();
            }
        }

        private bool IsBound
        {
            get
            {
                lock (_padlock)
                {
                    return _binder != null;
                }
            }
        }

        public T Service
        {
            get
            {
                lock (_padlock)
                {
                    // Null while unbound, so callers must check the result before use.
                    return IsBound ? _binder.Service : null;
                }
            }
        }

        public Action ServiceConnected
        {
            set
            {
                lock (_padlock)
                {
                    _serviceConnected = value;
                    // Runs the callback at once when already bound, so setting it after the
                    // connection was made still delivers the notification.
                    if (IsBound && _serviceConnected != null)
                        _serviceConnected();
                }
            }
        }

        public Action ServiceDisconnected
        {
            set
            {
                lock (_padlock)
                {
                    // Unlike ServiceConnected, setting this never invokes the callback
                    // immediately.
                    _serviceDisconnected = value;
                }
            }
        }

        private ServiceBinder<T> Binder
        {
            get
            {
                lock (_padlock)
                {
                    return _binder;
                }
            }
            set
            {
                lock (_padlock)
                {
                    _binder = value;
                }
            }
        }
    }
}
