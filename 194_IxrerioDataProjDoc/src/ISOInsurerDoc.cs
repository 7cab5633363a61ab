using System;

using Core.Interface;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// ISO data storage.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ISOInsurerDoc : XactDoc
    {
        #region Constants

        /// <summary>
        /// Upper bound on insurer name length in characters; nothing in this class enforces it, so
        /// callers that write Name must apply it themselves.
        /// </summary>
        public const int MaxISOInsurerNameLength = 85;

        #endregion

        #region Data Members

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSURER");
        internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        private AddressDoc _addressDoc = null;
        private ContactMethodsDoc _methodsDoc = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the object when the Doc is not a child of another Doc.
        /// </summary>
        public ISOInsurerDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Constructs the object to be equivalent to the given XML tag.
        /// BE AWARE of possible recursion issues using this constructor, since
        /// normal construction of sub-members is not prevented.
        /// </summary>
        /// <param name="tag">XML tag to use.</param>
        public ISOInsurerDoc(XMLTag tag)
            : base(tag)
        {
        }

        /// <summary>
        /// Constructs the object to be equivalent to the given Document.
        /// </summary>
        /// <param name="peer">Document to mimic.</param>
        public ISOInsurerDoc(ISOInsurerDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructs the object when there is a parent Doc
        /// </summary>
        /// <param name="parent">Parent Doc</param>
        public ISOInsurerDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Make this object as equal to the given as possible with only the
        /// knowledge that both are based from XactDoc.
        /// </summary>
        /// <param name="peer">Document to mimic.</param>
        public virtual void Assign(ISOInsurerDoc peer)
        {
            if (IsSameDocument(peer))
                return;

            // Copies only this element's own attributes; the address and contact sub-documents are
            // copied separately below.
            AssignTopLevelOnly(peer);

            // Assigning into the lazily created children keeps the cached _addressDoc and
            // _methodsDoc pointing at this document's own sub-elements instead of at the peer's.
            Address.Assign(peer.Address);
            ContactMethods.Assign(peer.ContactMethods);

            // Assign can leave children out of sequence, so the saved element order is restored
            // afterward.
            OrderSubElements();
        }

        /// <summary>
        /// Gets sub-elements sorted into the right order.
        /// </summary>
        public void OrderSubElements()
        {
            // MoveToFront is applied to the contact methods first and the address second, so the
            // address ends up first and contact methods after it.
            ContactMethods.MoveToFront();
            Address.MoveToFront();
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Drops the cached child wrappers so the next property access rebuilds them against the
        /// current underlying elements.
        /// </summary>
        protected override void DestroySubElements()
        {
            _addressDoc = null;
            _methodsDoc = null;
        }

        protected override XMLTag EleTag
        {
            get
            {
                return ISOInsurerDoc.TAG_NAME;
            }
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Name.
        /// </summary>
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_NAME);
            }
            set
            {
                Write(ATTR_NAME, value);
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
                // Created on first access, so reading Address adds an address sub-element to this
                // document.
                if (_addressDoc == null)
                    _addressDoc = new AddressDoc(this);
                return _addressDoc;
            }
            set
            {
                // A null value only clears the cached wrapper and leaves the underlying element in
                // place; any other value is copied in, never stored by reference.
                if (value == null)
                    _addressDoc = value;
                else
                    Address.Assign(value);
            }
        }

        /// <summary>
        /// Contact methods.
        /// </summary>
        public ContactMethodsDoc ContactMethods
        {
            [SchemaMethod(SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One)]
            get
            {
                if (_methodsDoc == null)
                    _methodsDoc = new ContactMethodsDoc(this);
                return _methodsDoc;
            }
            set
            {
                // Works like Address: null clears only the cache, and anything else is copied into
                // this document's own contact methods.
                if (value == null)
                    _methodsDoc = value;
                else
                    ContactMethods.Assign(value);
            }
        }

        #endregion

        #region Methods

        #endregion

    }
}
