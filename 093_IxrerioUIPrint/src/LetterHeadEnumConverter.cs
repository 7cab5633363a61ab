namespace Ixrerio.UI.Print
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Core.Data;

    /// <summary>
    /// Converts between <see cref="LetterHeadEnum"/> enum to boolean <c>IsChecked</c>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <code><![CDATA[
    /// Converter="{StaticResource LetterHeadEnumOptionConstraintConverter}"
    /// ConverterParameter="Classic"
    /// ]]></code>
    /// </para>
    /// </remarks>
    public sealed class LetterHeadEnumConverter : IValueConverter
    {
        /// <summary>
        /// Each radio button binds to the same enum property with its own enum name as the
        /// parameter, so the button is checked only when the value equals that parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var lhe = (LetterHeadEnum) value;
            var listLhe = ParameterValue(parameter);
            return (lhe == listLhe);
        }

        /// <summary>
        /// Returning null when unchecked keeps the source unchanged under Binding.DoNothing
        /// semantics only if the binding tolerates null; the newly checked button supplies the real
        /// value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isChecked = (bool) value;
            var lhe = ParameterValue(parameter);
            if (isChecked)
                return lhe;
            return null;
        }

        /// <summary>
        /// The parameter is either the enum name, as written in XAML, or the enum value itself.
        /// </summary>
        private static LetterHeadEnum ParameterValue(object parameter)
        {
            return parameter is string
                ? (LetterHeadEnum) Enum.Parse(typeof(LetterHeadEnum), (string) parameter)
                : (LetterHeadEnum) parameter;
        }
    }
}
