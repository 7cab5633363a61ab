/*
 * A TinyMessenger message whose string payload is the price-list name passed to the constructor.
 */
using TinyMessenger;

namespace Shared.Project
{
    public class ErrorDownloadingPriceListMessage : GenericTinyMessage<string>
    {
        public ErrorDownloadingPriceListMessage(object sender, string priceListName)
            : base(sender, priceListName)
        {
        }
    }
}
