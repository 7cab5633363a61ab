using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.ViewModel
{
	/// <summary>
	/// Select PL flags.
	/// </summary>
	[Flags]
	public enum SelectPLFlags
	{
		/// <summary>
		/// None.
		/// </summary>
		NONE = 0,
		/// <summary>
		/// Show the select the 'NONE' link option.
		/// </summary>
		SHOW_NONE_LINK = 1,
		/// <summary>
		/// Read-only mode (no editing allowed).
		/// </summary>
		READ_ONLY = 2,
		/// <summary>
		/// Not selectable (entire row selection not allowed, but just descriptions can be edited).
		/// </summary>
		NOT_SELECTABLE = 4,
		// Named by 131 (Ixrerio.MP.WorkOrder: choosing the work order's price list), which no version of the enum held; added at the end, no number moved.
		LockProfile = 8,
		// Named by 102 (Ixrerio.UI.PLCompareMerge), which no version of the enum held; added at the end, no number moved.
		ProfileVisible = 16,
		// Named by 132 (Ixrerio.UI.ThirdParty: the QuickBooks accounts setup's price list), which no version of the enum held; added at the end, no number moved.
		SameCompanyPLsOnly = 32,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		ClearDefault = 64,
		DoNotSortListByCompatibility = 128,
		// Named by 202 (Ixrerio.UI.PLWriter2: opening a price list), which no version of the enum held; added at the end, no number moved.
		ShowTemplates = 256,
		ShowOrdersDocuments = 512,
		// Named by 074 (XV.UI: the valuation parameter page's price list picker), which no version of the enum held; added at the end, no number moved.
		ValidPrice = 1024,
		ValidChkPoint = 2048,
		PriceLocked = 4096,
		// Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
		DisableFilter = 8192,
		// Named by 100 (Ixrerio.UI.Proj: the category add-ons form's price list), which no version of the enum held; added at the end, no number moved.
		EmptyEntryFirst = 16384,
		MustExist = 32768
	}
}
