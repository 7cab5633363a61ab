/*
 * Event data that carries only the name of the service the event concerns.
 */
using System;

namespace EldeRex.AndroidShared.Services
{
    public class ServiceEventArgs : EventArgs
    {
        public ServiceEventArgs(string serviceName)
        {
            ServiceName = serviceName;
        }

        public string ServiceName { get; private set; }
    }
}
