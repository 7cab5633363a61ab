namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview {
	/// <remarks>
	/// Indicates if the category or selector was invalid.
	/// </remarks>
	public enum InvalidCatSel {
		/// <summary>
		/// Neither is valid.
		/// </summary>
		NOTHING, 
		/// <summary>
		/// Selector is invalid.
		/// </summary>
		SEL,
		/// <summary>
		/// Category and selector are invalid.
		/// </summary>
		CAT_AND_SEL
	}
}
