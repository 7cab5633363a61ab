namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// ByCategory = 0 is the default grouping.
	/// </summary>
	public enum PaymentTrackerType
	{
		ByCategory = 0,
		ByRoom = 1,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		None = 2,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		RealTime = 3,
		MainScope = 4,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		IsMA = 5,
		// Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
		Direct = 6,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		Insurance = 7,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Classic = 8,
		Estimate = 9,
		// Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
		FIRST_PAYMENT = 10,
		// Named by 070 (Ixrerio.UI.PaymentTracker: a tracker generated for an advance payment), which no version of the enum held; added at the end, no number moved.
		AdvancePayment = 11,
    }
}
