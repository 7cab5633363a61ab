using System;
namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// None = 0 is the empty set. The other members are single bits, so they can be combined with
	/// OR.
	/// </summary>
	[System.Flags]
	public enum PTPayTypeFlags
	{
		None = 0x00,
		ACV = 0x01,
		Supplement = 0x02,
		Deferred = 0x04,
		PrintSupp = 0x08,
		// Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
		ACVOnly = 0x10,
		Final = 0x20,
		NPay_LI = 0x40,
	}
}
