/*
 * Event payload pairing an exception with a SmartObjectRecord; handlers can replace both
 * properties.
 */
using System;
using Core.Interface.ITables;

namespace Core.Busi.VelmeRo
{
    public class ExceptionEventArgs: EventArgs
    {
        public ExceptionEventArgs(Exception e, SmartObjectRecord smartObjectRecord)
        {
            Exception = e;
            SmartObjectRecord = smartObjectRecord;
        }

        public Exception Exception { get; set; }
        public SmartObjectRecord SmartObjectRecord { get; set; }
    }
}
