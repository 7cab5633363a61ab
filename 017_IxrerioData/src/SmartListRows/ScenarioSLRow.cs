using System;
using System.Linq;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
  /// <summary>
  /// This code for ScenarioSLRow must not be modified.  It is generated from the xml tag of the same name within
  /// the Ixrerio.Data.SmartListRows-CS.xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  public class ScenarioSLRow : SmartListRow 
  {
    #region constructor
    
    /// <summary>
    /// Constructor for single values
    /// </summary>
    public ScenarioSLRow([NotNull] string code)
    {
      // Code is the only column, and it is also the key.
      _code = code;
    }
    #endregion
    
    #region static members
    
    /// <summary/>
    public const string COL_CODE = "Code";

    /// <summary>
    /// Create a row and setup default values.
    /// </summary>
    public static ScenarioSLRow CreateEmptyInstance()
    {
      // A blank row gets an empty code so the NotNull field is never null.
      return new ScenarioSLRow("");
    }
    #endregion
    
    #region variables
    /// <summary/>
    [NotNull] 
    private string _code;
    #endregion
    
    #region properties

    /// <summary/>
    [NotNull]
    public string Code
    {
      get { return _code; }
      set
      {
        // The comparison is by value, so reassigning an equal code raises no change.
        if (value != _code)
        {
          _code = value;
          OnChange(COL_CODE);
        }
      }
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
      // Only "Code" is a valid column; any other name throws.
      switch (columnName)
      {
        case COL_CODE:
          return Code;
      }
      throw new ArgumentException("Invalid column name: " + columnName, "columnName");
    }

    /// <summary>
    /// Rows with the same code are treated as the same row.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] { "Code" };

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
