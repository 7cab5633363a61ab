using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
  /// <summary>
  /// This code for ReportMacroRow must not be modified.  It is generated from the xml tag of the same name within
  /// the Ixrerio.Data.SmartListRows-CS.xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  public class ReportMacroRow : SmartListRow
  {
    #region constructors
    /// <summary>
    /// Constructor for single values
    /// </summary>
    public ReportMacroRow([NotNull] string macroName, [NotNull] string description)
    {
      _macroName = macroName;
      _description = description;
    }

    /// <summary>
    /// Constructor for single values
    /// </summary>
    public ReportMacroRow([NotNull] string macroName, [NotNull] string description, bool hasImages, bool hasSketch, string reportMacroDoc)
      : this(macroName, description)
    {
      // These three are auto-properties without change notification and carry no DataMember, so
      // only the name and description report edits.
      HasImages = hasImages;
      HasSketch = hasSketch;
      ReportMacroDocs = reportMacroDoc;
    }
    #endregion

    #region static members

    /// <summary/>
    public const string COL_MACRO_NAME = "MacroName";

    /// <summary/>
    public const string COL_DESC = "Description";

    /// <summary>
    /// Create a row and setup default values.
    /// </summary>
    public static ReportMacroRow CreateEmptyInstance()
    {
      // Empty strings rather than null keep the NotNull fields non-null for a blank row.
      return new ReportMacroRow("", "");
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
      // Only MacroName and Description are reachable as columns; HasImages, HasSketch and
      // ReportMacroDocs are not.
      switch (columnName)
      {
        case COL_DESC:
          return Description;
        case COL_MACRO_NAME:
          return MacroName;
      }
      throw new ArgumentException("Invalid column name: " + columnName, "columnName");
    }

    /// <summary>
    /// MacroName alone is the key, so two macros with the same name but different descriptions
    /// collide.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] { "MacroName" };

    /// <summary>
    /// Returns an array of column names that make up this row's key.
    /// </summary>
    public override string[] ColumnKeys
    {
      get { return _keyColumns; }
    }

    #endregion // column reflection

    #region variables
    /// <summary/>
    [NotNull]
    private string _macroName;
    /// <summary/>
    [NotNull]
    private string _description;
    #endregion

    #region properties

    /// <summary/>
    [NotNull]
    public string MacroName
    {
      get { return _macroName; }
      set
      {
        if (value != _macroName)
        {
          _macroName = value;
          OnChange(COL_MACRO_NAME);
        }
      }
    }

    /// <summary/>
    [NotNull]
    public string Description
    {
      get { return _description; }
      set
      {
        if (value != _description)
        {
          _description = value;
          OnChange(COL_DESC);
        }
      }
    }

    /// <summary>
    /// Returns true if report macro needs images.
    /// </summary>    
    public bool HasImages { get; set; }

    /// <summary>
    /// Returns true if report macro has a sketch.
    /// </summary>    
    public bool HasSketch { get; set; }

    /// <summary>
    /// Returns a string representation of the linked identifications. multiple values are seperated with semi glyphs
    /// </summary>    
    public string ReportMacroDocs {get; set;}

    #endregion
  }
}
