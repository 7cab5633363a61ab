/*
 * Message published on the TinyMessenger hub with a download's progress fraction as its content
 * and its download key so that subscribers can tell downloads apart. IsUpgrading defaults to
 * false.
 */
using TinyMessenger;

namespace Shared.PriceListDownload
{
    public class PriceListDownloadProgressMessage: GenericTinyMessage<float>
    {
        public PriceListDownloadKey PLDownloadKey { get; set; }

        public bool IsUpgrading { get; set; }

        public PriceListDownloadProgressMessage(object sender, float content, PriceListDownloadKey plDownloadKey, bool isUpgrading = false) : base(sender, content)
        {
            PLDownloadKey = plDownloadKey;
            IsUpgrading = isUpgrading;
        }
    }
}
