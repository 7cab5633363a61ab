/*
 * Holds the country in a dependency property that a validation rule, which is not itself a
 * DependencyObject, can get through binding.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.DataTransfer.ViewModel.Pricelist
{
	public class ZipCodeValidatorProperties : DependencyObject
	{
		public string Country
		{
			get => (string) GetValue(CountryProperty);
			set => SetValue(CountryProperty, value);
		}

		/// <summary>
		/// The property has no default value, so Country stays null until it is set.
		/// </summary>
		public static readonly DependencyProperty CountryProperty = DependencyProperty.Register(
			"Country",
			typeof(string),
			typeof(ZipCodeValidatorProperties));
	}
}
