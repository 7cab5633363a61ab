using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Core.UI.Converters;
using Jalterel.Core.Project;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.UI.Converters
{
    /// <summary>
    /// Picks a chip background from a two-value binding: the chip type first, then the project
    /// status, which is read only for status chips.
    /// </summary>
    public class MultiValueFilterChipBrushConverter : IMultiValueConverter
    {
        private static readonly Color FilterChipColor = (Color) ColorConverter.ConvertFromString("#34495E");
        private static readonly Color SearchChipColor = (Color) ColorConverter.ConvertFromString("#78909C");
        private static readonly Color InlineChipColor = (Color) ColorConverter.ConvertFromString("#CFD8DC");

        /// <summary>
        /// The brushes are shared by every chip and every converter instance.
        /// </summary>
        private static readonly SolidColorBrush FilterChipBrush = new SolidColorBrush(FilterChipColor);
        private static readonly SolidColorBrush SearchChipBrush = new SolidColorBrush(SearchChipColor);
        private static readonly SolidColorBrush InlineChipBrush = new SolidColorBrush(InlineChipColor);

        /// <summary>
        ///   Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        ///   First parameter = Chip Type, Second parameter indicates status
        /// </summary>
        /// <param name="values"> The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding" /> produces. </param>
        /// <param name="targetType"> The type of the binding target property. </param>
        /// <param name="parameter"> The converter parameter to use. </param>
        /// <param name="culture"> The culture to use in the converter. </param>
        /// <returns> A converted value. If the method returns null, the valid null value is used. </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other number of values gives no brush, so the MultiBinding must supply exactly
            // two.
            if (values == null || values.Length != 2)
            {
                return null;
            }

            if (values[0] == DependencyProperty.UnsetValue)
            {
                return null;
            }

            // The cast throws if the first binding yields anything other than a FilterChipType.
            var chipType = (FilterChipType)values[0];
            if (chipType == FilterChipType.Status)
            {
                // A status chip whose status binding is not yet resolved gets no brush, so the
                // target keeps its default.
                if (values[1] == DependencyProperty.UnsetValue)
                {
                    return null;
                }

                var status = (ProjectStatus)values[1];
                // Status chips take their colour from the project status, so the Status case in
                // the switch below is never reached.
                return ProjectStatusToColorConverter.ProjectStatusToColor(status);
            }

            switch (chipType)
            {
                case FilterChipType.Status:
                    return FilterChipBrush;
                case FilterChipType.Text:
                    return InlineChipBrush;
                case FilterChipType.Search:
                    return SearchChipBrush;
                // Unlisted chip types fall back to the inline chip look.
                default:
                    return InlineChipBrush;
            }
        }

        /// <summary>
        ///   'ConvertBack' is not supported in MultiValueFilterChipBrushConverter
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
