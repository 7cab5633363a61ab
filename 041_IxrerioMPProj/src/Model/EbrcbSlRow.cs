/*
 * Holds one grid row of five string cells addressed by column name. Each setter raises OnChange
 * with its column name only when the value differs. GetColVal reads the backing fields by the same
 * names.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model
{
  public class EbrcbSlRow : SmartListRow
  {
    public const string COL_STATE = "State";
    public const string COL_EBRCB = "EBRCB";
    public const string COL_FRAUD = "Fraud";
    public const string COL_SDCP = "SDCP";
    public const string COL_COUNTRY = "Country";
    /// <summary>
    /// Rows are keyed by State alone, and every row returns this same array from ColumnKeys.
    /// </summary>
    private static readonly string[] _keyColumns = { COL_STATE };

    #region COL_STATE
    [NotNull]
    string _state;
    [NotNull]
    public string State
    {
      get { return _state; }
      set
      {
        // String != is an ordinal comparison, so assigning an equal value raises no change
        // notification.
        if (value != _state)
        {
          _state = value;
          OnChange(COL_STATE);
        }
      }
    }
    #endregion

    #region COL_EBRCB
    [NotNull]
    string _eBRCB;
    [NotNull]
    public string EBRCB
    {
      get { return _eBRCB; }
      set
      {
        if (value != _eBRCB)
        {
          _eBRCB = value;
          OnChange(COL_EBRCB);
        }
      }
    }
    #endregion

    #region COL_FRAUD
    [NotNull]
    string _fraud;
    [NotNull]
    public string Fraud
    {
      get { return _fraud; }
      set
      {
        if (value != _fraud)
        {
          _fraud = value;
          OnChange(COL_FRAUD);
        }
      }
    }
    #endregion

    #region COL_SDCP
    [NotNull]
    string _sdcp;
    [NotNull]
    public string SDCP
    {
      get { return _sdcp; }
      set
      {
        if (value != _sdcp)
        {
          _sdcp = value;
          OnChange(COL_SDCP);
        }
      }
    }
    #endregion

    #region COL_COUNTRY
    [NotNull]
    string _country;
    [NotNull]
    public string Country
    {
      get { return _country; }
      set
      {
        if (value != _country)
        {
          _country = value;
          OnChange(COL_COUNTRY);
        }
      }
    }
    #endregion

    /// <summary>
    /// Fields start null, so each assignment here raises OnChange unless its argument is null.
    /// </summary>
    public EbrcbSlRow(
      [NotNull] string state, 
      [NotNull] string eBRCB,
      [NotNull] string fraud,
      [NotNull] string sdcp,
      [NotNull] string country)
    {
      State = state;
      EBRCB = eBRCB;
      Fraud = fraud;
      SDCP = sdcp;
      Country = country;
    }

    /// <summary>
    /// Column names are matched case-sensitively, e.g. "State" returns _state while "state" falls
    /// through to the ArgumentException.
    /// </summary>
    public override object GetColVal(string columnName)
    {
      switch (columnName)
      {
        case COL_STATE:
          return _state;
        case COL_EBRCB:
          return _eBRCB;
        case COL_FRAUD:
          return _fraud;
        case COL_SDCP:
          return _sdcp;
        case COL_COUNTRY:
          return _country;
      }

      throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
    }

    public override string[] ColumnKeys
    {
      get { return _keyColumns; }
    }
  }
}
