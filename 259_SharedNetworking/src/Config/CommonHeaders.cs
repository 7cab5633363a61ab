/*
 * Pairs request header names, held as constants, with per-request values held in fields; for
 * example, Token goes with Authorization and PLName with plname. Being a struct, it is copied
 * field by field on assignment.
 */
namespace Shared.Networking.Config
{
    public struct CommonHeaders
    {
        public const string ConstHeaderInstanceId = "instanceId";
        public const string ConstHeaderDeviceId = "deviceId";
        public const string ConstHeaderCultureCode = "cultureCode";
        public const string ConstHeaderPriceListName = "plname";
        public const string ConstHeaderToken = "Authorization";
        public int InstanceId;
        public string DeviceId;
        public string CultureCode;
        public string Token;
        public string PLName;
    }
}
