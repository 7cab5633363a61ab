/*
 * Immutable message carrying a PaymentTrackerMessageType plus either an optional integer id or an
 * amount with an update flag, depending on the constructor used.
 */
using System;

namespace Ixrerio.Busi.EstimateData
{
    public class PaymentTrackerMessage
    {
        public PaymentTrackerMessage(PaymentTrackerMessageType t)
        {
            Type = t;
            ID = null;
        }
        public PaymentTrackerMessage(PaymentTrackerMessageType t, int id)
        {
            Type = t;
            ID = id;
        }

        /// <summary>
        /// ID stays null here, while Amount and Update keep 0 and false in the other constructors.
        /// </summary>
        public PaymentTrackerMessage(PaymentTrackerMessageType t, double amt, bool update)
        {
            Type = t;
            Amount = amt;
            Update = update;
        }

        public PaymentTrackerMessageType Type { get; private set; }
        public int? ID { get; private set; }

        public double Amount { get; private set; }

        public bool Update { get; private set; }
    }
}
