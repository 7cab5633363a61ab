using Core.Sys;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// EBRCB = 0, so an unset value reads as EBRCB.
	/// </summary>
	public enum PCATypeEnum
	{
		EBRCB = 0,
		Fraud = 1,
		PolicyType = 2,
		SDCP = 3,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		Doc = 4,
		PcaCalendar = 5,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		ModeledEBRCB = 6,
	}
}
