/*
 * Carries the context of one download request: a provider fixed at construction, plus the address,
 * coordinates and zoom level. AerialImageDownloader.PostAsync hands this object back to the
 * completion callback.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Busi
{
    public class DownloadData
    {
        public DownloadData([CanBeNull]ProviderData pd)
        {
            ImageProviderData = pd;
        }

        [CanBeNull]
        public ProviderData ImageProviderData
        {
            // The private setter keeps the provider as the constructor set it, which may be null.
            get; private set;            
        }

        public bool ShowMessage { get; set; }

        public bool IsAddress { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Postal { get; set; }

        public string Country { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string FormattedAddress { get; set; }

        public string ZoomLevel { get; set; }
    }
}
