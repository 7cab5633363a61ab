using System;
using System.Linq;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows 
{
  /// <summary>
  /// This code for ResourcesSLRow must not be modified.  It is generated from the xml tag of the same name within
  /// the Ixrerio.Data.SmartListRows-CS.xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  [DataContract]
  public class ResourcesSLRow : SmartListRow
  {
    #region constructor

    /// <summary>
    /// Constructor for single values
    /// </summary>
    public ResourcesSLRow([NotNull] string tag, [NotNull] string val, TagTypeEnum type, [NotNull] string capabilities, [NotNull] string email)
    {
      // Fields are set directly, so construction raises no change notifications.
      _tag = tag;
      _value = val;
      _type = type;
      _capabilities = capabilities;
      _email = email;
    }

    #endregion

    #region static members

    /// <summary/>
    public const string COL_TAG = "Tag";

    /// <summary/>
    public const string COL_VALUE = "Value";

    /// <summary/>
    public const string COL_TYPE = "Type";

    /// <summary/>
    public const string COL_CAPABILITIES = "Capabilities";

    /// <summary/>
    public const string COL_EMAIL = "Email";

    /// <summary>
    /// Create a row and setup default values.
    /// </summary>
    public static ResourcesSLRow CreateEmptyInstance()
    {
      // A blank row starts as TagTypeEnum.Unspecified with empty strings, so no NotNull field is
      // null.
      return new ResourcesSLRow("", "", TagTypeEnum.Unspecified, "", "");
    }

    #endregion

    #region variables

    /// <summary/>
    [NotNull]
    private string _tag;

    /// <summary/>
    [NotNull]
    private string _value;

    /// <summary/>
    private TagTypeEnum _type;

    /// <summary/>
    [NotNull]
    private string _capabilities;

    /// <summary/>
    [NotNull]
    private string _email;

    #endregion

    #region properties

    /// <summary/>
    [DataMember]
    [NotNull]
    public string Tag
    {
      get { return _tag; }
      set
      {
        if (value != _tag)
        {
          _tag = value;
          OnChange(COL_TAG);
        }
      }
    }

    /// <summary/>
    [DataMember]
    [NotNull]
    public string Value
    {
      get { return _value; }
      set
      {
        if (value != _value)
        {
          _value = value;
          OnChange(COL_VALUE);
        }
      }
    }

    /// <summary/>
    [DataMember]
    public TagTypeEnum Type
    {
      get { return _type; }
      set
      {
        // Enum values compare by their underlying number, so a repeat assignment of the same type
        // raises nothing.
        if (value != _type)
        {
          _type = value;
          OnChange(COL_TYPE);
        }
      }
    }

    /// <summary/>
    [DataMember]
    [NotNull]
    public string Capabilities
    {
      get { return _capabilities; }
      set
      {
        if (value != _capabilities)
        {
          _capabilities = value;
          OnChange(COL_CAPABILITIES);
        }
      }
    }

    /// <summary/>
    [DataMember]
    [NotNull]
    public string Email
    {
      get { return _email; }
      set
      {
        if (value != _email)
        {
          _email = value;
          OnChange(COL_EMAIL);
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
        case COL_TAG:
          return Tag;
        case COL_VALUE:
          return Value;
        case COL_TYPE:
          // Returns the enum boxed, not as a string; the derived ResourcesSmartListRow adds a
          // string form under a separate column.
          return Type;
        case COL_CAPABILITIES:
          return Capabilities;
        case COL_EMAIL:
          return Email;
      }
      throw new ArgumentException("Invalid column name: " + columnName, "columnName");
    }

    /// <summary>
    /// The key is made of three columns, so the same tag and value under a different type is a
    /// different row.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] {"Tag", "Value", "Type"};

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
