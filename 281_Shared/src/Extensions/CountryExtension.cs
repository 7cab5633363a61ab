/*
 * Gives each supported CountryType a display name from the RS resources, with one resource key per
 * listed country.
 */
using Sketch.Sys;
using Shared.Res;
using Jalterel.Core.Project;

namespace Shared.Extensions
{
	public static class CountryExtension
	{
		/// <summary>
		/// Despite its different name, this follows the same pattern as the DisplayString helpers:
		/// one switch and one resource lookup per value.
		/// </summary>
		public static string GetDisplayName(this CountryType type)
		{
			string result;
			switch (type)
			{
				case CountryType.USA:
					result = RS.COUNTRY_USA;
					break;
				case CountryType.Canada:
					result = RS.COUNTRY_CANADA;
					break;
				case CountryType.RepublicOfIreland:
					result = RS.COUNTRY_IRELAND;
					break;
				case CountryType.UK:
					result = RS.COUNTRY_UK;
					break;
				case CountryType.France:
					result = RS.COUNTRY_FRANCE;
					break;
				case CountryType.Nederland:
					result = RS.COUNTRY_NEDERLAND;
					break;
				case CountryType.Belgium:
					result = RS.COUNTRY_BELGIUM;
					break;
				case CountryType.Spain:
					result = RS.COUNTRY_SPAIN;
					break;
				case CountryType.Germany:
					result = RS.COUNTRY_GERMANY;
					break;
				case CountryType.Brazil:
					result = RS.COUNTRY_BRAZIL;
					break;
				case CountryType.Australia:
					result = RS.COUNTRY_AUSTRALIA;
					break;
				case CountryType.NewZealand:
					result = RS.COUNTRY_NEWZEALAND;
					break;
				default:
					// A CountryType with no case here is shown by its enum name, so the method
					// still returns readable text for it.
					result = type.ToString();
					break;
			}
			return result;
		}
	}
}
