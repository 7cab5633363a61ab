// Stand-in for Telerik's DateTimeTypeConverter, for this project: reads a DateTime property set as
// text (in XAML, e.g. XwDateTimeConverterParameter.ValidMin/ValidMax) with the given culture,
// or the invariant culture where none is given.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Windows.Controls
{
    public class DateTimeTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            return DateTime.Parse(text.Trim(), culture ?? CultureInfo.InvariantCulture);
        }
    }
}
