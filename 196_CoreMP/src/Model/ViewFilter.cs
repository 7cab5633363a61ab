namespace Core.MP.Model {
  /// <summary>
  /// A single filter condition on one list column. Value is untyped, so the comparison logic must
  /// handle whatever type it receives.
  /// </summary>
  public class ViewFilter {
    #region Properties
    /// <summary>
    /// The human-readable name of the column in the SmartList being filtered
    /// </summary>
    public string DisplayName { get; set; }
    /// <summary>
    /// The UniqueName of the column in the SmartList being filtered
    /// </summary>
    public string ColumnName { get; set; }
    /// <summary>
    /// The comparison to be made between a row's data and the Value of this filter
    /// </summary>
    public ViewFilterOperator Operator { get; set; }
    /// <summary>
    /// The value to be compared against
    /// </summary>
    public object Value { get; set; }
    // Whether the compared against should be case sensitive or not
    public bool CaseSensitive { get; set; }
    #endregion
  }
}
