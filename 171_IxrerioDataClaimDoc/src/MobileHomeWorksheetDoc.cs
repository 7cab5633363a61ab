/*
 * Holds a mobile home claim worksheet as attribute values on one XML element, named by TAG_ID,
 * through the read and write helpers inherited from XactDoc. Each stored property reads or writes
 * exactly one attribute, keyed by a static XMLTag, and keeps no backing field, so the element is
 * the only state and two instances over the same element see each other's writes. Several
 * read-only properties derive amounts from stored values on every read, with no caching. These
 * cover actual cash values, totals of replacement cost and depreciation, and a payable ceiling
 * built from the used book value times USED_BOOK_VAL_MULTIPLIER plus RCActionsOptions.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations=true)]
	public class MobileHomeWorksheetDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IMobileHomeWorksheetDoc
	{
		/// <summary>
		/// Explicit interface implementation that exposes the purchase date as a plain DateTime.
		/// The getter unwraps the XWDateTime returned by the class's own PurchaseDate property. The
		/// setter wraps the incoming value in a new XWDateTime tagged SaveFormat.Date and assigns
		/// it through that same property, so both access paths read and write the one
		/// mhwPurchaseDate attribute.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.IMobileHomeWorksheetDoc.PurchaseDate { get { return PurchaseDate.DateTime; } set { PurchaseDate = new XWDateTime(value, SaveFormat.Date); } }

		/// <summary>
		/// Factor applied to UsedBookValue by both MaxPayableAmt and MultipliedUsedBookValue;
		/// changing it moves both results together, for example a used book value of 20000 becomes
		/// 30000.
		/// </summary>
		public const double USED_BOOK_VAL_MULTIPLIER = 1.5;

		/// <summary>
		/// Element tag for the worksheet, passed to the base by the parameterless and parent
		/// constructors and returned by EleTag, so all three agree on the element name.
		/// </summary>
		internal static readonly XMLTag TAG_ID					= XMLTagStrings.GetTag( "MOBILE_HOME_WORKSHEET");

		/// <summary>
		/// Attribute tags, one per stored property. The string passed to GetTag is the attribute
		/// name actually read and written, so renaming a string would stop the property from
		/// finding values saved under the old name.
		/// </summary>
		private static readonly XMLTag ATTR_ADDITIONS_OPTION	= XMLTagStrings.GetTag( "mhwAdditionsOption" );
		private static readonly XMLTag ATTR_AMOUNT				= XMLTagStrings.GetTag( "mhwAmount" );
		private static readonly XMLTag ATTR_AMOUNTS_B			= XMLTagStrings.GetTag( "mhwAmountsB" );
		private static readonly XMLTag ATTR_AMOUNTS_C			= XMLTagStrings.GetTag( "mhwAmountsC" );
		private static readonly XMLTag ATTR_APPR_1_DEALER		= XMLTagStrings.GetTag( "mhwAppr1Dealer" );
		private static readonly XMLTag ATTR_APPR_1_MAKE_OF_REPL	= XMLTagStrings.GetTag( "mhwAppr1MakeOfRepl" );
		private static readonly XMLTag ATTR_APPR_1_REPL_AVAIL	= XMLTagStrings.GetTag( "mhwAppr1ReplAvail" );
		private static readonly XMLTag ATTR_APPR_1_VALUE		= XMLTagStrings.GetTag( "mhwAppr1Value" );
		private static readonly XMLTag ATTR_APPR_2_DEALER		= XMLTagStrings.GetTag( "mhwAppr2Dealer" );
		private static readonly XMLTag ATTR_APPR_2_MAKE_OF_REPL	= XMLTagStrings.GetTag( "mhwAppr2MakeOfRepl" );
		private static readonly XMLTag ATTR_APPR_2_REPL_AVAIL	= XMLTagStrings.GetTag( "mhwAppr2ReplAvail" );
		private static readonly XMLTag ATTR_APPR_2_VALUE		= XMLTagStrings.GetTag( "mhwAppr2Value" );
		private static readonly XMLTag ATTR_AVG_DEALER_APPRAISAL= XMLTagStrings.GetTag( "mhwAvgDealerAppr" );
		private static readonly XMLTag ATTR_BOOK_USED			= XMLTagStrings.GetTag( "mhwBookUsed" );
		private static readonly XMLTag ATTR_BOOK_VAL			= XMLTagStrings.GetTag( "mhwBookVal" );
		private static readonly XMLTag ATTR_COST				= XMLTagStrings.GetTag( "mhwCost" );
		private static readonly XMLTag ATTR_COVERS_FLOOD		= XMLTagStrings.GetTag( "mhwCoversFlood" );
		private static readonly XMLTag ATTR_DEALER_VIEW_UNIT	= XMLTagStrings.GetTag( "mhwDealerViewUnit" );
		private static readonly XMLTag ATTR_FURNITURE_INCL		= XMLTagStrings.GetTag( "mhwFurnitureIncl" );
		private static readonly XMLTag ATTR_MANUFACTURER		= XMLTagStrings.GetTag( "mhwManufacturer" );
		private static readonly XMLTag ATTR_MODEL				= XMLTagStrings.GetTag( "mhwModel" );
		private static readonly XMLTag ATTR_NEW					= XMLTagStrings.GetTag( "mhwNew" );
		private static readonly XMLTag ATTR_NUM_AXLES			= XMLTagStrings.GetTag( "mhwNumAxles" );
		private static readonly XMLTag ATTR_NUM_BEDROOMS		= XMLTagStrings.GetTag( "mhwNumBedrooms" );
		private static readonly XMLTag ATTR_OTHER_INS_CO		= XMLTagStrings.GetTag( "mhwOtherInsCo" );
		private static readonly XMLTag ATTR_POLICY_NUM			= XMLTagStrings.GetTag( "mhwPolicyNum" );
		private static readonly XMLTag ATTR_PURCHASE_DATE		= XMLTagStrings.GetTag( "mhwPurchaseDate" );
		private static readonly XMLTag ATTR_REMARKS_1			= XMLTagStrings.GetTag( "mhwRemarks1" );
		private static readonly XMLTag ATTR_REMARKS_2			= XMLTagStrings.GetTag( "mhwRemarks2" );
		private static readonly XMLTag ATTR_REPAIRABLE			= XMLTagStrings.GetTag( "mhwRepairable" );
		private static readonly XMLTag ATTR_SALVAGE_VAL			= XMLTagStrings.GetTag( "mhwSalvageVal" );
		private static readonly XMLTag ATTR_SALVOR				= XMLTagStrings.GetTag( "mhwSalvor" );
		private static readonly XMLTag ATTR_SERIAL_NUM			= XMLTagStrings.GetTag( "mhwSerialNum" );
		private static readonly XMLTag ATTR_SIZE				= XMLTagStrings.GetTag( "mhwSize" );
		private static readonly XMLTag ATTR_TYPE_FOUNDATION		= XMLTagStrings.GetTag( "mhwTypeFoundation" );
		private static readonly XMLTag ATTR_TYPE_OF_POLICY		= XMLTagStrings.GetTag( "mhwTypeOfPolicy" );
		private static readonly XMLTag ATTR_TYPE_TIE_DOWN		= XMLTagStrings.GetTag( "mhwTypeTieDown" );
		private static readonly XMLTag ATTR_USED				= XMLTagStrings.GetTag( "mhwUsed" );
		/// <summary>
		/// The constant's name differs from its string; the attribute is stored as mhwWheelsOnUnit,
		/// and only the string matters for reading and writing.
		/// </summary>
		private static readonly XMLTag ATTR_WHEELS_ON_UNITY		= XMLTagStrings.GetTag( "mhwWheelsOnUnit" );
		private static readonly XMLTag ATTR_YEAR				= XMLTagStrings.GetTag( "mhwYear" );
		private static readonly XMLTag ATTR_COLOR				= XMLTagStrings.GetTag( "mhwColor" );
		/// <summary>
		/// From here on the attribute names carry no mhw prefix; they are read and written exactly
		/// as spelled.
		/// </summary>
		private static readonly XMLTag ATTR_EXAMINER			= XMLTagStrings.GetTag( "examiner" );
		private static readonly XMLTag ATTR_LAND_INCLUDED		= XMLTagStrings.GetTag( "landIncluded" );
		private static readonly XMLTag ATTR_VALUE_NEW			= XMLTagStrings.GetTag( "valueNew" );
		private static readonly XMLTag ATTR_STRUCT_DEPREC		= XMLTagStrings.GetTag( "structDeprec" );
		private static readonly XMLTag ATTR_ADDN_OPTIONS_RC		= XMLTagStrings.GetTag( "addnOptionsRC" );
		private static readonly XMLTag ATTR_ADDN_OPTIONS_RC_DEPREC = XMLTagStrings.GetTag( "addnOptionsRCDeprec" );
		private static readonly XMLTag ATTR_RC_ACTIONS_OPTIONS	= XMLTagStrings.GetTag( "rcActionsOptions" );
		private static readonly XMLTag ATTR_USED_BOOK_VALUE		= XMLTagStrings.GetTag( "usedBookValue" );


		/// <summary>
		/// Creates a worksheet element named by TAG_ID with no parent given.
		/// </summary>
		public MobileHomeWorksheetDoc() :
			base( TAG_ID )
		{
		} //End Constructor

        /// <summary>
        /// Copy constructor that hands the peer straight to the base; what gets carried over is
        /// decided there, since this class holds no fields of its own.
        /// </summary>
        public MobileHomeWorksheetDoc( MobileHomeWorksheetDoc peer ) : base( peer )
        {
        }//End Constructor

		
		/// <summary>
		/// Creates a worksheet element named by TAG_ID and hands the parent document to the base
		/// together with the tag.
		/// </summary>
		public MobileHomeWorksheetDoc( XactDoc parent ) :
			base( parent, TAG_ID )
		{
		} //End Constructor

		/// <summary>
		/// Replacement cost of additional options, read by AdditionalOptionsAC, TotalRC and
		/// TotalACV, so a change here moves all three.
		/// </summary>
		public double AdditionalOptionsRC
		{
			// Marked as a required double that needs review; the derived properties below use
			// ExcludeFromSchema instead.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDouble( ATTR_ADDN_OPTIONS_RC );
			}
			set
			{
				Write( ATTR_ADDN_OPTIONS_RC, value );
			}
		} //End getter/setter AdditionalOptionsRC

		/// <summary>
		/// Depreciation on the additional options. AdditionalOptionsAC subtracts it, while
		/// TotalDepreciation and TotalACV include it in their sums.
		/// </summary>
		public double AdditionalOptionsRCDepreciation
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDouble( ATTR_ADDN_OPTIONS_RC_DEPREC );
			}
			set
			{
				Write( ATTR_ADDN_OPTIONS_RC_DEPREC, value );
			}
		} //End getter/setter AdditionalOptionsRCDepreciation

		/// <summary>
		/// Derived only, with no setter, so nothing is ever written under this name.
		/// </summary>
		public double AdditionalOptionsAC
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, ExcludeFromSchema = true)]
			get
			{
				// Subtracts the options depreciation from the options replacement cost and passes
				// the difference through SysMath.AtLeastZero. For example, 8000 and 3000 give
				// 5000. TotalACV, by contrast, subtracts without that call.
				return SysMath.AtLeastZero( AdditionalOptionsRC - AdditionalOptionsRCDepreciation );
			}
		} //End getter/setter AdditionalOptionsAC

		public string AdditionsOption
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_ADDITIONS_OPTION );
			}
			set
			{
				Write( ATTR_ADDITIONS_OPTION, value );
			}
		} //End getter/setter AdditionsOption

		/// <summary>
		/// Stored amount that none of the derived properties in this class read.
		/// </summary>
		public double Amount
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDouble( ATTR_AMOUNT );
			}
			set
			{
				Write( ATTR_AMOUNT, value );
			}
		} //End getter/setter Amount

		/// <summary>
		/// Stored independently like Amount; nothing here derives it from, or combines it with, the
		/// other amounts.
		/// </summary>
		public double AmountsB
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDouble( ATTR_AMOUNTS_B );
			}
			set
			{
				Write( ATTR_AMOUNTS_B, value );
			}
		} //End getter/setter AmountsB

		public double AmountsC
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDouble( ATTR_AMOUNTS_C );
			}
			set
			{
				Write( ATTR_AMOUNTS_C, value );
			}
		} //End getter/setter AmountsC

		/// <summary>
		/// First appraisal group: dealer, make of replacement, availability and value, each in its
		/// own attribute with no link to the second group.
		/// </summary>
		public string Appr1Dealer
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_APPR_1_DEALER );
			}
			set
			{
				Write( ATTR_APPR_1_DEALER, value );
			}
		} //End getter/setter Appr1Dealer

		public string Appr1MakeOfRepl
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_APPR_1_MAKE_OF_REPL );
			}
			set
			{
				Write( ATTR_APPR_1_MAKE_OF_REPL, value );
			}
		} //End getter/setter Appr1MakeOfRepl

		/// <summary>
		/// Boolean read with ReadBool and declared as type_xbool in the schema attribute.
		/// </summary>
		public bool Appr1ReplAvail
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadBool( ATTR_APPR_1_REPL_AVAIL );
			}
			set
			{
				Write( ATTR_APPR_1_REPL_AVAIL, value );
			}
		} //End getter/setter Appr1ReplAvail

		/// <summary>
		/// First appraisal value; AvgDealerAppr is not computed from it.
		/// </summary>
		public double Appr1Value
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble( ATTR_APPR_1_VALUE );
			}
			set
			{
				Write( ATTR_APPR_1_VALUE, value );
			}
		} //End getter/setter Appr1Value

		/// <summary>
		/// Second appraisal group, mirroring the first with separate attribute tags.
		/// </summary>
		public string Appr2Dealer
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_APPR_2_DEALER );
			}
			set
			{
				Write( ATTR_APPR_2_DEALER, value );
			}
		} //End getter/setter Appr2Dealer

		public string Appr2MakeOfRepl
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_APPR_2_MAKE_OF_REPL );
			}
			set
			{
				Write( ATTR_APPR_2_MAKE_OF_REPL, value );
			}
		} //End getter/setter Appr2MakeOfRepl

		public bool Appr2ReplAvail
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadBool( ATTR_APPR_2_REPL_AVAIL );
			}
			set
			{
				Write( ATTR_APPR_2_REPL_AVAIL, value );
			}
		} //End getter/setter Appr2ReplAvail

		/// <summary>
		/// Second appraisal value, also not fed into AvgDealerAppr by this class.
		/// </summary>
		public double Appr2Value
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble( ATTR_APPR_2_VALUE );
			}
			set
			{
				Write( ATTR_APPR_2_VALUE, value );
			}
		} //End getter/setter Appr2Value

		/// <summary>
		/// Stored as its own attribute rather than averaged from Appr1Value and Appr2Value, so
		/// setting the appraisal values leaves it unchanged until it is written directly.
		/// </summary>
		public double AvgDealerAppr
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble( ATTR_AVG_DEALER_APPRAISAL );
			}
			set
			{
				Write( ATTR_AVG_DEALER_APPRAISAL, value );
			}
		} //End getter/setter AvgDealerAppr

		/// <summary>
		/// Text field kept apart from the numeric BookVal and UsedBookValue.
		/// </summary>
		public string BookUsed
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_BOOK_USED );
			}
			set
			{
				Write( ATTR_BOOK_USED, value );
			}
		} //End getter/setter BookUsed

		/// <summary>
		/// Stored book value; MaxPayableAmt and MultipliedUsedBookValue use UsedBookValue, not this
		/// one.
		/// </summary>
		public double BookVal
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDouble( ATTR_BOOK_VAL );
			}
			set
			{
				Write( ATTR_BOOK_VAL, value );
			}
		} //End getter/setter BookVal

		/// <summary>
		/// Stored cost; none of the derived totals here read it.
		/// </summary>
		public double Cost
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDouble( ATTR_COST );
			}
			set
			{
				Write( ATTR_COST, value );
			}
		} //End getter/setter Cost

		public bool CoversFlood
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadBool( ATTR_COVERS_FLOOD );
			}
			set
			{
				Write( ATTR_COVERS_FLOOD, value );
			}
		} //End getter/setter CoversFlood

		public bool DealerViewUnit
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadBool( ATTR_DEALER_VIEW_UNIT );
			}
			set
			{
				Write( ATTR_DEALER_VIEW_UNIT, value );
			}
		} //End getter/setter DealerViewUnit

		/// <summary>
		/// Attribute name is "examiner", without the mhw prefix most other attributes carry.
		/// </summary>
		public string Examiner
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData= TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview= true)]
			get
			{
				return ReadString( ATTR_EXAMINER );
			}
			set
			{
				Write( ATTR_EXAMINER, value );
			}
		} //End getter/setter Examiner

		public bool FurnitureIncl
		{
			[SchemaMethod( SchemaType= SchemaType.Attribute, TypeOfData= TypeOfData.type_xbool, Use= SchemaUsage.required, RequiresReview= true)]
			get
			{
				return ReadBool( ATTR_FURNITURE_INCL );
			}
			set
			{
				Write( ATTR_FURNITURE_INCL, value );
			}
		} //End getter/setter FurnitureIncl

		/// <summary>
		/// Stored under "landIncluded"; it has no effect on any derived amount in this class.
		/// </summary>
		public bool LandIncluded
		{
			[SchemaMethod( SchemaType= SchemaType.Attribute, TypeOfData= TypeOfData.type_xbool, Use= SchemaUsage.required, RequiresReview= true)]
			get
			{
				return ReadBool( ATTR_LAND_INCLUDED );
			}
			set
			{
				Write( ATTR_LAND_INCLUDED, value );
			}
		} //End getter/setter LandIncluded

		public string Manufacturer
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_MANUFACTURER );
			}
			set
			{
				Write( ATTR_MANUFACTURER, value );
			}
		} //End getter/setter Manufacturer

		public string Model
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_MODEL );
			}
			set
			{
				Write( ATTR_MODEL, value );
			}
		} //End getter/setter Model

		/// <summary>
		/// New and Used are separate flags, and nothing here keeps them from both being true or
		/// both false.
		/// </summary>
		public bool New
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadBool( ATTR_NEW );
			}
			set
			{
				Write( ATTR_NEW, value );
			}
		} //End getter/setter New

		/// <summary>
		/// Integer read with ReadInt; no range check is applied on read or write.
		/// </summary>
		public int NumAxles
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadInt( ATTR_NUM_AXLES );
			}
			set
			{
				Write( ATTR_NUM_AXLES, value );
			}
		} //End getter/setter NumAxles

		public int NumBedrooms
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadInt( ATTR_NUM_BEDROOMS );
			}
			set
			{
				Write( ATTR_NUM_BEDROOMS, value );
			}
		} //End getter/setter NumBedrooms

		public string OtherInsCo
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_OTHER_INS_CO );
			}
			set
			{
				Write( ATTR_OTHER_INS_CO, value );
			}
		} //End getter/setter OtherInsCo

		public string PolicyNum
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_POLICY_NUM );
			}
			set
			{
				Write( ATTR_POLICY_NUM, value );
			}
		} //End getter/setter PolicyNum

		/// <summary>
		/// Date stored as XWDateTime through ReadDate and Write; the explicit interface member
		/// above converts to and from DateTime around this property.
		/// </summary>
		public XWDateTime PurchaseDate
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_date, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDate( ATTR_PURCHASE_DATE );
			}
			set
			{
				Write( ATTR_PURCHASE_DATE, value );
			}
		} //End getter/setter PurchaseDate

		/// <summary>
		/// Added unscaled into MaxPayableAmt, after the used book value has been multiplied.
		/// </summary>
		public double RCActionsOptions
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDouble( ATTR_RC_ACTIONS_OPTIONS );
			}
			set
			{
				Write( ATTR_RC_ACTIONS_OPTIONS, value );
			}
		} //End getter/setter RCActionsOptions

		public string Remarks1
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_REMARKS_1 );
			}
			set
			{
				Write( ATTR_REMARKS_1, value );
			}
		} //End getter/setter Remarks1

		public string Remarks2
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_REMARKS_2 );
			}
			set
			{
				Write( ATTR_REMARKS_2, value );
			}
		} //End getter/setter Remarks2

		public bool Repairable
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadBool( ATTR_REPAIRABLE );
			}
			set
			{
				Write( ATTR_REPAIRABLE, value );
			}
		} //End getter/setter Repairable

		/// <summary>
		/// Stored salvage value; no derived amount in this class subtracts or adds it.
		/// </summary>
		public double SalvageVal
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadDouble( ATTR_SALVAGE_VAL );
			}
			set
			{
				Write( ATTR_SALVAGE_VAL, value );
			}
		} //End getter/setter SalvageVal

		public string Salvor
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_SALVOR );
			}
			set
			{
				Write( ATTR_SALVOR, value );
			}
		} //End getter/setter Salvor

		public string SerialNum
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_SERIAL_NUM );
			}
			set
			{
				Write( ATTR_SERIAL_NUM, value );
			}
		} //End getter/setter SerialNum

		public string Size
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_SIZE );
			}
			set
			{
				Write( ATTR_SIZE, value );
			}
		} //End getter/setter Size

		/// <summary>
		/// Returns the same TAG_ID the constructors pass to the base, so the base works with one
		/// element name however the instance was built.
		/// </summary>
		override protected XMLTag EleTag
		{
			get
			{
				return TAG_ID;
			}
		}

		/// <summary>
		/// Depreciation on the structure itself, read by ValueUsed, TotalDepreciation and TotalACV.
		/// </summary>
		public double StructureDepreciation
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble( ATTR_STRUCT_DEPREC );
			}
			set
			{
				Write( ATTR_STRUCT_DEPREC, value );
			}
		} //End getter/setter StructureDepreciation

		public string TypeFoundation
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_TYPE_FOUNDATION );
			}
			set
			{
				Write( ATTR_TYPE_FOUNDATION, value );
			}
		} //End getter/setter TypeFoundation

		public string TypeOfPolicy
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_TYPE_OF_POLICY );
			}
			set
			{
				Write( ATTR_TYPE_OF_POLICY, value );
			}
		} //End getter/setter TypeOfPolicy

		public string TypeTieDown
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_TYPE_TIE_DOWN );
			}
			set
			{
				Write( ATTR_TYPE_TIE_DOWN, value );
			}
		} //End getter/setter TypeTieDown

		/// <summary>
		/// Sum of ValueNew and AdditionalOptionsRC, recomputed on each read. For example, 60000 and
		/// 5000 give 65000.
		/// </summary>
		public double TotalRC
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use= SchemaUsage.required, ExcludeFromSchema = true)]
			get
			{
				return (ValueNew + AdditionalOptionsRC);
			}
		} //End getter/setter TotalRC

		/// <summary>
		/// Sum of StructureDepreciation and AdditionalOptionsRCDepreciation. For example, 12000 and
		/// 1000 give 13000.
		/// </summary>
		public double TotalDepreciation
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use= SchemaUsage.required, ExcludeFromSchema = true)]
			get
			{
				return (StructureDepreciation + AdditionalOptionsRCDepreciation);
			}
		} //End getter/setter TotalDepreciation

		/// <summary>
		/// Restates both sums rather than calling TotalRC and TotalDepreciation, so changes to
		/// either formula must be repeated here. With the figures above, 65000 - 13000 = 52000. No
		/// AtLeastZero call is made, so depreciation larger than replacement cost yields a negative
		/// result.
		/// </summary>
		public double TotalACV
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use= SchemaUsage.required, ExcludeFromSchema = true)]
			get
			{
				return ((ValueNew + AdditionalOptionsRC) - (StructureDepreciation + AdditionalOptionsRCDepreciation));
			}
		} //End getter/setter TotalACV

		/// <summary>
		/// Independent of New; see the note there.
		/// </summary>
		public bool Used
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadBool( ATTR_USED );
			}
			set
			{
				Write( ATTR_USED, value );
			}
		} //End getter/setter Used

		/// <summary>
		/// Input to MaxPayableAmt and MultipliedUsedBookValue, where it is scaled by
		/// USED_BOOK_VAL_MULTIPLIER.
		/// </summary>
		public double UsedBookValue
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble( ATTR_USED_BOOK_VALUE );
			}
			set
			{
				Write( ATTR_USED_BOOK_VALUE, value );
			}
		} //End getter/setter UsedBookValue

		/// <summary>
		/// Replacement value of the unit, read by ValueUsed, TotalRC and TotalACV.
		/// </summary>
		public double ValueNew
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble( ATTR_VALUE_NEW );
			}
			set
			{
				Write( ATTR_VALUE_NEW, value );
			}
		} //End getter/setter ValueNew

		/// <summary>
		/// ValueNew minus StructureDepreciation passed through SysMath.AtLeastZero. For example,
		/// 60000 and 12000 give 48000. Additional options are left out here; they appear only in
		/// AdditionalOptionsAC and the totals.
		/// </summary>
		public double ValueUsed
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, ExcludeFromSchema=true)]
			get
			{
				return SysMath.AtLeastZero( ValueNew - StructureDepreciation );
			}
		} //End getter/setter ValueUsed

		/// <summary>
		/// Used book value times USED_BOOK_VAL_MULTIPLIER plus RCActionsOptions. For example, 20000
		/// * 1.5 + 4000 = 34000. The product repeats MultipliedUsedBookValue's expression rather
		/// than calling it, so the two must be changed together.
		/// </summary>
		public double MaxPayableAmt 
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, ExcludeFromSchema = true)]
			get
			{
				return ((UsedBookValue*USED_BOOK_VAL_MULTIPLIER) + RCActionsOptions);
			}
		} 
		
		/// <summary>
		/// Same product as the first term of MaxPayableAmt, without RCActionsOptions. For example,
		/// 20000 * 1.5 = 30000.
		/// </summary>
		public double MultipliedUsedBookValue
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, ExcludeFromSchema = true)]
			get
			{
				return (UsedBookValue*USED_BOOK_VAL_MULTIPLIER);
			}
		} //End getter/setter MultipliedUsedBookValue

		/// <summary>
		/// Read and written through ATTR_WHEELS_ON_UNITY, whose attribute string is
		/// mhwWheelsOnUnit.
		/// </summary>
		public bool WheelsOnUnit
		{
			[SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadBool( ATTR_WHEELS_ON_UNITY );
			}
			set
			{
				Write( ATTR_WHEELS_ON_UNITY, value );
			}
		} //End getter/setter WheelsOnUnit

		/// <summary>
		/// Kept as a string rather than a number, so any text is accepted and no numeric comparison
		/// is made on it.
		/// </summary>
		public string Year
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview=true)]
			get
			{
				return ReadString( ATTR_YEAR );
			}
			set
			{
				Write( ATTR_YEAR, value );
			}
		} //End getter/setter Year

		/// <summary>
		/// Attribute name is "mhwColor"; plain text with no set of allowed values in this class.
		/// </summary>
		public string Color
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData= TypeOfData.type_string, Use= SchemaUsage.required, RequiresReview= true)]
			get
			{
				return ReadString( ATTR_COLOR );
			}
			set
			{
				Write( ATTR_COLOR, value );
			}
		} //End getter/setter Color
  } //End class MobileHomeWorksheetDoc
} //End namespace
