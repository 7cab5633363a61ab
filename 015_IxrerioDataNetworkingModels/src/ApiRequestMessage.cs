/*
 * Extends HttpRequestMessage so callers can write and read request headers for device id, login,
 * profile, culture, authorization, instance id and a user-code flag. Each Set method adds a
 * header, and each property reads it back through GetValue, which returns the first value under
 * that name or null. The static helpers also work on any plain HttpRequestMessage. They turn a
 * missing or unparsable instance id into -1 and a missing or unparsable user-code flag into false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace Ixrerio.Data.NetworkingModels
{
    public class ApiRequestMessage : HttpRequestMessage
    {
        public string DeviceId
        {
            get { return GetValue(this, Constants.DEVICE_ID); }
        }

        public void SetDeviceId(string deviceId)
        {
            // Headers.Add adds a value under the name, and the matching getter reads back only the
            // first value stored there.
            this.Headers.Add(Constants.DEVICE_ID, deviceId);
        }

        public string XidLogin
        {
            get { return GetValue(this, Constants.XID_LOGIN); }
        }

        public void SetXidLogin(string xidLogin)
        {
            this.Headers.Add(Constants.XID_LOGIN, xidLogin);
        }

        public string ProfileCode
        {
            get { return GetValue(this, "ProfileCode"); }
        }

        public void SetProfileCode(string profileCode)
        {
            this.Headers.Add("ProfileCode", profileCode);
        }

        public bool UseUserCode
        {
            get { return CanUseUserCode(this); }
        }

        public void SetUseUserCode(bool useUserCode)
        {
            // Stored through bool.ToString as "True" or "False", which the bool.TryParse call in
            // CanUseUserCode reads back.
            this.Headers.Add("UseUserCode", useUserCode.ToString());
        }

        public string CultureCode
        {
            get { return GetValue(this, "CultureCode"); }
        }

        public void SetCultreCode(string cultureCode)
        {
            this.Headers.Add("CultureCode", cultureCode);
        }

        public string AuthToken
        {
            get { return GetValue(this, "Authorization"); }
        }

        public void SetAuthToken(string authToken)
        {
            this.Headers.Add("Authorization", authToken);
        }

        public int InstanceId
        {
            get { return GetInstanceId(this); }
        }

        public void SetInstanceId(int instanceId)
        {
            this.Headers.Add("InstanceId", instanceId.ToString());
        }

        public static string GetValue(HttpRequestMessage request, string key)
        {
            IEnumerable<string> out_vals;
            // TryGetValues leaves out_vals null when the header is absent, so the null-conditional
            // call yields null instead of throwing.
            request.Headers.TryGetValues(key, out out_vals);

            return (out_vals?.FirstOrDefault());
        }

        public static int GetInstanceId(HttpRequestMessage request)
        {
            var returnId = -1;
            // Example: a header value "42" returns 42. A missing header gives null, which
            // int.TryParse rejects, so -1 comes back.
            if (int.TryParse(GetValue(request, "InstanceId"), out returnId))
            {
                return returnId;
            }

            return -1;
        }

        public static bool CanUseUserCode(HttpRequestMessage request)
        {
            bool usercode = false;

            // A missing header, or text such as "yes", fails TryParse and gives false. "true" in
            // any letter case gives true.
            if (bool.TryParse(GetValue(request, "UseUserCode"), out usercode))
            {
                return usercode;
            }

            return false;
        }
    }
}
