/*
 * Holds details about an insured party and a loss: three date attributes, four string attributes,
 * and two lazily created child containers for phones and addresses. The scalar properties read and
 * write attributes of this element directly, and their getters report null when the read does not
 * succeed. Phones and Addresses are cached after their first read, use this document as parent,
 * and are reset by DestroySubElements so that they are rebuilt on the next access.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Busi
{
    public partial class InsuredInfo : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INSURED_INFO");
        /// <summary>
        /// Tag names of the stored attributes; DateOfContact is kept under dateContacted, not under
        /// a name matching the property.
        /// </summary>
        private static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("dateOfLoss");
        private static readonly XMLTag ATTR_DATE_OF_CONTACT = XMLTagStrings.GetTag("dateContacted");
        private static readonly XMLTag ATTR_DATE_INSPECTED = XMLTagStrings.GetTag("dateInspected");
        private static readonly XMLTag ATTR_POLICY_NUMBER = XMLTagStrings.GetTag("policyNumber");
        private static readonly XMLTag ATTR_CLAIM_NUMBER = XMLTagStrings.GetTag("claimNumber");
        private static readonly XMLTag ATTR_INSURED_NAME = XMLTagStrings.GetTag("insuredName");
        private static readonly XMLTag ATTR_EMAIL = XMLTagStrings.GetTag("email");
        
        /// <summary>
        /// Cached child wrappers; each is null until its property is first read, and null again
        /// after DestroySubElements.
        /// </summary>
        private Phones _phones;
        private Addresses _addresses;

        public InsuredInfo() : base(TAG_ID)
        {
        }

        public InsuredInfo([NotNullAttribute]InsuredInfo peer) : base(peer)
        {
        }

        public InsuredInfo([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }

        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            // Clearing these after base.DestroySubElements makes the next Phones or Addresses read
            // construct a new wrapper with this document as parent.
            this._phones = null;
            this._addresses = null;
        }

        public XWDateTime DateOfContact
        {
            get
            {
                XWDateTime val;
                // A false result from ReadDate yields null, so callers must check for null rather
                // than expect a default date; DateInspected and DateOfLoss follow the same
                // pattern.
                if (this.ReadDate(ATTR_DATE_OF_CONTACT, out val))
                {
                    return val;
                }
                return null;
            }
            set
            {
                this.Write(ATTR_DATE_OF_CONTACT, value);
            }
        }

        public XWDateTime DateInspected
        {
            get
            {
                XWDateTime val;
                if (this.ReadDate(ATTR_DATE_INSPECTED, out val))
                {
                    return val;
                }
                return null;
            }
            set
            {
                this.Write(ATTR_DATE_INSPECTED, value);
            }
        }

        public XWDateTime DateOfLoss
        {
            get
            {
                XWDateTime val;
                if (this.ReadDate(ATTR_DATE_OF_LOSS, out val))
                {
                    return val;
                }
                return null;
            }
            set
            {
                this.Write(ATTR_DATE_OF_LOSS, value);
            }
        }

        public string PolicyNumber
        {
            get
            {
                String val;
                // As with the dates, a failed read gives null; this uses the ReadString overload
                // that reports success, unlike Group.Name, which calls the single-argument
                // overload.
                if (this.ReadString(ATTR_POLICY_NUMBER, out val))
                {
                    return val;
                }
                return null;
            }
            set
            {
                this.Write(ATTR_POLICY_NUMBER, value);
            }
        }

        public string ClaimNumber
        {
            get
            {
                String val;
                if (this.ReadString(ATTR_CLAIM_NUMBER, out val))
                {
                    return val;
                }
                return null;
            }
            set
            {
                this.Write(ATTR_CLAIM_NUMBER, value);
            }
        }

        public string InsuredName
        {
            get
            {
                String val;
                if (this.ReadString(ATTR_INSURED_NAME, out val))
                {
                    return val;
                }
                return null;
            }
            set
            {
                this.Write(ATTR_INSURED_NAME, value);
            }
        }

        public string Email
        {
            get
            {
                String val;
                if (this.ReadString(ATTR_EMAIL, out val))
                {
                    return val;
                }
                return null;
            }
            set
            {
                this.Write(ATTR_EMAIL, value);
            }
        }

        /// <summary>
        /// Unlike the matching properties on Group and XCTransferDoc, Phones and Addresses carry no
        /// NotNull attribute, yet the getter never returns null because it creates the wrapper on
        /// demand.
        /// </summary>
        public Phones Phones
        {
            get
            {
                if (this._phones == null)
                {
                    this._phones = new Phones(this);
                }
                return this._phones;
            }
            set
            {
                // Passes value to Assign on the cached wrapper, creating that wrapper first if
                // needed; the field itself is never replaced by value.
                this.Phones.Assign(value);
            }
        }

        public Addresses Addresses
        {
            get
            {
                if (this._addresses == null)
                {
                    this._addresses = new Addresses(this);
                }
                return this._addresses;
            }
            set
            {
                this.Addresses.Assign(value);
            }
        }
    }
}
