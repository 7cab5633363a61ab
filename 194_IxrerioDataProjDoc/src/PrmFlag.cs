namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Each report is one bit. There is no zero member.
	/// </summary>
	[System.Flags]
	public enum PrmFlag
	{
		PropInspRpt		= 0x0001,
        FSMPropInspRpt = 0x0002,
        ScopeOfRepair   = 0x0004,
        NEPAReport      = 0x0008,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        Closing = 0x0010,
        Narrative = 0x0020,
        Openning = 0x0040,
        ZoneRating = 0x0080,
	}
}
