using Shared.Abstracts;

namespace Shared
{
    /// <summary>
    /// A consistent response from all web service calls.
    /// </summary>
    public class WebServiceResponse
    {
        /// <summary>
        /// Indicates if the web call was successful
        /// </summary>
        public bool success;
        /// <summary>
        /// Indicates an authentication error occured
        /// </summary>
        public bool authenticationError;
        /// <summary>
        /// Data returned from the server
        /// </summary>
        public object data;
        /// <summary>
        /// Extra return data not within the main data
        /// </summary>
        public ExtrasHolder Extras;
        /// <summary>
        /// If the web call failed, this will indicate the connection failure type
        /// </summary>
        public NetworkConnectionStateBase.ConnectionFailure ConnectionFailureType;
    }
}
