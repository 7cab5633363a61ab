using System;

using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.PLData
{
	#region Delegates

	/// <summary>
	/// Invoked once per duplicate component when pasting; toAll applies the returned answer to the
	/// remaining duplicates, and keepUnitPrices chooses whether existing unit prices survive.
	/// </summary>
	public delegate DuplicateResolutionAnswer AskPasteQuestionCmp(ComponentDoc cmpDoc, out Boolean toAll, out Boolean keepUnitPrices, out PriceList.ComponentModifyProgressNotify notify);
	/// <summary>
	/// Same contract as the component callback, for supporting items, with its own progress
	/// callback type.
	/// </summary>
	public delegate DuplicateResolutionAnswer AskPasteQuestionSpt(SupportingEventDoc sptDoc, out Boolean toAll, out Boolean keepUnitPrices, out PriceList.SupportingEventModifyProgressNotify notify);
	/// <summary>
	/// Receives the conflicting kind and item as text; toAll reuses the answer for later conflicts.
	/// </summary>
	public delegate DuplicateResolutionAnswer ConflictResolutionFunc(String type, String item, out Boolean toAll);

	#endregion

	#region Enumerations

	/// <summary>
	/// Number of elements exposed by PL Data programming interface.
	/// </summary>
	public enum PLDataType
	{
		/// <summary>
		/// Zero is the default value of an unset field, so it stays Unknown rather than a real
		/// element.
		/// </summary>
		Unknown = 0x0,

		// Level 0 -- Root or base elements
		PL = 0x1,
		BTax = 0x2,
		Juris = 0x3,
		STaxItemList = 0x4,
		STax = 0x5,
		Cat = 0x6,
		CmpMat = 0x7,
		CmpLab = 0x8,
		CmpEqu = 0x9,
		SptMat = 0xa,
		SptLab = 0xb,
		SptEqu = 0xc,
		Hdr = 0xd,
		HdrAct = 0xe,
		HdrActMatAsm = 0xf,
		HdrActLabAsm = 0x10,
		HdrActEquAsm = 0x11,
		Itm = 0x12,
		ItmAct = 0x13,
		ItmActMatAsm = 0x14,
		ItmActLabAsm = 0x15,
		ItmActEquAsm = 0x16,
		TaxableDefaults = 0x17,

		// Level 2 -- Exception elements used for lookup and search
		Exception = 0x18,
		LabMinGrp = 0x19,
	}

	/// <summary>
	/// Instances types element of PL Data.
	/// </summary>
	public enum PLInstanceType
	{
		/// <summary>
		/// Unlike PLDataType, zero is a real kind here, so a default value means PL.
		/// </summary>
		PL = 0x0,
		BurdenTax = 0x1,
		LaborComponentBurdens = 0x2,
		SalesTax = 0x3,
		SalesTaxItemList = 0x4,
		Juris = 0x5,
		Category = 0x6,
		CmpMat = 0x7,
		CmpLab = 0x8,
		CmpEqu = 0x9,
		SptMat = 0xa,
		SptLab = 0xb,
		SptEqu = 0xc,
		Header = 0xd,
		HeaderActivity = 0xe,
		Item = 0xf,
		ItemActivity = 0x10,
		ItemSktProp = 0x11,
		ItemActSktProp = 0x12,
		ItemActSktAttr = 0x13,
		ItemActSktItm = 0x14,
	}

	/// <summary>
	/// Searchable fields.
	/// </summary>
	public enum PLSearchField
	{
		// Default search fields
		Code = 0x0,
		Cat = 0x1,
		Sel = 0x2,
		CatSel = 0x3,
		Name = 0x4,
		Desc = 0x5,

		// Optional search fields
		DefinitionNotes = 0x6,
		DefinitionGraphic = 0x7,
		DefinitionIncluded = 0x8,
		DefinitionExcluded = 0x9,
		DefinitionQuality = 0xa,
		DefinitionReference = 0xb,
		DefinitionGreen = 0xc,
		Amount = 0xd,
		Calc = 0xe,
		LaborBase = 0xf,
		LaborMarkup = 0x10,
		LaborBurden = 0x11,
		LaborTotal = 0x12,
		MatCS = 0x13,
		MatNCS = 0x14,
		MatTotal = 0x15,
		Equipment = 0x16,
		BSCDesc = 0x17,
		BSCQty = 0x18,
		FBPercent = 0x19,
		FBAmount = 0x1a,
		WCAmount = 0x1b,
		GLPercent = 0x1c,
		Rate = 0x1d,
		RestDesc = 0x1e,
		RestRate = 0x1f,
		TotalDesc = 0x20,
		TotalRate = 0x21,
		Base = 0x22,
		Result = 0x23,
		MatDist = 0x24,
		LabDist = 0x25,
		EquDist = 0x26,
		Note = 0x27,
		// Named by 195 (Ixrerio.UI.PLControls: PLCommon's field-to-control table, where each has no edit control), which
		// no version of the enum held; added at the end, no number moved.
		RelCode = 0x28,
		PctTotal = 0x29,
		PctLabor = 0x2a,
		PctMaterial = 0x2b,
		PctEquip = 0x2c,
		SumTotal = 0x2d,
		SumLabor = 0x2e,
		SumMaterial = 0x2f,
		SumEquip = 0x30,
		All = 0x31,
		Heading = 0x32,
		Item = 0x33,
		Act = 0x34,
		ActLink = 0x35,
		AddAct = 0x36,
		RelDesc = 0x37,
		RelHID = 0x38,
		RelMinimumHID = 0x39,
		RelHas = 0x3a,
		Std = 0x3b,
		Overtime = 0x3c,
		Premium = 0x3d,
		Priority = 0x3e,
		Unit = 0x3f,
		Data = 0x40,
		Multiply = 0x41
	}

	/// <summary>
	/// SearchStringCriteria
	/// </summary>
	public enum SearchStringCriteria
	{
		/// <summary>
		/// MatchAll is a third mode beside And and Or.
		/// </summary>
		And = 0x0,
		Or = 0x1,
		MatchAll = 0x2
	}

	/// <summary>
	/// WordCriteria
	/// </summary>
	public enum WordCriteria
	{
		Whole = 0x0,
		Partial = 0x1
	}

	#endregion
}
