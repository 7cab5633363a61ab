using System;

namespace Ixrerio.Busi.ProjComparison {
	/// <summary>
	/// Bit values; combine options with bitwise OR.
	/// </summary>
	[Flags]
	public enum EstimateComparisonFlags {
		None = 0,
		Modification = 1,
		CheckPlusToAmpersandChanges = 2,
		ItemIDMatchIsAlwaysPositive = 4,
		GatherSubroomComparisonInfo = 8,
		GatherIndividualBscComparisonInfo = 16,
		GatherTaxComparisonInfo = 32,
		GatherCategoryComparisonInfo = 64,
		GatherAdditionalChargesInfo = 128,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		CheckAllDifferences = 0x100,
		MatchSharingItems = 0x200,
		UseProjAmountsForExtraResults = 0x400,
		WorksheetCompare = 0x800,
		// Named by 190 (Ixrerio.MP.QualityReviewWizard), which no version of the enum held; added at the end, no number moved.
		// The eight options every version of the enum holds.
		All = 0xFF,
	}
}
