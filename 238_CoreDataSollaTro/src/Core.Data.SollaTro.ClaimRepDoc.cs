/*
 * Holds a claim representative's details as attributes of a child element under a parent document.
 * Name, Phone and Email read and write editor text through the base. Each setter turns null into
 * an empty string, so the base writer is never handed null. ProjectInfoDoc creates this child on
 * first access and fills it when it migrates its older flat claim-rep attributes.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.SollaTro
{
    /// <summary>
    /// The document for the claim rep
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ClaimRepDoc : XactDoc
    {
        #region Tag Definitions

        /// <summary>
        /// The tag name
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

        #endregion

        /// <summary>
        /// Constructor for ClaimRepDoc
        /// </summary>
        /// <param name="parent">the parent doc</param>
        public ClaimRepDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #region Overrides
        /// <inheritdoc />
        protected override XMLTag EleTag
        {
            // Returns the same static tag that the constructor passes to the base, so the element
            // name comes from a single field.
            get { return TAG_NAME; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Claim Rep Name
        /// </summary>
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required, RequiresReview = true)]
            get { return ReadEditorText(ATTR_NAME); }
            // Null becomes an empty string. ProjectInfoDoc's migration can pass a null old value
            // here, and in that case an empty attribute is written.
            set { WriteEditorText(ATTR_NAME, value ?? string.Empty); }
        }

        /// <summary>
        /// Phone Number of Claim Rep
        /// </summary>
        public string Phone
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required, RequiresReview = true)]
            get { return ReadEditorText(ATTR_PHONE); }
            // The same null-to-empty rule as Name applies, for the phone attribute.
            set { WriteEditorText(ATTR_PHONE, value ?? string.Empty); }
        }

        /// <summary>
        /// Claim Rep Email
        /// </summary>
        public string Email
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required, RequiresReview = true)]
            get { return ReadEditorText(ATTR_EMAIL); }
            // The same null-to-empty rule as Name applies, for the email attribute.
            set { WriteEditorText(ATTR_EMAIL, value ?? string.Empty); }
        }

        #endregion
    }
}
