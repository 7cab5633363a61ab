namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// The component division codes that a component's Div holds (labor, labor hours, material,
	/// equipment). Written from ProjAB's callers, which compare Div with these and pass them to
	/// GetComponentTypePriceChanged; no version of the part held it.
	/// </summary>
	internal static class ComDiv
	{
		public const string L = "L";
		public const string H = "H";
		public const string M = "M";
		public const string E = "E";
	}
}
