using System;
using System.Linq;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
  /// <summary>
  /// This code for ReportDefinitionSLRow must not be modified.  It is generated from the xml tag of the same name within
  /// the SmartListRows-CS.xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  [DataContract]
  public class ReportDefinitionSLRow : SmartListRow
  {
    #region constructor

    /// <summary>
    /// Constructor for single values
    /// </summary>
    public ReportDefinitionSLRow(string name, string description)
    {
      // The constructor writes the fields directly, so no change notification is raised while the
      // row is being built.
      _name = name;
      _description = description;
    }

    #endregion

    #region static members

    /// <summary/>
    public const string COL_NAME = "Name";

    /// <summary/>
    public const string COL_DESCRIPTION = "Description";

    #endregion

    #region variables

    /// <summary/>
    private string _name;

    /// <summary/>
    private string _description;

    #endregion

    #region properties

    /// <summary/>
    [DataMember]
    [CanBeNull]
    public string Name
    {
      get { return _name; }
      set
      {
        // The string comparison is by value, so assigning an equal string raises no change; a
        // change from null to an empty string does count as a change.
        if (value != _name)
        {
          _name = value;
          OnChange(COL_NAME);
        }
      }
    }

    /// <summary/>
    [DataMember]
    [CanBeNull]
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
      // Column names match case-sensitively against the COL_ constants; any other name, including
      // null, throws.
      switch (columnName)
      {
        case COL_NAME:
          return Name;
        case COL_DESCRIPTION:
          return Description;
      }
      throw new ArgumentException("Invalid column name: " + columnName, "columnName");
    }

    /// <summary>
    /// Name alone keys the row, so two definitions with the same name collide however their
    /// descriptions differ.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] { "Name" };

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
