/*
 * Declares the XML element classes for language-replacement data, mostly in item/container pairs.
 * Each item class passes its own tag to a shared base: code-and-description, description-only, or
 * a plain contained element. Each container pairs its own type with its item type and must be
 * built with a non-null parent document. The covered groups are calculation formulas, categories,
 * activities, additional charges, address types, burden taxes, BSC warnings and components.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	#region Langs Repl - Calc Formulas

	/// <summary>
	/// Item in a code-and-description replacement list; all its attribute handling lives in
	/// LangReplCodeAndDescDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplCalcFormulaDoc : LangReplCodeAndDescDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CALC_FRM");
		public LangReplCalcFormulaDoc()
			: base(TAG_NAME)
		{ }
	}

	/// <summary>
	/// Container generic over itself and its item type; the parent is marked NotNull and goes
	/// straight to the base constructor.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplCalcFormulasDoc : LangReplCodeAndDescContainer<LangReplCalcFormulasDoc, LangReplCalcFormulaDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CALC_FRMS");
		public LangReplCalcFormulasDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{ }
	}

	#endregion

	#region Langs Repl - CATs

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplCatDoc : LangReplCodeAndDescDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CATEGORY");
		public LangReplCatDoc()
			: base(TAG_NAME)
		{ }
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplCatsDoc : LangReplCodeAndDescContainer<LangReplCatsDoc, LangReplCatDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CATEGORIES");
		public LangReplCatsDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{ }
	}

	#endregion

	#region Langs Repl - ACTs

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplActDoc : LangReplCodeAndDescDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ACT");
		public LangReplActDoc()
			: base(TAG_NAME)
		{ }
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplActsDoc : LangReplCodeAndDescContainer<LangReplActsDoc, LangReplActDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ACTS");
		public LangReplActsDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{ }
	}

	#endregion

	#region LangRepl - Additional Charges

	/// <summary>
	/// The item element and its container below both get the ADDITIONAL_CHARGES tag, so an item
	/// element carries the same name as the container that holds it.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplAdditionalChargeDoc : LangReplDescOnlyDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDITIONAL_CHARGES");
		public LangReplAdditionalChargeDoc()
			: base(TAG_NAME)
		{ }
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplAdditionalChargesDoc : LangReplDescOnlyContainer<LangReplAdditionalChargesDoc, LangReplAdditionalChargeDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDITIONAL_CHARGES");
		public LangReplAdditionalChargesDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{ }
	}

	#endregion

	#region LangRepl - Address Types

	/// <summary>
	/// Description-only items; unlike the code-and-description groups, they have no code attribute
	/// in the base.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplAddressTypeDoc : LangReplDescOnlyDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDR_TYPE");
		public LangReplAddressTypeDoc()
			: base(TAG_NAME)
		{ }
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplAddressTypesDoc : LangReplDescOnlyContainer<LangReplAddressTypesDoc, LangReplAddressTypeDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDR_TYPES");
		public LangReplAddressTypesDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{ }
	}

	#endregion

	#region LangRepl - Burden/Taxes

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplBurdenTaxDoc : LangReplDescOnlyDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BURDENTAX");
		public LangReplBurdenTaxDoc()
			: base(TAG_NAME)
		{ }
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplBurdenTaxesDoc : LangReplDescOnlyContainer<LangReplBurdenTaxesDoc, LangReplBurdenTaxDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BURDENTAXES");
		public LangReplBurdenTaxesDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{ }
	}

	#endregion

	#region CRS

	/// <summary>
	/// Holds one BSC warning replacement as original and replacement pairs of code, name and
	/// warning text. All six values are read-only here and are keyed by the original code.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplBSCDoc : XactDocContained
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BSC_WARNING");
		private static readonly XMLTag ATTR_ORIG_CODE = XMLTagStrings.GetTag("origCode");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		private static readonly XMLTag ATTR_ORIG_NAME = XMLTagStrings.GetTag("origName");
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		private static readonly XMLTag ATTR_ORIG_WARN = XMLTagStrings.GetTag("origWarn");
		private static readonly XMLTag ATTR_WARN = XMLTagStrings.GetTag("warn");

		public LangReplBSCDoc()
			: base(TAG_NAME)
		{ }

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Keying by OrigCode lets a lookup by the original code find its replacement entry.
		/// </summary>
		[NotNull]
		public override string GetKey()
		{
			return OrigCode;
		}

		[NotNull]
		public string OrigCode
		{
			get { return ReadString(ATTR_ORIG_CODE); }
		}

		[NotNull]
		public string Code
		{
			get { return ReadString(ATTR_CODE); }
		}

		[NotNull]
		public string OrigName
		{
			get { return ReadString(ATTR_ORIG_NAME); }
		}

		[NotNull]
		public string Name
		{
			get { return ReadString(ATTR_NAME); }
		}

		[NotNull]
		public string OrigWarning
		{
			get { return ReadString(ATTR_ORIG_WARN); }
		}

		[NotNull]
		public string Warning
		{
			get { return ReadString(ATTR_WARN); }
		}
	}

	/// <summary>
	/// Uses the general LangReplContainer, because LangReplBSCDoc derives directly from
	/// XactDocContained rather than from a code-and-description base.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplBSCsDoc : LangReplContainer<LangReplBSCsDoc, LangReplBSCDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BSC_WARNINGS");
		public LangReplBSCsDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME)
		{ }
	}

	/// <summary>
	/// Component replacement: adds a div attribute to the code and description it inherits, and
	/// overrides EleTag to return its own CMP tag.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LangReplCmpDoc : LangReplCodeAndDescDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CMP");
		private static readonly XMLTag ATTR_CMP_DIV = XMLTagStrings.GetTag("div");
		private static readonly XMLTag ATTR_CMP_ORIG_BSC_DESC = XMLTagStrings.GetTag("origBSCDesc");
		private static readonly XMLTag ATTR_CMP_BSC_DESC = XMLTagStrings.GetTag("bscDesc");
		public LangReplCmpDoc()
			: base(TAG_NAME)
		{ }

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Division value read from the div attribute; this class only reads it.
		/// </summary>
		[NotNull]
		public string Div
		{
			get { return ReadString(ATTR_CMP_DIV); }
		}
	}

	#endregion
}
