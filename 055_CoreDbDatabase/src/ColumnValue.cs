using System;

namespace Core.Db.Database
{
  /// <summary>
  /// This is used for primay key and foreign keys.
  /// </summary>
  [Serializable]
  public class ColumnValue
  {
    /// <summary>
    /// columnIndex is a position in the table's columns, not a name.
    /// </summary>
    public ColumnValue(int columnIndex, object val)
    {
      this.Column = columnIndex;
      this.Value = val;
    }
    public int Column { get; set; }
    public object Value { get; set; }
  }
}
