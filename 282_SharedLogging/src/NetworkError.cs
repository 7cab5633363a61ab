/*
 * An internal-only analytics string with a single value, "Error", built fresh on each read.
 */
namespace Shared.Logging
{
    internal class NetworkError : IAnalyticsString
    {
        public string Value { get; }

        private NetworkError(string networkError)
        {
            this.Value = networkError;
        }

        internal static NetworkError Error
        {
            get 
            {
                return new NetworkError("Error");
            }
        }
    }
}
