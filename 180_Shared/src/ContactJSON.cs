/*
 * Data holder for a contact's name, company, adjuster identifiers and its lists of phones and
 * addresses, which AddPhone and AddAddress extend.
 */
using System.Collections.Generic;

namespace Shared
{
	public class ContactJSON
	{
		public string Name {get;set;}

		public string Email {get;set;}

		public string CompanyName {get;set;}

		public string AdjusterNumber {get;set;}

		public string AdjusterTaxId {get;set;}

		public string AdjusterFCN {get;set;}

		public List<PhoneJSON> Phones {get;set;}

		public List<AddressJSON> Addresses {get;set;}

		public bool IsDefault {get;set;}

		/// <summary>
		/// Creates the list on first use. A contact built by the empty constructor starts with null
		/// Phones and gets a one-item list here.
		/// </summary>
		public void AddPhone(PhoneJSON phoneJSON)
		{
			if(this.Phones == null)
			{
				this.Phones = new List<PhoneJSON>();
			}
			this.Phones.Add(phoneJSON);
		}

		/// <summary>
		/// Same lazy creation as AddPhone, for the address list.
		/// </summary>
		public void AddAddress(AddressJSON addressJSON)
		{
			if(this.Addresses == null)
			{
				this.Addresses = new List<AddressJSON>();
			}
			this.Addresses.Add(addressJSON);
		}

		public ContactJSON()
		{
		}
	}
}
