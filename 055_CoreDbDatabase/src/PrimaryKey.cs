/*
 * Holds primary-key column names; the given array is stored and returned as is.
 */
namespace Core.Db.Database
{
  class PrimaryKey
  {
    readonly string[] _columnNames;

    public PrimaryKey(string[] columnNames)
    {
      _columnNames = columnNames;
    }

    public string[] ColumnNames {
      get { return this._columnNames; }
    }
  }
}
