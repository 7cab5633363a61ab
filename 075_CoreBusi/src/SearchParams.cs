namespace Core.Busi {
    /// <summary>
  /// The purpose of this class is to simplify parameter passing when performing queries.
  /// For example, one of the parameters is the Max, or maximum number of records to return.
  /// Passing in one object instead of three separate values for Max, Sort, and Direction is
  /// cleaner.
  /// </summary>
  public class SearchParams {
		public string SearchFor { get; set; }

    public string Sort { get; set; }

    public string Direction { get; set; }

    /// <summary>
    /// Start and Max together define a page of results, with Max capping how many records come
    /// back.
    /// </summary>
    public int Start { get; set; }

    public int Max { get; set; }
	}
}
