/*
 * Converts between an XWDateTime and a nullable DateTime for binding. An optional parameter object
 * sets an allowed range and whether null may be produced in each direction. Without a parameter,
 * Convert falls back to today at midnight, and ConvertBack uses the parameter's defaults. Values
 * outside the range are treated as missing and then replaced by today or by ValidMin.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using Core.Sys;

namespace Core.UI.Converters
{
    public class XwDateTimeConverterParameter
    {
        #region Init
        /// <summary>
        /// Same value as DateTime.MinValue, so the default range accepts every DateTime.
        /// </summary>
        private static readonly DateTime Zero = new DateTime(1, 1, 1);

        public XwDateTimeConverterParameter()
        {
            CanConvertToNull = false;
            CanConvertBackToNull = false;
            ValidMax = DateTime.MaxValue;
            ValidMin = Zero;
        }
        #endregion

        #region Public Members
        public bool CanConvertBackToNull { get; set; }

        public bool CanConvertToNull { get; set; }

        /// <summary>
        /// The attribute routes string values set in XAML through Telerik's DateTimeTypeConverter
        /// when this bound is assigned.
        /// </summary>
        [TypeConverter(typeof(Telerik.Windows.Controls.DateTimeTypeConverter))]
        public DateTime ValidMax { get; set; }

        [TypeConverter(typeof(Telerik.Windows.Controls.DateTimeTypeConverter))]
        public DateTime ValidMin { get; set; }
        #endregion

    }

    [ValueConversion(typeof(XWDateTime), typeof(DateTime))]
    public class XWDateTimeToDateTimeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert (
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            var todayDateTimeFunc = new Func<DateTime>(
                () => {
                          return DateTime.Today;   // Date value with time value at midnight
                      });

            var retVal = new DateTime?(todayDateTimeFunc());  // default value return DateTime with Midnight set for time value

            var xwdt = value as XWDateTime;
            var par = parameter as XwDateTimeConverterParameter;

            if (par == null)
            {
                return xwdt != null ? new DateTime?(xwdt.DateTime) : retVal;
            }

            var rv = default(DateTime?); // default value return NULL

            if (null != xwdt)
            {
                var ndt = xwdt.DateTime;

                if (ndt >= par.ValidMin && ndt <= par.ValidMax)
                {
                    rv = ndt;
                }
            }

            // A missing or out-of-range value yields null only when CanConvertToNull is set.
            // Otherwise today is returned, even if it lies outside ValidMin to ValidMax.
            return rv.HasValue ? rv : par.CanConvertToNull ? default(DateTime?) : todayDateTimeFunc();

        }

        public object ConvertBack (
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // The cast accepts null or a DateTime and throws on any other type.
            var dtVal = (DateTime?)value;
            var xp = parameter as XwDateTimeConverterParameter;

            if (xp == null)
            {
                xp = new XwDateTimeConverterParameter();
            }

            if (dtVal.HasValue)
            {
                var dt = dtVal.Value;

                if (xp.ValidMin > dt || xp.ValidMax < dt)
                {
                    dtVal = default(DateTime?);
                }
            }

            if (!dtVal.HasValue)
            {
                if (xp.CanConvertBackToNull)
                {
                    return null;
                }
                // With default settings, a cleared field writes back ValidMin, which is the
                // year-one Zero value.
                dtVal = xp.ValidMin;
            }

            // Only the year through the second are copied, so milliseconds and DateTimeKind are
            // dropped.
            var tDt = dtVal.Value;
            return new XWDateTime(tDt.Year, tDt.Month, tDt.Day, tDt.Hour, tDt.Minute, tDt.Second);
        }
        #endregion
    }
}
