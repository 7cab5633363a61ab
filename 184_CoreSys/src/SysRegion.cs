/*
 * Reads the current user's country as a Windows geographical ID through GetUserGeoID in kernel32,
 * asking for the nation class. The public constants list IDs that callers can compare the result
 * against.
 */
using System.Runtime.InteropServices;

namespace Core.Sys
{
    public static class SysRegion
    {
        public const int GEO_ID_AUSTRALIA = 12;
        public const int GEO_ID_CANADA = 39;
        public const int GEO_ID_MEXICO = 166;
        public const int GEO_ID_NEW_ZEALAND = 183;
        public const int GEO_ID_UNITED_STATES = 244;

        private enum GeoClass
        {
            Nation = 16,
            Region = 14
        }

        [DllImport("kernel32.dll", EntryPoint = "GetUserGeoID", ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetUserGeoID(GeoClass geoClass);

        public static int GetGeoID()
        {
            return GetUserGeoID(GeoClass.Nation);
        }
    }
}
