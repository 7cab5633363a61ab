// Written from its callers: RequestPriceListViewModel checks the postal code of a price-list request by ZIP with
// ZipCodeValidator.Validate(country, zip) before downloading, and ZipCodeValidatorProperties holds the country for the
// XAML binding of the same rule, as PLNameValidator does for names. The check is Jalterel.Core.Project's postal
// validation for the country the code names (CountryCode.GetFromCode).
using System.Globalization;
using System.Windows.Controls;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Calculations;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.DataTransfer.ViewModel.Pricelist
{
	// Ixrerio.Busi.Windows declares a web-service ValidationResult in the global namespace, which would hide WPF's.
	using ValidationResult = System.Windows.Controls.ValidationResult;

	public class ZipCodeValidator : ValidationRule
	{
		public ZipCodeValidatorProperties Properties { get; set; }

		/// <summary>
		/// Lets code call the rule directly, without a binding, by wrapping the country in a new properties object.
		/// </summary>
		public static ValidationResult Validate(string country, string zip)
		{
			var validator = new ZipCodeValidator {Properties = new ZipCodeValidatorProperties {Country = country}};
			return validator.Validate(zip, CultureInfo.CurrentCulture);
		}

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			var zip = (value != null ? value.ToString().Trim() : null) ?? string.Empty;
			if (string.IsNullOrEmpty(zip))
			{
				return new ValidationResult(false, RS.INVALID_ZIPCODE);
			}

			var country = CountryCode.GetFromCode(Properties.Country ?? string.Empty);
			return ZipCodeFormatting.ValidatePostal(AddressFormats.Format0, country, ZipCodeFormatting.Unformatted(zip), false)
				? ValidationResult.ValidResult
				: new ValidationResult(false, RS.INVALID_ZIPCODE);
		}
	}
}
