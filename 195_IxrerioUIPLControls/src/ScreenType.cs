namespace Ixrerio.UI.PLControls
{
	/// <remarks>
	/// Screen types managed by the ScreenMgr class.
	/// </remarks>
	public enum ScreenType
	{
		None,
		PLInfo,
		BTax,
		STax,
		STaxList,
		ExceptionsList,
		ExceptionItemsList,
		SptMat,
		SptLab,
		SptEqu,
		CmpMat,
		CmpLab,
		CmpEqu,
		Cat,
		AllItems,
		Find,
		TopItem,
		Header,
		Item,
		ItemActivity,
		/// <summary>
		/// The explicit values leave 20 and 22 unused; stored or compared values depend on these
		/// numbers, so keep them.
		/// </summary>
		HeaderActivity = 21,
		AddActivity = 23,
		LaborMinimums = 24,
		EmptyParent = 25,
		// Named by 195 (Find's stateless screens, PLPath's tree-node screens), which no version of the enum held; added
		// at the end, no number moved.
		Interim,
		Rates,
		// Named by 202 (PLWriter2's back-navigation test), which no version of the enum held; added at the end, no number
		// moved.
		Prn
	}
}
