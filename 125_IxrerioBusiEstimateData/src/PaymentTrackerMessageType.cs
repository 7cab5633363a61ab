namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Messages exchanged about the payment tracker dialog and its data.
    /// </summary>
    public enum PaymentTrackerMessageType
    {
        OpenReceiptDialog,
        PaymentTrackerClosed,
        Refresh
    }
}
