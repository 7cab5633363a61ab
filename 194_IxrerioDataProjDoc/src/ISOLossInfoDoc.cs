using System;

using Core.Interface;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ClaimDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// ISO data storage.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ISOLossInfoDoc : XactDoc
    {
        #region Data Members

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LOSS_INFO");
        internal static readonly XMLTag ATTR_TOL_DESC = XMLTagStrings.GetTag("tolDesc");
        internal static readonly XMLTag ATTR_ADJUSTER_COMPANY_NAME = XMLTagStrings.GetTag("adjusterCompanyName");
        internal static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("dateOfLoss");
        internal static readonly XMLTag ATTR_POLICY_NUMBER = XMLTagStrings.GetTag("policyNumber");
        internal static readonly XMLTag ATTR_ORIGINAL_INCEPTION_DATE = XMLTagStrings.GetTag("originalInceptionDate");
        internal static readonly XMLTag ATTR_EXPIRATION_DATE = XMLTagStrings.GetTag("expirationDate");
        /// <summary>
        /// These four tags name child elements that each hold an amount, not attributes.
        /// </summary>
        internal static readonly XMLTag ATTR_RESERVED = XMLTagStrings.GetTag("RESERVED");
        internal static readonly XMLTag ATTR_LOSS_PAYMENT = XMLTagStrings.GetTag("LOSS_PAYMENT");
        internal static readonly XMLTag ATTR_PROBABLE_INCURRED = XMLTagStrings.GetTag("PROBABLE_INCURRED");
        internal static readonly XMLTag ATTR_COVERAGE = XMLTagStrings.GetTag("COVERAGE");

        private AddressDoc _addressDoc = null;
        private ISOCSAmountDoc _reservedDoc = null;
        private ISOCSAmountDoc _lossPaymentDoc = null;
        private ISOCSAmountDoc _probableIncurredDoc = null;
        private ISOCSAmountDoc _coverageDoc = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the object when the Doc is not a child of another Doc.
        /// </summary>
        public ISOLossInfoDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Constructs the object to be equivalent to the given XML tag.
        /// BE AWARE of possible recursion issues using this constructor, since
        /// normal construction of sub-members is not prevented.
        /// </summary>
        /// <param name="tag">XML tag to use.</param>
        public ISOLossInfoDoc(XMLTag tag)
            : base(tag)
        {
        }

        /// <summary>
        /// Constructs the object to be equivalent to the given Document.
        /// </summary>
        /// <param name="peer">Document to mimic.</param>
        public ISOLossInfoDoc(ISOLossInfoDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructs the object when there is a parent Doc
        /// </summary>
        /// <param name="parent">Parent Doc</param>
        public ISOLossInfoDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion

        #region Member Methods

        /// <summary>
        /// Make this object as equal to the given as possible with only the
        /// knowledge that both are based from XactDoc.
        /// </summary>
        /// <param name="peer">Document to mimic.</param>
        public virtual void Assign(ISOLossInfoDoc peer)
        {
            if (IsSameDocument(peer))
                return;

            // Copies only the top-level attributes; of the sub-elements, only Address is copied
            // below. Reserved, LossPayment, ProbableIncurred and Coverage are not carried over by
            // Assign.
            AssignTopLevelOnly(peer);

            Address.Assign(peer.Address);
            
            OrderSubElements();
        }

        /// <summary>
        /// Gets sub-elements sorted into the right order.
        /// </summary>
        public void OrderSubElements()
        {
            // Keeps the address as the first child element.
            Address.MoveToFront();
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// All five cached child wrappers have to be cleared here so that none of them stays bound
        /// to elements that have been destroyed.
        /// </summary>
        protected override void DestroySubElements()
        {
            _addressDoc = null;
            _reservedDoc = null;
            _lossPaymentDoc = null;
            _probableIncurredDoc = null;
            _coverageDoc = null;
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Description of loss.
        /// </summary>
        public string TOLDesc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_TOL_DESC);
            }
            set
            {
                Write(ATTR_TOL_DESC, value);
            }
        }

        /// <summary>
        /// Adjuster company name.
        /// </summary>
        public string AdjusterCompanyName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_ADJUSTER_COMPANY_NAME);
            }
            set
            {
                Write(ATTR_ADJUSTER_COMPANY_NAME, value);
            }
        }

        /// <summary>
        /// Date of loss.
        /// </summary>
        public XWDateTime DateOfLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Read and written as XWDateTime, not as a string.
                return ReadDateTime(ATTR_DATE_OF_LOSS);
            }
            set
            {
                Write(ATTR_DATE_OF_LOSS, value);
            }
        }

        /// <summary>
        /// Policy number.
        /// </summary>
        public string PolicyNumber
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_POLICY_NUMBER);
            }
            set
            {
                Write(ATTR_POLICY_NUMBER, value);
            }
        }

        /// <summary>
        /// Original inssurance date.
        /// </summary>
        public XWDateTime OriginalInceptionDate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDateTime(ATTR_ORIGINAL_INCEPTION_DATE);
            }
            set
            {
                Write(ATTR_ORIGINAL_INCEPTION_DATE, value);
            }
        }

        /// <summary>
        /// Insurance expiration date.
        /// </summary>
        public XWDateTime ExpirationDate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDateTime(ATTR_EXPIRATION_DATE);
            }
            set
            {
                Write(ATTR_EXPIRATION_DATE, value);
            }
        }

        /// <summary>
        /// Address.
        /// </summary>
        public AddressDoc Address
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One)]
            get
            {
                // Created on first access, which adds the element to the document.
                if (_addressDoc == null)
                    _addressDoc = new AddressDoc(this);
                return _addressDoc;
            }
            set
            {
                // There is no null branch as in ISOInsurerDoc, so the value is passed straight to
                // Assign and copied in, never stored by reference.
                Address.Assign(value);
            }
        }

        /// <summary>
        /// Reserved amount.
        /// </summary>
        /// <remarks>
        /// If this element is required by the ISO standard, we have much to do
        /// since it's not required in this module.
        /// </remarks>
        public ISOCSAmountDoc Reserved
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One)]
            get
            {
                // Each amount wrapper is built with its own tag, so the four amounts stay separate
                // child elements under one shared type.
                if (_reservedDoc == null)
                    _reservedDoc = new ISOCSAmountDoc(this, ATTR_RESERVED);
                return _reservedDoc;
            }
            set
            {
                Reserved.Assign(value);
            }
        }

        /// <summary>
        /// Loss payment amount.
        /// </summary>
        /// <remarks>
        /// If this element is required by the ISO standard, we have much to do
        /// since it's not required in this module.
        /// </remarks>
        public ISOCSAmountDoc LossPayment
        {
            // The schema name override gives this property its element name, LOSS_PAYMENT, in the
            // schema.
            [SchemaMethod(SchemaType = SchemaType.Element, SchemaNameOverride = "LOSS_PAYMENT", RequiresReview = true, Recurrance = Recurrance.One)]
            get
            {
                if (_lossPaymentDoc == null)
                    _lossPaymentDoc = new ISOCSAmountDoc(this, ATTR_LOSS_PAYMENT);
                return _lossPaymentDoc;
            }
            set
            {
                LossPayment.Assign(value);
            }
        }

        /// <summary>
        /// Probable incurred amount.
        /// </summary>
        /// <remarks>
        /// If this element is required by the ISO standard, we have much to do
        /// since it's not required in this module.
        /// </remarks>
        public ISOCSAmountDoc ProbableIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One)]
            get
            {
                if (_probableIncurredDoc == null)
                    _probableIncurredDoc = new ISOCSAmountDoc(this, ATTR_PROBABLE_INCURRED);
                return _probableIncurredDoc;
            }
            set
            {
                ProbableIncurred.Assign(value);
            }
        }

        /// <summary>
        /// Coverage amount.
        /// </summary>
        /// <remarks>
        /// If this element is required by the ISO standard, we have much to do
        /// since it's not required in this module.
        /// </remarks>
        public ISOCSAmountDoc Coverage
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One)]
            get
            {
                if (_coverageDoc == null)
                    _coverageDoc = new ISOCSAmountDoc(this, ATTR_COVERAGE);
                return _coverageDoc;
            }
            set
            {
                Coverage.Assign(value);
            }
        }
        #endregion
    }
}
