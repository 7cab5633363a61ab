using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Provides structure for the various types of 'Supervisor Events' used in PRIME, including
  /// the "Select Depot for Quick Import into ProjPL" wizard page.  Functions just as
  /// an easy to use container; there are no complex methods or calculations to be found.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class SupEv
  {
    [ExcelField(ExcelFormatType.String)]
    public string SptCode { get { return _code; } set { _code = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Description { get { return _desc; } set { _desc = value; } }
    /// <summary>
    /// Held in percentage points and divided by 100 on export.
    /// </summary>
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double Percent { get { return _percent; } set { _percent = value; } }

    /// <summary>
    /// The values are stored as given.
    /// </summary>
    public SupEv(string code, string desc, double percent) 
    {
      _code = code;
      _desc = desc;
      _percent = percent;
    }

    private string _code;
    private string _desc;
    private double _percent;
  }
}
