/*
 * Checks a price list name for WPF bindings or direct calls. The value is trimmed and rejected if
 * it is empty, then if it is already among the downloaded names, and otherwise is passed to
 * ValidData.IsValidPLName. The downloaded names sit on a DependencyObject so XAML can bind them,
 * and the static Validate wraps a given list in a new rule.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Jalterel.Core.Project.Busi;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.DataTransfer.ViewModel.Pricelist
{
	// Ixrerio.Busi.Windows declares a web-service ValidationResult in the global namespace, which would hide WPF's.
	using ValidationResult = System.Windows.Controls.ValidationResult;
	public class PLNameValidatorProperties : DependencyObject
	{
		public List<string> AlreadyDownloadedPlNames
		{
			get => (List<string>) GetValue(AlreadyDownloadedPlNamesProperty);
			set => SetValue(AlreadyDownloadedPlNamesProperty, value);
		}

		/// <summary>
		/// No default is registered, so the list is null until it is set or bound.
		/// </summary>
		public static readonly DependencyProperty AlreadyDownloadedPlNamesProperty = DependencyProperty.Register(
			"AlreadyDownloadedPlNames",
			typeof(List<string>),
			typeof(PLNameValidatorProperties));
	}

	public class PLNameValidator : ValidationRule
	{
		public PLNameValidatorProperties Properties { get; set; }

		public static ValidationResult Validate(List<string> alreadyDownloadedPlNames, string name)
		{
			var validater = new PLNameValidator {Properties = new PLNameValidatorProperties {AlreadyDownloadedPlNames = alreadyDownloadedPlNames}};
			return validater.Validate(name, CultureInfo.CurrentCulture);
		}

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			var to = value;
			// A null value becomes "", so null, "" and "   " all fail the first check; " A " is
			// checked as "A".
			var name = (to != null ? to.ToString().Trim() : null) ?? string.Empty;

			if (string.IsNullOrEmpty(name))
			{
				return new ValidationResult(false, RS.ENTER_VALID_NAME);
			}

			// Properties must be set or this throws; a null list skips the check, and the match is
			// exact, so "a" does not match "A".
			if (Properties.AlreadyDownloadedPlNames?.Contains(name) == true)
			{
				return new ValidationResult(false, RS.DATA_TRANS_ALREADY_EXIST(name));
			}

			return ValidData.IsValidPLName(name) ? ValidationResult.ValidResult : new ValidationResult(false, RS.INVALID_DATA);
		}
	}
}
