/*
 * Turns icon text into the matching FontFamily among the fonts embedded in the Core.UI assembly.
 * CustomFontInfo resolves the text to a font name, then HasFontName tests each embedded family
 * against that name. A failure at any step yields null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using Ixrerio.Data;

namespace Ixrerio.UI.Converters
{
    public class TextToIconFontFamily : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast turns a non-string value into null, so it takes the same early return as
            // an empty string.
            var stringValue = value as string;
            if (string.IsNullOrEmpty(stringValue))
            {
                return null;
            }

            string fontName;
            if (CustomFontInfo.TryGetFontName(stringValue, out fontName))
            {
                // The font folder is enumerated again on each call, and FirstOrDefault yields null
                // when no family carries the name.
                return Fonts.GetFontFamilies(new Uri("pack://application:,,,/Core.UI;component/Font/#")).FirstOrDefault(f => HasFontName(fontName, f));
            }

            return null;
        }

        private bool HasFontName(string fontName, FontFamily family)
        {
            if (string.IsNullOrEmpty(fontName) || family == null)
            {
                return false;
            }

            var dictionary = family.FamilyNames;
            if (dictionary == null || dictionary.Count == 0 || dictionary.Values == null)
            {
                return false;
            }

            // The match is exact and case-sensitive against every localized family name.
            return dictionary.Values.Any(item => item == fontName);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
