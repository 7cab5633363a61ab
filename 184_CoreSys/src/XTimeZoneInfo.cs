/*
 * Pairs a TimeZoneInfo with the name it was listed under, which TimeZonesInfo sets to a registry
 * key name or, for its fallback, the zone's standard name.
 */
using System;

namespace Core.Sys
{
    public class XTimeZoneInfo
    {
        TimeZoneInfo _tzi;

        public TimeZoneInfo Tzi
        {
            get { return _tzi; }
            set { _tzi = value; }
        }

        string _zoneName;

        public string ZoneName
        {
            get { return _zoneName; }
            set { _zoneName = value; }
        }

        public XTimeZoneInfo(TimeZoneInfo tzi, string zoneName)
        {
            _tzi = tzi;
            _zoneName = zoneName;
        }
    }
}
