namespace Core.Sys
{
	/// <summary>
	/// Return status information.
	/// </summary>
	public enum ABStatus
	{
		/// <summary>
		/// Success 
		/// </summary>
		OK,
		/// <summary>
		/// Search was successful but a result was NOT found
		/// </summary>
		NotFound,
		/// <summary>
		/// Search request was NOT handled by the filter used
		/// </summary>
		NotHandled,
		/// <summary>
		/// Wildcards are NOT supported by this filter
		/// </summary>
		WildcardNotSupported,
		/// <summary>
		/// An invalid answer was returned
		/// </summary>
		InvalidAnswer,
		/// <summary>
		/// An invalid answer for the given type was provided
		/// </summary>
		InvalidAnswerType,
		/// <summary>
		/// Filtering request was incomplete
		/// </summary>
		IncompleteFilter,
		/// <summary>
		/// Could not find previous record
		/// </summary>
		CantFindPrevious,
		/// <summary>
		/// A record was found but with some problems
		/// </summary>
		FoundWithProblems,
		Error,
		NoAnswer,
		EndOfList,
	}
}
