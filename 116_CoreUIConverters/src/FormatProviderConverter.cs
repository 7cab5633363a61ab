/*
 * Converts document text between two Telerik document formats, importing with one provider and
 * exporting with the other. Convert runs FromProvider to ToProvider, and ConvertBack swaps the
 * pair, both through the static helper, so a round trip reverses the same conversion. Text goes in
 * as UTF-8 bytes, and the exported bytes are decoded as UTF-8.
 */
namespace Core.UI.Converters
{
    using System;
    using System.Text;
    using System.Windows.Data;
    using Telerik.Windows.Documents.FormatProviders;

    [ValueConversion(typeof(string), typeof(string))]
	public class FormatProviderConverter : IValueConverter
    {
        public IDocumentFormatProvider FromProvider { get; set; }

        public IDocumentFormatProvider ToProvider { get; set; }
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Convert(this.FromProvider, this.ToProvider, value == null ? null : value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Convert(this.ToProvider, this.FromProvider, value == null ? null : value.ToString());
        }

        private static string Convert(IDocumentFormatProvider importProvider, IDocumentFormatProvider exportProvider, string input)
        {
            // A missing provider or null input returns the text as it is, while a failure during
            // import or export returns null.
            if (importProvider == null || exportProvider == null || input == null)
            {
                return input;
            }

            try
            {
                var bytesToConvert = Encoding.UTF8.GetBytes(input);
                var convertedBytes = exportProvider.Export(importProvider.Import(bytesToConvert));
                return convertedBytes == null ? null : Encoding.UTF8.GetString(convertedBytes, 0, convertedBytes.Length);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
