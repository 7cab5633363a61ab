using System;

using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;
using Ixrerio.Data;

namespace Ixrerio.Data.ProjDoc
{
	//*************************************************************************************
    //
    //	Generic LIItemDoc
    //
    //*************************************************************************************
	///
	/// <summary>
	/// Declaration and implementation of the LIGenItemDoc.
	/// </summary>
	///
    public class LIGenItemDoc : LIItemDoc
	{
		//---------------------------------------------------------------------------------
		#region Private Members

		private LIGenItemActsDoc					_itemActsDoc;

		#endregion // Private Members


		/////////////////////////////////////////
		//
		// Xml Attributes and Elements
		//


        //---------------------------------------------------------------------------------
		#region Xml Attributes

		internal static readonly XMLTag ATTR_ACT_PREFIX								= XMLTagStrings.GetTag( "actPrefix" );
		/// <summary>
		/// Each tag names an XML attribute on the item element, so renaming a string changes the
		/// exported format and breaks files written with the old name.
		/// </summary>
		internal static readonly XMLTag ATTR_IS_HOMEOWNER							= XMLTagStrings.GetTag( "isHomeowner" );
		internal static readonly XMLTag ATTR_IS_CREDIT								= XMLTagStrings.GetTag( "isCredit" );
		/// <summary>
		/// These two flags correspond to the F and D cost indicator characters described on
		/// JobTaxType.
		/// </summary>
		internal static readonly XMLTag ATTR_CONTAINS_BSC_FACTORED_IN				= XMLTagStrings.GetTag( "containsBSCFactoredIn" );
        internal static readonly XMLTag ATTR_CONTAINS_BSC_DONT_APPLY				= XMLTagStrings.GetTag( "containsBSCDontApply" );
		internal static readonly XMLTag ATTR_JOB_TAX_TYPE							= XMLTagStrings.GetTag( "jobTaxType" );

		/// <summary>
		/// The labor parts are stored separately from LaborTotal, and nothing in this class keeps
		/// them consistent with it, so whoever sets one must also set the others.
		/// </summary>
		internal static readonly XMLTag ATTR_LABOR_TOTAL							= XMLTagStrings.GetTag( "laborTotal" );
		internal static readonly XMLTag ATTR_LABOR_BASE								= XMLTagStrings.GetTag( "laborBase" );
		internal static readonly XMLTag ATTR_LABOR_BURDEN							= XMLTagStrings.GetTag( "laborBurden" );
		internal static readonly XMLTag ATTR_LABOR_MARKUP							= XMLTagStrings.GetTag( "laborMarkup" );
		internal static readonly XMLTag ATTR_LABOR_HOURS							= XMLTagStrings.GetTag( "laborHours" );
		/// <summary>
		/// Material, equipment and market conditions are stored as amounts, while the activity
		/// element holds the matching per-unit values.
		/// </summary>
		internal static readonly XMLTag ATTR_MATERIAL								= XMLTagStrings.GetTag( "material" );
		internal static readonly XMLTag ATTR_EQUIPMENT								= XMLTagStrings.GetTag( "equipment" );
		internal static readonly XMLTag ATTR_MARKET_COND							= XMLTagStrings.GetTag( "marketCond" );
		internal static readonly XMLTag ATTR_ACV									= XMLTagStrings.GetTag( "acv" );
		internal static readonly XMLTag ATTR_SUBLIMIT_NAME							= XMLTagStrings.GetTag( "sublimitName" );
		internal static readonly XMLTag ATTR_ADDL_COV_NAME							= XMLTagStrings.GetTag( "addlCovName" );
        /// <summary>
        /// The same attribute names are declared again on LIGenItemActDoc, so the item element and
        /// each activity element carry parallel totals under identical names.
        /// </summary>
        internal static readonly XMLTag ATTR_TAX                                    = XMLTagStrings.GetTag( "tax" );
        internal static readonly XMLTag ATTR_ADDONS                                 = XMLTagStrings.GetTag( "addons" );
        internal static readonly XMLTag ATTR_DEPR_TOTAL                             = XMLTagStrings.GetTag( "deprTotal" );
        internal static readonly XMLTag ATTR_ACV_TOTAL                              = XMLTagStrings.GetTag( "acvTotal" );
        internal static readonly XMLTag ATTR_RCV_TOTAL                              = XMLTagStrings.GetTag( "rcvTotal" );
        /// <summary>
        /// The stored string is shortened to "isPartOfInitSettle", so the C# name and the XML name
        /// differ.
        /// </summary>
        internal static readonly XMLTag ATTR_IS_PART_INIT_SET                       = XMLTagStrings.GetTag( "isPartOfInitSettle" );

		#endregion // Xml Attributes


		/////////////////////////////////////////
		//
		// Methods
		//


		//---------------------------------------------------------------------------------
		#region Constructors

		///
		/// <summary>
		/// Default Constructor for LIGenItemDoc.
		/// </summary>
		///
        public LIGenItemDoc()
            : base()
        {
        }

		///
		/// <summary>
		/// Copy constructor for LIGenItemDoc.
		/// </summary>
		///
        public LIGenItemDoc(LIGenItemDoc peer)
            : base(peer)
        {
        }

		#endregion // Constructors


		//---------------------------------------------------------------------------------
		#region Core Overrides

		///
		/// <summary>
		/// Destroy any sufficiently complex sub-elements to isolate long wait on
		/// garbage collection.
		/// </summary>
		///
		protected override void DestroySubElements()
		{
			// The field is cleared before the base call, so the activities container is released
			// along with the rest of the item's sub-elements.
			_itemActsDoc = null;
			// The base call must stay, or the sub-elements held by LIItemDoc are never released.
			base.DestroySubElements();
		}

		#endregion Core Overrides


		//---------------------------------------------------------------------------------
		#region Activities

		///
		/// <summary>
		/// Activites used on this item line
		/// </summary>
		///
		public LIGenItemActsDoc		ItemActs
		{
			[SchemaMethod( SchemaType = SchemaType.Element
				, Recurrance = Recurrance.ZeroToMany
				, RequiresReview = true )]
			get
			{
				// The container is created lazily and bound to this item as its parent, so reading
				// ItemActs on a fresh item never returns null.
				if( null == _itemActsDoc )
				{
					_itemActsDoc = new LIGenItemActsDoc(this);
				}
				return _itemActsDoc;
			}
			set
			{
				// The setter copies into the existing container through Assign instead of
				// replacing the reference, so the parent link set in the getter is kept.
				ItemActs.Assign(value);
			}
		}

		#endregion // Activities


        //---------------------------------------------------------------------------------
		#region Value Attributes

		///
		/// <summary>
		///  Text representation of the activity that is prefixed on the item description in the printed report.
		/// </summary>
		///
		public string		ActivityPrefix
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 50
				, Documentation = "Text representation of the activity that is prefixed on the item description in the printed report."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				// ReadString returns whatever the base class yields for a missing attribute,
				// because the attribute is optional.
				return ReadString( ATTR_ACT_PREFIX );
			}
			set
			{
				Write( ATTR_ACT_PREFIX, value );
			}
		}


		///
		/// <summary>
		///  Is this a Homeowner supplied item?
		/// </summary>
		///
		public bool			IsHomeowner
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Documentation = "Is this a Homeowner supplied item?"
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				// When the attribute is absent, every bool here reads as whatever ReadBool treats
				// as missing, so an unset flag and an explicit false cannot be told apart.
				return ReadBool( ATTR_IS_HOMEOWNER );
			}
			set
			{
				Write( ATTR_IS_HOMEOWNER, value );
			}
		}


		///
		/// <summary>
		///  Is this a credit item?
		/// </summary>
		///
		public bool			IsCredit
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Documentation = "Is this a credit item?"
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadBool( ATTR_IS_CREDIT );
			}
			set
			{
				Write( ATTR_IS_CREDIT, value );
			}
		}


		///
		/// <summary>
		///  Does this item use components that have BSCs set to "Factored In"? (Only applies when the labor efficiencies for the estimate are set to "Broken Out").
		/// </summary>
		///
		public bool			ContainsBSCFactoredIn
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Documentation = "Does this item use components that have BSCs set to \"Factored In\"? (Only applies when the labor efficiencies for the estimate are set to \"Broken Out\")."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadBool( ATTR_CONTAINS_BSC_FACTORED_IN );
			}
			set
			{
				Write( ATTR_CONTAINS_BSC_FACTORED_IN, value );
			}
		}


		///
		/// <summary>
		///  Does this item use components that have BSCs set to "Do not Apply"?
		/// </summary>
		///
		public bool			ContainsBSCDontApply
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Documentation = "Does this item use components that have BSCs set to \"Do not Apply\"?"
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadBool( ATTR_CONTAINS_BSC_DONT_APPLY );
			}
			set
			{
				Write( ATTR_CONTAINS_BSC_DONT_APPLY, value );
			}
		}


		///
		/// <summary>
		///  The job tax type.  The possible unit cost indicator characters are:  *ENFDH.  * means the price has changed.  E means the item is tax exempt.  N means that overhead and profit will not be applied to the item.  F means the item contains one or more labor components with base service charges factored in.  D means the item contains one or more labor components with base service charges that do not apply.  H  means the item is a homeowner item.  In addition, if the sales taxes being used contain more than one tax job type, the applicable tax job type code will be appended to the end of the cost indicator text.  Country, State, First Job Type, First Job Type Code, Second Job Type, Second Job Type Code|USA, AR, Material Only, (MO), Replacement Svc Tax, (ST)|USA, IA, Non-repair, (NR), Repair, (RP)|USA, KS, Residential, ( ), Commercial Rpr/Rmdl, (CO)|Canada, MB, Struct &amp; Cont Repl, (SC), Cont Clean &amp; Mech, (CC)|USA, NJ, Repair-Maintenance, ( ), Capital Improvement, (CI)|USA, NY, Non-Capital Improv., ( ), Capital Improvement, (CI)|USA, TX, Residential, (RS), Carpet disp-Water, (CW)|USA, WI, Non-service, ( ), Service, (SE)|USA, WV, Non Capital Impr., ( ), Capital Improvement, (CI)
		/// </summary>
		///
		public string		JobTaxType
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 40
				, Documentation = "The job tax type.  The possible unit cost indicator characters are:  *ENFDH.  * means the price has changed.  E means the item is tax exempt.  N means that overhead and profit will not be applied to the item.  F means the item contains one or more labor components with base service charges factored in.  D means the item contains one or more labor components with base service charges that do not apply.  H  means the item is a homeowner item.  In addition, if the sales taxes being used contain more than one tax job type, the applicable tax job type code will be appended to the end of the cost indicator text.  Country, State, First Job Type, First Job Type Code, Second Job Type, Second Job Type Code|USA, AR, Material Only, (MO), Replacement Svc Tax, (ST)|USA, IA, Non-repair, (NR), Repair, (RP)|USA, KS, Residential, ( ), Commercial Rpr/Rmdl, (CO)|Canada, MB, Struct &amp; Cont Repl, (SC), Cont Clean &amp; Mech, (CC)|USA, NJ, Repair-Maintenance, ( ), Capital Improvement, (CI)|USA, NY, Non-Capital Improv., ( ), Capital Improvement, (CI)|USA, TX, Residential, (RS), Carpet disp-Water, (CW)|USA, WI, Non-service, ( ), Service, (SE)|USA, WV, Non Capital Impr., ( ), Capital Improvement, (CI)"
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				// The value holds the cost indicator characters, with a job type code appended
				// when the sales taxes mix several tax job types, so its length is capped at 40.
				return ReadString( ATTR_JOB_TAX_TYPE );
			}
			set
			{
				Write( ATTR_JOB_TAX_TYPE, value );
			}
		}


		///
		/// <summary>
		///  Total labor amount for this item.
		/// </summary>
		///
		public double		LaborTotal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Total labor amount for this item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				// All amounts are doubles in the document, so sums computed from these fields can
				// carry floating point rounding.
				return ReadDouble( ATTR_LABOR_TOTAL );
			}
			set
			{
				Write( ATTR_LABOR_TOTAL, value );
			}
		}


		///
		/// <summary>
		///  Labor base wage amount for this item.
		/// </summary>
		///
		public double		LaborBase
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Labor base wage amount for this item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_LABOR_BASE );
			}
			set
			{
				Write( ATTR_LABOR_BASE, value );
			}
		}


		///
		/// <summary>
		///  Labor burden amount for this item.
		/// </summary>
		///
		public double		LaborBurden
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Labor burden amount for this item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_LABOR_BURDEN );
			}
			set
			{
				Write( ATTR_LABOR_BURDEN, value );
			}
		}


		///
		/// <summary>
		///  Labor markup amount for this item.
		/// </summary>
		///
		public double		LaborMarkup
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Labor markup amount for this item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_LABOR_MARKUP );
			}
			set
			{
				Write( ATTR_LABOR_MARKUP, value );
			}
		}


		///
		/// <summary>
		///  Total labor hours for this item.
		/// </summary>
		///
		public double		LaborHours
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Total labor hours for this item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				// Hours are stored as a float type, so fractional hours such as 1.5 are valid.
				return ReadDouble( ATTR_LABOR_HOURS );
			}
			set
			{
				Write( ATTR_LABOR_HOURS, value );
			}
		}


		///
		/// <summary>
		///  Material amount for this item.
		/// </summary>
		///
		public double		Material
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Material amount for this item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_MATERIAL );
			}
			set
			{
				Write( ATTR_MATERIAL, value );
			}
		}


		///
		/// <summary>
		///  Equipment amount for this item.
		/// </summary>
		///
		public double		Equipment
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Equipment amount for this item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_EQUIPMENT );
			}
			set
			{
				Write( ATTR_EQUIPMENT, value );
			}
		}


		///
		/// <summary>
		///  Market Conditions for this item.
		/// </summary>
		///
		public double		MarketCond
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Market Conditions for this item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_MARKET_COND );
			}
			set
			{
				Write( ATTR_MARKET_COND, value );
			}
		}


		///
		/// <summary>
		///  ACV for the item.
		/// </summary>
		///
		public double		ACV
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ACV for the item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_ACV );
			}
			set
			{
				Write( ATTR_ACV, value );
			}
		}


		///
		/// <summary>
		///  Line item number.  (Examples: &quot;1&quot;, &quot;2&quot;, &quot;3a&quot;, &quot;3b&quot;, etc.)
		/// </summary>
		///
		public string		LineItemNumber
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 11
				, Documentation = "Line item number.  (Examples: \"1\", \"2\", \"3a\", \"3b\", etc.)"
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				// The tag is LIItemDoc.ATTR_LINE_NUM, so this property shares its attribute with
				// the base class instead of adding a second one.
				return ReadString( LIItemDoc.ATTR_LINE_NUM );
			}
			set
			{
				// The value is a string because it can hold suffixed numbers such as "3a", with a
				// maximum length of 11.
				Write( LIItemDoc.ATTR_LINE_NUM, value );
			}
		}


		///
		/// <summary>
		/// The name of the sublimit this item belongs to.
		/// </summary>
		///
		public string	SublimitName
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 50
				, Documentation = "The name of the sublimit this item belongs to."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadString( ATTR_SUBLIMIT_NAME );
			}
			set
			{
				Write( ATTR_SUBLIMIT_NAME, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-5-12 rev#109211 Added line and group information to Generic Rough Draft XML.  Total tax for this item, including tax on addons.
		/// </summary>
		///
		public double	Tax
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total tax for this item, including tax on addons."
				, Use = SchemaUsage.optional )]
			get
			{
				// Unlike most attributes here, this tax total and the four totals after it carry
				// no RequiresReview flag in their schema metadata.
				return ReadDouble( ATTR_TAX );
			}
			set
			{
				Write( ATTR_TAX, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-5-12 rev#109211 Added line and group information to Generic Rough Draft XML.  Total addons for this item, including addons on tax.
		/// </summary>
		///
		public double	Addons
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total addons for this item, including addons on tax."
				, Use = SchemaUsage.optional )]
			get
			{
				// Addons include addons on tax while Tax includes tax on addons, so each figure
				// already contains part of the other and adding them together counts that part
				// twice.
				return ReadDouble( ATTR_ADDONS );
			}
			set
			{
				Write( ATTR_ADDONS, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-5-12 rev#109211 Added line and group information to Generic Rough Draft XML.  Total depreciation with tax and addons for this item.
		/// </summary>
		///
		public double	DeprTotal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total depreciation with tax and addons for this item."
				, Use = SchemaUsage.optional )]
			get
			{
				return ReadDouble( ATTR_DEPR_TOTAL );
			}
			set
			{
				Write( ATTR_DEPR_TOTAL, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-5-12 rev#109211 Added line and group information to Generic Rough Draft XML.  Total acv with tax and addons for this item.
		/// </summary>
		///
		public double	AcvTotal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total acv with tax and addons for this item."
				, Use = SchemaUsage.optional )]
			get
			{
				return ReadDouble( ATTR_ACV_TOTAL );
			}
			set
			{
				Write( ATTR_ACV_TOTAL, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-5-12 rev#109211 Added line and group information to Generic Rough Draft XML.  Total rcv with tax and addons for this item.
		/// </summary>
		///
		public double	RcvTotal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-5-12 rev#109211, Added line and group information to Generic Rough Draft XML.  Total rcv with tax and addons for this item."
				, Use = SchemaUsage.optional )]
			get
			{
				return ReadDouble( ATTR_RCV_TOTAL );
			}
			set
			{
				Write( ATTR_RCV_TOTAL, value );
			}
		}


        ///
		/// <summary>
		///  Is this item part of the initial settlement?
		/// </summary>
		///
		public bool			IsPartOfInitialSettlement
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Documentation = "Is this item part of the initial settlement?"
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadBool( ATTR_IS_PART_INIT_SET );
			}
			set
			{
				// Unlike the other flags, this one is written with WriteEmptyIsSig, so the base
				// class handles the unset state of this attribute differently from a plain Write.
				WriteEmptyIsSig( ATTR_IS_PART_INIT_SET, value );
			}
		}

		#endregion Value Attributes

	} // class LIGenItemDoc



	//*************************************************************************************
	//
	// LIGenItemActsDoc: Container Doc used to encapsulate the activities
	//		link to this item.
	//
	//*************************************************************************************

	///
	/// <summary>
	/// Declaration and implementation of the LIGenItemActsDoc
	///		class.
	/// </summary>
	///
    [SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.LIGenItemActDoc")]
    public class LIGenItemActsDoc : XactDocContainer<LIGenItemActDoc>
	{

		#region Private Members

		// Xml Element name
		static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM_ACTS" );

		#endregion Private Members


		#region Constructors

		///
		/// <summary>
		/// Default constructor for LIGenItemActsDoc class.  This
		/// method calls the XactDocContainer default constructor.
		/// </summary>
		///	
        public LIGenItemActsDoc( ) : base( TAG_NAME ) { }


		///
		/// <summary>
		/// Copy construcor for LIGenItemActsDoc.  This method
		/// calls the XactDocContainer copy-constructor.
		/// </summary>
		///
        public LIGenItemActsDoc( LIGenItemActsDoc peer )
			: base( peer )
		{	
		}

        ///
        /// <summary>
        /// A constructor for basing LIGenItemActsDoc with a 
        /// parent XactDoc and doc's xml tag name.
        /// </summary>
        ///
        public LIGenItemActsDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

		#endregion Constructors


	} // LIGenItemActsDoc



	//*************************************************************************************
	//
	// LIGenItemActDoc:
	//
	//*************************************************************************************

	///
	/// <summary>
	/// Declaration and implementation of the LIGenItemActDoc
	///		class.
	/// </summary>
	///
    public class LIGenItemActDoc : XactDocContained
	{

        #region private members.

        /// <summary>
        /// The element tag and the act attribute are private, while the cost tags below are
        /// internal and can be reached by other classes in the assembly.
        /// </summary>
        static private readonly XMLTag TAG_NAME         = XMLTagStrings.GetTag( "ITEM_ACT" );
        /// <summary>
        /// The activity code is a single character, because the schema MaxLength is 1.
        /// </summary>
        static private readonly XMLTag ATTR_ACT         = XMLTagStrings.GetTag( "act" );

        #endregion private members.


		#region Xml Attributes

		/// <summary>
		/// The unit amounts are per-unit values for one activity, whereas LIGenItemDoc stores item
		/// totals.
		/// </summary>
		internal static readonly XMLTag ATTR_LAB_UNIT								= XMLTagStrings.GetTag( "labUnit" );
		internal static readonly XMLTag ATTR_MAT_UNIT								= XMLTagStrings.GetTag( "matUnit" );
		internal static readonly XMLTag ATTR_EQU_UNIT								= XMLTagStrings.GetTag( "equUnit" );
		internal static readonly XMLTag ATTR_MKT_UNIT								= XMLTagStrings.GetTag( "mktUnit" );
		/// <summary>
		/// The trade code can be up to 13 characters long.
		/// </summary>
		internal static readonly XMLTag ATTR_TRADE									= XMLTagStrings.GetTag( "trade" );
        /// <summary>
        /// These repeat the item-level attribute names on the activity element, and they are filled
        /// only when the item uses more than one activity.
        /// </summary>
        internal static readonly XMLTag ATTR_TAX                                    = XMLTagStrings.GetTag( "tax" );
        internal static readonly XMLTag ATTR_ADDONS                                 = XMLTagStrings.GetTag( "addons" );
        internal static readonly XMLTag ATTR_DEPR_TOTAL                             = XMLTagStrings.GetTag( "deprTotal" );
        internal static readonly XMLTag ATTR_ACV_TOTAL                              = XMLTagStrings.GetTag( "acvTotal" );
        internal static readonly XMLTag ATTR_RCV_TOTAL                              = XMLTagStrings.GetTag( "rcvTotal" );

		#endregion // Xml Attributes



        #region constructors


        ///
        /// <summary>
        /// Constructor for LIGenItemActDoc
        /// </summary>
        ///
        public LIGenItemActDoc() : base( TAG_NAME ) { }


        #endregion constructors



        #region value attributes

		///
		/// <summary>
		///  The activity of the item.
		/// </summary>
		///
        public string       Act
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 1
				, Documentation = "The activity of the item."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadString( ATTR_ACT );
			}
			set
			{
				Write( ATTR_ACT, value );
			}
		}


		///
		/// <summary>
		///  Labor unit amount for this itme activity.
		/// </summary>
		///
		public double		LaborUnit
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Labor unit amount for this itme activity."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				// An activity on an item with a single activity still carries its unit amounts,
				// even though the per-activity totals below may be absent.
				return ReadDouble( ATTR_LAB_UNIT );
			}
			set
			{
				Write( ATTR_LAB_UNIT, value );
			}
		}


		///
		/// <summary>
		///  Material unit amount for this item activity.
		/// </summary>
		///
		public double		MaterialUnit
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Material unit amount for this item activity."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_MAT_UNIT );
			}
			set
			{
				Write( ATTR_MAT_UNIT, value );
			}
		}


		///
		/// <summary>
		///  Equipment unit amount for this item activity.
		/// </summary>
		///
		public double		EquipmentUnit
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Equipment unit amount for this item activity."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_EQU_UNIT );
			}
			set
			{
				Write( ATTR_EQU_UNIT, value );
			}
		}


		///
		/// <summary>
		///  Market Conditions unit amount for this item activity.
		/// </summary>
		///
		public double		MarketCondUnit
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Market Conditions unit amount for this item activity."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_MKT_UNIT );
			}
			set
			{
				Write( ATTR_MKT_UNIT, value );
			}
		}


		///
		/// <summary>
		///  Trade component code for this item activity.
		/// </summary>
		///
		public string		Trade
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_string
				, MaxLength = 13
				, Documentation = "Trade component code for this item activity."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadString( ATTR_TRADE );
			}
			set
			{
				Write( ATTR_TRADE, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-7-12 rev#109410 Added line item activity information to Generic Rough Draft Xml
        /// Total tax for this item activity, including tax on addons.
        /// Only available if the item uses more than one activity.
		/// </summary>
		///
		public double	Tax
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-7-12 rev#109410 jdoe Added line item activity information to Generic Rough Draft Xml Total tax for this item activity, including tax on addons. Only available if the item uses more than one activity."
				, Use = SchemaUsage.optional )]
			get
			{
				// The per-activity totals are optional and are present only when an item has more
				// than one activity, so reading a missing one yields whatever ReadDouble returns
				// for an absent attribute.
				return ReadDouble( ATTR_TAX );
			}
			set
			{
				Write( ATTR_TAX, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-7-12 rev#109410 Added line item activity information to Generic Rough Draft Xml
        /// Total tax for this item activity, including tax on addons.
        /// Total addons for this item activity, including addons on tax.
        /// Only available if the item uses more than one activity.
		/// </summary>
		///
		public double	Addons
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-7-12 rev#109410 jdoe Added line item activity information to Generic Rough Draft Xml Total tax for this item activity, including tax on addons. Total addons for this item activity, including addons on tax. Only available if the item uses more than one activity."
				, Use = SchemaUsage.optional )]
			get
			{
				return ReadDouble( ATTR_ADDONS );
			}
			set
			{
				Write( ATTR_ADDONS, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-7-12 rev#109410 Added line item activity information to Generic Rough Draft Xml
        /// Total tax for this item activity, including tax on addons.
        /// Total depreciation with tax and addons for this item activity.
        /// Only available if the item uses more than one activity.
		/// </summary>
		///
		public double	DeprTotal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-7-12 rev#109410 jdoe Added line item activity information to Generic Rough Draft Xml Total tax for this item activity, including tax on addons. Total depreciation with tax and addons for this item activity. Only available if the item uses more than one activity."
				, Use = SchemaUsage.optional )]
			get
			{
				return ReadDouble( ATTR_DEPR_TOTAL );
			}
			set
			{
				Write( ATTR_DEPR_TOTAL, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-7-12 rev#109410 Added line item activity information to Generic Rough Draft Xml
        /// Total tax for this item activity, including tax on addons.
        /// Total acv with tax and addons for this item activity.
        /// Only available if the item uses more than one activity.
		/// </summary>
		///
		public double	AcvTotal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-7-12 rev#109410 jdoe Added line item activity information to Generic Rough Draft Xml Total tax for this item activity, including tax on addons. Total acv with tax and addons for this item activity. Only available if the item uses more than one activity."
				, Use = SchemaUsage.optional )]
			get
			{
				return ReadDouble( ATTR_ACV_TOTAL );
			}
			set
			{
				Write( ATTR_ACV_TOTAL, value );
			}
		}


        ///
		/// <summary>
		/// ADDED:9-7-12 rev#109410 Added line item activity information to Generic Rough Draft Xml
        /// Total tax for this item activity, including tax on addons.
        /// Total rcv with tax and addons for this item activity.
        /// Only available if the item uses more than one activity.
		/// </summary>
		///
		public double	RcvTotal
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "ADDED:9-7-12 rev#109410 jdoe Added line item activity information to Generic Rough Draft Xml Total tax for this item activity, including tax on addons. Total rcv with tax and addons for this item activity. Only available if the item uses more than one activity."
				, Use = SchemaUsage.optional )]
			get
			{
				return ReadDouble( ATTR_RCV_TOTAL );
			}
			set
			{
				Write( ATTR_RCV_TOTAL, value );
			}
		}

		#endregion // value attributes

	
	} // LIGenItemActDoc

}
