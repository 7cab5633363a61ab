/*
 * Contact record for a claim representative: name, position, company, a two-line street address,
 * city, state, postal code, country, phone, email and a locale id, each held as an attribute on
 * one fixed element. It can be built standalone, as a copy of another record, or as a child of a
 * parent document. Every text property except Lcid goes through the editor-text helpers, and each
 * of those setters turns null into an empty string. Lcid is a plain string attribute written as
 * given.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ClaimRepDoc : XactDoc
    {
        /// <summary>
        /// Public so other code can refer to this element's tag; EleTag returns the same value.
        /// </summary>
        public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COLLAB_CLAIM_REP");

        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_POSITION = XMLTagStrings.GetTag("position");
        private static readonly XMLTag ATTR_COMPANY = XMLTagStrings.GetTag("company");
        private static readonly XMLTag ATTR_STREET_1 = XMLTagStrings.GetTag("street1");
        private static readonly XMLTag ATTR_STREET_2 = XMLTagStrings.GetTag("street2");
        private static readonly XMLTag ATTR_CITY = XMLTagStrings.GetTag("city");
        private static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
        private static readonly XMLTag ATTR_POSTAL_CODE = XMLTagStrings.GetTag("postal");
        private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");
        private static readonly XMLTag ATTR_PHONE = XMLTagStrings.GetTag("phone");
        private static readonly XMLTag ATTR_EMAIL = XMLTagStrings.GetTag("email");
        private static readonly XMLTag ATTR_LCID = XMLTagStrings.GetTag("lcid");

        /// <summary>
        /// Standalone record with no parent.
        /// </summary>
        public ClaimRepDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Copy of another record; the base constructor does the copying.
        /// </summary>
        public ClaimRepDoc([NotNull] ClaimRepDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Record created as a child element of the given parent document.
        /// </summary>
        public ClaimRepDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_NAME);
            }
            set
            {
                // Null is coalesced to empty, so assigning null to Name stores an empty string
                // rather than reaching the writer as null.
                WriteEditorText(ATTR_NAME, value ?? string.Empty);
            }
        }

        public string Position
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_POSITION);
            }
            set
            {
                // Same rule as Name: a null position becomes an empty string.
                WriteEditorText(ATTR_POSITION, value ?? string.Empty);
            }
        }

        public string Company
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_COMPANY);
            }
            set
            {
                // Null becomes an empty company name.
                WriteEditorText(ATTR_COMPANY, value ?? string.Empty);
            }
        }

        public string Street1
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_STREET_1);
            }
            set
            {
                // Street1 and Street2 are written separately, so clearing one leaves the other
                // unchanged.
                WriteEditorText(ATTR_STREET_1, value ?? string.Empty);
            }
        }

        public string Street2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_STREET_2);
            }
            set
            {
                // Null becomes an empty second address line.
                WriteEditorText(ATTR_STREET_2, value ?? string.Empty);
            }
        }

        public string City
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_CITY);
            }
            set
            {
                // Null becomes an empty city.
                WriteEditorText(ATTR_CITY, value ?? string.Empty);
            }
        }

        public string State
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_STATE);
            }
            set
            {
                // Any text is accepted; nothing here limits the state to a code list, and null
                // becomes empty.
                WriteEditorText(ATTR_STATE, value ?? string.Empty);
            }
        }

        public string PostalCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_POSTAL_CODE);
            }
            set
            {
                // No format check is made on the postal code, so any text is stored; null becomes
                // empty.
                WriteEditorText(ATTR_POSTAL_CODE, value ?? string.Empty);
            }
        }

        public string Country
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_COUNTRY);
            }
            set
            {
                // Null becomes an empty country.
                WriteEditorText(ATTR_COUNTRY, value ?? string.Empty);
            }
        }

        public string Phone
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_PHONE);
            }
            set
            {
                // Stored as free text with no format check; null becomes empty.
                WriteEditorText(ATTR_PHONE, value ?? string.Empty);
            }
        }

        public string Email
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_EMAIL);
            }
            set
            {
                // No address validation happens here; null becomes empty.
                WriteEditorText(ATTR_EMAIL, value ?? string.Empty);
            }
        }

        public string Lcid
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Read and written as a plain string, not through the editor-text helpers.
                return ReadString(ATTR_LCID);
            }
            set
            {
                // Not coalesced: the value is passed to Write as given.
                Write(ATTR_LCID, value);
            }
        }

        public void Assign([NotNull] ClaimRepDoc peer)
        {
            // Typed so only another claim-rep record can be assigned; the base does the copy.
            base.Assign(peer);
        }
    }
}
