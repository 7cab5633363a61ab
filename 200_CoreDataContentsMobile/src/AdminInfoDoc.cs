/*
 * Holds a claim's administrative data under an ADMIN_INFO element. This is a set of string and
 * date attributes for the profile, contact and claim identifiers, plus two child lists: ADDRESSES
 * of AddressDoc and PHONES of PhoneDoc. The list wrappers are created on first access and cached
 * in fields. DestroySubElements drops that cache, so the next access builds a new wrapper. LossDoc
 * creates this document through the parent constructor the first time its AdminInfo property is
 * read.
 */
using Core.Sys;

namespace Core.Data.ContentsMobile
{
    [ClassCertified (NoMonetaryCalculations=true)]
    public class AdminInfoDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME  = XMLTagStrings.GetTag("ADMIN_INFO");

        private static readonly XMLTag TAG_ADDRESSES = XMLTagStrings.GetTag("ADDRESSES");
        private static readonly XMLTag TAG_PHONES    = XMLTagStrings.GetTag("PHONES");

        private static readonly XMLTag ATTR_PROFILE         = XMLTagStrings.GetTag("profile");
        private static readonly XMLTag ATTR_NAME            = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_EMAIL           = XMLTagStrings.GetTag("email");
        private static readonly XMLTag ATTR_CLAIM_NUMBER    = XMLTagStrings.GetTag("claimNumber");
        private static readonly XMLTag ATTR_POLICY_NUMBER   = XMLTagStrings.GetTag("policyNumber");
        private static readonly XMLTag ATTR_DATE_OF_LOSS    = XMLTagStrings.GetTag("dateOfLoss");
        private static readonly XMLTag ATTR_DATE_CONTACTED  = XMLTagStrings.GetTag("dateContacted");
        private static readonly XMLTag ATTR_DATE_INSPECTED  = XMLTagStrings.GetTag("dateInspected");
        private static readonly XMLTag ATTR_DATE_RECEIVED   = XMLTagStrings.GetTag("dateReceived");

        /// <summary>
        /// Cached list wrappers. They are null until Addresses or Phones is first read, and
        /// DestroySubElements resets them to null.
        /// </summary>
        private XDCDynamicTag<AddressDoc>  _addresses;
        private XDCDynamicTag<PhoneDoc>    _phones;

        public AdminInfoDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Attaches the new element under the given parent document; LossDoc.AdminInfo uses this
        /// form with itself as the parent.
        /// </summary>
        public AdminInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public AdminInfoDoc([NotNull] AdminInfoDoc peer)
            : base(peer)
        {
        }

        [NotNull]
        public XDCDynamicTag<AddressDoc> Addresses
        {
            get
            {
                if (_addresses == null)
                    _addresses = new XDCDynamicTag<AddressDoc>(this, TAG_ADDRESSES);

                return _addresses;
            }
            // The setter never replaces the cached wrapper. It goes through the getter, so a
            // wrapper is created if needed, then hands the incoming list to that wrapper's Assign.
            set { Addresses.Assign(value); }
        }

        [NotNull]
        public XDCDynamicTag<PhoneDoc> Phones
        {
            get
            {
                if (_phones == null)
                    _phones = new XDCDynamicTag<PhoneDoc>(this, TAG_PHONES);

                return _phones;
            }
            // Same pattern as Addresses: the incoming list is passed to the existing or newly
            // built Phones wrapper rather than stored in the field.
            set { Phones.Assign(value); }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string Profile
        {
            get { return ReadString(ATTR_PROFILE); }
            set { Write(ATTR_PROFILE, value); }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public string Email
        {
            get { return ReadString(ATTR_EMAIL); }
            set { Write(ATTR_EMAIL, value); }
        }

        public string PolicyNumber
        {
            get { return ReadString(ATTR_POLICY_NUMBER); }
            set { Write(ATTR_POLICY_NUMBER, value); }
        }

        public string ClaimNumber
        {
            get { return ReadString(ATTR_CLAIM_NUMBER); }
            set { Write(ATTR_CLAIM_NUMBER, value); }
        }

        /// <summary>
        /// Indicates when the claimant's loss occured.
        /// </summary>
        public XWDateTime DateOfLoss
        {
            // Dates are read and written as XWDateTime through the inherited date helpers, keyed
            // by the attribute tags above.
            get { return ReadDateTime(ATTR_DATE_OF_LOSS); }
            set { Write(ATTR_DATE_OF_LOSS, value); }
        }

        /// <summary>
        /// Indicates when the claimant contacted the inspection company.
        /// </summary>
        [NotNull]
        public XWDateTime DateContacted
        {
            get { return ReadDateTime(ATTR_DATE_CONTACTED); }
            set { Write(ATTR_DATE_CONTACTED, value); }
        }

        /// <summary>
        /// Indicates when the claimant's property was inspected.
        /// </summary>
        [NotNull]
        public XWDateTime DateInspected
        {
            get { return ReadDateTime(ATTR_DATE_INSPECTED); }
            set { Write(ATTR_DATE_INSPECTED, value); }
        }

        /// <summary>
        /// Indicates when the tech or contractor received the assignment.
        /// </summary>
        [NotNull]
        public XWDateTime DateReceived
        {
            get { return ReadDateTime(ATTR_DATE_RECEIVED); }
            set { Write(ATTR_DATE_RECEIVED, value); }
        }

        /// <summary>
        /// Runs the base cleanup first, then drops both cached wrappers, so a later read of
        /// Addresses or Phones creates new wrappers instead of returning the old ones.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _addresses = null;
            _phones    = null;
        }

        /// <summary>
        /// Typed overload accepting only another AdminInfoDoc; the base Assign does the work.
        /// </summary>
        public void Assign([NotNull] AdminInfoDoc peer)
        {
            base.Assign(peer);
        }
    }
}
