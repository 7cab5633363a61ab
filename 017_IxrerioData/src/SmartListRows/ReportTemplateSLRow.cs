using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
  /// <summary>
  /// This code for ReportTemplateSLRow must not be modified.  It is generated from the xml tag of the same name within
  /// the SmartListRows-CS.xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  [DataContract]
  public class ReportTemplateSLRow : SmartListRow
  {
    #region constructor

    /// <summary>
    /// Constructor for single values
    /// </summary>
    public ReportTemplateSLRow(string name, string type, string description, string permenant)
    {
      // Permanent is held as a string; the bool overload stores "Y" or "N", but this overload
      // stores whatever it is given.
      _name = name;
      _type = type;
      _description = description;
      _permanent = permenant;
    }

    /// <summary>
    /// Converts the flag through GetPermanentStringFromBool before chaining, so true becomes "Y"
    /// and false becomes "N".
    /// </summary>
    public ReportTemplateSLRow(string name, string type, string description, bool permenant)
      : this(name, type, description, GetPermanentStringFromBool(permenant)) { }

    #endregion

    #region static members

    /// <summary/>
    public const string COL_NAME = "Name";

    /// <summary/>
    public const string COL_TYPE = "Type";

    /// <summary/>
    public const string COL_DESCRIPTION = "Description";

    /// <summary/>
    public const string COL_PERMANENT = "Permanent";

    /// <summary>
    /// Create a row and setup default values.
    /// </summary>
    public static ReportTemplateSLRow CreateEmptyInstance()
    {
      // An empty Permanent reads as false through GetPermanentAsBool, the same as "N".
      return new ReportTemplateSLRow("", "", "", "");
    }

    #endregion

    #region variables

    /// <summary/>
    private string _name;

    /// <summary/>
    private string _type;

    /// <summary/>
    private string _description;

    /// <summary/>
    private string _permanent;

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
    public string Type
    {
      get { return _type; }
      set
      {
        if (value != _type)
        {
          _type = value;
          OnChange(COL_TYPE);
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

    /// <summary/>
    [DataMember]
    [CanBeNull]
    public string Permanent
    {
      get { return _permanent; }
      set
      {
        // The string comparison is by value, so setting the same text again raises no change.
        if (value != _permanent)
        {
          _permanent = value;
          OnChange(COL_PERMANENT);
        }
      }
    }

    #endregion

    #region Helper Methods
    /// <summary>
    /// Only an exact, case-sensitive "Y" counts as true; "y", "N", an empty string and null all
    /// read as false.
    /// </summary>
    public bool GetPermanentAsBool()
    {
      return Permanent == "Y";
    }

    /// <summary>
    /// Goes through the Permanent setter, so a change notification fires only when the stored
    /// letter actually changes.
    /// </summary>
    public void SetPermanentFromBool(bool permanent)
    {
      Permanent = GetPermanentStringFromBool(permanent);
    }

    private static string GetPermanentStringFromBool(bool permanent)
    {
      return permanent ? "Y" : "N";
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
        case COL_NAME:
          return Name;
        case COL_TYPE:
          return Type;
        case COL_DESCRIPTION:
          return Description;
        case COL_PERMANENT:
          return Permanent;
      }
      throw new ArgumentException("Invalid column name: " + columnName, "columnName");
    }

    /// <summary>
    /// Name alone is the key; Type and Permanent do not take part in row identity.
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
