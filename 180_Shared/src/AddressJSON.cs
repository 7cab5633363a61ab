/*
 * Plain data holder for one postal address of a contact. It keeps coordinates as strings, along
 * with a primary flag and a same-as type, and has no logic.
 */
namespace Shared
{
	public class AddressJSON
	{
		public int CountryType {get;set;}

		public string Longitude {get;set;}

		public string Latitude {get;set;}
 
		public string AddressType {get;set;}

		public string StateCounty {get;set;}

		public string City {get;set;}

		public bool IsPrimary {get;set;}

		public string Postal {get;set;}

		public string Street {get;set;}

		public string Street2 {get;set;}

		public string Street3 {get;set;}

		public string SameAsType {get;set;}

		public AddressJSON()
		{
		}
	}
}
