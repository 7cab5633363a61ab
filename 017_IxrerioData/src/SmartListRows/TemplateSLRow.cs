using System;
using System.Linq;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
  /// <summary>
  /// This code for TemplateSLRow must not be modified.  It is generated from the xml tag of the same name within
  /// the SmartListRows-CS.xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  [DataContract]
  public class TemplateSLRow : SmartListRow 
  {
    #region constructor
    
    /// <summary>
    /// Constructor for single values
    /// </summary>
    public TemplateSLRow([NotNull] string code, [NotNull] string description)
    {
      // Construction writes the fields directly without notifications.
      _code = code;
      _description = description;
    }
    #endregion
    
    #region static members
    
    /// <summary/>
    public const string COL_CODE = "Code";
    
    /// <summary/>
    public const string COL_DESCRIPTION = "Description";
    #endregion
    
    #region variables
    
    /// <summary/>
    [NotNull] 
    private string _code;
    
    /// <summary/>
    [NotNull] 
    private string _description;
    #endregion
    
    #region properties
    
    /// <summary/>
    [DataMember]
    [NotNull]
    public string Code
    {
      get { return _code; }
      set
      {
        // The comparison is by value, so setting an equal string raises no change.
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
    public string Description
    {
      get { return _description; }
      set
      {
        if (value != _description)
        {
          _description = value;
          OnChange(COL_DESCRIPTION);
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
      switch (columnName)
      {
        case COL_CODE:
          return Code;
        case COL_DESCRIPTION:
          return Description;
      }
      throw new ArgumentException("Invalid column name: " + columnName, "columnName");
    }

    /// <summary>
    /// Code is the key; the description does not affect row identity.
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
