using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Provides structure for the various types of 'Labor Burden Taxable Amount' 
  /// (FICA[DC, SS], SUI, and Medicare), or LBTax items used in ProjPL, including the "Select Depot 
  /// for Quick Import into ProjPL" wizard page. Functions just as an easy to use container; 
  /// there are no complex methods or calculations to be found.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class LBTax
  {
    [ExcelField(ExcelFormatType.String)]
    public string LBType { get { return _lbType; } set { _lbType = value; } }
    /// <summary>
    /// LBRate is held in percentage points and divided by 100 when exported.
    /// </summary>
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double LBRate { get { return _lbRate; } set { _lbRate = value; } }

    /// <summary>
    /// Both values are stored exactly as passed.
    /// </summary>
    public LBTax(string lbType, double lbRate) 
    {
      _lbType = lbType;
      _lbRate = lbRate;
    }

    private string _lbType;
    private double _lbRate;
  }
}
