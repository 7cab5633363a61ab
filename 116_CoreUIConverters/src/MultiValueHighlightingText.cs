/*
 * Takes a search term and a text from a multi-binding and returns the text with each
 * case-insensitive occurrence of the term wrapped in Bold tags. The result is a string, so
 * whatever consumes it must interpret those tags itself.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Core.UI.Converters {
  public class MultiValueHighlightingText : IMultiValueConverter {
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      // Exactly two values are expected: the search term first, then the text. Any other shape
      // yields an empty string.
      if (values == null || values.Length != 2)
        return "";
      string searchString = values[0] as string;
      string valueString = values[1] as string;

      return GetBoldedSearchText(searchString, valueString);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
      return null;
    }

    private string GetBoldedSearchText(string searchString, string valueString) {
      // A blank term or an empty text returns the text unchanged. That result is null when the
      // second value is not a string.
      if (string.IsNullOrWhiteSpace(searchString) || string.IsNullOrEmpty(valueString))
        return valueString;

      // Surrounding spaces in the term are dropped, so " ab " matches "ab".
      searchString = searchString.Trim();
      var searchStringLength = searchString.Length;
      var searchStringPos = valueString.IndexOf(searchString, System.StringComparison.OrdinalIgnoreCase);

      while (searchStringPos != -1) {
        var valueBuilder = new System.Text.StringBuilder(valueString);
        var boldedString = string.Format("<Bold>{0}</Bold>", valueString.Substring(searchStringPos, searchStringLength));

        valueBuilder.Remove(searchStringPos, searchStringLength);
        valueBuilder.Insert(searchStringPos, boldedString);
        valueString = valueBuilder.ToString();

        // The next search starts just past the inserted tagged run, so already-bolded text is not
        // matched again. For example, the term "ab" in "abab" produces two separate bolded runs.
        searchStringPos = valueString.IndexOf(searchString, searchStringPos + boldedString.Length, System.StringComparison.OrdinalIgnoreCase);
      }

      return valueString;
    }
  }
}
