using System;
namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Powers of two, so several changes in one session can be combined with OR. None = 0 means
    /// nothing changed.
    /// </summary>
    [Flags]
    public enum PaymentSessionChangeType
    {
        None = 0,
        AdvancePayment = 1,
        Voided = 2,
        Submitted = 4,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        Deferred = 8,
        // Named by 041 (the payment tracker's modified-payment audit entries), which no version of the enum held; added at the end, no number moved.
        Chg = 16
    }
}
