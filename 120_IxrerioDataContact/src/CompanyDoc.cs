using System;
using System.Diagnostics;
using Ixrerio.Data.Res;
using Core.Sys;
namespace Ixrerio.Data.Contact
{
    /// <summary>
    /// This class contains a single company document.
    /// </summary>
    /// <remarks>
    /// <para>This class encapsulates a single company document. This class serializes and deserializes
    /// a single company document to an associated xml data buffer (m_xmlBuffer defined in the base class).
    /// The reason why I say not to use this class directly is that a company document is associated with
    /// contact documents and just doesn't make much sense by it self. The reason why we have base classes are:</para>
    /// <para>1) The code is a lot easier to read, that's a GOOD thing!</para>
    /// <para>2) You can pass around a PhoneNumberDoc class instance, that's easier to deal with than a pointer to a section of a company xml buffer.</para>
    /// <para>3) You can manipulate a COMPANY much easier. You can pass around sub documents without having to 
    /// deal  with xml updating and other garbage. It makes life easier for all.</para>
    /// <para>As a final note, this is the only base class type that has a root element. (TAG_NAME). The subdocs
    /// do not serialize with a root element.</para>
    /// </remarks>
    /// <seealso cref="PhoneNumberDoc"/>
    /// <seealso cref="NoteDoc"/>
    /// <seealso cref="GroupDoc"/>
    /// <seealso cref="AddressDoc"/>
    /// <seealso cref="DateDoc"/>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CompanyDoc : ContactBaseDoc, Jalterel.Core.Project.Contact.ICompanyDoc
    {
        Jalterel.Core.Project.Contact.IAddressesDoc Jalterel.Core.Project.Contact.IContactBaseDoc.Addresses { get { return Addresses; } }
        Jalterel.Core.Project.Contact.IContactMethodsDoc Jalterel.Core.Project.Contact.IContactBaseDoc.ContactMethods { get { return ContactMethods; } }
        Jalterel.Core.Project.Contact.IContactNotesDoc Jalterel.Core.Project.Contact.IContactBaseDoc.Notes { get { return Notes; } }
        Jalterel.Core.Project.Contact.IContactGroupsDoc Jalterel.Core.Project.Contact.IContactBaseDoc.Groups { get { return Groups; } }
        Jalterel.Core.Project.Contact.IContactPhotosDoc Jalterel.Core.Project.Contact.IContactBaseDoc.Photos { get { return Photos; } }

        #region Protected members (defined in terms of base class)
        /// <summary>
        /// Element name for a company; derived classes may pass a different tag through the tagName
        /// constructor, but this override always reports the COMPANY tag.
        /// </summary>
        override protected XMLTag EleTag
        {
            [SchemaMethod(ExcludeFromSchema=true)]
			get { return TAG_NAME; }
        }
        #endregion
        
        #region Misc
        /// <summary>
        /// Returns the company's key, When Matching the key MUST WORK across all languages so we need to make it uppercase (that's all it's used for) 
        /// </summary>
        /// <returns>QuickCode in upper case.</returns>
        public override string GetKey()
        {
            // Upper-casing makes key comparisons case-insensitive, so "abc12" and "ABC12" match.
            // ToUpper uses the current culture, so the key for a given QuickCode can differ
            // between cultures.
            return QuickCode.ToUpper();
        }
        /// <summary>
        /// Returns the company doc's type name string (used to decode the XML and write the xsi:type attribute).
        /// </summary>
        override protected string TypeName
        {
			// Written as the xsi:type of a plain company; the type-specific subclasses override
			// this with their own type name.
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return NAME_ATTACHED_COMPANY; }
        }

        #endregion Misc

        #region Xml Tag Names
        /// <summary>
        /// Prefixed to a fixed ID to form the stored id attribute, e.g. fixed ID "8" is written as
        /// "CNT8".
        /// </summary>
        internal const string NAME_CONTACT_ID_PREFIX = "CNT";
        internal const string NAME_ATTACHED_COMPANY = "Attached";

		/// <summary>
		/// The same attribute name is declared in ContactDoc, so companies and contacts write their
		/// id to the same attribute and share one ID format.
		/// </summary>
		internal static readonly XMLTag ATTR_CONTACT_ID = XMLTagStrings.GetTag("id");

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMPANY");
        internal static readonly XMLTag ATTR_XACTNET_ADDR = XMLTagStrings.GetTag("xNetAddr");
        internal static readonly XMLTag ATTR_STATUS = XMLTagStrings.GetTag("status");
        internal static readonly XMLTag ATTR_PRIMARY_CONTACT = XMLTagStrings.GetTag("primaryContact"); 
        internal static readonly XMLTag ATTR_PRIMARY_CONTACT_POSITION = XMLTagStrings.GetTag("primaryContactPos");
        internal static readonly XMLTag ATTR_LAST_PHOTO = XMLTagStrings.GetTag("lastPhoto");
        internal static readonly XMLTag ATTR_TAX_ID = XMLTagStrings.GetTag("taxID");
        internal static readonly XMLTag ATTR_CRDATE = XMLTagStrings.GetTag("crDate");
        internal static readonly XMLTag ATTR_CRUSER = XMLTagStrings.GetTag("crUser");
        internal static readonly XMLTag ATTR_LMDATE = XMLTagStrings.GetTag("lmDate");
        internal static readonly XMLTag ATTR_LMUSER = XMLTagStrings.GetTag("lmUser");
        #endregion

        #region Public variables
        /// <summary>
        /// Maximum length restraint on Contact Names.
        /// </summary>
        public const int MaxCompanyNameLength = 160;

        /// <summary>
        /// Maximum length restraint on QuickCodes.
        /// </summary>
        public const int MaxQuickCodeLength = 15;

        /// <summary>
        /// Maximum length restraint on PrimaryContact.
        /// </summary>
        public const int MaxPrimaryContactLength = 30;

        /// <summary>
        /// Maximum length restraint on PrimaryContactPosition.
        /// </summary>
        public const int MaxPrimaryContactPosLength = 25;

        /// <summary>
        /// The default QuickCode length. We are going to use this as a calculation for Generative string widths for repair estimate record description fields.  The 
        /// generative string width for repair estimate record description is a percent (50%) of the maximum size of a report width.  It is much simpler to figure out
        /// this width when we have a often repeated string of know length.  This is as close as we can get.  The 'CompanyType' tag is different from the 'Company' tag so we dont
        /// use this method for that string.
        /// </summary>
        public const int DefaultQuickCodeLength = 5;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor - create a blank Company Doc.
        /// </summary>
        public CompanyDoc() : base(TAG_NAME)
        {
        }

		/// <summary>
		/// This constructor creates a blank company document and specifies an element to use so derived classes can use
		/// different element tags;
		/// </summary>
		public CompanyDoc(XMLTag tagName) : base(tagName)
		{
		}

		/// <summary>
		/// This constructor creates a blank company document and specifies a type to use when deciding which type of contact doc to instantiate.  Useful for deriving a new 
		/// contactdoc type.
		/// </summary>
		/// <param name="type">The xsi:type to write into the resulting XML</param>
		public CompanyDoc(string type) : base(TAG_NAME, type)
		{
		}

        /// <summary>
        /// Copy constructor of a Company Doc.
        /// </summary>
        /// <param name="peer">Company Doc to copy from.</param>
        public CompanyDoc(CompanyDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Constructor that appends a new child XactDoc based CompanyDoc to the specified parent.
        /// </summary>
        /// <param name="parent">Parent doc to append Company Doc to.</param>
        /// <param name="type">The xsi:type of the new doc.</param>
        public CompanyDoc(XactDoc parent, string type)
            : base(parent, TAG_NAME, type)
        {
        }

        /// <summary>
        /// Constructor that appends a new child XactDoc based CompanyDoc to the specified parent.
        /// </summary>
        /// <param name="parent">Parent doc to append Company Doc to.</param>
        public  CompanyDoc(XactDoc parent) 
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
		/// This constructor creates a company doc based on the specified tag within the specified parent document
        /// </summary>
        /// <param name="tag">The tag of the subdocument to be based on</param>
        /// <param name="parent">The doc containing the tag</param>
        public CompanyDoc(XMLTag tag, XactDoc parent) : base(parent, tag)
        {
        }
        
        #endregion

        #region Assigns and clones

        /// <summary>
        /// This method deep assigns the peer doc to this instance 
        /// </summary>
        /// <param name="peer">The CompanyDoc to assign to this doc</param>
        public virtual void Assign(CompanyDoc peer)
        {
			// Top-level attributes are copied first, then each sub collection in turn. Unlike
			// ContactDoc.Assign there is no same-document check, and sub elements are not
			// reordered afterwards.
			AssignTopLevelOnly(peer);
			Addresses.Assign(peer.Addresses);
            Notes.Assign(peer.Notes);
            Groups.Assign(peer.Groups);
            ContactMethods.Assign(peer.ContactMethods);
			Photos.Assign(peer.Photos);
        }

		/// <summary>
		/// Not allowed to change company id;
		/// </summary>
		/// <param name="id"></param>
		protected void WriteFixedID(string id)
		{
			// share a common contact ID to link agencies and ClaimReps
			Write(ATTR_CONTACT_ID, NAME_CONTACT_ID_PREFIX + id);
		}

        /// <summary>
        /// Copies this instance and returns the copy 
        /// </summary>
        /// <returns>A {deep copy} of the current instance.</returns>
        public new CompanyDoc Copy()
        {
            // Built as a plain CompanyDoc whatever the runtime type of this instance, so the copy
            // carries no specialized type name or fixed ID. Only the listed attributes are copied;
            // Photo and the id attribute are not.
            CompanyDoc copy = new CompanyDoc();
			copy.Name = Name;
            copy.QuickCode = QuickCode;
            copy.XactNetAddress = XactNetAddress;
            copy.Status = Status;
            copy.PrimaryContact = PrimaryContact;
            copy.PrimaryContactPosition = PrimaryContactPosition;
           
            // Each sub collection is copied and then passed to a setter rather than shared, so
            // later edits to the copy do not touch this instance's sub documents.
            copy.Addresses = Addresses.Copy();
            copy.Notes = Notes.Copy();
            copy.Groups = Groups.Copy();
            copy.ContactMethods = ContactMethods.Copy();
			copy.Photos = Photos.Copy();

            return copy;   
        }
        #endregion

        #region Manipulating Doc

        /// <summary>
        /// Forces certain sub docs to be in 'primary' mode.  Currently only guaranteed to work as 
        /// advertised with the primary Addr and Phone# but can easily be updated to do more.
        /// </summary>
        public void FixupPrimarySettings()
        {
            // The primary address and phone are fetched and then discarded. The lookups are called
            // only for whatever effect they have on the sub collections.
            AddressDoc primaryAddr;
            Addresses.GetPrimary(out primaryAddr);

            PhoneDoc primaryPhone;
            ContactMethods.GetPrimaryPhone(out primaryPhone);
        }
        /// <summary>
        /// Removes any empty contact methods, useful for cleaning up data
        /// </summary>
        public void RemoveEmptyContactMethods()
        {
            // Only addresses and phones are cleared here; notes, groups and photos are left as
            // they are.
            Addresses.RemoveEmptyAddresses();
			ContactMethods.RemoveEmptyPhones();           
        }

        /// <summary>
        /// Given a company doc based on xsi:type, creates a specialized company doc of the appropiate class
        /// </summary>
        /// <returns>The new company doc</returns>
        public new CompanyDoc GetDocBasedOnType()
        {
            // If the type name is not recognized, the method returns this same instance, so
            // callers must not assume they receive a new object.
            CompanyDoc doc = this;

            // dont keep on moving this variable into the switch stmt, it needs to persist outside it.
            string typeName = ReadTypeName();

            // Matching is exact and case-sensitive against each subclass's TYPE_NAME constant.
            switch (typeName)
            {
                case EstAgencyDoc.TYPE_NAME:
                    doc = new EstAgencyDoc();
                    break;
                case ContractorDoc.TYPE_NAME:
                    doc = new ContractorDoc();
                    break;
                case ReferenceDoc.TYPE_NAME:
                    doc = new ReferenceDoc();
                    break;
                default:
					// An empty or missing type name is the normal state of a plain company, so
					// only non-empty names that are unrecognized are traced.
					if (!string.IsNullOrEmpty(typeName))
						Trace.WriteLine(this, "No match found for contact type [" + typeName + "].  Perhaps it needs to be set.  This method only supports well defined contact types.");
                    break;
            }

            // Only a newly created specialized doc takes over this doc's underlying data; when
            // there is no match, the original is returned unchanged.
            if (doc != this)
            {
                doc.CloneReferenceFrom(this);
            }

            return doc;
        }
        #endregion

        #region Sub children
        /// <summary>
        /// Gets a xactnet address string.
        /// </summary>
        public string XactNetAddress
        {
			// An optional attribute, so the getter returns whatever ReadString gives for an
			// attribute that is absent.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_XACTNET_ADDR); }
			set { Write(ATTR_XACTNET_ADDR, value); }
        }

        /// <summary>
        /// Gets a status string.
        /// </summary>
        public string Status
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_STATUS); }
			set { Write(ATTR_STATUS, value); }
        }

        /// <summary>
        /// Gets/sets the primary contact of the company.
        /// </summary>
        public string PrimaryContact
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_PRIMARY_CONTACT); }
			set { Write(ATTR_PRIMARY_CONTACT, value); }
        }

        /// <summary>
        /// Gets/sets the position of the primary contact.
        /// </summary>
        public string PrimaryContactPosition
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_PRIMARY_CONTACT_POSITION); }
			set { Write(ATTR_PRIMARY_CONTACT_POSITION, value); }
        }

        /// <summary>
        /// The most recent photo used.
        /// </summary>
        public string Photo
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_LAST_PHOTO); }
			set { Write(ATTR_LAST_PHOTO, value); }
        }

        public string TaxId
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_TAX_ID); }
			set { Write(ATTR_TAX_ID, value); }
        }
        #endregion
    }

    /// <summary>
    /// This class contains a specialized subclass of CompanyDoc that is defined to be always be the same company.  The base class for the other specialized types.
    /// Use of these types if always preferred over using the Company type and cloning a 'bootstrapped' set of default settings.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public abstract class CompanyTypeDoc<T> : CompanyDoc 
    	where T : CompanyTypeDoc<T>, new()
    {
    	#region Private vars
    	private readonly string _typeName;
    	private readonly string _fixedID;
    	#endregion
    
        #region Constructors
        /// <summary>
        /// Constructor based on the 'Type' of CompanyDoc.
        /// </summary>
        protected CompanyTypeDoc(string typeName, string fixedID) : base(typeName)
        {
        	// Both fields must be assigned before WriteFixedID runs, because that method reads
        	// _fixedID.
        	_typeName = typeName;
        	_fixedID = fixedID;
        	// The fixed ID is written in every constructor, so each instance of a type-specific
        	// company carries the same id, e.g. "CNT8" for every agency.
        	WriteFixedID();
            // The fixed ID and type written during construction are cleared from change tracking,
            // so a newly built doc does not count as edited.
            ResetXMLChanged();
        }

        /// <summary>
        /// Constructor that takes a peer CompanyDoc.
        /// </summary>
        protected CompanyTypeDoc(CompanyTypeDoc<T> peer) : base(peer)
        {
        	// The type name and fixed ID come from the peer's fields, so a copy keeps the peer's
        	// identity rather than any value written in its XML.
        	_typeName = peer.TypeName;
        	_fixedID = peer.FixedID;
        	WriteFixedID();
            ResetXMLChanged();
        }
        /// <summary>
        /// Constructor that creates child to parent nodes. For this constructor
        /// the companyDoc becomes the parent of the Notes; Password; Addresses; etc.
        /// </summary>
        /// <param name="parent">XactDoc base class of owner of this pointer.</param>
        /// <param name="typeName"></param>
        /// <param name="fixedID"></param>
        protected CompanyTypeDoc(XactDoc parent, string typeName, string fixedID) : base(parent, typeName)
        {
        	_typeName = typeName;
        	_fixedID = fixedID;
        	WriteFixedID();
            ResetXMLChanged();
        }

		#endregion Constructors

		#region Xml operations

		/// <summary>
        /// This method deep copies all ContactDoc child class members from the "peer" to "this" instance.
        /// </summary>
        /// <param name="peer">Peer CompanyDoc to copy from.</param>
        public override void Assign(CompanyDoc peer)
        {
            // call parent
            base.Assign(peer);
			// because we are a type-specific contact doc, ensure the type name is always written (the parent assign may blank it out if it's not set)
			// in the source doc
			WriteTypeName();
			// Re-applied after the base assign, which copies the peer's id attribute over ours;
			// this restores this type's fixed ID.
			WriteFixedID();
		}

		/// <summary>
		/// Not allowed to change company id;
		/// </summary>
		/// <param name="id"></param>
		public void WriteFixedID()
		{
			WriteFixedID(_fixedID);
		}

        /// <summary>
        /// Copies this instance and returns the copy 
        /// </summary>
        /// <returns>A {deep copy} of the current instance.</returns>
        public T Copy()
        {
            // The new() constraint on T makes the copy the same specialized type, and T's default
            // constructor writes its own type name and fixed ID.
            T copy = new T();

            copy.Name = Name;
            copy.QuickCode = QuickCode;
            copy.XactNetAddress = XactNetAddress;
            copy.Status = Status;
            copy.PrimaryContact = PrimaryContact;
            copy.PrimaryContactPosition = PrimaryContactPosition;

            copy.Addresses = Addresses.Copy();
            copy.Notes = Notes.Copy();

            copy.Groups = Groups.Copy();
            copy.ContactMethods = ContactMethods.Copy();
            copy.Photos = Photos.Copy();

            return copy;
        }

		#endregion

		#region Defiend in terms of base class

		/// <summary>
		/// Returns the company doc's type namestring (used to decode the XML and write the xsi:type attribute).
		/// </summary>
		override protected string TypeName
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return _typeName; }
		}
		private string FixedID
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return _fixedID; }
		}
        #endregion
    }

    #region Classes

    /// <summary>
    /// This class represents an Estimation Agency "Type" doc. The Estimation Agency represents a general company that estimators belong to.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations=true)]
    public class EstAgencyDoc : CompanyTypeDoc<EstAgencyDoc>, Jalterel.Core.Project.Contact.IEstAgencyDoc
    {
        #region constructors / deconstructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public EstAgencyDoc() : base(TYPE_NAME, AGENCY_FIXED_ID)
        {
        }

        /// <summary>
        /// Copy constructor of an Agency Doc.
        /// </summary>
        /// <param name="peer">Agency Doc to copy from.</param>
        public EstAgencyDoc(EstAgencyDoc peer) : base(peer)
        {
        }

		/// <summary>
		/// Constructor that appends a new child XactDoc based EstAgencyDoc to the specified parent.
		/// </summary>
		/// <param name="parent">Parent doc to append Agency Doc to.</param>
		public  EstAgencyDoc(XactDoc parent) : base(parent, TYPE_NAME, AGENCY_FIXED_ID)
		{
		}
        #endregion

        /// <summary>
        /// Must match the stored xsi:type exactly; CompanyDoc.GetDocBasedOnType compares against
        /// this value to build an EstAgencyDoc.
        /// </summary>
        internal const string TYPE_NAME = "Agency";
        /// <summary>
        /// Combined with the "CNT" prefix this becomes "CNT8", shared by every agency document.
        /// </summary>
        internal const string AGENCY_FIXED_ID = "8";
    }

	/// <summary>
	/// This is a base class to store a collection of CompanyDocs that are 'Type-specific'.  ie, contractors or reference companies.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public abstract class CompanyTypesDoc<T> : XactDocContainer<T> 
		where T : CompanyDoc, new()
	{
		#region Private vars and ctor/dtor

		private readonly XMLTag _tag;

		/// <summary>
		/// Protected Constructor - called by derived classes.
		/// </summary>
		protected CompanyTypesDoc(XMLTag tag) :
            base(tag)
		{
			// Kept so that EleTag can return the element name chosen by the derived container.
			_tag = tag;
		}

		/// <summary>
		/// Protected Copy Constructor.
		/// </summary>
		/// <param name="peer">CompaniesDoc to copy from.</param>
		protected CompanyTypesDoc(CompanyTypesDoc<T> peer) :
            base(peer)
		{
			// The copy takes its element name from the peer, so copies keep the same tag.
			_tag = peer.EleTag;
		}

		/// <summary>
		/// Protected Constructor that creates a child to parent nodes for the derived classes.
		/// </summary>
		/// <param name="parent">CompanysDoc that will be parent of this instance.</param>
		protected CompanyTypesDoc(XactDoc parent, XMLTag tag) :
            base(parent, tag)
		{
			_tag = tag;
		}

		#endregion Private vars and ctor/dtor

		#region Misc XactDocContainer overrides

		/// <summary>
		/// This method appends the specified Company doc to this container, removing 
		/// any previous Company doc with the same ID.
		/// </summary>
		/// <param name="companyTypeDoc">The Company doc to add.</param>
		public void Add(T companyTypeDoc)
		{
			// Any existing entry with the same QuickCode is removed before appending, so the
			// container keeps at most one company per code and a re-added company moves to the
			// end.
			Remove(companyTypeDoc.QuickCode);
			AppendChild(companyTypeDoc);
		}

		#endregion

		#region Defined in terms of base class

		override protected XMLTag EleTag { get { return _tag; } }

		#endregion Defined in terms of base class
	}

	/// <summary>
	/// This class represents an Estimation Agencies doc.  It is a collection of EstAgency's
	/// </summary>
	public class EstAgenciesDoc : CompanyTypesDoc<EstAgencyDoc>
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public EstAgenciesDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor of an EstAgency Container Doc.
		/// </summary>
		/// <param name="peer">EstAgencies Doc to copy from.</param>
		public EstAgenciesDoc(EstAgenciesDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Constructor that appends a new child XactDoc based EstAgenciesDoc to the specified parent.
		/// </summary>
		/// <param name="parent">Parent doc to append EstAgenciesDoc to.</param>
		public  EstAgenciesDoc(XactDoc parent) 
			: base(parent, TAG_NAME)
		{
		}

		#endregion	

		/// <summary>
		/// Element name for the agencies collection.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Agencies");
	}

	#endregion
}
