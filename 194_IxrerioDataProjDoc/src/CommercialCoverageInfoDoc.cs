/*
 * Exposes one COMMERCIAL_COVERAGE_INFO element as typed properties. Each property reads or writes
 * a single attribute, named by one of the static tags, through the base class's Read and Write
 * helpers. The only state kept in a field is the child forms list. The attributes come in numbered
 * slots: six each for item description, amount and deduction, and four each for item type and
 * coins. Single loss-of-use, coverage description, ACV, RCV and mortgagee attributes sit beside
 * them. The FORMS child is built on first read of Forms and dropped again by DestroySubElements,
 * so the next read after that builds a fresh one.
 */
using System;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Nothing in this class computes with the amounts or deductions; the properties only move them
	/// to and from attributes.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class CommercialCoverageInfoDoc : XactDoc
	{
		/// <summary>
		/// Element tag handed to the base constructors; every ATTR_ tag below names an attribute on
		/// this element and is looked up once through XMLTagStrings during static initialization.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMMERCIAL_COVERAGE_INFO");
		/// <summary>
		/// Description slots run from 1 to 6, and the amount and deduct tags use the same six
		/// numbers.
		/// </summary>
		internal static readonly XMLTag ATTR_ITEM_DESC_1 = XMLTagStrings.GetTag("itemDesc1");
		internal static readonly XMLTag ATTR_ITEM_DESC_2 = XMLTagStrings.GetTag("itemDesc2");
		internal static readonly XMLTag ATTR_ITEM_DESC_3 = XMLTagStrings.GetTag("itemDesc3");
		internal static readonly XMLTag ATTR_ITEM_DESC_4 = XMLTagStrings.GetTag("itemDesc4");
		internal static readonly XMLTag ATTR_ITEM_DESC_5 = XMLTagStrings.GetTag("itemDesc5");
		internal static readonly XMLTag ATTR_ITEM_DESC_6 = XMLTagStrings.GetTag("itemDesc6");

		/// <summary>
		/// The coverage description is the one attribute here that goes through the editor-text
		/// helpers instead of the plain string ones.
		/// </summary>
		internal static readonly XMLTag ATTR_COVERAGE_DESC = XMLTagStrings.GetTag("coverageDesc");

		/// <summary>
		/// Amount slots are stored as doubles, one per description slot number.
		/// </summary>
		internal static readonly XMLTag ATTR_AMOUNT_1 = XMLTagStrings.GetTag("amount1");
		internal static readonly XMLTag ATTR_AMOUNT_2 = XMLTagStrings.GetTag("amount2");
		internal static readonly XMLTag ATTR_AMOUNT_3 = XMLTagStrings.GetTag("amount3");
		internal static readonly XMLTag ATTR_AMOUNT_4 = XMLTagStrings.GetTag("amount4");
		internal static readonly XMLTag ATTR_AMOUNT_5 = XMLTagStrings.GetTag("amount5");
		internal static readonly XMLTag ATTR_AMOUNT_6 = XMLTagStrings.GetTag("amount6");

		/// <summary>
		/// Single loss-of-use amount, separate from the numbered amount slots.
		/// </summary>
		internal static readonly XMLTag ATTR_LOSS_OF_USE_AMOUNT = XMLTagStrings.GetTag("lossOfUseAmount");

		/// <summary>
		/// Only four item-type slots exist against six description slots, so code looping over
		/// slots cannot assume equal counts.
		/// </summary>
		internal static readonly XMLTag ATTR_ITEM_TYPE_1 = XMLTagStrings.GetTag("itemType1");
		internal static readonly XMLTag ATTR_ITEM_TYPE_2 = XMLTagStrings.GetTag("itemType2");
		internal static readonly XMLTag ATTR_ITEM_TYPE_3 = XMLTagStrings.GetTag("itemType3");
		internal static readonly XMLTag ATTR_ITEM_TYPE_4 = XMLTagStrings.GetTag("itemType4");

		/// <summary>
		/// Coins slots are integers read with ReadInt, four in total to match the item-type slots.
		/// </summary>
		internal static readonly XMLTag ATTR_COINS_1 = XMLTagStrings.GetTag("coins1");
		internal static readonly XMLTag ATTR_COINS_2 = XMLTagStrings.GetTag("coins2");
		internal static readonly XMLTag ATTR_COINS_3 = XMLTagStrings.GetTag("coins3");
		internal static readonly XMLTag ATTR_COINS_4 = XMLTagStrings.GetTag("coins4");

		/// <summary>
		/// Deduction slots are doubles, six in total like the amounts.
		/// </summary>
		internal static readonly XMLTag ATTR_DEDUCT_1 = XMLTagStrings.GetTag("deduct1");
		internal static readonly XMLTag ATTR_DEDUCT_2 = XMLTagStrings.GetTag("deduct2");
		internal static readonly XMLTag ATTR_DEDUCT_3 = XMLTagStrings.GetTag("deduct3");
		internal static readonly XMLTag ATTR_DEDUCT_4 = XMLTagStrings.GetTag("deduct4");
		internal static readonly XMLTag ATTR_DEDUCT_5 = XMLTagStrings.GetTag("deduct5");
		internal static readonly XMLTag ATTR_DEDUCT_6 = XMLTagStrings.GetTag("deduct6");

		/// <summary>
		/// The ACV and RCV flags are declared as xbool in the schema metadata and read with
		/// ReadBool.
		/// </summary>
		internal static readonly XMLTag ATTR_APPLY_ACV = XMLTagStrings.GetTag("applyACV");
		internal static readonly XMLTag ATTR_APPLY_RCV = XMLTagStrings.GetTag("applyRCV");
		internal static readonly XMLTag ATTR_MORTGAGEE = XMLTagStrings.GetTag("mortgagee");


		public const string BUILDING = "building";
		public const string BPP = "bpp";
		public const string OTHER_STRUCT = "otherStruct";

		/// <summary>
		/// Creates a detached element tagged COMMERCIAL_COVERAGE_INFO.
		/// </summary>
		public CommercialCoverageInfoDoc() : base(TAG_NAME) { }
		/// <summary>
		/// Builds from an existing peer of the same type; how its attributes carry over is left to
		/// the base constructor.
		/// </summary>
		public CommercialCoverageInfoDoc([NotNull] CommercialCoverageInfoDoc peer) : base(peer) { }
		/// <summary>
		/// Creates the element under a parent document; the Forms getter uses the same kind of
		/// constructor with this instance as the parent.
		/// </summary>
		public CommercialCoverageInfoDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#region virtual override

		/// <summary>
		/// Clearing the cached child makes the next Forms read build a new FormsDoc under this
		/// document rather than return the old instance.
		/// </summary>
		protected override void DestroySubElements()
		{
			_forms = null;
		}

		#endregion
		//////////////////////////////////////////////////
		// methods and members
		//////////////////////////////////////////////////
		#region Schema Items

		public string ItemDesc1
		{
			// The metadata marks an optional string attribute; RequiresReview is set on every
			// schema getter in this class.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_DESC_1); }
			// The Write overload is chosen by the static type of value: string here, double, int
			// or bool on the other slots.
			set { Write(ATTR_ITEM_DESC_1, value); }
		}

		public string ItemDesc2
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_DESC_2); }
			set { Write(ATTR_ITEM_DESC_2, value); }
		}

		public string ItemDesc3
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_DESC_3); }
			set { Write(ATTR_ITEM_DESC_3, value); }
		}
		public string ItemDesc4
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_DESC_4); }
			set { Write(ATTR_ITEM_DESC_4, value); }
		}

		public string ItemDesc5
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_DESC_5); }
			set { Write(ATTR_ITEM_DESC_5, value); }
		}

		public string ItemDesc6
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_DESC_6); }
			set { Write(ATTR_ITEM_DESC_6, value); }
		}

		public double Amount1
		{
			// The getter returns whatever ReadDouble yields for the attribute; no rounding or
			// range check is applied here.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_AMOUNT_1); }
			set { Write(ATTR_AMOUNT_1, value); }
		}

		public double Amount2
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_AMOUNT_2); }
			set { Write(ATTR_AMOUNT_2, value); }
		}
		public double Amount3
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_AMOUNT_3); }
			set { Write(ATTR_AMOUNT_3, value); }
		}

		public double Amount4
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_AMOUNT_4); }
			set { Write(ATTR_AMOUNT_4, value); }
		}
		public double Amount5
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_AMOUNT_5); }
			set { Write(ATTR_AMOUNT_5, value); }
		}

		public double Amount6
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_AMOUNT_6); }
			set { Write(ATTR_AMOUNT_6, value); }
		}

		/// <summary>
		/// The metadata matches the numbered amounts: an optional double.
		/// </summary>
		public double LossOfUseAmount
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_LOSS_OF_USE_AMOUNT); }
			set { Write(ATTR_LOSS_OF_USE_AMOUNT, value); }
		}
		
		/// <summary>
		/// NotNull promises callers a string, and that promise rests on ReadEditorText; the schema
		/// marks this attribute Recurrance.One rather than optional.
		/// </summary>
		[NotNull]
		public string CoverageDesc
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
			get { return ReadEditorText(ATTR_COVERAGE_DESC); }
			set { WriteEditorText(ATTR_COVERAGE_DESC, value); }
		}

		/// <summary>
		/// Marked NotNull like ItemType2, while ItemType3 and ItemType4 use the same ReadString
		/// call without the mark.
		/// </summary>
		[NotNull]
		public string ItemType1
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_TYPE_1); }
			set { Write(ATTR_ITEM_TYPE_1, value); }
		}

		[NotNull]
		public string ItemType2
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_TYPE_2); }
			set { Write(ATTR_ITEM_TYPE_2, value); }
		}

		public string ItemType3
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_TYPE_3); }
			set { Write(ATTR_ITEM_TYPE_3, value); }
		}

		public string ItemType4
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ITEM_TYPE_4); }
			set { Write(ATTR_ITEM_TYPE_4, value); }
		}

		public int Coins1
		{
			// Coins values round-trip as integers through ReadInt and the int Write overload.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_COINS_1); }
			set { Write(ATTR_COINS_1, value); }
		}

		public int Coins2
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_COINS_2); }
			set { Write(ATTR_COINS_2, value); }
		}

		public int Coins3
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_COINS_3); }
			set { Write(ATTR_COINS_3, value); }
		}

		public int Coins4
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_COINS_4); }
			set { Write(ATTR_COINS_4, value); }
		}

		public double Deduct1
		{
			// Deduction slots use the same optional double metadata as the amounts.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEDUCT_1); }
			set { Write(ATTR_DEDUCT_1, value); }
		}

		public double Deduct2
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEDUCT_2); }
			set { Write(ATTR_DEDUCT_2, value); }
		}
		public double Deduct3
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEDUCT_3); }
			set { Write(ATTR_DEDUCT_3, value); }
		}

		public double Deduct4
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEDUCT_4); }
			set { Write(ATTR_DEDUCT_4, value); }
		}

		public double Deduct5
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEDUCT_5); }
			set { Write(ATTR_DEDUCT_5, value); }
		}

		public double Deduct6
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEDUCT_6); }
			set { Write(ATTR_DEDUCT_6, value); }
		}

		public bool ApplyACV
		{
			// The getter returns the result of ReadBool for the attribute; setting false writes
			// through Write like any other value.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_APPLY_ACV); }
			set { Write(ATTR_APPLY_ACV, value); }
		}

		public bool ApplyRCV
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_APPLY_RCV); }
			set { Write(ATTR_APPLY_RCV, value); }
		}


		public string Mortgagee
		{
			// Mortgagee is a single optional string, not split into numbered slots.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
					Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_MORTGAGEE); }
			set { Write(ATTR_MORTGAGEE, value); }
		}

		/// <summary>
		/// Unlike the other properties, Forms is a child element, not an attribute, and the schema
		/// marks it Recurrance.One.
		/// </summary>
		[NotNull]
		public FormsDoc Forms
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				// Built lazily with this document as parent, then cached so every later read
				// returns the same instance until DestroySubElements clears it.
				if (null == _forms)
					_forms = new FormsDoc(this);

				return _forms;
			}
			set
			{
				// Going through the getter guarantees the child exists; value is handed to its
				// Assign instead of replacing the field, so the cached child keeps this document
				// as parent.
				Forms.Assign(value);
			}
		}

		/// <summary>
		/// Backing cache for Forms; it is null until the first read and again after
		/// DestroySubElements.
		/// </summary>
		private FormsDoc _forms;
		#endregion

	}
}
