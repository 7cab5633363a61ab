using System;
using Core.Data;

namespace Ixrerio.MP.CovLoss.Model
{
  /// <summary>
  /// One row of the coverage picker. Rows are identified by the display name of the coverage.
  /// </summary>
  public class CoverageSLRow : SmartListRow
  {
    public const string COL_COVERAGE = "Coverage";
    public const string COL_TYPE_DESC = "Desc";
    public const string COL_TYPE_VAL = "Value";
    public const string COL_FAVORITE = "Favorite";
    /// <summary>
    /// Used by GetColVal and by the setter when it raises the change.
    /// </summary>
    public const string COL_FACTOR_DEFAULT = "SetRoofingFactorDefault";

    private string _coverage;
    private string _typeDesc;
    private int _typeValue;
    private bool _setRoofingFactorDefault;
    private bool _favorite;

    /// <summary>
    /// Gets or sets the coverage.
    /// </summary>
    /// <value>The coverage.</value>
    public string Coverage
    {
      get { return _coverage; }
      set
      {
        // Each setter raises a change only when the value really changes, so assigning the same
        // value again causes no refresh.
        if (value != _coverage)
        {
          _coverage = value;
          OnChange(COL_COVERAGE);
        }
      }
    }

    /// <summary>
    /// Gets or sets the type desc.
    /// </summary>
    /// <value>The type desc.</value>
    public string Desc
    {
      get { return _typeDesc; }
      set
      {
        if (value != _typeDesc)
        {
          _typeDesc = value;
          OnChange(COL_TYPE_DESC);
        }
      }
    }

    /// <summary>
    /// Gets or sets the type value.
    /// </summary>
    /// <value>The type value.</value>
    public int Value
    {
      get { return _typeValue; }
      set
      {
        if (value != _typeValue)
        {
          _typeValue = value;
          OnChange(COL_TYPE_VAL);
        }
      }
    }

    public bool SetRoofingFactorDefault
    {
      get { return _setRoofingFactorDefault; }
      set
      {
        if (value != _setRoofingFactorDefault)
        {
          _setRoofingFactorDefault = value;
          OnChange(COL_FACTOR_DEFAULT);
        }
      }
    }

    public bool Favorite
    {
      get { return _favorite; }
      set
      {
        if (value != _favorite)
        {
          _favorite = value;
          OnChange(COL_FAVORITE);
        }
      }
    }

    public string CoverageOptionsCode { get; set; }

    /// <summary>
    /// Key column. Two rows with the same display name count as the same row.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] { "Coverage" };

    /// <summary>
    /// Initializes a new instance of the <see cref="CoverageSLRow"/> class.
    /// </summary>
    /// <param name="coverage">The coverage.</param>
    /// <param name="desc">The desc.</param>
    /// <param name="value">The type value.</param>
    /// <param name="setRoofingFactorDefault">if set to <c>true</c> [set roofing factor default].</param>
    public CoverageSLRow(string coverage, string desc, int value, bool setRoofingFactorDefault, bool favorite)
    {
      // Fields are set directly, so building a row raises no change notifications.
      _coverage = coverage;
      _typeDesc = desc;
      _typeValue = value;
      _setRoofingFactorDefault = setRoofingFactorDefault;
      _favorite = favorite;
    }

    /// <summary>
    /// Returns the column value for the given column name.
    /// </summary>
    /// <param name="columnName">Name of the column.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentException">{columnName}</exception>
    public override object GetColVal(string columnName)
    {
      // An unknown column name throws.
      switch (columnName)
      {
        case COL_COVERAGE:
          return Coverage;
        case COL_TYPE_DESC:
          return Desc;
        case COL_TYPE_VAL:
          return Value;
        case COL_FACTOR_DEFAULT:
          return SetRoofingFactorDefault;
        case COL_FAVORITE:
          return Favorite;
      }

      throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
    }

    public override string[] ColumnKeys
    {
      get { return _keyColumns; }
    }
  }
}
