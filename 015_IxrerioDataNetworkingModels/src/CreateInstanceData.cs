/*
 * Input for creating an instance: license key, count, type, platform and expiry, company and
 * account, the requesting login and Xid, billing flags and state.
 */
using System;
using System.Net.Http;

namespace Ixrerio.Data.NetworkingModels
{
    public class CreateInstanceData
    {
        public string KeyCode { get; set; }

        public int LicenseCount { get; set; }

        public int LicenseType { get; set; }

        public int LicensePlatform { get; set; }

        /// <summary>
        /// DateTime is a value type, so an omitted expiration arrives as DateTime.MinValue, not
        /// null.
        /// </summary>
        public DateTime LicenseExpiration { get; set; }

        public string CompanyName { get; set; }

        public string AccountNumber { get; set; }

        public string XidLogin { get; set; }

        public long Xid { get; set; }

        public bool PayPerEstimate { get; set; }

        public bool NotifyOnSecondEstimate { get; set; }

        public string State { get; set; }

        public bool JalterelOnline { get; set; }
    }
}
