namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Bit 0x0010 is not used, so StatementOfLoss is 0x0020. Has no zero member, so an empty
	/// combination has no name.
	/// </summary>
	[System.Flags]
	public enum GaltavexFormFlag
	{
		Narrative = 0x0001,
		PhotoRpt = 0x0002,
		ACVProof = 0x0004,
		RCProof = 0x0008,
		StatementOfLoss = 0x0020,
		ReferralLetter = 0x0040,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		ProofOfLoss = 0x0080,
	}

	/// <summary>
	/// Each member is a separate bit, so several reports can be combined with OR.
	/// </summary>
	[System.Flags]
	public enum GaltavexReportFlag
	{
		ALE			= 0x0001,
		BillingSheet = 0x0002,
		ContactLetter = 0x0004,
		Appraisal = 0x0008,
		Progress= 0x0010,
		Transmittal = 0x0020,
        AppraisalRecap = 0x0040,
        Reinspection = 0x0080,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        AppraisalPlusReport = 0x0100,
        ReinspectionPlus = 0x0200,
	}
}
