using System;
using Core.Sys;
using Ixrerio.Data.Res;
namespace Ixrerio.Data.Contact
{
    /// <summary>
    /// This class contains a single contact document.
    /// </summary>
    /// <remarks>
    /// <para>This class encapsulates a single contact document. This class serializes and deserializes
    /// the contact member variables to an associated xml data buffer (m_xmlBuffer defined in the base class).
    /// The reason why I say not to use this class directly is that a contact is associated with
    /// company docs and just doesn't make much sense by it self. The reasons why we have base classes are:</para>
    /// <para>1) The code is a lot easier to read, that's a GOOD thing!</para>
    /// <para>2) You can pass around an EstimatorDoc class instance, that's easier to deal with than a pointer to a section of a contact XML buffer.</para>
    /// <para>3) You can manipulate a CONTACT much easier. You can pass around sub documents without having to 
	///    deal with xml updating and other garbage. It makes life easier for all.</para>
    /// <para>As a final note, this is the only base class type that has a root element. (TAG_NAME). The subdocs
    /// do not serialize with a root element.</para>
    /// </remarks>
	/// <seealso cref="ContactMethodDoc"/>
    /// <seealso cref="NoteDoc"/>
    /// <seealso cref="GroupDoc"/>
    /// <seealso cref="AddressDoc"/>
    /// <seealso cref="DateDoc"/>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ContactDoc : ContactBaseDoc, Jalterel.Core.Project.Contact.IContactDoc
    {
        Jalterel.Core.Project.Contact.IAddressesDoc Jalterel.Core.Project.Contact.IContactBaseDoc.Addresses { get { return Addresses; } }
        Jalterel.Core.Project.Contact.IContactMethodsDoc Jalterel.Core.Project.Contact.IContactBaseDoc.ContactMethods { get { return ContactMethods; } }
        Jalterel.Core.Project.Contact.IContactNotesDoc Jalterel.Core.Project.Contact.IContactBaseDoc.Notes { get { return Notes; } }
        Jalterel.Core.Project.Contact.IContactGroupsDoc Jalterel.Core.Project.Contact.IContactBaseDoc.Groups { get { return Groups; } }
        Jalterel.Core.Project.Contact.IContactPhotosDoc Jalterel.Core.Project.Contact.IContactBaseDoc.Photos { get { return Photos; } }
        Jalterel.Core.Project.Contact.ICompanyDoc Jalterel.Core.Project.Contact.IContactDoc.Company { get { return Company; } }
        Jalterel.Core.Project.Contact.IContactRelationshipsDoc Jalterel.Core.Project.Contact.IContactDoc.Relationships { get { return Relationships; } }
        Jalterel.Core.Project.Contact.IContactDatesDoc Jalterel.Core.Project.Contact.IContactDoc.Dates { get { return Dates; } }
        Jalterel.Core.Project.Contact.IContactSourcesDoc Jalterel.Core.Project.Contact.IContactDoc.Sources { get { return Sources; } }

        #region Constants
        /// <summary>
        /// Same prefix as CompanyDoc, so contact ids and company ids follow one format, e.g. "CNT3"
        /// for an estimator.
        /// </summary>
        internal const string NAME_CONTACT_ID_PREFIX = "CNT";

        internal static readonly XMLTag ATTR_CONTACT_ID = XMLTagStrings.GetTag("id");
		
		/// <summary>
		/// These are public static fields rather than constants, so any caller can reassign them at
		/// runtime.
		/// </summary>
		public static string CONTACT_TYPE_INSURED = "Insured";
		public static string CONTACT_TYPE_CLAIMANT = "Claimant";


        /// <summary>
        /// Xml string - Root tag name.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTACT");
        /// <summary>
        /// Xml string for the dear attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_DEAR = XMLTagStrings.GetTag("dear");
        /// <summary>
        /// Xml string for the xactNet Address attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_XACTNET_ADDR = XMLTagStrings.GetTag("xNetAddr");
        /// <summary>
        /// Xml string for the status attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_STATUS = XMLTagStrings.GetTag("status");
        /// <summary>
        /// Xml string for the position attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_POSITION = XMLTagStrings.GetTag("position");
        /// <summary>
        /// Xml string for the goldmine ID attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_GOLDMINE_ID = XMLTagStrings.GetTag("goldmineID");
        /// <summary>
        /// Xml string for the quickbooks ID attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_QUICKBOOKS_ID = XMLTagStrings.GetTag("quickbooksID");
        /// <summary>
        /// Xml string for the act ID attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_ACT_ID = XMLTagStrings.GetTag("actID");
        /// <summary>
        /// Xml string for the masterbuilder ID attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_MASTERBUILDER_ID = XMLTagStrings.GetTag("masterbuilderID");
        /// <summary>
        /// Xml string for the jobViewID ID attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_JOBVIEW_ID = XMLTagStrings.GetTag("jobViewID");
        /// <summary>
        /// Xml string for the last photo used attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_LAST_PHOTO = XMLTagStrings.GetTag("lastPhoto");
        /// <summary>
        /// Xml string for the insurance carrier ID attr value.
        /// </summary>
        internal static readonly XMLTag ATTR_CARRIER_ID = XMLTagStrings.GetTag("carrierID");
        /// <summary>
        /// Xml string for the insurance carrier contact type attr value.  PVCS 8009
        /// </summary>
        internal static readonly XMLTag ATTR_CARRIER_CONTACT_TYPE = XMLTagStrings.GetTag("carrierContactType");
        internal static readonly XMLTag ATTR_PROPERTY_INSIGHT_AVAILABLE = XMLTagStrings.GetTag("isPropertyInSightAvailable");
        internal static readonly XMLTag ATTR_ROOF_INSIGHT_AVAILABLE = XMLTagStrings.GetTag("isRoofInSightAvailable");

        #endregion

        #region Public Fields
        /// <summary>
		/// Maximum length restraint on Contact Names.
		/// </summary>
		public const int MaxContactNameLength = 160;
		/// <summary>
		/// Maximum length restraint on QuickCodes.
		/// </summary>
		public const int MaxQuickCodeLength = 15;
		/// <summary>
		/// Maximum length restraint on Dear text.
		/// </summary>
		public const int MaxDearLength = 20;
		/// <summary>
		/// Maximum length restraint on Position.
		/// </summary>
		public const int MaxPositionLength = 25;

		/// <summary>
		/// The default QuickCode length. We are going to use this as a calculation for Generative string widths for repair estimate record description fields.  The 
		/// generative string width for repair estimate record description is a percent (50%) of the maximum size of a report width.  It is much simpler to figure out
		/// this width when we have a often repeated string of know length.  This is as close as we can get.  The 'ContactType' tag is different from the 'Contact' tag so we dont
		/// use this method for that string.
		/// </summary>
		public const int DefaultQuickCodeLength = 5;


		#endregion

        #region Private variables
        /// <summary>
        /// Sub documents are created on first access and cached here; DestroySubElements clears the
        /// cache.
        /// </summary>
        private CompanyDoc _companyDoc = null;
        private ContactRelationshipsDoc _relationshipsDoc = null;
        private ContactDatesDoc _datesDoc = null;
        private ContactSourcesDoc _sourcesDoc = null;
        #endregion

		#region Constructors
        /// <summary>
        /// Default constructor - create a blank Contact Doc.
        /// </summary>
        public ContactDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// This constructor creates a blank contact document and specifies a type to use when deciding which type of contact doc to instantiate.  Useful for deriving a new 
		/// contactdoc type.
		/// </summary>
		/// <param name="type">The xsi:type to write into the resulting XML</param>
		public ContactDoc(string type) : base(TAG_NAME, type)
		{
		}

        /// <summary>
        /// Copy constructor of a Contact Doc.
        /// </summary>
        /// <param name="peer">Contact Doc to copy from.</param>
        public ContactDoc(ContactDoc peer) : base(peer)
        {
        }

		/// <summary>
		/// Constructor that appends a new child XactDoc based ContactDoc to the specified parent.
		/// </summary>
		/// <param name="parent">Parent doc to append Contact Doc to.</param>
		/// <param name="type">The xsi:type of the new doc.</param>
		public ContactDoc(XactDoc parent, string type)
			: base(parent, TAG_NAME, type)
		{
		}

		#endregion

        #region Assigns and clones
        /// <summary>
        /// This method deep assigns the peer doc to this instance 
        /// </summary>
        /// <param name="peer">The ContactDoc to assign to this doc</param>
		public virtual void Assign(ContactDoc peer)
		{
			// Assigning a document to itself returns at once; otherwise the sub collections would
			// copy from themselves.
			if (IsSameDocument(peer)) { return; }

			AssignTopLevelOnly(peer);
			// Goes through the Company getter, which creates the company sub document on demand,
			// so a peer with no company still produces one here.
			Company.Assign(peer.Company);
			Addresses.Assign(peer.Addresses);
			Notes.Assign(peer.Notes);
			Relationships.Assign(peer.Relationships);
			Dates.Assign(peer.Dates);
			Sources.Assign(peer.Sources);
			Groups.Assign(peer.Groups);
			ContactMethods.Assign(peer.ContactMethods);
			Photos.Assign(peer.Photos);

			// Run last, because the assigns above may have added sub elements in creation order.
			OrderSubElements();
		}

		/// <summary>
		/// Manually order subelements (necessary since we create sub docs manually as opposed to constructing them from this doc.
		/// </summary>
		public void OrderSubElements()
		{
			// Each MoveToFront puts that element before the ones moved earlier, so calling in
			// reverse order gives the final layout Company, Addresses, Notes, Relationships,
			// Dates, Sources, Groups, ContactMethods, Photos. Changing the order of these calls
			// changes the serialized order.
			Photos.MoveToFront();
			ContactMethods.MoveToFront();
			Groups.MoveToFront();
			Sources.MoveToFront();
			Dates.MoveToFront();
			Relationships.MoveToFront();
			Notes.MoveToFront();
			Addresses.MoveToFront();
			Company.MoveToFront();
		}
		#endregion

        #region Misc overloads/trickery

        /// <summary>
		/// This method overloads the base class member to be sure to reset all the internal sub doc pointers.
		/// </summary>
		override protected void DestroySubElements()
		{

			// Cached wrappers must be dropped when the underlying elements are destroyed, or the
			// getters would return wrappers for nodes that no longer exist.
			_companyDoc = null;
			_relationshipsDoc = null;
			_datesDoc = null;
			_sourcesDoc = null;
			// The base class is called after our own caches are cleared, so it can dispose of the
			// shared sub elements.
			base.DestroySubElements();
		}

		/// <summary>
		/// Not allowed to change contact id;
		/// </summary>
		/// <param name="id"></param>
		protected void WriteFixedID(string id)
		{
			// share a common contact ID to link agencies and ClaimReps
			Write(ATTR_CONTACT_ID, NAME_CONTACT_ID_PREFIX + id);
		}
    	#endregion
    	
    	#region Misc
        /// <summary>
        /// Forces certain sub docs to be in 'primary' mode. 
        /// </summary>
        public void FixupPrimarySettings()
        {
            // The primary address and phone are fetched and discarded; the calls are made only for
            // their effect on the collections. The company's own primaries are not touched here.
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
            // Also clears empty addresses and phones on the company sub document, which creates
            // that sub document if it is missing.
            Company.RemoveEmptyContactMethods();
			Addresses.RemoveEmptyAddresses();
			ContactMethods.RemoveEmptyPhones();           
        }

		/// <summary>
		/// Given a contact doc based on xsi:type, creates a specialized contact doc of the appropiate class
		/// </summary>
		/// <returns>The new contact doc</returns>
		public new ContactDoc GetDocBasedOnType()
		{
			// If the type name is unrecognized, this instance is returned, with no trace output,
			// unlike the company version.
			ContactDoc doc = this;

			// dont keep on moving this variable into the switch stmt, it needs to persist outside it.
			string typeName = ReadTypeName();

			// An exact, case-sensitive match on TYPE_NAME. ClaimRepDoc derives from EstimatorDoc
			// but has its own type name, so each gets its own case.
			switch (typeName)
			{
				case EstimatorDoc.TYPE_NAME:
					doc = new EstimatorDoc();
					break;
				case ClaimantDoc.TYPE_NAME:
					doc = new ClaimantDoc();
					break;
				case PropertyContactDoc.TYPE_NAME:
					doc = new PropertyContactDoc();
					break;
				case ClaimRepDoc.TYPE_NAME:
					doc = new ClaimRepDoc();
					break;
				case SalesRepDoc.TYPE_NAME:
					doc = new SalesRepDoc();
					break;
	            default:
					// no match, let this doc stay the same
		            break;
            }

			if (doc != this)
			{
				// The new specialized doc takes over this doc's underlying data, so the returned
				// object is the one to use from here on.
				doc.CloneReferenceFrom(this);
			}
			
			return doc;
		}
    	#endregion
    	
    	#region Defined in terms of base class
    	override protected XMLTag EleTag
    	{
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return TAG_NAME; }
    	}

		/// <summary>
		/// Returns the contact doc's type namestring (used to decode the XML and write the xsi:type attribute).
		/// </summary>
		override protected string TypeName
		{
			// An empty type name marks a plain contact; subclasses of ContactTypeDoc supply real
			// names.
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return  ""; }
		}

		/// <summary>
        /// Returns the contact's key
		/// </summary>
		/// <returns>QuickCode in upper case</returns>
		public override string GetKey()
		{
			//When Matching the key MUST WORK across all languages so we need to make it uppercase (that's all it's used for) 
			return this.QuickCode.ToUpper();
		}
		#endregion
		
		#region Sub children
		/// <summary>
		/// Gets a custom dear interpreted from a public enum that can be used in Word.
		/// </summary>
        public string Dear
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_DEAR); }
			set { Write(ATTR_DEAR, value); }
        }

		/// <summary>
		/// Gets a xactnet address string.
		/// </summary>
        public string XactNetAddress
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_XACTNET_ADDR); }
			set { Write(ATTR_XACTNET_ADDR, value); }
        }

        /// <summary>
        /// Gets a status string (worker, spouse, etc).
        /// </summary>
        public string Status
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_STATUS); }
			set { Write(ATTR_STATUS, value); }
        }

		/// <summary>
		/// Gets a position.
		/// </summary>
        public string Position
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_POSITION); }
			set { Write(ATTR_POSITION, value); }
        }

        /// <summary>
        /// Gets a Goldmine ID string.
        /// </summary>
        public string GoldmineID
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_GOLDMINE_ID); }
			set { Write(ATTR_GOLDMINE_ID, value); }
        }

        /// <summary>
        /// Gets a QuickBooks string.
        /// </summary>
        public string QuickbooksID
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_QUICKBOOKS_ID); }
			set { Write(ATTR_QUICKBOOKS_ID, value); }
        }

        /// <summary>
        /// Gets a MasterBuilder ID.
        /// </summary>
        public string MasterBuilderID
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_MASTERBUILDER_ID); }
			set { Write(ATTR_MASTERBUILDER_ID, value); }
        }

        /// <summary>
        /// Gets a JobView doc ID.
        /// </summary>
        public string JobViewID
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_JOBVIEW_ID); }
			set { Write(ATTR_JOBVIEW_ID, value); }
        }

        /// <summary>
        /// Read/Write the actID.  When we are an ECS claimant, we will use this field to store guid
        /// that ECS uses to identify this claim.
        /// </summary>
        public string ActID
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_ACT_ID); }
			set { Write(ATTR_ACT_ID, value); }
        }

		/// <summary>
		/// Read/Write the CarrierID (Company ID from Goldmine) as text
		/// </summary>
		public string CarrierID
		{
			// Stored as plain text, with no check of its format.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation="ADDED:7-13-12 rfo pt8009 Added ability to store ECS claimants in Estimates.")]
			get { return ReadString(ATTR_CARRIER_ID); }
			set { Write(ATTR_CARRIER_ID, value); }
		}
		/// <summary>
		/// Read/Write the Carrier Contact Type (sub-comany id in Goldmine) as text
		/// </summary>
		public string CarrierContactType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation="ADDED:7-26-12 jsmith pt8009")]
			get { return ReadString(ATTR_CARRIER_CONTACT_TYPE); }
			set { Write(ATTR_CARRIER_CONTACT_TYPE, value); }
		}

		// Whether Property InSight / Roof InSight measurements can be ordered for this contact,
		// as the number the service reports.
		public int IsPropertyInSightAvailable
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_PROPERTY_INSIGHT_AVAILABLE); }
			set { Write(ATTR_PROPERTY_INSIGHT_AVAILABLE, value); }
		}

		public int IsRoofInSightAvailable
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_ROOF_INSIGHT_AVAILABLE); }
			set { Write(ATTR_ROOF_INSIGHT_AVAILABLE, value); }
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

		/// <summary>
		/// Gets/sets the company doc.
		/// </summary>
		public CompanyDoc Company
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToMany, RequiresReview=true)]
			get 
			{
				// Created on first access as a child of this contact, so simply reading Company
				// adds a company element.
				if (_companyDoc == null)
				{
					_companyDoc = new CompanyDoc(this);
				}

				return _companyDoc;
			}
		
			// The setter copies the value's contents into the existing child rather than replacing
			// the reference. A null value is passed straight to Assign.
			set { Company.Assign(value); }
		}

		/// <summary>
		/// Gets the company relationships doc.
		/// </summary>
		public ContactRelationshipsDoc Relationships
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToMany, RequiresReview=true)]
			get 
			{
				if (_relationshipsDoc == null)
				{
					_relationshipsDoc = new ContactRelationshipsDoc(this);
				}

				return _relationshipsDoc;
			}

            // Like Company, this copies the contents into the owned child and does not keep the
            // caller's instance.
            set { Relationships.Assign(value); }
		}

		/// <summary>
		/// Gets a reference to the ContactDates doc.
		/// </summary>
		public ContactDatesDoc Dates
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToMany, RequiresReview=true)]
			get
			{
				if (_datesDoc == null)
				{
					_datesDoc = new ContactDatesDoc(this);
				}

				return _datesDoc;
			}

            set { Dates.Assign(value); }
		}

		/// <summary>
		/// Gets an instance of the sources doc.
		/// </summary>
		public ContactSourcesDoc Sources
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToMany, RequiresReview=true)]
			get
			{
				if (_sourcesDoc == null)
				{
					_sourcesDoc = new ContactSourcesDoc(this);
				}

				return _sourcesDoc;
			}

			set { Sources.Assign(value); }
		}
		#endregion

	}   
	
	/// <summary>
	/// This class represents a Contact "Type" doc. A ContactType is a base class for all specialized contact documents that are well defined.
	/// Use of these types if always preferred over using the Contact type and cloning a 'bootstrapped' set of default settings.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public abstract class ContactTypeDoc : ContactDoc
	{
    	#region Private vars
    	private readonly string _typeName;
    	private readonly string _fixedID;
    	#endregion
    	
		#region Constructors/Deconstructors
		/// <summary>
		/// Constructor based on the 'Type' ContactType.
		/// </summary>
		protected ContactTypeDoc(string typeName, string fixedID) : base(typeName)
		{
			// Both fields are assigned before WriteFixedID, which reads _fixedID.
			_typeName = typeName;
			_fixedID = fixedID;
			WriteFixedID();
            // Fixed values written during construction are excluded from change tracking, so a
            // fresh doc does not count as edited.
            ResetXMLChanged();
        }

		/// <summary>
		/// Constructor that takes a peer ContactType.
		/// </summary>
		protected ContactTypeDoc(ContactTypeDoc peer) : base(peer)
		{
			// Identity comes from the peer's fields, so the copy keeps the peer's type and fixed
			// ID.
			_typeName = peer.TypeName;
			_fixedID = peer.FixedID;
        	WriteFixedID();
            ResetXMLChanged();
		}

		/// <summary>
		/// Constructor that creates child to parent nodes. For this constructor
		/// the estimatorDoc becomes the parent of the Notes; Caps; etc.
		/// </summary>
		/// <param name="parent">XactDoc base class of owner of this pointer.</param>
		/// <param name="typeName"></param>
		/// <param name="fixedID"></param>
		protected ContactTypeDoc(XactDoc parent, string typeName, string fixedID) : base(parent, typeName)
		{
			_typeName = typeName;
			_fixedID = fixedID;
			WriteFixedID();
            ResetXMLChanged();
		}
		#endregion
		
		#region Defined in terms of base class
		/// <summary>
		/// Returns the contact doc's type namestring (used to decode the XML and write the xsi:type attribute).
		/// </summary>
		override protected string TypeName
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return _typeName; }
		}
		private string FixedID
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return _fixedID; }
		}

		
		/// <summary>
		/// Assigns all attributes from passed in document to our document.
		/// </summary>
		public override void Assign(ContactDoc peer)
		{
			// The base assign also copies the peer's type and id, which may be blank or belong to
			// another type. The two writes below restore this class's values.
			base.Assign(peer);
			// because we are a type-specific contact doc, ensure the type name is always written (the parent assign may blank it out if it's not set)
			// in the source doc
			WriteTypeName();
			WriteFixedID();
		}
		
		/// <summary>
		/// Not allowed to change contact id;
		/// </summary>
		/// <param name="id"></param>
		public void WriteFixedID()
		{
			WriteFixedID(_fixedID);
		}
		#endregion		
	}

	/// <summary>
	/// This class represents a Claimant "Type" doc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class ClaimantDoc : ContactTypeDoc
	{
		#region constructors / deconstructors
		/// <summary>
		/// Default constructor
		/// </summary>
        public ClaimantDoc() : base(TYPE_NAME, CLAIMANT_FIXED_ID)
		{
		}

		/// <summary>
		/// Copy constructor of a Claimant Doc.
		/// </summary>
		/// <param name="peer">Claimant Doc to copy from.</param>
		public ClaimantDoc(ClaimantDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Constructor that appends a new child XactDoc based Claimant to the specified parent.
		/// </summary>
		/// <param name="parent">Parent doc to append Claimant to.</param>
		public  ClaimantDoc(XactDoc parent) 
			: base(parent, TYPE_NAME, CLAIMANT_FIXED_ID)
		{
		}
		#endregion

        /// <summary>
        /// Must match the xsi:type handled in ContactDoc.GetDocBasedOnType. The same text is also
        /// used by CONTACT_TYPE_CLAIMANT.
        /// </summary>
        internal const string TYPE_NAME = "Claimant";
        /// <summary>
        /// Stored as "CNT9" and shared by every claimant.
        /// </summary>
        internal const string CLAIMANT_FIXED_ID = "9";
	}

	/// <summary>
	/// This class represents an Estimator "Type" doc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	[SchemaElement(SchemaNameOverride="Estimator")]
	public class EstimatorDoc : ContactTypeDoc
	{
		#region constructors / deconstructors
		/// <summary>
		/// Default constructor
		/// </summary>
        public EstimatorDoc() : base(TYPE_NAME, ESTIMATOR_FIXED_ID)
		{
		}

		/// <summary>
		/// Copy constructor of an Estimator Doc.
		/// </summary>
		/// <param name="peer">Estimator Doc to copy from.</param>
		public EstimatorDoc(EstimatorDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Constructor that appends a new child XactDoc based Estimator to the specified parent.
		/// </summary>
		/// <param name="parent">Parent doc to append EstimatorDoc to.</param>
		public  EstimatorDoc(XactDoc parent) 
			: base(parent, TYPE_NAME, ESTIMATOR_FIXED_ID)
		{
		}
        #endregion

		#region Constructors
        /// <summary>
        /// Constructor taking a type name and a fixed ID.
        /// </summary>
        internal EstimatorDoc(string type, string fixedID) : base(type,fixedID)
		{
		}

		/// <summary>
		/// Constructor that appends a new child XactDoc based EstimatorDoc to the specified parent.
		/// </summary>
		/// <param name="parent">Parent doc to append EstimatorDoc to.</param>
		internal  EstimatorDoc(XactDoc parent, string type, string fixedID)
			: base(parent, type, fixedID)
		{
		}
		#endregion

        internal const string TYPE_NAME = "Estimator";
        /// <summary>
        /// Stored as "CNT3". Subclasses such as ClaimRepDoc replace it with their own ID through
        /// the internal constructors.
        /// </summary>
        internal const string ESTIMATOR_FIXED_ID = "3";
	}

	/// <summary>
	/// This class represents an ClaimRep "Type" doc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class ClaimRepDoc : EstimatorDoc, Jalterel.Core.Project.Contact.IClaimRepDoc
	{
		#region constructors / deconstructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public ClaimRepDoc() : base(TYPE_NAME, CLAIM_REP_FIXED_ID)
		{
		}

		/// <summary>
		/// Copy constructor of a Claim Rep Doc.
		/// </summary>
		/// <param name="peer">Claim Rep Doc to copy from.</param>
		public ClaimRepDoc(ClaimRepDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Constructor that appends a new child XactDoc based ClaimRep to the specified parent.
		/// </summary>
		/// <param name="parent">Parent doc to append ClaimRepDoc to.</param>
		public  ClaimRepDoc(XactDoc parent) 
			: base(parent, TYPE_NAME, CLAIM_REP_FIXED_ID)
		{
		}
		#endregion

        internal const string TYPE_NAME = "ClaimRep";
        /// <summary>
        /// Stored as "CNT2" and shared by all claim reps.
        /// </summary>
        internal const string CLAIM_REP_FIXED_ID = "2";

        internal static readonly XMLTag ATTR_ADJUSTER_NUM = XMLTagStrings.GetTag("adjNo");
        internal static readonly XMLTag ATTR_ADJUSTER_FCN = XMLTagStrings.GetTag("adjFCN");
        internal static readonly XMLTag ATTR_ADJUSTER_TAX_ID = XMLTagStrings.GetTag("adjTaxID");

        #region Sub children
        /// <summary>
        /// Gets/sets the adjuster number of the claimrep.
        /// </summary>
        public string AdjusterNumber
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_ADJUSTER_NUM); }
			set { Write(ATTR_ADJUSTER_NUM, value); }
        }

        /// <summary>
        /// Get/set the fire claim number of the claimrep.
        /// </summary>
        public string AdjusterFCN
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_ADJUSTER_FCN); }
			set { Write(ATTR_ADJUSTER_FCN, value); }
        }

        public string AdjusterTaxID
        {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_ADJUSTER_TAX_ID); }
			set { Write(ATTR_ADJUSTER_TAX_ID, value); }
        }
        #endregion
	}

	/// <summary>
	/// This is a base class to store a collection of ContactDocs that are 'Type-specific'.  ie, Estimators or Claimants.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public abstract class ContactTypesDoc<T> : XactDocContainer<T> 
		where T : ContactDoc, new()
	{
		#region Private vars and ctor/dtor

		private readonly XMLTag _tag;

		/// <summary>
		/// Protected Constructor - called by derived classes.
		/// </summary>
		protected ContactTypesDoc(XMLTag tag) :
            base(tag)
		{
			// Kept so that EleTag reports the element name chosen by the derived collection.
			_tag = tag;
		}

		/// <summary>
		/// Protected Copy Constructor.
		/// </summary>
		/// <param name="peer">ContactsDoc to copy from.</param>
		protected ContactTypesDoc(ContactTypesDoc<T> peer) :
            base(peer)
		{
			_tag = peer.EleTag;
		}

		/// <summary>
		/// Protected Constructor that creates a child to parent nodes for the derived classes.
		/// </summary>
		/// <param name="parent">ContactsDoc that will be parent of this instance.</param>
		protected ContactTypesDoc(XactDoc parent, XMLTag tag) :
            base(parent, tag)
		{
			_tag = tag;
		}

		#endregion Private vars and ctor/dtor

		#region Misc XactDocContainer overrides

		/// <summary>
		/// This method appends the specified Contact doc to this container, removing 
		/// any previous Contact doc with the same ID.
		/// </summary>
		/// <param name="contactTypeDoc">The Contact doc to add.</param>
		public void Add(T contactTypeDoc)
		{
			// Replaces any entry with the same QuickCode, so duplicates cannot build up and a
			// replaced item moves to the end.
			Remove(contactTypeDoc.QuickCode);
			AppendChild(contactTypeDoc);
		}

		#endregion

		#region Defined in terms of base class

		override protected XMLTag EleTag { get { return _tag; } }

		#endregion Defined in terms of base class
	}

	/// <summary>
	/// This class represents an Claim Reps doc.  It is a collection of ClaimReps
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class ClaimRepsDoc : ContactTypesDoc<ClaimRepDoc>
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ClaimRepsDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor of a ClaimReps Container Doc.
		/// </summary>
		/// <param name="peer">ClaimReps Doc to copy from.</param>
		public ClaimRepsDoc(ClaimRepsDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Constructor that appends a new child XactDoc based ClaimRepsDoc to the specified parent.
		/// </summary>
		/// <param name="parent">Parent doc to append ClaimRepsDoc to.</param>
		public  ClaimRepsDoc(XactDoc parent) 
			: base(parent, TAG_NAME)
		{
		}

		#endregion	

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ClaimReps");
	}
	
	/// <summary>
	/// This class represents a Company docs container.  It is a collection of CompanyDocs
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class CompanyDocs : CompanyTypesDoc<CompanyDoc>
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public CompanyDocs() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor of a Company Container Doc.
		/// </summary>
		/// <param name="peer">CompanyDocs to copy from.</param>
		public CompanyDocs(CompanyDocs peer) : base(peer)
		{
		}

		/// <summary>
		/// Constructor that appends a new child XactDoc based CompanyDocs to the specified parent.
		/// </summary>
		/// <param name="parent">Parent doc to append CompanyDocs to.</param>
		public  CompanyDocs(XactDoc parent) 
			: base(parent, TAG_NAME)
		{
		}

		#endregion	

		/// <summary>
		/// Element name for the generic company container.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CompanyDocs");
	}
}
