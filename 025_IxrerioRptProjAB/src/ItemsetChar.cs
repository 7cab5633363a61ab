namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// The letters of a template's item flag string (ProjAB.GetValueFromItemFlagsString): each
	/// letter asks for one flag. Written from that caller; no version of the part held it. The
	/// letters of the flags that add text are those the other version of this report code
	/// (Jalterel.Core.Project's ProjAB) reads for the same flags: P unit price, U unit, S soft
	/// costs, E taxable, N O&amp;P, B BSC, H homeowner, C credit, J tax job. The flags accepted but
	/// adding nothing have no letter anywhere in the tree; each takes a distinct letter of its name
	/// not used above, so such a letter adds nothing.
	/// </summary>
	internal static class ItemsetChar
	{
		public const char ChgPrice = 'P';
		public const char ChgUnit = 'U';
		public const char ChgTask = 'S';
		public const char Taxable = 'E';
		public const char OPable = 'N';
		public const char BSC = 'B';
		public const char Homeowner = 'H';
		public const char Credit = 'C';
		public const char TaxJob = 'J';
		public const char CategoryPlan = 'G';
		public const char CreatedByEP2 = '2';
		public const char Dryout = 'D';
		public const char ManEntered = 'M';
		public const char OPOverridePlan = 'O';
		public const char TaxOverridePlan = 'X';
	}
}
