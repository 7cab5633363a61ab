/*
 * Models one prior-loss record as a PREV_LOSS_ISO document node that carries a claimNumber
 * attribute and three child documents: the insurer, a collection of insureds and the loss details.
 * Each child is built on its first property read with this document as its parent and then cached.
 * Property setters copy the given document's contents into that cached child instead of replacing
 * it, and DestroySubElements drops the caches so the next read builds the child again.
 */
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
    public partial class PrevLossISODoc : XactDoc
    {
        #region Data Members

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PREV_LOSS_ISO");
        internal static readonly XMLTag ATTR_CLAIM_NUMBER = XMLTagStrings.GetTag("claimNumber");

        /// <summary>
        /// Cached child wrappers; each stays null until its property getter first runs.
        /// </summary>
        private ISOInsurerDoc _insurerDoc = null;
        private ISOInsuredsDoc _insuredsDoc = null;
        private ISOLossInfoDoc _lossInfoDoc = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the object when the Doc is not a child of another Doc.
        /// </summary>
        public PrevLossISODoc()
            : base(TAG_NAME)
        {   
        }

        /// <summary>
        /// Constructs the object to be equivalent to the given Document.
        /// </summary>
        /// <param name="peer">Document to mimic.</param>
        public PrevLossISODoc(PrevLossISODoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructs the object when there is a parent Doc
        /// </summary>
        /// <param name="parent">Parent Doc</param>
        public PrevLossISODoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {  
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Clearing the cached references makes the next getter call construct a new child bound to
        /// this document.
        /// </summary>
        protected override void DestroySubElements()
        {
            _insurerDoc = null;
            _insuredsDoc = null;
            _lossInfoDoc = null;
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Claim number.
        /// </summary>
        public string ClaimNumber
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // PrevLossesISODoc.Add and Get match entries on this value upper-cased, so claim
                // numbers "ab1" and "AB1" count as the same entry and Add replaces one with the
                // other.
                return ReadString(ATTR_CLAIM_NUMBER);
            }
            set
            {
                Write(ATTR_CLAIM_NUMBER, value);
            }
        }

        /// <summary>
        /// Insurer
        /// </summary>
        public ISOInsurerDoc Insurer
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One)]
            get
            {
                // ISOInsurerDoc(XactDoc) passes the INSURER tag, so the child is created under
                // this node with that tag.
                if (_insurerDoc == null)
                    _insurerDoc = new ISOInsurerDoc(this);
                return _insurerDoc;
            }
            set
            {
                // Reading Insurer first ensures the child exists; Assign then copies the value's
                // contents into it, so the caller's object is not adopted as the child.
                Insurer.Assign(value);
            }
        }

        /// <summary>
        /// Insureds.
        /// </summary>
        public ISOInsuredsDoc Insureds
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One)]
            get
            {
                // ISOInsuredsDoc(XactDoc) creates the child under this node with the INSUREDS tag.
                if (_insuredsDoc == null)
                    _insuredsDoc = new ISOInsuredsDoc(this);
                return _insuredsDoc;
            }
            set
            {
                Insureds.Assign(value);
            }
        }

        /// <summary>
        /// Loss info.
        /// </summary>
        public ISOLossInfoDoc PreviousInfo
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One)]
            get
            {
                // ISOLossInfoDoc(XactDoc) creates the child under this node with the LOSS_INFO
                // tag, even though the property is named PreviousInfo.
                if (_lossInfoDoc == null)
                    _lossInfoDoc = new ISOLossInfoDoc(this);
                return _lossInfoDoc;
            }
            set
            {
                // Like the other setters, this copies the value's contents into the cached child
                // rather than storing the reference.
                PreviousInfo.Assign(value);
            }
        }

        #endregion

        #region Methods

        #endregion

    }
}
