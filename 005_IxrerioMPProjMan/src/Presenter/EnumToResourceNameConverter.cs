/*
 * Turns an enum value into the resource name taken from the EnumResourceNameAttribute on its
 * field, for display bindings. Conversion back returns the value unchanged.
 */
using System;
using System.Globalization;
using Core.Sys;
using Ixrerio.Data;
using System.Reflection;
using System.Windows.Data;

namespace Ixrerio.MP.ProjMan.Presenter 
{
    public class EnumToResourceNameConverter : IValueConverter
    {
        public Object Convert([CanBeNull] Object value, [NotNull] Type targetType, [CanBeNull] Object parameter, [NotNull] CultureInfo culture)
        {
            String rsName = String.Empty;
            if (value != null && value.GetType().IsEnum)
            {
                // The field is looked up by the enum's name. A null or non-enum value, or a field
                // without the attribute, yields an empty string. If several attributes are
                // present, only the first is used.
                FieldInfo fi = value.GetType().GetField(value.ToString());
                var attributes = (EnumResourceNameAttribute[])fi.GetCustomAttributes(typeof(EnumResourceNameAttribute), false);

                if (attributes.Length > 0)
                {
                    rsName = attributes[0].RSName;
                }
            }
            return rsName;
        }

        public Object ConvertBack([CanBeNull] Object value, [NotNull] Type targetType, [CanBeNull] Object parameter, [NotNull] CultureInfo culture)
        {
            return value;
        }
    }
}
