/*
 * Names four network operations as fixed analytics strings; each static read returns a new
 * instance, so compare Value. Login shares its text with NavigationPage.Login, though the types
 * differ.
 */
namespace Shared.Logging
{
    public class NetworkCall : IAnalyticsString
    {
        public string Value { get; }

        private NetworkCall(string networkCall)
        {
            Value = networkCall;
        }

        public static NetworkCall Login
        {
            get { return new NetworkCall("Login"); }
        }

        public static NetworkCall UploadProject
        {
            get { return new NetworkCall("Upload Project"); }
        }

        public static NetworkCall SyncProject
        {
            get { return new NetworkCall("Sync Project"); }
        }

        public static NetworkCall DownloadPriceList
        {
            get { return new NetworkCall("Download Price List"); }
        }
    }
}
