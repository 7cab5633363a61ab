/*
 * Pairs the request header names with the values a request would carry.
 */
namespace Shared.Networking.Config
{
    using Shared.IoC;

    public struct CommonHeaders
    {
        public const string ConstHeaderInstanceId = "instanceId";
        public const string ConstHeaderDeviceId = "deviceId";
        public const string ConstHeaderCultureCode = "cultureCode";
        public const string ConstHeaderPriceListName = "plname";
        /// <summary>
        /// The Authorization name matches the header that ISyncApi's silent calls set directly.
        /// </summary>
        public const string ConstHeaderToken = "Authorization";

        public int InstanceId;
        public string DeviceId;
        public string CultureCode;
        public string Token;
        /// <summary>
        /// PLName holds the value for the header named plname.
        /// </summary>
        public string PLName;

    }
}
