/*
 * Event payload wrapping a ConnectionStatus value, which handlers can replace through the public
 * setter.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class ConnectionStatusEventArgs
        : EventArgs
    {
        public ConnectionStatusEventArgs(ConnectionStatus status)
        {
            Status = status;
        }

        public ConnectionStatus Status { get; set; }
    }
}
