/*
 * Converts between a double age and editable text in both directions. Convert writes a plain
 * number, or "years,months" when the current culture's decimal separator contains a comma.
 * ConvertBack reads either form and returns 0 for anything it cannot parse.
 */
namespace Core.UI.Converters
{
	using System;
	using System.Globalization;
	using System.Windows.Data;

	using Core.Sys;

	[ValueConversion(typeof(string), typeof(double))]
	public class AgeToDoubleConverter : IValueConverter
	{
		[NotNull]
		public object ConvertBack([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			var text = value as string;
			if (string.IsNullOrWhiteSpace(text) == false)
			{
				// The leading zero lets ",6" read as zero years and six months.
				text = "0" + text;
				var parts = text.Split(new[] { ',' });
				if (parts.Length == 2)
				{
					double months;
					int years;
					if (String.Empty != parts[1] &&
						double.TryParse(parts[1], NumberStyles.Integer, CultureInfo.CurrentCulture.NumberFormat, out months) &&
						int.TryParse(parts[0], out years))
					{
						var doubleAge = years + (months / 12d);
						// Truncates to two decimals: "2,5" gives 2.41666, then 241, then 2.41.
						doubleAge = checked((int)(doubleAge * 100d));
						return doubleAge / 100d;
					}
				}
				else
				{
					double age;
					if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture.NumberFormat, out age))
					{
						return age;
					}
				}
			}

			return 0;
		}

		[NotNull]
		public object Convert([NotNull] object value, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
		{
			var age = (double)value;
			if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.Contains(","))
			{
				// A comma would be read back as "years,months", so write the age in that form.
				var years = (int)Math.Floor(age);
				// An age of 2.99 rounds to 12 months, which the format below carries into "3,0".
				var months = (int)Math.Round((age - years) * 12d);
				return string.Format(CultureInfo.InvariantCulture, "{0},{1}", years + (months / 12), months % 12);
			}

			return age.ToString();
		}
	}
}
