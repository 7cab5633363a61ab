using System;

namespace Core.Db.Database
{
  /// <summary>
  /// Used in Table List request to specify the order of records returned.
  /// </summary>
  [Serializable]
  public class OrderBy
  {
    public readonly bool Descending;
    /// <summary>
    /// The -1 default is always overwritten by the constructor.
    /// </summary>
    public readonly int Column = -1;
    public OrderBy(int columnIndex, bool descending)
    {
      this.Column = columnIndex;
      Descending = descending;
    }
  }
}
