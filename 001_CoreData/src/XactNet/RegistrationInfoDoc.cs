/*
 * Wraps the REGISTRATION_INFO element, which carries a user's registration details as attributes.
 * Most properties read and write one string attribute unchanged. Phone, fax and postal code
 * instead go through formatting helpers: they are stored in formatted form and converted on read
 * according to a format the caller supplies. The constructor writes the namespace attribute, so
 * every instance has it before any other value is set.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;

namespace Core.Data.XactNet
{
	public class RegistrationInfoDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("REGISTRATION_INFO");
		private static readonly XMLTag ATTR_XMLNS = XMLTagStrings.GetTag("xmlns");
		private static readonly XMLTag ATTR_EMAIL = XMLTagStrings.GetTag("Email");
		private static readonly XMLTag ATTR_IS_FIRST_REGISTRATION = XMLTagStrings.GetTag("isFirstRegistration");
		private static readonly XMLTag ATTR_ADDRESS = XMLTagStrings.GetTag("address");
		private static readonly XMLTag ATTR_ADDRESS2 = XMLTagStrings.GetTag("address2");
		private static readonly XMLTag ATTR_ADDRESS3 = XMLTagStrings.GetTag("address3");
		private static readonly XMLTag ATTR_CITY = XMLTagStrings.GetTag("city");
		private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");
		private static readonly XMLTag ATTR_COUNTY = XMLTagStrings.GetTag("county");
		private static readonly XMLTag ATTR_COMPANY_NAME = XMLTagStrings.GetTag("companyName");
		private static readonly XMLTag ATTR_CONTACT = XMLTagStrings.GetTag("contact");
		private static readonly XMLTag ATTR_FAX = XMLTagStrings.GetTag("fax");
		private static readonly XMLTag ATTR_PHONE = XMLTagStrings.GetTag("phoneNumber");
		private static readonly XMLTag ATTR_PHONE_EXT = XMLTagStrings.GetTag("phoneExt");
		private static readonly XMLTag ATTR_POSTAL = XMLTagStrings.GetTag("postal");
		private static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
		private static readonly XMLTag ATTR_USER_NAME = XMLTagStrings.GetTag("userName");
		private static readonly XMLTag ATTR_XACTNET_ADDR = XMLTagStrings.GetTag("xactNetAddr");
		private static readonly XMLTag ATTR_SOURCE_XACTNET_ADDR = XMLTagStrings.GetTag("sourceXactNetAddr");

		public RegistrationInfoDoc()
			: base(TAG_ID)
		{
			// Writing xmlns here puts the schema namespace on the element as an ordinary
			// attribute, the first one written on each new instance.
			Write(ATTR_XMLNS, "http://schemas.example/registration.xsd");
		}

		public string Address
		{
			get { return ReadString(ATTR_ADDRESS); }
			set { Write(ATTR_ADDRESS, value); } 
		}

		public string Address2
		{
			get { return ReadString(ATTR_ADDRESS2); }
			set { Write(ATTR_ADDRESS2, value); }
		}

		public string Address3
		{
			get { return ReadString(ATTR_ADDRESS3); }
			set { Write(ATTR_ADDRESS3, value); }
		}

		public string City
		{
			get { return ReadString(ATTR_CITY); }
			set { Write(ATTR_CITY, value); }
		}

		public string Country
		{
			get { return ReadString(ATTR_COUNTRY); }
			set { Write(ATTR_COUNTRY, value); }
		}

		public string County
		{
			get { return ReadString(ATTR_COUNTY); }
			set { Write(ATTR_COUNTY, value); }
		}

		public string CompanyName
		{
			get { return ReadString(ATTR_COMPANY_NAME); }
			set { Write(ATTR_COMPANY_NAME, value); }
		}

		/// <summary>
		/// Kept as a string, not a bool: the attribute text is returned exactly as stored, with no
		/// parsing.
		/// </summary>
		public string IsFirstRegistration
		{
			get { return ReadString(ATTR_IS_FIRST_REGISTRATION); }
			set { Write(ATTR_IS_FIRST_REGISTRATION, value); }
		}

		public string Contact
		{
			get { return ReadString(ATTR_CONTACT); }
			set { Write(ATTR_CONTACT, value); }
		}

		public string PhoneExt
		{
			get { return ReadString(ATTR_PHONE_EXT); }
			set { Write(ATTR_PHONE_EXT, value); }
		}

		public string State
		{
			get { return ReadString(ATTR_STATE); }
			set { Write(ATTR_STATE, value); }
		}

		public string UserName
		{
			get { return ReadString(ATTR_USER_NAME); }
			set { Write(ATTR_USER_NAME, value); }
		}

		public string XactNetAddress
		{
			get { return ReadString(ATTR_XACTNET_ADDR); }
			set { Write(ATTR_XACTNET_ADDR, value); }
		}

		public string Email
		{
			get { return ReadString(ATTR_EMAIL); }
			set { Write(ATTR_EMAIL, value); }
		}

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}
	
		/// <summary>
		/// Returns the stored fax text passed through GetPhoneUnformattedPadIfNeeded for the given
		/// format, so the result is the unformatted form rather than the text SetFax wrote.
		/// </summary>
		public string GetFax(PhoneFormats phoneFormat)
		{
			return PhoneFormatting.GetPhoneUnformattedPadIfNeeded(ReadString(ATTR_FAX), phoneFormat);
		}
		/// <summary>
		/// Stores the text produced by GetPhoneFormatted for phoneFormat, so the attribute holds
		/// formatted text while GetFax hands back the unformatted form.
		/// </summary>
		public void SetFax(string fax, PhoneFormats phoneFormat)
		{
			Write(ATTR_FAX, PhoneFormatting.GetPhoneFormatted(fax, phoneFormat));
		}

		/// <summary>
		/// Same pairing as the fax accessors: SetPhone writes formatted text, and GetPhone returns
		/// it through the unformat-and-pad helper.
		/// </summary>
		public string GetPhone(PhoneFormats phoneFormat)
		{
			return PhoneFormatting.GetPhoneUnformattedPadIfNeeded(ReadString(ATTR_PHONE), phoneFormat);
		}
		public void SetPhone(string phone, PhoneFormats phoneFormat)
		{
			Write(ATTR_PHONE, PhoneFormatting.GetPhoneFormatted(phone, phoneFormat));
		}

		/// <summary>
		/// American formats get the stored postal code with formatting removed by
		/// ZipCodeFormatting.Unformatted. Every other format gets it reformatted by
		/// FormatGlobalPostalCode, which takes no format argument.
		/// </summary>
		public string GetPostal(AddressFormats addressFormat)
		{
			if (addressFormat == AddressFormats.American)
			{
				return ZipCodeFormatting.Unformatted(ReadString(ATTR_POSTAL));
			}
			
			return ZipCodeFormatting.FormatGlobalPostalCode(ReadString(ATTR_POSTAL));
		}
		/// <summary>
		/// Formatting here depends on the exact addressFormat, while the read path only tells
		/// American apart from everything else.
		/// </summary>
		public void SetPostal(string postal, AddressFormats addressFormat)
		{
			Write(ATTR_POSTAL, ZipCodeFormatting.FormatPostal(addressFormat, postal));
		}
	}
}
