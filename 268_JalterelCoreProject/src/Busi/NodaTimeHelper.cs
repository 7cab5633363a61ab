using NodaTime;
using NodaTime.Utility;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// NodaTime utility helper functions
    /// </summary>
    public static class NodaTimeHelper
    {
        public static DateTimeZone GetLocalTimezone()
        {
            return DateTimeZoneProviders.Tzdb.GetSystemDefault();
        }

        public static DateTimeZone GetTimeZoneFromAreaOrLocal(string postalCode, string countryCode, IGeneralDataProvider generalDataProvider)
        {
            // A null provider, missing postal code or unmatched postal entry all fall back to the
            // local system time zone.
            IPostalTimeZonesDoc doc = generalDataProvider?.GetPostalTimeZones();
            if (doc != null && !string.IsNullOrEmpty(postalCode) &&
                doc.Get(countryCode, postalCode, out IPostalTimeZoneDoc pDoc))
            {
                try
                {
                    // The indexer throws for an unknown IANA ID; the catch turns that into the
                    // local fallback.
                    return DateTimeZoneProviders.Tzdb[pDoc.IanaIdentifier];
                }
                catch
                {
                    // fall through and return local timezone
                }
            }

            // if we get here, can't figure it out, return local system default timezone
            return GetLocalTimezone();
        }

        /// <summary>
        /// Determine the timezone the coverages/date-time should be stored on this estimate.
        /// </summary>
        /// <param name="estData"></param>
        /// <returns></returns>
        public static DateTimeZone GetCorrectDateTimeZone(EstDataBase estData)
        {
            // if the address has a postal code, do a lookup on that postal code for the timezone
            // otherwise use local time zone
            if (estData.Estimate.Contacts.Client.Addresses.Get("Property", out IAddressDoc aDoc) && aDoc != null)
            {
                return GetTimeZoneFromAreaOrLocal(aDoc.Postal, CountryCode.GetCode(aDoc.Country),
                    estData.GetGeneralDataProvider());
            }

            // Unknown, return local tz
            return GetLocalTimezone();
        }
    }
}
