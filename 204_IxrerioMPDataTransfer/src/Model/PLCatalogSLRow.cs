/*
 * Holds one catalog list row with a code and a description, exposed under the column keys "code"
 * and "desc". GetColVal maps those keys to the properties, and every row returns the same static
 * key array. The setters call OnChange with the column key only when the new value differs from
 * the stored one.
 */
using InfDateTime = System.DateTime;
using Core.MP.Model;
using Core.Sys;
using Core.Data;

namespace Ixrerio.MP.DataTransfer.Model
{
  public class PLCatalogSLRow : SmartListRow
  {
    #region Data members
    [NotNull]
    private string _code;

    [NotNull]
    private string _desc;

    /// <summary>
    /// This static array is shared by every row, and ColumnKeys hands out this same array instance.
    /// </summary>
    private static readonly string[] _keyColumns = 
    {
      CODE_COL, DESC_COL
    };

    #endregion Data members

    #region Static properties, methods, etc.

    #region Constants

    public const string CODE_COL = "code";
    public const string DESC_COL = "desc";

    #endregion Constants

    #endregion Static properties, methods, etc.

    #region Construction

    public PLCatalogSLRow([NotNull] string code, [NotNull] string desc)
    {
      _code = code;
      _desc = desc;
    }

    #endregion Construction

    #region Instance properties, indexers, etc.

    public override string[] ColumnKeys
    {
      get { return _keyColumns; }
    }

    [NotNull]
    public string Code
    {
      get { return _code; }
      set
      {
        // String == compares by value, so assigning an equal string raises no OnChange.
        if (value == _code) return;
        _code = value;
        OnChange(CODE_COL);
      }
    }

    [NotNull]
    public string Desc
    {
      get { return _desc; }
      set
      {
        if (value == _desc) return;
        _desc = value;
        OnChange(DESC_COL);
      }
    }
    #endregion Instance properties, indexers, etc.

    #region Instance methods

    public override object GetColVal(string columnName)
    {
      switch (columnName)
      {
        case CODE_COL:
          return Code;
        case DESC_COL:
          return Desc;
        default:
          // Any name other than CODE_COL or DESC_COL throws ArgumentException naming the
          // columnName parameter.
          throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
      }
    }

    #endregion Instance methods
  }
}
