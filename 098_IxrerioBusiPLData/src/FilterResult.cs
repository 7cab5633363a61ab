using Core.Sys;

namespace Ixrerio.Busi.PLData
{
  /// <summary>
  /// Represents the result of a context filter operation.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations=true)]
  public class FilterResult
  {
    /// <summary>
    /// Filled in by a filter operation: a match was found, further matches remain, or the search
    /// failed.
    /// </summary>
    public bool _found;
    public bool _more;
    public bool _error;
  }
}
