using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows 
{
  /// <summary>
  /// client-call on SmartListRows
  /// </summary>
  [DataContract]
  public class ResourcesSmartListRow : ResourcesSLRow
  {
    #region constructor

    /// <summary>
    /// Constructor for single values
    /// </summary>
    public ResourcesSmartListRow([NotNull] string tag, [NotNull] string val, TagTypeEnum type, [NotNull] string capabilities, [NotNull] string email)
      : base(tag, val, type, capabilities, email)
    {
    }

    #endregion

    #region static members

    /// <summary/>
    public const string COL_TYPE_STRING = "typeStr";

    /// <summary>
    /// Create a row and setup default values.
    /// </summary>
    public new static ResourcesSmartListRow CreateEmptyInstance()
    {
      // Hides the base factory with new; calling it through a ResourcesSLRow reference still
      // builds the base type.
      return new ResourcesSmartListRow("", "", TagTypeEnum.Unspecified, "", "");
    }

    #endregion

    #region properties

    /// <summary/>
    [NotNull]
    public string TypeString
    {
      // The "D" format gives the underlying number as text, for example "0" instead of the member
      // name.
      get { return Type.ToString("D"); }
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
      // Only typeStr is added here; every other name falls through to the base lookup, which
      // throws on anything unknown.
      switch (columnName)
      {
        case COL_TYPE_STRING:
          return TypeString;
      }
      return base.GetColVal(columnName);
    }

    /// <summary>
    /// Replaces Type with its numeric text in the key, so keys built from this type compare by
    /// string.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] { "Tag", "Value", "typeStr" };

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
