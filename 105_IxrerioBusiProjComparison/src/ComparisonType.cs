namespace Ixrerio.Busi.ProjComparison {
	/// <summary>
	/// Added means present only in the second estimate, Removed only in the first.
	/// </summary>
	public enum ComparisonType {
		Matched,
		Added,
		Removed,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		Modified = 3,
	}
}
