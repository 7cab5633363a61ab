using System;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.Transfer
	{
	#region enums and delegates

	/// <summary>
	/// Zero is success; every failure is negative, with the not-found codes starting at -1000.
	/// </summary>
	public enum ErrorStatus
		{
		Success = 0,
		Failure = -1,
		ItemNotFound = -1000,
		CatNotFound = -1001,
		ItemActNotFound = -1002,
		NoteNotFound = -1003,
		SumNotFound = -1004,
		ImageNotFound = -1005,
		ComponentNotFound = -1006,
		SptNotFound = -1007,
		GrpNotFound = -1008,
		// Named by 142 (Ixrerio.MP.EWD: the price list item editor's results), which no version of the enum held; added at the end, no number moved.
		NoDifference = -1009,
		IdleTimeout = -1010,
		// Named by 149 (Ixrerio.UI.EWD: the price-list change check), which no version of the enum held; added at the end, no number moved.
		ReadError = -1011,
		}

	public enum DuplicateResolutionAnswer
		{
		/// <summary>
		/// The answer a DuplicateResolution handler gives for a duplicate; AbortProcess stops the
		/// whole run.
		/// </summary>
		Clone = 0,
		Replace = 1,
		UseOriginal = 2,
		AbortProcess = 3
		}

	public delegate DuplicateResolutionAnswer DuplicateResolution(DuplicateException e);


	/// <summary>
	/// Represents the properties of a COST item that can be copied to or from a PL.
	/// </summary>
	[Flags]
	public enum ItemFlags
		{
		/// <summary>
		/// Zero means no property was flagged, so it cannot be tested with a bitwise AND.
		/// </summary>
		MatchOK	= 0x00000000,

		/// <summary>
		/// item basic data
		/// </summary>
		Item		= 0x00000001,
		/// <summary>
		/// catalog code and description
		/// </summary>
		CatData		= 0x00000002,
		/// <summary>
		/// division, measurement, calcs, cost packages, etc
		/// </summary>
		Calculation	= 0x00000004,
		/// <summary>
		/// dep life, salvage %, etc
		/// </summary>
		Depreciation = 0x00000008,
		/// <summary>
		/// SIM prices
		/// </summary>
		UnitPrice	= 0x00000010,
		/// <summary>
		/// display attributes
		/// </summary>
		Attributes	= 0x00000020,
		/// <summary>
		/// MIXED, SPEC prices
		/// </summary>
		DivPrices	= 0x00000040,
		/// <summary>
		/// O&P, how computed, etc
		/// </summary>
		LaborBurden	= 0x00000080,
		/// <summary>
		/// ASSEMBLIES records
		/// </summary>
		Assemblies	= 0x00000100,
		/// <summary>
		/// components attached to items
		/// </summary>
		Components	= 0x00000200,
		/// <summary>
		/// component SIM prices
		/// </summary>
		ComponentBSCInfo	= 0x00000400,
		/// <summary>
		/// SUB_DEFS data
		/// </summary>
		Definitions			= 0x00000800,
		/// <summary>
		/// cost context info updated from SIM data
		/// </summary>
		UpgradeInfo			= 0x00001000,
		/// <summary>
		/// cross reference grouping
		/// </summary>
		Grouping			= 0x00002000,
		/// <summary>
		/// ignore sub components
		/// </summary>
		NoRecurseInPL		= 0x00004000,
		/// <summary>
		/// attribute defaults
		/// </summary>
		AttributeDefaults	= 0x00008000,
		/// <summary>
		/// component corrosion mitigation RC value
		/// </summary>
		CorrosionMitigationRC	= 0x00010000,
		/// <summary>
		/// component quantity for minimum labor charges
		/// </summary>
		MinimalComponentQty		= 0x00020000,
		/// <summary>
		/// B1804 used outside estimate
		/// </summary>
		UsedOutsideEstimate		= 0x00040000,
		/// <summary>
		/// no data changed
		/// </summary>
		None					= 0x00080000,
		/// <summary>
		/// MD5 hashes
		/// </summary>
		Tags					= 0x00100000,
		// Named by this part's documents, which no version of the enum held; added after the last bit,
		// each a bit of its own (the convenience masks below keep their values).
		SuppEvts				= 0x00200000,
		Quantity				= 0x00400000,
		AssemblyCount			= 0x00800000,
		Activities				= 0x01000000,
		UseLabMinPWIFlag		= 0x02000000,
		SumInfo					= 0x04000000,
		PriceDetails			= 0x08000000,
		NoHeaderItems			= 0x10000000,
		IsTAM					= 0x20000000,
		CorrFactors				= 0x40000000,
		CalcComponentBSCInfo	= unchecked((int)0x80000000),

		// convenience for comparison
		VariationCheck		= 0x000003B1,
		/// <summary>
		/// Same bits as VariationCheck: Item, Calculation, UnitPrice, Attributes, Components and
		/// Assemblies.
		/// </summary>
		VariationFill		= 0x000003B1,
		LinFill				= 0x000013FF,
		ActAppend			= 0x000003D0,
		LinDisplay			= 0x000003FF,
		/// <summary>
		/// Adds Tags and UpgradeInfo to LinCompareNoComponentModify; both leave out CatData.
		/// </summary>
		LinCompare			= 0x001013FD,
		LinCompareNoComponentModify	= 0x000003FD,
		SumFill				= 0x000003F1,
		PLItem				= 0x00009FF7,
		PLDisplay			= 0x00000311,
		/// <summary>
		/// Addition equals a bitwise OR here only because PLDisplay does not already hold the
		/// LaborBurden bit, giving 0x311 + 0x80 = 0x391.
		/// </summary>
		PLDisplayLaborBurden= PLDisplay + LaborBurden,
		/// <summary>
		/// Item, CatData and Grouping.
		/// </summary>
		ItemMask			= 0x00002003,
		DetailMask			= 0x0000202F,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved. All 32 bits are taken: All is every bit, the others set no bit of their own (nothing in this tree reads them).
		All = unchecked((int)0xFFFFFFFF),
		AllEqual = None,
		AllInputFields = None,
		AllowMobileItems = None,
		Aux = None,
		Basic = None,
		CompareAll = None,
		CreatingFloater = None,
		Default = None,
		DoNotIncludeUnused = None,
		DoNotModify = None,
		EstLevelStats = None,
		FillFromCoverageResolution = None,
		FlagsForCreatingItem = None,
		FlagsForModification = None,
		ForItemInfo = None,
		ForWizards = None,
		FromPL = None,
		GetIDPNotes = None,
		IF_BrowseUsed = None,
		IF_CompInit = None,
		IF_NoThrow = None,
		IF_PlDlg = None,
		IF_PlEntry = None,
		IF_PlReferenceSrchDlg = None,
		IF_SkipCorrel = None,
		Inf = None,
		IsInPriceList = None,
		ItemInfo = None,
		KeepItAndCalc = None,
		NotAssociations = None,
		NotAvailability = None,
		NotReplacements = None,
		NotSalvageRestoends = None,
		OverwriteAll = None,
		PLItemStats = None,
		ParentFirst = None,
		PriceItemsMatchFields = None,
		UseDefaultCalcIfNone = None,
		UseDefaultSketchIfNone = None,
		UsePLSketchOptionIfNone = None,
		UseSummaryMultiplier = None,
		UseVendorDetailInformation = None,
		UseVendorInformation = None,
		}
	#endregion
	}
