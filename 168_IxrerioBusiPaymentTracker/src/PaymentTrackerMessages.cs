/*
 * A process-wide relay for payment-tracker UI notifications. Code obtains the single instance from
 * GetInstance, then either subscribes to an event or calls the matching method to raise it. Each
 * raiser copies the delegate to a local before the null check, so an unsubscribe between the check
 * and the call cannot cause a null invocation. With no subscribers, a call does nothing.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.PaymentTracker
{
    public class PaymentTrackerMessages
    {
        [NotNull]
        public static PaymentTrackerMessages GetInstance()
        {
            // The instance is created on the first call and returned on every later call.
            return _instance ?? (_instance = new PaymentTrackerMessages());
        }

        public event Action SelectionChanged;
        public event Action<bool, bool, bool> GridDataReset;
        public event Action<bool> TitleUpdate;

        public event Action RefreshALETotals;

        public event Action<string> RefreshBinding;
        public void BoundDataChanged(string prop)
        {
            Action<string> evt = RefreshBinding;
            if (evt != null)
                evt(prop);
        }

        public void ChangedSelection()
        {
            Action evt = SelectionChanged;
            if (evt != null)
                evt();
        }

        /// <summary>
        /// The three flags pass through unchanged, in the order payments, history, worksheet.
        /// </summary>
        public void ResetGridData(bool resetPayments, bool resetHistory, bool resetWS)
        {
            Action<bool, bool, bool> evt = GridDataReset;
            if (evt != null)
                evt(resetPayments, resetHistory, resetWS);
        }

        public void UpdateTitle(bool changed)
        {
            Action<bool> evt = TitleUpdate;
            if (evt != null)
                evt(changed);
        }

        public void RefreshTotals()
        {
            Action evt = RefreshALETotals;
            if (evt != null)
                evt();
        }

        static PaymentTrackerMessages _instance;
    }
}
