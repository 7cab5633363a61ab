using System;
using System.Linq;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
  /// <summary>
  /// This code for SelectPriceListItemsRow must not be modified.  It is generated from the xml tag of the same name within
  /// the .xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  [DataContract]
  public class SelectPriceListItemsRow : SmartListRow
  {
    #region static members

    /// <summary/>
    public const string COL_CODE = "Code";

    /// <summary/>
    public const string COL_DESC = "Desc";

    #endregion

    #region variables

    /// <summary/>
    [NotNull]
    private string _code;

    /// <summary/>
    [NotNull]
    private string _desc;

    #endregion

    #region properties

    /// <summary/>
    [DataMember]
    [NotNull]
    public string Code
    {
      // Fields are set only through the constructor or these setters; each setter notifies only
      // when the value differs.
      get { return _code; }
      set
      {
        if (value != _code)
        {
          _code = value;
          OnChange(COL_CODE);
        }
      }
    }

    /// <summary/>
    [DataMember]
    [NotNull]
    public string Desc
    {
      get { return _desc; }
      set
      {
        if (value != _desc)
        {
          _desc = value;
          OnChange(COL_DESC);
        }
      }
    }
    #endregion

    #region constructor

    /// <summary/>
    public SelectPriceListItemsRow([NotNull] string code, [NotNull] string desc)
    {
      // Construction raises no change notifications.
      _code = code;
      _desc = desc;
    }
    #endregion

    #region column reflection

    /// <summary>
    /// Gets the value of a single column.
    /// </summary>
    /// <param name="columnName">Name of the column.</param>
    /// <returns>Value of the column</returns>
    /// <exception cref="System.ArgumentException">Invalid column name: "+columnName;</exception>
    public override object GetColVal(string columnName)
    {
      switch (columnName)
      {
        case COL_CODE:
          return Code;
        case COL_DESC:
          return Desc;
      }
      throw new ArgumentException("Invalid column name: " + columnName, "columnName");
    }

    /// <summary>
    /// Code is the key; two items sharing a code are treated as the same row.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] {"Code"};

    /// <summary>
    /// Returns an array of column names that make up this row's key.
    /// </summary>
    public override string[] ColumnKeys
    {
      get { return _keyColumns; }
    }

    #endregion // column reflection

  }
}
