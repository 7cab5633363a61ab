using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Provides structure for the various types of 'Supervisor Events' (designated SptCode)
  /// labor price percentage override markups used in PRIME, including the "Select Depot for 
  /// Quick Import into ProjPL" wizard page.  Functions just as an easy to use container; there 
  /// are no complex methods or calculations to be found.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class SupEvLab
  {
    /// <summary>
    /// One row per SptCode, each with three percentage columns.
    /// </summary>
    [ExcelField(ExcelFormatType.String)]
    public string SptCode { get { return _code; } set { _code = value; } }
    /// <summary>
    /// All three rates are held in percentage points and divided by 100 when exported.
    /// </summary>
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double WithSC { get { return _withSC; } set { _withSC = value; } }
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double NoSC { get { return _noSC; } set { _noSC = value; } }
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double NewC { get { return _newC; } set { _newC = value; } }

    /// <summary>
    /// The values are stored without checks.
    /// </summary>
    public SupEvLab(string sptcode, double withsc, double nosc, double newc) 
    {
      _code = sptcode;
      _withSC = withsc;
      _noSC = nosc;
      _newC = newc;
    }

    private string _code;
    private double _withSC;
    private double _noSC;
    private double _newC;
  }
}
