namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// BOTH is its own value, not RCV combined with ACV, so test for it directly.
	/// </summary>
	public enum CovApplyTo : int
	{
		RCV = 0,
		ACV = 1,
		BOTH = 2,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		All = 3,
		Building = 4,
		Claim = 5,
		Each = 6,
		Loss = 7,
		PersonalProperty = 8,
		Rooms = 9,
		// Named by 233 (Ixrerio.Rpt.DataReports), which no version of the enum held; added at the end, no number moved.
		None = 10,
		UpTo = 11,
		// Named by 062 (Ixrerio.MP.ClaimManager: the appraisal recap's potential supplement), which no version of the enum held; added at the end, no number moved.
		DEPRECIATION = 12,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Contents = 13,
	}

}
