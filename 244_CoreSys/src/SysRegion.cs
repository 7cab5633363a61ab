using System.Globalization;
using System.Threading;
using Jalterel.Core.Pricelist;

namespace Core.Sys
{
    public static class SysRegion
    {
        
        // Use .NET for regional info - see http://msdn.microsoft.com/en-us/library/system.globalization.regioninfo.aspx
            
        public static int GetGeoID()
        {
            return new RegionInfo(Thread.CurrentThread.CurrentCulture.LCID).GeoId;
        }

        /// <returns>0 if country not found</returns>
        /// <param name="country">like "en-GB"</param>
        public static int GetGeoIdFromCulture(string country)
        {
            if (country.IsNullOrEmpty())
            {
                return 0;
            }
            return new RegionInfo(new CultureInfo(country).Name).GeoId;            
        }
    }
}
