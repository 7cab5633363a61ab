using System;

namespace Core.Sys
{
    /// <summary>
    /// Formatting helpers for coordinates, timestamps and byte counts that return display text; a
    /// coordinate input that cannot be parsed yields an empty string.
    /// </summary>
    public static class SysFormat
    {
        public static string Coordinates(string latitude, string longitude)
        {
            string retVal;
            double lat;
            // double.TryParse uses the current culture, so the decimal separator expected depends
            // on the user's regional settings.
            if (!double.TryParse(latitude, out lat))
            {
                return string.Empty;
            }
            // The sign is taken before Math.Abs so it can become the hemisphere letter instead of
            // a minus, e.g. "-33.5" gives "33.5000° S".
            bool latNegative = SysMath.IsNegative(lat);
            lat = Math.Abs(lat);

            double longi;
            if (!double.TryParse(longitude, out longi))
            {
                return string.Empty;
            }
            bool longNegative = SysMath.IsNegative(longi);
            longi = Math.Abs(longi);

            //Double.Format is too limited, String.Format is non-standard, 
            //this plain-text decimal method is simplest...
            if (latNegative)
                retVal = String.Format("{0:F4}\u00B0 {1}, ", lat, SysRS.COORD_SOUTH_ABBREV);
            else
            	retVal = String.Format("{0:F4}\u00B0 {1}, ", lat, SysRS.COORD_NORTH_ABBREV);
            // Longitude follows the same rule, with west for negative and east otherwise, appended
            // after the latitude's ", " separator.
            if (longNegative)
                retVal += String.Format("{0:F4}\u00B0 {1}", longi, SysRS.COORD_WEST_ABBREV);
            else
            	retVal += String.Format("{0:F4}\u00B0 {1}", longi, SysRS.COORD_EAST_ABBREV);

            return retVal;
        }

        public static string CoordinatesDM(string latitude, string longitude)
        {
			string retVal;
			double lat;
			if (!double.TryParse(latitude, out lat))
			{
				return string.Empty;
			}
			bool latNegative = SysMath.IsNegative(lat);
			lat = Math.Abs(lat);
			// Whole degrees come from Floor on the absolute value, and the remaining fraction
			// becomes minutes, e.g. 45.25 gives 45° and 0.25*60 = 15.0000'.
			double latd = Math.Floor(lat);
			double latnd = (lat - latd)*60;

			double longi;
			if (!double.TryParse(longitude, out longi))
			{
				return string.Empty;
			}
			bool longNegative = SysMath.IsNegative(longi);
			longi = Math.Abs(longi);
			double longd = Math.Floor(longi);
			double longnd = (longi - longd)*60;

			//Double.Format is too limited, String.Format is non-standard, 
			//this plain-text decimal method is simplest...
			if (latNegative)
				retVal = string.Format("{0}\u00B0 {1:F4}' {2}, ", latd, latnd, SysRS.COORD_SOUTH_ABBREV);
			else
				retVal = string.Format("{0}\u00B0 {1:F4}' {2}, ", latd, latnd, SysRS.COORD_NORTH_ABBREV);
			// Degrees are printed without a fixed format, but they are whole numbers after Floor,
			// so no fraction appears before the degree sign.
			if (longNegative)
				retVal += string.Format("{0}\u00B0 {1:F4}' {2}", longd, longnd, SysRS.COORD_WEST_ABBREV);
			else
				retVal += string.Format("{0}\u00B0 {1:F4}' {2}", longd, longnd, SysRS.COORD_EAST_ABBREV);

			return retVal;
        }

		public static string DateTimeSortable(DateTime dt)
		{
			// This gives 14 digits (yyyyMMddHHmmss) on a 24-hour clock, so ordinal string order
			// matches time order for four-digit years.
			return string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
		}

		/// <summary>
		/// If the qualifier is empty, simply return the given text.  If the qualifier is not empty, return the
		/// text appended with the qualifier in parentheses.
		/// </summary>
		public static string TextWithOptionalQualifier(string text, string optionalQualifier)
		{
			return string.Format("{0}{1}", text,
				string.IsNullOrEmpty(optionalQualifier) ? "" : string.Format(" ({0})", optionalQualifier));
		}

        /// <summary>
        /// Each cut-off is about 1024^n times the next-higher rounding boundary, e.g. 10235 ≈
        /// 9.995*1024, so rounded values never show "10.00 KB" and instead move to the next format.
        /// Negative input gives an empty string.
        /// </summary>
        public static string BufferSize(long numBytes)
        {
            if (numBytes < 0) 
            {
                // Doesnt make sense
                return string.Empty;
            }
            else if (numBytes < 1000)
            {
                // For files less that 1000 bytes, display bytes
                // < 1000 B
                return SysRS.SIZE_TO_STRING_BYTES(numBytes);
            }
            else if (numBytes < 10235L)
            {
                // For files smaller than 10 kb use 2 decimal places
                // < 9.99 KB
                return SysRS.SIZE_TO_STRING_KB_2_DECIMAL_PLACES(((double)numBytes / 1024));
            }
            else if (numBytes < 102349L)
            {
                // For files larger than 10 kb, but smaller than 100 kb, use 1 decimal place
                // < 99.9 KB
                return SysRS.SIZE_TO_STRING_KB_1_DECIMAL_PLACE(((double)numBytes / 1024));
            }
            else if (numBytes < 1023489L)
            {
                // For files larger than, display rounded KB
                // < 999 KB
                return SysRS.SIZE_TO_STRING_KB_DECIMAL(numBytes / 1024);
            }
            else if (numBytes < 10480518L)
            {
                // For files smaller than 10 MB use 2 decimal places
                // < 9.99 MB
                return SysRS.SIZE_TO_STRING_MB_2_DECIMAL_PLACES(((double)numBytes / (double)(1024 * 1024)));
            }
            else if (numBytes < 104805172L)
            {
                // For files larger than 10 MB, but smaller than 100 MB, use 1 decimal place
                // < 99.9 MB
                return SysRS.SIZE_TO_STRING_MB_1_DECIMAL_PLACE(((double)numBytes / (double)(1024 * 1024)));
            }
            else if (numBytes < 1048051713L)
            {
                // For files larger than, display rounded MB
                // < 999 MB
                return SysRS.SIZE_TO_STRING_MB_DECIMAL(numBytes / (1024 * 1024));
            }
            else if (numBytes < 10732050432L)
            {
                // For files smaller than 10 GB use 2 decimal places
                // < 9.99 GB
                return SysRS.SIZE_TO_STRING_GB_2_DECIMAL_PLACES(((double)numBytes / (double)((long)1024 * (long)1024 * (long)1024)));
            }
            else 
            {
                // For everything else display TB
                // >= 10 GB
                return SysRS.SIZE_TO_STRING_TB_2_DECIMAL_PLACES(((double)numBytes / (double)((long)1024 * (long)1024 * (long)1024 * (long)1024)));
            }
        }
    }
}
