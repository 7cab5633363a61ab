namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// The selector unit list that ProjAB's item totals path filters on (the material selector
	/// units of a labor worksheet item). Written from that caller, its only user; no version of the
	/// part held it and nothing in the tree reads the list.
	/// </summary>
	internal enum SelectorUnitType
	{
		Materials,
	}
}
