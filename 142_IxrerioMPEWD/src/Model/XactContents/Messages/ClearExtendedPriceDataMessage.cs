namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// Message waiting to be sent to EW.Messanger. Used to clear ExtendedPrice Line Items from an Estimate
    /// </summary>
    public class ClearExtendedPriceDataMessage
    {
        /// <summary>
        /// Carries no data; the message type alone is the signal.
        /// </summary>
        public ClearExtendedPriceDataMessage()
        {
        }
    }
}
