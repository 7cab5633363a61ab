/*
 * Carries the name of a price list that failed to download as a TinyMessenger message.
 */
using TinyMessenger;

namespace Shared.Project
{
	public class ErrorDownloadingPriceListMessage : GenericTinyMessage<string>
	{
		public ErrorDownloadingPriceListMessage (object sender, string priceListName) : base (sender, priceListName)
		{
		}
	}
}
