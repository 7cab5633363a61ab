/*
 * Resolves NodaTime time zones for estimates and converts IANA zone IDs to Windows IDs.
 * GetCorrectDateTimeZone reads the client's "Property" address and passes its postal and country
 * codes to GetTimeZoneFromAreaOrLocal. That method looks the pair up in a postal time zone list
 * and falls back to the system default tzdb zone when the list, postal code, lookup or zone ID
 * fails. IanaToWindows relies only on the default TZDB source and its Windows mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using NodaTime.TimeZones;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Helper class for the NodaTime Library
    /// </summary>
    public static class NodaTimeHelper
    {
        /// <summary>
        /// This function returns whether a particular DateTimeZone is currently engaging DST
        /// </summary>
        public static bool IsCurrentlyObservingDaylightSavings(DateTimeZone dateTimeZone, IClock clock)
        {
            Instant now = clock.GetCurrentInstant();
            ZoneInterval zone = dateTimeZone.GetZoneInterval(now);

            // Savings is the daylight part of the interval's offset, so any nonzero value at the
            // supplied clock's current instant means DST is in effect.
            return zone.Savings != Offset.Zero;
        }

        public static DateTimeZone GetLocalTimezone()
        {
            return DateTimeZoneProviders.Tzdb.GetSystemDefault();
        }

        public static DateTimeZone GetTimeZoneFromAreaOrLocal(string postalCode, string countryCode, IGeneralDataProvider generalDataProvider)
        {
            // A null provider gives a null list, which the overload below handles like a failed
            // lookup by returning the local zone.
            IPostalTimeZonesDoc iPostalTimeZones = generalDataProvider != null
                            ? generalDataProvider.GetPostalTimeZones()
                            : null;
            return GetTimeZoneFromAreaOrLocal(postalCode, countryCode, iPostalTimeZones);
        }

        /// <summary>
        /// The same lookup in a postal time zone list given directly (018's FormAnswer holds the
        /// core state's list, not a general data provider).
        /// </summary>
        public static DateTimeZone GetTimeZoneFromAreaOrLocal(string postalCode, string countryCode, IPostalTimeZonesDoc iPostalTimeZones)
        {
            IPostalTimeZoneDoc iPostalTimeZone;

            if ((iPostalTimeZones != null) && !string.IsNullOrEmpty(postalCode)
                && iPostalTimeZones.Get(countryCode, postalCode, out iPostalTimeZone))
            {
                // The tzdb indexer throws for an ID it does not know; the empty catch turns that
                // into the local-zone fallback below.
                try
                {
                    return DateTimeZoneProviders.Tzdb[iPostalTimeZone.IanaIdentifier];
                }
                catch { }
            }
            return GetLocalTimezone();
        }

        public static DateTimeZone GetCorrectDateTimeZone(EstDataBase estData)
        {
            IAddressDoc iAddress;

            // Only an address stored under the "Property" key is used, and its Country value is
            // turned into a code with CountryCode.GetCode before the lookup.
            if (estData.Estimate.Contacts.Client.Addresses.Get("Property", out iAddress)
                && (iAddress != null))
            {
                return GetTimeZoneFromAreaOrLocal(iAddress.Postal, CountryCode.GetCode(iAddress.Country), estData.GetGeneralDataProvider());
            }

            return NodaTimeHelper.GetLocalTimezone();
        }

        public static string IanaToWindows(string ianaZoneId)
        {
            // UTC for whatever reason is missing an entry within the CldrWindowsZones.xml mapping
            string[] specialUtcCases = new string[] {"Etc/UTC", "Etc/UCT", "Etc/GMT"};

            // These three IDs return "UTC" at once, before any map search; the comparison is
            // ordinal, so case must match exactly.
            if (specialUtcCases.Contains(ianaZoneId, StringComparer.Ordinal))
            {
                return "UTC";
            }

            TzdbDateTimeZoneSource source = TzdbDateTimeZoneSource.Default;
            // CanonicalIdMap maps each tzdb ID to its canonical ID, so this collects every ID
            // whose canonical form is the given one.
            IEnumerable<string> possibleZones =
                source.CanonicalIdMap.Where(x => x.Value.Equals(ianaZoneId, StringComparison.Ordinal)).Select(x => x.Key);
            // When the given ID is itself a key, its canonical ID and the ID itself are added, so
            // an alias can still reach a Windows entry listed under the canonical name.
            if (source.CanonicalIdMap.ContainsKey(ianaZoneId))
            {
                possibleZones = possibleZones.Concat(new string[] { source.CanonicalIdMap[ianaZoneId], ianaZoneId });
            }

            // Only the first tzdb ID of each map zone is compared; the first matching zone wins,
            // and null is returned when none matches.
            var mapZone = source.WindowsMapping.MapZones.FirstOrDefault(z => possibleZones.Contains(z.TzdbIds[0]));
            if (mapZone == null)
            {
                return null;
            }

            return mapZone.WindowsId;
        }
    }
}
