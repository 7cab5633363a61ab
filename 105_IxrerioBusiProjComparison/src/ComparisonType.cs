namespace Ixrerio.Busi.ProjComparison {
	/// <summary>
	/// Added means present only in the second estimate, Removed only in the first.
	/// </summary>
	public enum ComparisonType {
		Matched,
		Added,
		Removed
	}
}
