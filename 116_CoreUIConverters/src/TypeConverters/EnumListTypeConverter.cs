/*
 * Converts between a text list of enum names and a collection of T values for use as a
 * TypeConverter. Text is normalised, split into tokens, and each token is parsed
 * case-insensitively into an ObservableCollection. The other direction joins the names with
 * commas.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Core.UI.Converters.TypeConverters
{
    public class EnumListTypeConverter<T> : TypeConverter where T:struct
    {
        /// <summary>
        /// Runs once per closed type before its first use, so a non-enum struct T fails there,
        /// surfacing as a TypeInitializationException that wraps this exception.
        /// </summary>
        static EnumListTypeConverter()
        {
            if (!typeof(T).IsEnum)
            {
                throw new InvalidOperationException(@"Cannot use this type for conversion");
            }
        }

        public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return Type.GetTypeCode(sourceType) == TypeCode.String;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null || !(value is string))
                throw new ArgumentException(@"Invalid argument type");

            return ConvertFromString(value.ToString());
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (!(value is IEnumerable<T>))
                throw new ArgumentException(@"Invalid argument type");

            // destinationType is ignored and a comma-joined string of names is returned, e.g. Red
            // and Blue give "Red,Blue".
            return String.Join(",", ((IEnumerable<T>)value).Select(item => Enum.GetName(typeof(T), item)));
        }

        public ObservableCollection<T> ConvertFromString(String text)
        {
            // Commas become spaces, runs of spaces and tabs collapse to one, and the ends are
            // trimmed, so "Red, green\tBlue" becomes "Red green Blue" and yields Red, Green and
            // Blue. Duplicates are kept.
            text = Regex.Replace(Regex.Replace(text ?? String.Empty, @",", " "), @"[ \t]+", " ").Trim();

            var items = text.Split(" ".ToArray());

            var results = new ObservableCollection<T>();

            foreach (var item in items)
            {

                T property;
                // Empty or null text leaves one empty token, which fails parsing and throws. A
                // single bad token aborts the whole list.
                if (Enum.TryParse(item, true, out property))
                {
                    results.Add(property);
                    continue;
                }

                throw new ArgumentException(String.Format("{0} is not a valid {1}.", item, typeof(T).Name));
            }

            return results;
        }
    }
}
