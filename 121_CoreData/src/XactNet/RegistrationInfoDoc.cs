/*
 * Wraps the registration-details element of an XML document: each property reads or writes one
 * attribute through the base document's ReadString and Write, keyed by a tag that is looked up
 * once into a static field. Phone, fax and postal values are formatted before storage and
 * converted back when read, so they use method pairs that take a format instead of properties.
 * Only the parameterless constructor writes the namespace attribute. EleTag and Assign bind the
 * class to its own element tag and type.
 */
namespace Core.Data.XactNet
{
    using Sys;

    public class RegistrationInfoDoc : XactDoc
    {
        #region tags

        private const string VALUE_XMLNS = "http://fendanex.com/registration.xsd";

        /// <summary>
        /// Element tag; EleTag also returns it, and the base constructors receive it.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("REGISTRATION_INFO");

        /// <summary>
        /// Attribute tags are resolved once, when the class is loaded, and shared by every
        /// instance.
        /// </summary>
        private static readonly XMLTag ATTR_XMLNS            = XMLTagStrings.GetTag("xmlns");
        private static readonly XMLTag ATTR_EMAIL            = XMLTagStrings.GetTag("Email");
        private static readonly XMLTag ATTR_IS_FIRST_REGISTRATION = XMLTagStrings.GetTag("isFirstRegistration");
        private static readonly XMLTag ATTR_ADDRESS          = XMLTagStrings.GetTag("address");
        private static readonly XMLTag ATTR_ADDRESS2         = XMLTagStrings.GetTag("address2");
        private static readonly XMLTag ATTR_ADDRESS3         = XMLTagStrings.GetTag("address3");
        private static readonly XMLTag ATTR_CITY             = XMLTagStrings.GetTag("city");
        private static readonly XMLTag ATTR_COUNTRY          = XMLTagStrings.GetTag("country");
        private static readonly XMLTag ATTR_COUNTY           = XMLTagStrings.GetTag("county");
        private static readonly XMLTag ATTR_COMPANY_NAME     = XMLTagStrings.GetTag("companyName");
        private static readonly XMLTag ATTR_CONTACT          = XMLTagStrings.GetTag("contact");
        private static readonly XMLTag ATTR_FAX              = XMLTagStrings.GetTag("fax");
        private static readonly XMLTag ATTR_PHONE            = XMLTagStrings.GetTag("phoneNumber");
        private static readonly XMLTag ATTR_PHONE_EXT        = XMLTagStrings.GetTag("phoneExt");
        private static readonly XMLTag ATTR_POSTAL           = XMLTagStrings.GetTag("postal");
        private static readonly XMLTag ATTR_STATE            = XMLTagStrings.GetTag("state");
        private static readonly XMLTag ATTR_USER_NAME        = XMLTagStrings.GetTag("userName");
        private static readonly XMLTag ATTR_XACTNET_ADDR     = XMLTagStrings.GetTag("xactNetAddr");
        private static readonly XMLTag ATTR_SOURCE_XACTNET_ADDR = XMLTagStrings.GetTag("sourceXactNetAddr");

        #endregion tags

        #region con-destructive

        public RegistrationInfoDoc()
            : base(RegistrationInfoDoc.TAG_ID)
        {
            Write(RegistrationInfoDoc.ATTR_XMLNS, RegistrationInfoDoc.VALUE_XMLNS);
        }

        public RegistrationInfoDoc(RegistrationInfoDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates the element beneath the given parent document under this class's tag; no
        /// namespace attribute is written here.
        /// </summary>
        public RegistrationInfoDoc(XactDoc parent)
            : base(parent, RegistrationInfoDoc.TAG_ID)
        {
        }

        #endregion

        #region properties

        public string Address
        {
            get { return ReadString(ATTR_ADDRESS);  }
            set { Write    (ATTR_ADDRESS, value); }
        }

        public string Address2
        {
            get { return ReadString(ATTR_ADDRESS2);  }
            set { Write    (ATTR_ADDRESS2, value); }
        }

        public string Address3
        {
            get { return ReadString(ATTR_ADDRESS3);  }
            set { Write    (ATTR_ADDRESS3, value); }
        }

        public string City
        {
            get { return ReadString(ATTR_CITY);  }
            set { Write    (ATTR_CITY, value); }
        }

        public string Country
        {
            get { return ReadString(ATTR_COUNTRY);  }
            set { Write    (ATTR_COUNTRY, value); }
        }

        public string County
        {
            get { return ReadString(ATTR_COUNTY);  }
            set { Write    (ATTR_COUNTY, value); }
        }

        public string CompanyName
        {
            get { return ReadString(ATTR_COMPANY_NAME);  }
            set { Write    (ATTR_COMPANY_NAME, value); }
        }

        /// <summary>
        /// Kept as text exactly as stored; callers compare or convert the string themselves.
        /// </summary>
        public string IsFirstRegistration
        {
            get { return ReadString(ATTR_IS_FIRST_REGISTRATION);  }
            set { Write    (ATTR_IS_FIRST_REGISTRATION, value); }
        }

        public string Contact
        {
            get { return ReadString(ATTR_CONTACT);  }
            set { Write    (ATTR_CONTACT, value); }
        }

        //Gets the fax.
        public string GetFax(PhoneFormats phoneFormat)
        {
            // The stored value passes through GetPhoneUnformattedPadIfNeeded with the caller's
            // format, so callers get the converted number rather than the stored text.
            return PhoneFormatting.GetPhoneUnformattedPadIfNeeded(ReadString(ATTR_FAX), phoneFormat);
        }

        //Sets the fax.
        public void SetFax(string fax, PhoneFormats phoneFormat)
        {
            // Formats the number for the given phone format before storing it; GetFax is its
            // read-side counterpart.
            Write(ATTR_FAX, PhoneFormatting.GetPhoneFormatted(fax, phoneFormat));
        }

        //Gets the phone.
        public string GetPhone(PhoneFormats phoneFormat)
        {
            // Same conversion as GetFax, applied to the phone attribute.
            return PhoneFormatting.GetPhoneUnformattedPadIfNeeded(ReadString(ATTR_PHONE), phoneFormat);
        }
        //Gets the Phone extension
        public string PhoneExt
        {
            // The extension is stored as given, with none of the phone formatting.
            get { return ReadString(ATTR_PHONE_EXT);  }
            set { Write    (ATTR_PHONE_EXT, value); }
        }

        //Sets the phone.
        public void SetPhone(string phone, PhoneFormats phoneFormat)
        {
            // Same formatting as SetFax, applied to the phone attribute.
            Write(ATTR_PHONE, PhoneFormatting.GetPhoneFormatted(phone, phoneFormat));
        }

        //Gets the postal.
        public string GetPostal(AddressFormats addressFormat)
        {
            // North American codes come back through Unformatted, and any other format goes
            // through FormatGlobalPostalCode, so the same stored value can come back in two
            // different shapes.
            return (addressFormat == AddressFormats.NorthAmerica)
                ? ZipCodeFormatting.Unformatted(ReadString(ATTR_POSTAL))
                : ZipCodeFormatting.FormatGlobalPostalCode(ReadString(ATTR_POSTAL));
        }

        //Sets the postal.
        public void SetPostal(string postal, AddressFormats addressFormat)
        {
            // FormatPostal uses the address format to shape the code before it is stored.
            Write(ATTR_POSTAL, ZipCodeFormatting.FormatPostal(addressFormat, postal));
        }

        public string State
        {
            get { return ReadString(ATTR_STATE);  }
            set { Write    (ATTR_STATE, value); }
        }

        public string UserName
        {
            get { return ReadString(ATTR_USER_NAME);  }
            set { Write    (ATTR_USER_NAME, value); }
        }

        public string XactNetAddress
        {
            get { return ReadString(ATTR_XACTNET_ADDR); }
            set { Write(ATTR_XACTNET_ADDR, value); }
        }
        /// <summary>
        /// A separate attribute from XactNetAddress; both are plain strings with no checking.
        /// </summary>
        public string SourceXactNetAddress
        {
            get { return this.ReadString(RegistrationInfoDoc.ATTR_SOURCE_XACTNET_ADDR); }
            set { this.Write(RegistrationInfoDoc.ATTR_SOURCE_XACTNET_ADDR, value); }
        }
         
        public string Email
        {
            get { return ReadString(ATTR_EMAIL); }
            set { Write(ATTR_EMAIL, value); }
        }
        #endregion
        #region XactDoc overrides

        /// <summary>
        /// Tells the base class which element this wrapper reads and writes.
        /// </summary>
        protected override Sys.XMLTag EleTag
        {
            get { return RegistrationInfoDoc.TAG_ID; }
        }

        #endregion

        #region implementation

        /// <summary>
        /// Typed overload that accepts only another registration document, then delegates to the
        /// base copy.
        /// </summary>
        public void Assign(RegistrationInfoDoc peer)
        {
            base.Assign(peer);
        }

        #endregion
    }
}
