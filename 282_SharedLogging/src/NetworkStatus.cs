/*
 * Names the outcomes of a network call as fixed analytics strings, building a new instance on each
 * read.
 */
namespace Shared.Logging
{
    public class NetworkStatus : IAnalyticsString
    {
        /// <summary>
        /// An internal key name, "Status", kept beside the values. Because it is a const, its text
        /// is compiled into any code that uses it.
        /// </summary>
        internal const string NetworkingStatusKey = "Status";

        public string Value { get; }

        private NetworkStatus(string status)
        {
            Value = status;
        }

        public static NetworkStatus Completed
        {
            get { return new NetworkStatus("Completed"); }
        }

        public static NetworkStatus Failed
        {
            get { return new NetworkStatus("Failed"); }
        }

        public static NetworkStatus Timeout
        {
            get { return new NetworkStatus("Timeout"); }
        }

        public static NetworkStatus NotAuthorized
        {
            get { return new NetworkStatus("Not Authorized"); }
        }

        public static NetworkStatus Canceled
        {
            get { return new NetworkStatus("Canceled"); }
        }

        public static NetworkStatus GatewayTimeout
        {
            get { return new NetworkStatus("Gateway Timeout"); }
        }
    }
}
