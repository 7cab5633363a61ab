namespace Core.UI.Reporting
{
  /// <summary>
  /// Specifies whether and where grid lines are displayed on a page.
  /// </summary>
  public enum ShowGridLines {
    // Fields
    All = 2,
    /// <summary>
    /// Values are explicit, so the order of the members does not change their numbers.
    /// </summary>
    None = 0,
    PageOnly = 1,
    UseGridProperties = 3,
  }
}
