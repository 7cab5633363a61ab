using System;
using Core.Data;

namespace Core.Busi
{
    public class BusyStatusEventArgs : EventArgs
    {
        #region Public Properties

        public bool IsBusy { get; private set; }
        public BusyIndicatorType IndicatorType { get; private set; }
        #endregion // public Properties

        #region Constructor
        public BusyStatusEventArgs(bool isBusy)
        {
            IsBusy = isBusy;
            // With no indicator type given, the event reports Empty even when isBusy is true.
            IndicatorType = BusyIndicatorType.Empty;
        }

        public BusyStatusEventArgs(bool isBusy, BusyIndicatorType indicatorType)
        {
            IsBusy = isBusy;
            IndicatorType = indicatorType;
        }
        #endregion
    }
}
