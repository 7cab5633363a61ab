namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Advanced = 0 is the default payment type.
	/// </summary>
	public enum PTPaymentType
	{
		Advanced = 0,
		ACV_RCDeferred = 1,
		LossOfUse = 2,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		Indemnity = 3,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		ReleaseDeferred = 4,
		// Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
		Direct = 5,
	}
}
