/*
 * Represents one estimate line item as an ITEM element whose fields are XML attributes. These
 * cover the codes identifying the priced entry, the quantity and its calculation, the removal,
 * replacement and reset prices, the total, tax and overhead flags, the depreciation inputs, the
 * coverage name and a note. Every property reads and writes a single attribute through the
 * inherited accessors, keyed by a static tag. No property is computed from another, and the class
 * is marked as doing no monetary calculations. Several values are paired with a separate Changed
 * flag, and because each setter writes only its own attribute, a caller that edits a value must
 * set the matching flag itself.
 */
using System;
using Core.Data;
using Core.Sys;
using Core.Data.Estimation;

namespace Ixrerio.Data.ProjDoc 
{
	//////////////////////////////////////////////////////////////////////////////
	//
	// LIItem xml doc
	// 
	//////////////////////////////////////////////////////////////////////////////
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LIItemDoc : XactDoc
	{
		// Tags and Attributes Contained by this xml
		internal static readonly XMLTag ATTR_DESC           = XMLTagStrings.GetTag("desc");
		/// <summary>
		/// Tags are resolved once at type initialization and shared by all instances. They are
		/// internal so code elsewhere in this assembly can name the same attributes.
		/// </summary>
		internal static readonly XMLTag ATTR_DESC_CHANGED   = XMLTagStrings.GetTag("descChanged");
		
		internal static readonly XMLTag ATTR_TYPE           = XMLTagStrings.GetTag("type");
		internal static readonly XMLTag ATTR_CAT            = XMLTagStrings.GetTag("cat");
		internal static readonly XMLTag ATTR_SEL            = XMLTagStrings.GetTag("sel");
		internal static readonly XMLTag ATTR_ACT            = XMLTagStrings.GetTag("act");
		internal static readonly XMLTag ATTR_CALC			= XMLTagStrings.GetTag("calc");
		internal static readonly XMLTag ATTR_QTY            = XMLTagStrings.GetTag("qty");
		internal static readonly XMLTag ATTR_UNIT			= XMLTagStrings.GetTag("unit");
		internal static readonly XMLTag ATTR_UNIT_CHANGED	= XMLTagStrings.GetTag("unitChanged");
		internal static readonly XMLTag ATTR_REMOVE			= XMLTagStrings.GetTag("remove");
		internal static readonly XMLTag ATTR_REMOVE_CHANGED	= XMLTagStrings.GetTag("removeChanged");
		internal static readonly XMLTag ATTR_REPLACE		= XMLTagStrings.GetTag("replace");
		internal static readonly XMLTag ATTR_REPLACE_CHANGED= XMLTagStrings.GetTag("replaceChanged");
		internal static readonly XMLTag ATTR_TOTAL          = XMLTagStrings.GetTag("total");
		internal static readonly XMLTag ATTR_ISEXEMPT		= XMLTagStrings.GetTag("isExempt");
		internal static readonly XMLTag ATTR_IS_NON_OP		= XMLTagStrings.GetTag("isNonOP");
		internal static readonly XMLTag ATTR_PRICENOTE		= XMLTagStrings.GetTag("priceNote");
		internal static readonly XMLTag ATTR_PRICE_CHANGED	= XMLTagStrings.GetTag("priceChanged");
		/// <summary>
		/// The element tag sits among the attribute tags. EleTag below returns it, and the
		/// parameterless and parent constructors pass it to the base.
		/// </summary>
		internal static readonly XMLTag TAG_NAME			= XMLTagStrings.GetTag("ITEM");

		internal static readonly XMLTag ATTR_DEPR			= XMLTagStrings.GetTag("depr");
		internal static readonly XMLTag ATTR_DEPR_TYPE		= XMLTagStrings.GetTag("deprType");
		internal static readonly XMLTag ATTR_RECOVERABLE	= XMLTagStrings.GetTag("recoverable");
		internal static readonly XMLTag ATTR_DEPR_USE		= XMLTagStrings.GetTag("deprUse");
		internal static readonly XMLTag ATTR_AGE			= XMLTagStrings.GetTag("age");
		internal static readonly XMLTag ATTR_LIFE_EXP		= XMLTagStrings.GetTag("lifeExp");
		
		/// <summary>
		/// Unlike the other attribute names this one is uppercase, and the Note property accesses
		/// it through the editor-text accessors rather than ReadString and Write.
		/// </summary>
		internal static readonly XMLTag ATTR_NOTE			= XMLTagStrings.GetTag("NOTE");

		/// <summary>
		/// These two flags, the reset pair below, RemoveChanged, ReplaceChanged and Depreciation
		/// all have properties without a SchemaMethod attribute.
		/// </summary>
		internal static readonly XMLTag ATTR_HAS_BSC_FACTOR_IN	= XMLTagStrings.GetTag("hasBscFactorIn");
		internal static readonly XMLTag ATTR_HAS_BSC_DONT_APPLY = XMLTagStrings.GetTag("hasBscDontApply");
		internal static readonly XMLTag ATTR_COV_NAME			= XMLTagStrings.GetTag("coverageName");
		internal static readonly XMLTag ATTR_LINE_NUM			= XMLTagStrings.GetTag("lineNum");

		internal static readonly XMLTag ATTR_RESET				= XMLTagStrings.GetTag("reset");
		/// <summary>
		/// The reset pair is declared apart from the price tags above but is used like Remove and
		/// RemoveChanged: a value and its own flag.
		/// </summary>
		internal static readonly XMLTag ATTR_RESET_CHANGED		= XMLTagStrings.GetTag("resetChanged");

		//------------------------------------------------------------------
		// Constructors
		//------------------------------------------------------------------
		public LIItemDoc() : base (TAG_NAME)
		{}
		/// <summary>
		/// The peer constructor passes no tag, so a copy's element name rests on the base and on
		/// EleTag.
		/// </summary>
		public LIItemDoc(LIItemDoc peer) : base(peer)
		{}
		public LIItemDoc(XactDoc parent) : base(parent, TAG_NAME)
		{}

		//------------------------------------------------------------------
		// LIItemDoc
		// 
		//------------------------------------------------------------------
		protected override XMLTag EleTag
		{
			// Returns the same ITEM tag that the parameterless and parent constructors give to the
			// base.
			get { return TAG_NAME; }
		}
		//------------------------------------------------------------------
		// Type
		// 
		//------------------------------------------------------------------
		public string Type
		{
			// Declared as at most one character, but this setter does not check the length of the
			// string it writes.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string, 
				  MaxLength = 1, 
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Type of item. Either \"I\" for item or \"N\" for note.")]
			get { return ReadString(ATTR_TYPE); }
			set { Write(ATTR_TYPE, value); }
		}
		//------------------------------------------------------------------
		// Category
		// 
		//------------------------------------------------------------------
		public string Category
		{
			// The declared pattern excludes lowercase letters and whitespace, and the length is at
			// most three. So "DRY" fits while "Dry" and "DR Y" do not. The setter checks neither
			// rule.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string, 
				  MaxLength = 3,
				  Pattern = "[^a-z\\s]*",
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Category code for the item.")]
			get { return ReadString(ATTR_CAT); }
			set { Write(ATTR_CAT, value); }
		}
		//------------------------------------------------------------------
		// Selector
		// 
		//------------------------------------------------------------------
		public string Selector
		{
			// Only lowercase letters are excluded here, so unlike Category and Unit a selector may
			// contain spaces, up to ten characters.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string, 
				  MaxLength = 10,
				  Pattern = "[^a-z]*",
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Selector code for the item.")]
			get { return ReadString(ATTR_SEL); }
			set { Write(ATTR_SEL, value); }
		}
		//------------------------------------------------------------------
		// Activity
		// 
		//------------------------------------------------------------------
		public string Activity
		{
			// The no-whitespace pattern together with a one-character limit leaves a single
			// visible character, such as the "-" that the Remove documentation refers to.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string, 
				  MaxLength = 1,
				  Pattern = "[^\\s]*",
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Activity code for the item.")]
			get { return ReadString(ATTR_ACT); }
			set { Write(ATTR_ACT, value); }
		}
		//------------------------------------------------------------------
		// Description
		// 
		//------------------------------------------------------------------
		public string Description
		{
			// Declared up to 1024 characters. Writing a new description does not set
			// DescriptionChanged; that flag is a separate attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string, 
				  MaxLength = 1024,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Description for the item.")]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}
		//------------------------------------------------------------------
		// Description Changed
		// 
		//------------------------------------------------------------------
		public bool DescriptionChanged
		{
			// Stored apart from Description, so this flag keeps its value when Description is
			// written and the caller keeps the two in step.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_xbool, 
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Does the description in the estimate differ from the price list?")]
			get { return ReadBool(ATTR_DESC_CHANGED); }
			set { Write(ATTR_DESC_CHANGED, value); }
		}
		//------------------------------------------------------------------
		// Calculation
		//	The schema gives no maximum length: the line item UI limits the
		//	calculation to 256 characters, but calculations built by Sketch
		//	can be longer.
		//------------------------------------------------------------------
		public string Calculation
		{
			// Stored as text only; nothing here evaluates it or compares it with Quantity.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string, 
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Calculation for the item. The limit for the calculation in the line item ui is 256, but it can be much more when sketch builds the string, so this string is not given a maximum length.")]
			get { return ReadString(ATTR_CALC); }
			set { Write(ATTR_CALC, value); }
		}
		//------------------------------------------------------------------
		// Quantity
		// 
		//------------------------------------------------------------------
		public double Quantity
		{
			// AllowNeg is set on Quantity, Remove, Replace and Total, so a negative value such as
			// -12.5 falls inside their declared range. The area measurements in the
			// dimension-variable document have no such allowance.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_double, 
				  MaxInclusive=999999999.99,
				  FractionDigits=2,
				  AllowNeg=true,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Quantity of the item.")]
			get { return ReadDouble(ATTR_QTY); }
			set { Write(ATTR_QTY, value); }
		}
		//------------------------------------------------------------------
		// Unit
		// 
		//------------------------------------------------------------------
		public string Unit
		{
			// At most two characters with no lowercase or whitespace, so "SF" fits and "sf" does
			// not.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string, 
				  MaxLength = 2,
				  Pattern = "[^a-z\\s]*",
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Units for the item.")]
			get { return ReadString(ATTR_UNIT); }
			set { Write(ATTR_UNIT, value); }
		}
		//------------------------------------------------------------------
		// Unit Changed
		// 
		//------------------------------------------------------------------
		public bool UnitChanged
		{
			// Separate from Unit; setting Unit through its setter leaves this flag as it was.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_xbool, 
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Does the unit in the estimate differ from the unit in the price list?")]
			get { return ReadBool(ATTR_UNIT_CHANGED); }
			set { Write(ATTR_UNIT_CHANGED, value); }
		}
		//------------------------------------------------------------------
		// Remove
		// 
		//------------------------------------------------------------------
		public double Remove
		{
			// Remove, Replace and Total are three distinct attributes, so Total changes only when
			// its own setter is called, never as a result of writing a price.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_double, 
				  MaxInclusive=999999999.99,
				  FractionDigits=2,
				  AllowNeg=true,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Cost for removal of the item, the \"-\" activity.")]
			get { return ReadDouble(ATTR_REMOVE); }
			set { Write(ATTR_REMOVE, value); }
		}
		//------------------------------------------------------------------
		// Remove Changed
		// 
		//------------------------------------------------------------------
		public bool RemoveChanged
		{
			// RemoveChanged, like ReplaceChanged and DetachAndResetChanged, is a bare flag that
			// none of the price setters write.
			get { return ReadBool(ATTR_REMOVE_CHANGED); }
			set { Write(ATTR_REMOVE_CHANGED, value); }
		}
		//------------------------------------------------------------------
		// Replace
		// 
		//------------------------------------------------------------------
		public double Replace
		{
			// Declared with the same range and sign allowance as Remove, but no code here relates
			// the two prices.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_double, 
				  MaxInclusive=999999999.99,
				  FractionDigits=2,
				  AllowNeg=true,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Unit price for the replace (all activities that are not \" - \") portion of this item.")]
			get { return ReadDouble(ATTR_REPLACE); }
			set { Write(ATTR_REPLACE, value); }
		}
		//------------------------------------------------------------------
		// Replace Changed
		// 
		//------------------------------------------------------------------
		public bool ReplaceChanged
		{
			get { return ReadBool(ATTR_REPLACE_CHANGED); }
			set { Write(ATTR_REPLACE_CHANGED, value); }
		}
		//------------------------------------------------------------------
		// Total
		// 
		//------------------------------------------------------------------
		public double Total
		{
			// The getter returns the stored attribute, not a sum of Remove and Replace or anything
			// derived from Quantity.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_double, 
				  MaxInclusive=999999999.99,
				  FractionDigits=2,
				  AllowNeg=true,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Total amount for the item.")]
			get { return ReadDouble(ATTR_TOTAL); }
			set { Write(ATTR_TOTAL, value); }
		}
		//------------------------------------------------------------------
		// IsExempt
		// 
		//------------------------------------------------------------------
		public bool IsExempt
		{
			// IsExempt and IsNonOP are independent flags on the same item; setting one has no
			// effect on the other.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_xbool, 
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Is the item tax exempt?")]
			get { return ReadBool(ATTR_ISEXEMPT); }
			set { Write(ATTR_ISEXEMPT, value); }
		}
		//------------------------------------------------------------------
		// IsNonOP
		// 
		//------------------------------------------------------------------
		public bool IsNonOP
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_xbool, 
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Is the item non overhead and profit.")]
			get { return ReadBool(ATTR_IS_NON_OP); }
			set { Write(ATTR_IS_NON_OP, value); }
		}
		//------------------------------------------------------------------
		// HasBSCFactorIn
		// 
		//------------------------------------------------------------------
		public bool HasBSCFactorIn
		{
			// HasBSCFactorIn and HasBSCDontApply are stored independently, so as far as this class
			// is concerned both may be true or both false at once.
			get { return ReadBool(ATTR_HAS_BSC_FACTOR_IN); }
			set { Write(ATTR_HAS_BSC_FACTOR_IN, value); }
		}
		//------------------------------------------------------------------
		// HasBSCDontApply
		// 
		//------------------------------------------------------------------
		public bool HasBSCDontApply
		{
			get { return ReadBool(ATTR_HAS_BSC_DONT_APPLY); }
			set { Write(ATTR_HAS_BSC_DONT_APPLY, value); }
		}
		//------------------------------------------------------------------
		// PriceNote
		// 
		//------------------------------------------------------------------
		public string PriceNote
		{
			// Declared at most 13 characters; the setter does not shorten a longer note.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string, 
				  MaxLength = 13,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Note for the price information.")]
			get { return ReadString(ATTR_PRICENOTE); }
			set { Write(ATTR_PRICENOTE, value); }
		}
		//------------------------------------------------------------------
		// PriceChanged
		// 
		//------------------------------------------------------------------
		public bool PriceChanged
		{
			// Writing this flag leaves the reset, remove and replace Changed flags untouched. The
			// caller decides which of them to set.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_xbool,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="When set to true this means the user has changed the price in a manner that did not set resetChanged, removeChanged, or replaceChanged to true.  Prior to SF8, when set to true this simply meant that the user changed the price in some manner.")]
			get { return ReadBool(ATTR_PRICE_CHANGED); }
			set { Write(ATTR_PRICE_CHANGED, value); }
		}
		//------------------------------------------------------------------
		// Depreciation
		// 
		//------------------------------------------------------------------
		public double Depreciation
		{
			// Stored as a plain double with no declared limits. It is kept apart from DeprecType,
			// which this setter does not consult.
			get { return ReadDouble(ATTR_DEPR); }
			set { Write(ATTR_DEPR, value); }
		}
		//------------------------------------------------------------------
		// DeprecType
		// 
		//------------------------------------------------------------------
		public DeprecType DeprecType
		{
			// The enum is stored through its integer value and cast back on read, so the member
			// documented as 2 is written as the integer 2. A stored integer with no matching enum
			// member still casts without error and comes back as that number.
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				  TypeOfData = TypeOfData.type_integer,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Depreciation type for this item.  \"0\" for Percent, \"1\" for Amount, \"2\" for Age, \"3\" for Unknown.")]
			get { return (DeprecType)ReadInt(ATTR_DEPR_TYPE); }
			set { Write(ATTR_DEPR_TYPE, (int)value); }
		}

		//------------------------------------------------------------------
		// Recoverable
		// 
		//------------------------------------------------------------------
		public bool Recoverable
		{
			// Recoverable is held in its own attribute; nothing here ties it to Depreciation or
			// DeprecType.
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				  TypeOfData = TypeOfData.type_xbool,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Is Depreciation Recoverable?")]
			get { return ReadBool(ATTR_RECOVERABLE); }
			set { Write(ATTR_RECOVERABLE, value); }
		}
		
		//------------------------------------------------------------------
		// DeprecUse
		// 
		//------------------------------------------------------------------
		public DeprecUse DeprecUse
		{
			// Uses the same integer round trip as DeprecType: a member is written as its integer,
			// and reading casts the stored integer back whether or not it names a member.
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				  TypeOfData = TypeOfData.type_integer,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Depreciation use for this item.  \"0\" for Normal, \"1\" for Light, \"2\" for Heavy, \"3\" for New, \"4\" for InsReplaced")]
			get { return (DeprecUse)ReadInt(ATTR_DEPR_USE); }
			set { Write(ATTR_DEPR_USE, (int)value); }
		}
		//------------------------------------------------------------------
		// Age
		// 
		//------------------------------------------------------------------
		public double Age
		{
			// Declared with two fraction digits and a maximum of 999.99. LifeExpectancy below
			// allows up to 999 and declares no fraction digits.
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				  TypeOfData = TypeOfData.type_double,
				  FractionDigits=2,
				  MaxInclusive=999.99,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Age of item in years and months.")]
			get { return ReadDouble(ATTR_AGE); }
			set { Write(ATTR_AGE, value); }
		}
		//------------------------------------------------------------------
		// Life Expectancy
		// 
		//------------------------------------------------------------------
		public double LifeExpectancy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				  TypeOfData = TypeOfData.type_double,
				  MaxInclusive = 999,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="Life Expectancy of item in years.")]
			get { return ReadDouble(ATTR_LIFE_EXP); }
			set { Write(ATTR_LIFE_EXP, value); }
		}
		//------------------------------------------------------------------
		// Coverage
		// 
		//------------------------------------------------------------------
		public string CoverageName
		{
			// Same 500-character limit as the coverage name on RDCovAmtDoc.
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				  TypeOfData = TypeOfData.type_string,
				  MaxLength = 500,
				  Use=SchemaUsage.optional, 
				  RequiresReview = true, 
				  Documentation="The name of the coverage this item belongs to.  This is only available if more than 1 coverage exists in the estimate.")]
			get { return ReadString(ATTR_COV_NAME); }
			set { Write(ATTR_COV_NAME, value); }
		}
		//------------------------------------------------------------------
		// DetachAndResetUnitPrice
		//------------------------------------------------------------------
		public double DetachAndResetUnitPrice
		{
			// The reset price and DetachAndResetChanged below are two separate attributes, and
			// neither setter updates the other.
			get
			{
				return ReadDouble(ATTR_RESET);
			}
			set
			{
				Write(ATTR_RESET, value);
			}
		}
		//------------------------------------------------------------------
		// DetachAndResetChanged
		//------------------------------------------------------------------
		public bool DetachAndResetChanged
		{
			get
			{
				return ReadBool(ATTR_RESET_CHANGED);
			}
			set
			{
				Write(ATTR_RESET_CHANGED, value);
			}
		}
		//------------------------------------------------------------------
		// Note
		// 
		//------------------------------------------------------------------
		public string Note
		{
			// Declared with a 10000-character limit and ZeroToOne recurrence. The text goes
			// through ReadEditorText and WriteEditorText rather than the plain string accessors.
			[SchemaMethod(SchemaType = SchemaType.Attribute, 
				  TypeOfData = TypeOfData.type_string,
				  MaxLength=10000,
				  MaxInclusive=10000,
				  Recurrance=Recurrance.ZeroToOne,
				  RequiresReview = true)]
			get { return ReadEditorText(ATTR_NOTE); }
			set { WriteEditorText(ATTR_NOTE, value); }
		}
		//------------------------------------------------------------------
		// Assign
		// 
		//------------------------------------------------------------------
		public void Assign(LIItemDoc peer)
		{
			// Typed overload limited to item peers; the base Assign does all the work.
			base.Assign(peer);
		}
	}
}
