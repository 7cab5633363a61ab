/*
 * Plain data holder for one phone entry: type, number, extension and primary flag.
 */
namespace Shared
{
	public class PhoneJSON
	{
		public string PhoneType {get;set;}

		public string Number {get;set;}

		public string Extension {get;set;}

		public bool IsPrimary {get;set;}

		public PhoneJSON()
		{
		}
	}
}
