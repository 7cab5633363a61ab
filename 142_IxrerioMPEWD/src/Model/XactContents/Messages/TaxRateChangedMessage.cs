/*
 * Message with no data; only its type tells receivers anything.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class TaxRateChangedMessage
    {
        public TaxRateChangedMessage()
        {
        }
    }
}
