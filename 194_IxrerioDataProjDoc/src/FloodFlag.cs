/*
 * Flood report kinds as one-bit flags, so a set combines by OR, e.g. BuildingWks | FinalRpt =
 * 0x09; FloodReportXmlToUpload instead holds one choice.
 */
namespace Ixrerio.Data.ProjDoc
{
	[System.Flags]
	public enum FloodFlag : int
	{
		BuildingWks			= 0x00000001,
		CauseOfLoss			= 0x00000002,
		ContentsWks			= 0x00000004,
		FinalRpt			= 0x00000008,
		NoticeOfLoss		= 0x00000010,
		PreliminaryRpt		= 0x00000020,
		ICCAdjusterReport	= 0x00000040,
		MobileHomeWorksheet = 0x00000080,
		PreliminaryDamageReport = 0x00000100,
		ProofOfLoss			= 0x00000200,
		AdvancePaymentRequest = 0x00000400
	}

	/// <summary>
	/// Sequential, not flags: only one value at a time, None = 0.
	/// </summary>
	public enum FloodReportXmlToUpload : int
	{
		None = 0,
		Final = 1,
		Prelim = 2,
		ProofOfLoss = 3,
		Advance = 4
	}
}
