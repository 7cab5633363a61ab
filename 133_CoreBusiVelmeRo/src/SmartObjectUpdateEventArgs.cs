/*
 * Event payload carrying the stamp of an updated smart object.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class SmartObjectUpdateEventArgs : EventArgs
    {
        public SmartObjectUpdateEventArgs(string stamp)
        {
            Stamp = stamp;
        }

        public string Stamp { get; set; }
    }
}
