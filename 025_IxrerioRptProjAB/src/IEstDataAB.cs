using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// An answer base that reports on one estimate (ProjAB, BidComparisonAB, ProjComparisonAB,
	/// QualityReviewAB): the estimate it reads and the culture its translated answers use.
	/// Written from its implementers; no version of the part held it.
	/// </summary>
	public interface IEstDataAB
	{
		EstData EstData { get; }
		string TranslatorCulture { get; set; }
	}
}
