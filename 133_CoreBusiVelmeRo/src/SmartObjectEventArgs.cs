/*
 * Event payload for a smart object record and its status text, both read-only after construction,
 * plus a Skipping flag that handlers can set.
 */
using System;
using Core.Interface.ITables;

namespace Core.Busi.VelmeRo
{

    public class SmartObjectEventArgs : EventArgs
    {
        /// <summary>
        /// Without a status argument, Status is the empty string rather than null.
        /// </summary>
        public SmartObjectEventArgs(SmartObjectRecord record) : this(record, string.Empty) { }
        public SmartObjectEventArgs(SmartObjectRecord record, string status)
        {
            Record = record;
            Status = status;
        }

        public SmartObjectRecord Record
        {
            get; private set;
        }
        public string Status
        {
            get; private set;
        }

        public bool Skipping { get; set;  }
    }
}
