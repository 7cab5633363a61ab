namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// SubTotal = 1, and the members after it follow on implicitly up to LINRoom = 14.
	/// </summary>
	public enum QRDataResultType 
	{
		None = 0,
		SubTotal = 1,
		BSC,
		SalesTax,
		Overhead,
		Profit,
		Overwrites,
		Underwrites,
		Changes,
		OrigEstTotal,
		Error,
		LIN,
		LINItem,
		LINCat,
		LINRoom,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		ItemsProcessed = 15,
		ItemsResultPotentialOverwrite = 16,
		ItemsResultPotentialUnderwrite = 17,
		ItemsResultSupplementNeeded = 18,
		ItemsResultTotalACV = 19,
		ItemsResultTotalDepreciation = 20,
		ItemsResultTotalRCV = 21,
		QualityReviewApproverAuthorRevisionsMade = 22,
		QualityReviewTextResult = 23,
		// Named by 190 (Ixrerio.MP.QualityReviewWizard), which no version of the enum held; added at the end, no number moved.
		Group = 24,
		Category = 25,
		Line = 26,
		Activity = 27,
		Depreciation = 28,
		RcvTax = 29,
		TotalAmounts = 30,
	}
}
