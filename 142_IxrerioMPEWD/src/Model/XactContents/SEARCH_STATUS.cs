namespace Ixrerio.MP.EWD.Model.XactContents {
	/// <summary>
	/// An enum to track the search status.
	/// </summary>
    public enum SEARCH_STATUS {
		/// <summary>
		/// No search has been completed.
		/// </summary>
        NO_SEARCH_STARTED,
		/// <summary>
		/// Currently searching.
		/// </summary>
        SEARCHING,
		/// <summary>
		/// All searches have been completed.
		/// </summary>
        SEARCH_COMPLETED,
		/// <summary>
		/// Adding a row to the results set.
		/// </summary>
		ADD_ROW
    }
}
