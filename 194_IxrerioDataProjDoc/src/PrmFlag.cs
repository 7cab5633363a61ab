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
        NEPAReport      = 0x0008
	}
}
