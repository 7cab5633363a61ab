/*
 * Defines XML-backed document classes for general estimate data: estimate information with flags
 * and text fields plus a list of change records, a signature, a set of dates, and a coverage list
 * and coverage with a typed summary. Each property reads or writes one named XML attribute through
 * base-class helpers, and its SchemaMethod attribute describes that attribute for schema
 * generation. Child elements are created on the first get and cleared in DestroySubElements, so
 * the next get builds a fresh one. The dates class stores times in GMT and converts them to the
 * estimate's zip-code local time using ZipUTCDiff. Set ZipUTCDiff before any date is read or
 * written.
 */
using System;

using Core.Sys;
using Core.Data;

using Ixrerio.Data.Res;


namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Estimate-information element that extends RDEstimateInfoDoc with its own attributes and an
	/// optional EST_CHANGES child. Most properties are a plain ReadX/Write pair on one tag.
	/// RoofDamageType and EstType are the exceptions and carry extra logic.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDGenEstimateInfoDoc : RDEstimateInfoDoc
	{
		/// <summary>
		/// Each tag is resolved once through XMLTagStrings.GetTag and shared by all instances. The
		/// string is the attribute name that appears in the XML.
		/// </summary>
		internal static readonly XMLTag ATTR_ESTIMATE_TYPE		= XMLTagStrings.GetTag( "estimateType" );
		internal static readonly XMLTag ATTR_DEP_MAT			= XMLTagStrings.GetTag( "deprMat" );
		internal static readonly XMLTag ATTR_DEP_NON_MAT		= XMLTagStrings.GetTag( "deprNonMat" );
		internal static readonly XMLTag ATTR_DEP_REMOVAL		= XMLTagStrings.GetTag( "deprRemoval" );
		internal static readonly XMLTag ATTR_DEP_OP				= XMLTagStrings.GetTag( "deprOandP" );
		internal static readonly XMLTag ATTR_DEP_TAXES			= XMLTagStrings.GetTag( "deprTaxes" );
		internal static readonly XMLTag ATTR_INSPECTION_NOT_PERFORMED	= XMLTagStrings.GetTag( "inspNotPerformed" );
		internal static readonly XMLTag ATTR_ROOF_DAMAGE		= XMLTagStrings.GetTag( "roofDamage" );
		internal static readonly XMLTag ATTR_ESTIMATE_COUNT		= XMLTagStrings.GetTag( "estimateCount" );
		internal static readonly XMLTag ATTR_ONSITE				= XMLTagStrings.GetTag( "onsite" );
		internal static readonly XMLTag ATTR_PRINTED_ONSITE		= XMLTagStrings.GetTag( "printOnsite" );
		internal static readonly XMLTag ATTR_ONSITE_PAYMENT		= XMLTagStrings.GetTag( "onsitePayment" );
		internal static readonly XMLTag ATTR_ESTIMATED_ONSITE	= XMLTagStrings.GetTag( "estimatedOnsite" );

		internal static readonly XMLTag ATTR_IS_TOTAL_LOSS		= XMLTagStrings.GetTag( "isTotalLoss" );
		internal static readonly XMLTag ATTR_BACK_IN_PROGRESS	= XMLTagStrings.GetTag( "backInProgress" );
		internal static readonly XMLTag ATTR_AFO				= XMLTagStrings.GetTag( "afo" );
		internal static readonly XMLTag ATTR_XACTSOPE_IMPORTED	= XMLTagStrings.GetTag( "xsImported" );

		internal static readonly XMLTag ATTR_RECIPIENT_XACTNET_ADDRESS = XMLTagStrings.GetTag( "recipientsXNAddress" );

		internal static readonly XMLTag ATTR_CAUSE_OF_LOSS		= XMLTagStrings.GetTag( "causeOfLoss" );
		internal static readonly XMLTag ATTR_OTHER_CAUSE		= XMLTagStrings.GetTag( "otherCause" );

		internal static readonly XMLTag ATTR_ROTATION_TRADE		= XMLTagStrings.GetTag( "rotationTrade" );
		/// <summary>
		/// The property that uses this tag is named ProfileCompanyCode, but the XML attribute name
		/// is the string given here. Code that reads the raw XML must look for that name.
		/// </summary>
		internal static readonly XMLTag ATTR_PROFILE_COMPANY_CODE = XMLTagStrings.GetTag( "carrierId" );
		internal static readonly XMLTag ATTR_ORIGINAL_TRANSACTION_ID = XMLTagStrings.GetTag( "originalTransactionId" );
		/// <summary>
		/// These two tags are private, unlike the internal ones above, so only this class can
		/// address them.
		/// </summary>
		private static readonly XMLTag ATTR_USED_AERIAL_SKETCH  = XMLTagStrings.GetTag( "usedAerialSketch" );
		private static readonly XMLTag ATTR_POLICY_NUM = XMLTagStrings.GetTag("policyNumber");

		/// <summary>
		/// Indexed by the integer value of EstTypeEnum in the EstType setter, so the order must
		/// match the enum. For example, Structural (1) is written as "Structural". An enum member
		/// added without a matching string would make the setter index past the end of this list.
		/// </summary>
		public static ReadOnlyList<string> EstTypeStrings = new ReadOnlyList<string>(new string[] { "Mixed", "Structural", "Contents" });
		/// <summary>
		/// The member order here must stay in step with EstTypeStrings.
		/// </summary>
		public enum EstTypeEnum { Mixed, Structural, Contents }
		/// <summary>
		/// Stored by BackInProgress as its integer value rather than its name.
		/// </summary>
		public enum BackInProgressEnum { NotApplicable, Supplement, Correction }
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public RDGenEstimateInfoDoc() {}
		/// <summary>
		/// Copy constructor; the base class handles the peer.
		/// </summary>
		public RDGenEstimateInfoDoc(RDGenEstimateInfoDoc peer)
			: base(peer) { }
		/// <summary>
		/// Create document and attach it to its parent
		/// </summary>
		/// 
		/// <param name="parent">Where the new doc will be attached.</param>
		public RDGenEstimateInfoDoc(XactDoc parent)
			: base( parent ) {}

		#region Sub-Element Members

		/// <summary>
		/// Cached EST_CHANGES child. It is null until EstChanges is first read, and again after
		/// DestroySubElements.
		/// </summary>
		private RDGenEstChangesDoc	_estChanges;
		/// <summary>
		/// Drops the cached child so the next EstChanges get builds a new one for this document.
		/// Then the base class clears its own children.
		/// </summary>
		protected override void DestroySubElements()
		{
			_estChanges	= null;
			base.DestroySubElements();
		}

		public RDGenEstChangesDoc EstChanges 
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element
				  , Recurrance = Recurrance.ZeroToOne
				  , RequiresReview = true
				 )]
			get 
			{
				// Created lazily on first access, with this document passed as its parent.
				if (_estChanges == null)
				{
					_estChanges = new RDGenEstChangesDoc(this);
				}

				return _estChanges; 
			} 
			// Routes the value through the getter to Assign on the existing child, creating that
			// child first if needed. The field therefore keeps its own instance rather than taking
			// the caller's reference.
			set	{ EstChanges.Assign(value); } 
		}
	
		#endregion

		#region Attributes

		/// <summary>
		/// Estimate Type
		/// </summary>
		public EstTypeEnum EstType
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_enumeration
				, Use = SchemaUsage.optional
				, Documentation = "The type of estimate."
				, RequiresReview = true
				)]
			private get { return (EstTypeEnum) ReadInt( ATTR_ESTIMATE_TYPE ); }
			// The setter writes the text from EstTypeStrings for the enum's integer value. For
			// example, Contents (2) is written as "Contents".
			set { Write( ATTR_ESTIMATE_TYPE, EstTypeStrings[(int) value] ); }
		}

		/// <summary>
		/// The five Depreciate properties each map one boolean to its own attribute, with no link
		/// between them.
		/// </summary>
		public bool DepreciateMaterial
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Whether the Depreciate Materials setting is turned on in the estimate."
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_DEP_MAT ); }
			set { Write( ATTR_DEP_MAT, value ); }
		}

		public bool DepreciateNonMaterial
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Whether the Depreciate Non-Materials setting is turned on in the estimate"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_DEP_NON_MAT ); }
			set { Write( ATTR_DEP_NON_MAT, value ); }
		}

		public bool DepreciateRemoval
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Whether the Depreciate Removal setting is turned on in the estimate"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_DEP_REMOVAL ); }
			set { Write( ATTR_DEP_REMOVAL, value ); }
		}

		public bool DepreciateOandP
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Whether the Depreciate O&amp;P setting is turned on in the estimate"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_DEP_OP ); }
			set { Write( ATTR_DEP_OP, value ); }
		}

		public bool DepreciateTaxes
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Whether the Depreciate Taxes setting is turned on in the estimate"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_DEP_TAXES ); }
			set { Write( ATTR_DEP_TAXES, value ); }
		}

        /// <summary>
        /// Note that true means the inspection was not performed.
        /// </summary>
        public bool InspectionNotPerformed
        {
            [SchemaMethod(
                  SchemaType = SchemaType.Attribute
                , TypeOfData = TypeOfData.type_xbool
                , Use = SchemaUsage.optional
                , Documentation = "Whether an inspection was NOT performed."
                , RequiresReview = true
                )]
            get { return ReadBool( ATTR_INSPECTION_NOT_PERFORMED ); }
            set { Write( ATTR_INSPECTION_NOT_PERFORMED, value ); }
        }

		public CovLossInfoDoc.RoofReplacementType RoofDamageType
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_enumeration
				, Use = SchemaUsage.optional
				, Documentation = "One of: \"0\" for None, \"1\" for PartialReplacement, \"2\" for TotalReplacement."
				, RequiresReview = true
				)]
			get 
			{
				// A missing attribute is reported as Unknown instead of passing through ReadInt.
				if ( AttributeExists ( ATTR_ROOF_DAMAGE ) )
				{
					return (CovLossInfoDoc.RoofReplacementType) ReadInt ( ATTR_ROOF_DAMAGE ); 
				}
				else
				{
					return CovLossInfoDoc.RoofReplacementType.Unknown;
				}
			}
			set 
			{ 
				// Unknown is represented by removing the attribute, so a later get takes the
				// AttributeExists branch and returns Unknown again.
				if (value == CovLossInfoDoc.RoofReplacementType.Unknown)
				{
					RemoveAttribute(ATTR_ROOF_DAMAGE);
				}
				else
				{
					// Other values are stored as their integer, for example "1" for
					// PartialReplacement per the schema text. This uses WriteEmptyIsSig rather
					// than Write.
					WriteEmptyIsSig ( ATTR_ROOF_DAMAGE, (int)value );
				}
			}
		}

		/// <summary>
		/// A plain integer attribute with no range check in this class.
		/// </summary>
		public int EstimateCount
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_integer
				, Use = SchemaUsage.optional
				, Documentation = "The estimate interations from LordeVex"
				, RequiresReview = true
				)]
			get { return ReadInt( ATTR_ESTIMATE_COUNT ); }
			set { Write( ATTR_ESTIMATE_COUNT, value ); }
		}

		/// <summary>
		/// IsOnsite, IsPrintedOnsite, IsOnsitePayment and EstimatedOnsite are independent flags.
		/// Setting one does not change the others.
		/// </summary>
		public bool IsOnsite
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Was this on onsite inspection?"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_ONSITE ); }
			set { Write( ATTR_ONSITE, value ); }
		}

		public bool IsPrintedOnsite
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Was the estimate printed onsite?"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_PRINTED_ONSITE ); }
			set { Write( ATTR_PRINTED_ONSITE, value ); }
		}

		public bool IsOnsitePayment
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Was there an onsite payment?"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_ONSITE_PAYMENT ); }
			set { Write( ATTR_ONSITE_PAYMENT, value ); }
		}

		public bool EstimatedOnsite
		{
			[SchemaMethod(
					SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Documentation = "Was estimated onsite?"
				, Use = SchemaUsage.optional
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_ESTIMATED_ONSITE ); }
			set { Write( ATTR_ESTIMATED_ONSITE, value ); }
		}

		public bool IsTotalLoss
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Was this a total loss?"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_IS_TOTAL_LOSS ); }
			set { Write( ATTR_IS_TOTAL_LOSS, value ); }
		}	

		/// <summary>
		/// Written as the enum's integer, and the getter casts the integer read back. Correction,
		/// for example, is stored as the value the schema text documents as "2".
		/// </summary>
		public BackInProgressEnum BackInProgress
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_enumeration
				, Use = SchemaUsage.optional
				, Documentation = "One of: \"0\" for NotApplicable, \"1\" for Supplement, \"2\" for Correction."
				, RequiresReview = true
				)]
			get { return (BackInProgressEnum) ReadInt ( ATTR_BACK_IN_PROGRESS ); }
			set { Write( ATTR_BACK_IN_PROGRESS, (int)value ); }
		}

		/// <summary>
		/// MaxLength = 3 is declared here as schema metadata; the setter passes the value to Write
		/// as given.
		/// </summary>
		public string AdjustingFieldOffice
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 3
				, Use = SchemaUsage.optional
				, Documentation = "Adjusting Field Office."
				, RequiresReview = true
				)]
			get { return ReadString ( ATTR_AFO ); }
			set { Write( ATTR_AFO, value ); }
		}

		public bool AltaBexImported
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Was AltaBex imported into this estimate?"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_XACTSOPE_IMPORTED ); }
			set { Write( ATTR_XACTSOPE_IMPORTED, value ); }
		}

		public string RecipientXactNetAddress
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, Use = SchemaUsage.optional
				, Documentation = "Recipient's Xactnet address"
				, RequiresReview = true
				)]
			get { return ReadString( ATTR_RECIPIENT_XACTNET_ADDRESS ); }
			set { Write( ATTR_RECIPIENT_XACTNET_ADDRESS, value ); }
		}

		/// <summary>
		/// CauseOfLoss and OtherCause are separate attributes, each with a 256-character schema
		/// limit. Writing one leaves the other unchanged.
		/// </summary>
		public string CauseOfLoss
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 256
				, Use = SchemaUsage.optional
				, Documentation = "Cause of Loss."
				, RequiresReview = true
				)]
			get { return ReadString( ATTR_CAUSE_OF_LOSS ); }
			set { Write( ATTR_CAUSE_OF_LOSS, value ); }
		}

		public string OtherCause
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 256
				, Use = SchemaUsage.optional
				, Documentation = "Cause of Loss other field."
				, RequiresReview = true
				)]
			get { return ReadString( ATTR_OTHER_CAUSE ); }
			set { Write( ATTR_OTHER_CAUSE, value ); }
		}

		public string RotationTrade
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, Use = SchemaUsage.optional
				, Documentation = "Job Type"
				, RequiresReview = true
				)]
			get { return ReadString( ATTR_ROTATION_TRADE ); }
			set { Write( ATTR_ROTATION_TRADE, value ); }
		}

		public string ProfileCompanyCode
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, Use = SchemaUsage.optional
				, RequiresReview = true
				)]
			get { return ReadString( ATTR_PROFILE_COMPANY_CODE ); }
			set { Write( ATTR_PROFILE_COMPANY_CODE, value ); }
		}

		/// <summary>
		/// Stored as a free-form string; this class does not parse or validate it.
		/// </summary>
		public string OriginalTransactionID
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, Use = SchemaUsage.optional
				, Documentation = "Original Transaction ID (MFN) from XA."
				, RequiresReview = true
				)]
			get { return ReadString( ATTR_ORIGINAL_TRANSACTION_ID ); }
			set { Write( ATTR_ORIGINAL_TRANSACTION_ID, value ); }
		}


        public bool UsedAerialSketch 
        {
            [SchemaMethod(
            SchemaType = SchemaType.Attribute
            , TypeOfData = TypeOfData.type_xbool
            , Use = SchemaUsage.optional
            , Documentation = "Was Aerial Sketch used?"
              , RequiresReview = true
            )]
            get { return ReadBool( ATTR_USED_AERIAL_SKETCH ); }
            set { Write( ATTR_USED_AERIAL_SKETCH, value ); }
        }

        /// <summary>
        /// PolicyNumber declares a 20-character schema limit and uses the private tag defined
        /// above.
        /// </summary>
        public string PolicyNumber 
        {
            [SchemaMethod(
                  SchemaType = SchemaType.Attribute
                , TypeOfData = TypeOfData.type_string
                , MaxLength = 20
                , Use = SchemaUsage.optional
                , Documentation = "Policy Number"
              , RequiresReview = true
                )]
            get { return ReadString( ATTR_POLICY_NUM ); }
            set { Write( ATTR_POLICY_NUM, value ); }
        }

		#endregion
	}



	/// <summary>
	/// Container element named EST_CHANGES that holds RDGenEstChangeDoc entries through
	/// XactDocContainer. RDGenEstimateInfoDoc.EstChanges creates it on demand with the parent
	/// constructor.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDGenEstChangesDoc : XactDocContainer<RDGenEstChangeDoc>
	{
		/// <summary>
		/// Every non-copy constructor passes this tag to the base, so the element name is fixed.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "EST_CHANGES" );
		/// <summary>
		/// Default constructor
		/// </summary>
		public RDGenEstChangesDoc() : base(TAG_NAME) { } 
		public RDGenEstChangesDoc(RDGenEstChangesDoc peer)
			: base(peer) { }
		/// <summary>
		/// Create document and attach it to its parent
		/// </summary>
		/// 
		/// <param name="parent">Where the new doc will be attached.</param>
		public RDGenEstChangesDoc(XactDoc parent) : base( parent, TAG_NAME ) {}
	}

	/// <summary>
	/// One EST_CHANGE entry inside EST_CHANGES, carrying a reason text and an onsite flag.
	/// </summary>
	public class RDGenEstChangeDoc : XactDocContained
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "EST_CHANGE" );
		private static readonly XMLTag ATTR_REASON	= XMLTagStrings.GetTag( "reason" );
		/// <summary>
		/// Uses the same attribute name as RDGenEstimateInfoDoc's onsite tag. It lives on this
		/// child element, so the two values are stored separately.
		/// </summary>
		private static readonly XMLTag ATTR_ONSITE	= XMLTagStrings.GetTag( "onsite" );


		/// <summary>
		/// Default constructor
		/// </summary>
		public RDGenEstChangeDoc() : base(TAG_NAME) { } 
		public RDGenEstChangeDoc(RDGenEstChangeDoc peer)
			: base(peer) { }

		public string Reason
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, Use = SchemaUsage.optional
				, Documentation = "The reason for the change."
				, RequiresReview = true
				)]
			get { return ReadString ( ATTR_REASON ); }
			set { Write( ATTR_REASON, value ); }
		}

		public bool IsOnsite
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Use = SchemaUsage.optional
				, Documentation = "Was this onsite change?"
				, RequiresReview = true
				)]
			get { return ReadBool ( ATTR_ONSITE ); }
			set { Write( ATTR_ONSITE, value ); }
		}
	}



	/// <summary>
	/// SIGNATURE element holding the estimator's name and title as two string attributes.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDGenSignatureDoc : XactDoc
	{
		/// <summary>
		/// The same tag names the element in the constructors and in EleTag.
		/// </summary>
		internal static readonly XMLTag TAG_NAME			= XMLTagStrings.GetTag( "SIGNATURE" );
		internal static readonly XMLTag ATTR_ESTIMATOR		= XMLTagStrings.GetTag( "estimator" );
		internal static readonly XMLTag ATTR_ESTIMATOR_TITLE	= XMLTagStrings.GetTag( "estimatorTitle" );

		/// <summary>
		/// Default constructor
		/// </summary>
		public RDGenSignatureDoc() : base(TAG_NAME) { } 
		public RDGenSignatureDoc(RDGenSignatureDoc peer)
			: base(peer) { }
		public RDGenSignatureDoc(XactDoc parent) : base( parent, TAG_NAME ) {}

		public string Estimator
		{
			// The schema declares a limit of 160 characters for the name and 30 for the title.
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 160
				, Use = SchemaUsage.optional
				, Documentation = "Estimator name."
				, RequiresReview = true
				)]
			get { return ReadString ( ATTR_ESTIMATOR ); }
			set { Write( ATTR_ESTIMATOR, value ); }
		}

		public string EstimatorTitle
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 30
				, Use = SchemaUsage.optional
				, Documentation = "Estimator title/position."
				, RequiresReview = true
				)]
			get { return ReadString ( ATTR_ESTIMATOR_TITLE ); }
			set { Write( ATTR_ESTIMATOR_TITLE, value ); }
		}

		/// <summary>
		/// This is the required root element name, the &lt;SIGNATURE&gt; element.
		/// </summary>
		override protected XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// A typed overload that accepts only another RDGenSignatureDoc and forwards it to the base
		/// Assign.
		/// </summary>
		public void Assign(RDGenSignatureDoc peer) { base.Assign( peer ); }
	}



	/// <summary>
	/// DATES element with six date-time attributes. Every date property goes through
	/// ReadZipCodeUTCDateTime and WriteZipCodeUTCDateTime, so the XML holds GMT while callers see
	/// zip-code local time.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDGenDatesDoc : XactDoc
	{
		/// <summary>
		/// Offset from GMT to the estimate location's standard time. It is held only in memory and
		/// excluded from the schema. The zero default means no offset is applied until a caller
		/// sets it.
		/// </summary>
		private TimeSpan _zipUTCDiff = new TimeSpan(0, 0, 0);

		private static readonly XMLTag TAG_NAME      = XMLTagStrings.GetTag( "DATES" );
		private static readonly XMLTag ATTR_LOSS      = XMLTagStrings.GetTag( "loss" );
		private static readonly XMLTag ATTR_INSPECTED = XMLTagStrings.GetTag( "inspected" );
		private static readonly XMLTag ATTR_COMPLETED = XMLTagStrings.GetTag( "completed" );
		private static readonly XMLTag ATTR_RECEIVED  = XMLTagStrings.GetTag( "received" );
		private static readonly XMLTag ATTR_ENTERED   = XMLTagStrings.GetTag( "entered" );
		private static readonly XMLTag ATTR_CONTACTED = XMLTagStrings.GetTag( "contacted" );
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public RDGenDatesDoc() : base(TAG_NAME) { } 
		public RDGenDatesDoc(RDGenDatesDoc peer)
			: base(peer) { }
		public RDGenDatesDoc(XactDoc parent) : base( parent, TAG_NAME ) {}


		/// <summary>
		/// Set this before reading or writing any date property. A value set later does not
		/// re-convert dates that were already read or written.
		/// </summary>
		public TimeSpan ZipUTCDiff 
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return _zipUTCDiff; }
			set { _zipUTCDiff = value; }
		}

		/// <summary>
		/// Like the other date properties below, this one differs only in its tag.
		/// </summary>
		public XWDateTime DateOfLoss
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_XWDateTime
				, Documentation = "Date and time of Loss."
				, Use = SchemaUsage.optional
				, RequiresReview = true
				)]
			get { return ReadZipCodeUTCDateTime ( ATTR_LOSS ); }
			set { WriteZipCodeUTCDateTime ( ATTR_LOSS, value ); }
		}

		public XWDateTime DateInspected
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_XWDateTime
				, Documentation = "Date and time Inspected."
				, Use = SchemaUsage.optional
				, RequiresReview = true
				)]
			get { return ReadZipCodeUTCDateTime ( ATTR_INSPECTED ); }
			set { WriteZipCodeUTCDateTime ( ATTR_INSPECTED, value ); }
		}

		public XWDateTime DateCompleted
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_XWDateTime
				, Documentation = "Date and time Completed."
				, Use = SchemaUsage.optional
				, RequiresReview = true
				)]
			get { return ReadZipCodeUTCDateTime ( ATTR_COMPLETED ); }
			set { WriteZipCodeUTCDateTime ( ATTR_COMPLETED, value ); }
		}

		public XWDateTime DateReceived
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_XWDateTime
				, Documentation = "Date and time Received."
				, Use = SchemaUsage.optional
				, RequiresReview = true
				)]
			get { return ReadZipCodeUTCDateTime ( ATTR_RECEIVED ); }
			set { WriteZipCodeUTCDateTime ( ATTR_RECEIVED, value ); }
		}

		public XWDateTime DateEntered
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_XWDateTime
				, Documentation = "Date and time Entered."
				, Use = SchemaUsage.optional
				, RequiresReview = true
				)]
			get { return ReadZipCodeUTCDateTime ( ATTR_ENTERED ); }
			set { WriteZipCodeUTCDateTime ( ATTR_ENTERED, value ); }
		}

		public XWDateTime DateContacted
		{
			[SchemaMethod(
				  SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_XWDateTime
				, Documentation = "Date and time Contacted."
				, Use = SchemaUsage.optional
				, RequiresReview = true
				)]
			get { return ReadZipCodeUTCDateTime ( ATTR_CONTACTED ); }
			set { WriteZipCodeUTCDateTime ( ATTR_CONTACTED, value ); }
		}

		/// <summary>
		/// This is the required root element name, the &lt;DATES&gt; element.
		/// </summary>
		override protected XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// A typed overload that forwards a peer of the same type to the base Assign.
		/// </summary>
		public void Assign(RDGenDatesDoc peer) { base.Assign( peer ); }
		
		//returns the time based on zipcode time, always in local zip code time
		private XWDateTime ReadZipCodeUTCDateTime(XMLTag dateStr)
		{
			// The stored value is the GMT time written by WriteZipCodeUTCDateTime or by other code
			// writing the raw attribute.
			XWDateTime gmtDate = ReadGMTDateTime ( dateStr );

			// An empty date is returned as is, without any offset or DST shift.
			if ( gmtDate.IsEmpty )
			{
				return gmtDate;
			}
				
			// Only values that save a time zone are converted; all others are returned exactly as
			// stored.
			if ( gmtDate.SavesTimeZone )
			{
				// Example with an offset of -6 hours: a stored 18:00 GMT becomes 12:00 standard
				// local time. The candidate is then 13:00. If IsDayLightSaving holds for 13:00,
				// 13:00 is returned; otherwise 12:00 is.
				gmtDate = gmtDate.Add( _zipUTCDiff );
				//NOTE: UI Control handles this for display and returns the time based on the users machine
				//Requirement: UI shows time based on location of estimate. DST determined from that
				//location, not the user's local standard/DST time. Estimate reports, however, do include 
				//local DST as of 10/13/2004

				//NOTE: the below method will return which DST time is applicable to the zipcode time sent
				//		this is why the gmtDate is adjusted by 1 hour before calling. This is needed to check if this is DST.
				XWDateTime xDate = gmtDate.Add ( new TimeSpan(1, 0, 0) );
				
				//apply DST if needed
				if( TimeZonesInfo.IsDayLightSaving(xDate.DateTime) )
					gmtDate = xDate;
			}

			return gmtDate;
		}

		//assumes all times sent are local zip time. Will convert to GMT before writing.
		private void WriteZipCodeUTCDateTime(XMLTag dateStr, XWDateTime xDt)
		{
			// Values without a saved time zone skip conversion and go straight to Write in the
			// else branch.
			if ( xDt.SavesTimeZone )
			{
				//Requirement: UI shows time based on location of estimate. DST determined from that
				//location, not the user's local standard/DST time. Estimate reports, however, do include 
				//local DST as of 10/13/2004

				//NOTE: store entered time as is GMT time so it can be reconverted into the correct zipcode time

				//check DST
				bool bDST = TimeZonesInfo.IsDayLightSaving(xDt.DateTime);

				//subtract the utc diff 
				//NOTE: we assume that entered time is BOTH zipcode time and DST
				XWDateTime belrinexDt = xDt.Subtract( _zipUTCDiff );

				//the above DST check was needed as it subtracts another hour if this is DST
				if ( bDST )
					belrinexDt = belrinexDt.Subtract(new TimeSpan(1, 0, 0));

				// Example with an offset of -6 hours: entering 13:00 during DST subtracts -6 to
				// give 19:00, then one more hour to store 18:00. Reading that back gives 12:00
				// plus 1 hour, which is 13:00 again when the DST test holds.
				WriteDirect( dateStr, belrinexDt );
			}
			else
			{
				Write ( dateStr, xDt );
			}
		}
	}



	/// <summary>
	/// Coverage list whose SchemaElement attribute names RDGenCoverageDoc as its item type for the
	/// schema. It adds positional insertion on top of RDCoveragesDoc.
	/// </summary>
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.RDGenCoverageDoc")]
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDGenCoveragesDoc : RDCoveragesDoc
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		public RDGenCoveragesDoc() {}
		public RDGenCoveragesDoc(RDGenCoveragesDoc peer)
			: base(peer) { }
		/// <summary>
		/// Create document and attach it to its parent
		/// </summary>
		/// 
		/// <param name="parent">Where the new doc will be attached.</param>
		public RDGenCoveragesDoc(XactDoc parent)
			: base( parent ) {}

		#region Methods

		// Optional coverage in sort order, for sorting items during print
		public void Add(RDGenCoverageDoc appendBeforeDoc, RDGenCoverageDoc covDoc)
		{
			// A null anchor appends the coverage at the end. Otherwise it is inserted just before
			// the anchor, which lets callers keep the print sort order.
			if ( appendBeforeDoc == null )
			{
				AppendChild( covDoc );

			}
			else
			{
				AddChildBefore( appendBeforeDoc, covDoc );
			}
		}

		#endregion	
	}



	/// <summary>
	/// Coverage element that replaces the inherited Summary with a lazily created RDGenSummaryDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDGenCoverageDoc : RDCoverageDoc
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		public RDGenCoverageDoc() {}
		public RDGenCoverageDoc(RDGenCoverageDoc peer)
			: base(peer) { }
		
		#region Sub-Element Members

		/// <summary>
		/// Cached summary child. It is null until Summary is first read, and again after
		/// DestroySubElements.
		/// </summary>
		private RDGenSummaryDoc	_genSummary;
		/// <summary>
		/// Clears the cached summary so the next get rebuilds it, then lets the base class clear
		/// its own children.
		/// </summary>
		protected override void DestroySubElements()
		{
			_genSummary		= null;
			base.DestroySubElements();
		}

		/// <summary>
		/// Declared with new, so it hides rather than overrides the base Summary. Code holding an
		/// RDCoverageDoc reference still reaches the base property.
		/// </summary>
		public new RDGenSummaryDoc Summary
		{ 
			[SchemaMethod(SchemaType = SchemaType.Element
				,Recurrance = Recurrance.ZeroToOne
				, RequiresReview = true
				)]
			get 
			{
				// Created on first access with this coverage as its parent.
				if (_genSummary == null)
				{
					_genSummary = new RDGenSummaryDoc(this);
				}

				return _genSummary; 
			} 
			// Passes the value to Assign on the child returned by the getter, which creates that
			// child first if needed.
			set	{ Summary.Assign(value); } 
		}

		#endregion
	}


}
