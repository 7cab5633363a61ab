/*
 * Holds an organisation record as flat XML attributes: identifiers, name, postal address, phone
 * and fax, notes and status values. Every field, the yes/no ones included, is kept as a raw
 * string, so nothing is parsed or checked when a reply is read. GetCompanyInfo sends one with only
 * ClarionId filled, and OrgQueryResponse returns them inside its Orgs list.
 */
using System;
using System.Xml.Serialization;
using Core.Win32;

namespace Core.Sys
{
	[Serializable]
	public class Org
	{
		/// <summary>
		/// GetCompanyInfo puts the account number here; null attributes are left out when
		/// serialized, so that query carries this one alone.
		/// </summary>
		[XmlAttribute("clarion_id")]
		public string ClarionId { get; set; }
		[XmlAttribute("org_id")]
		public string OrgId { get; set; }
		[XmlAttribute("orgname")]
		public string OrgName { get; set; }
		[XmlAttribute("city")]
		public string City { get; set; }
		[XmlAttribute("state")]
		public string State { get; set; }
		[XmlAttribute("zip")]
		public string Zip { get; set; }
		[XmlAttribute("address1")]
		public string Address1 { get; set; }
		[XmlAttribute("address2")]
		public string Address2 { get; set; }
		[XmlAttribute("country")]
		public string Country { get; set; }
		[XmlAttribute("priphone")]
		public string PrimaryPhone { get; set; }
		[XmlAttribute("prifax")]
		public string PrimaryFax { get; set; }
		[XmlAttribute("comments")]
		public string Comments { get; set; }
		[XmlAttribute("alert")]
		public string Alert { get; set; }
		/// <summary>
		/// Values like this stay strings, so whatever text the server sends is kept as is and
		/// callers must interpret it themselves.
		/// </summary>
		[XmlAttribute("iscustomer")]
		public string IsCustomer { get; set; }
		[XmlAttribute("isdemo")]
		public string IsDemo { get; set; }
		[XmlAttribute("ischargedemo")]
		public string IsChargeDemo { get; set; }
		[XmlAttribute("baddebt")]
		public string BadDebt { get; set; }
		[XmlAttribute("freephonesupport")]
		public string FreePhoneSupport { get; set; }
		[XmlAttribute("orgtype")]
		public string OrgType { get; set; }
		[XmlAttribute("county")]
		public string County { get; set; }
	}
}
