namespace Ixrerio.Data.ProjPLShared
{
  using System;
  using Core.Sys;

  /// <summary>
  /// Provides structure for the various types of 'Burden' used in ProjPL, including
  /// the "Select Depot for Quick Import into ProjPL" wizard page.  Functions just as
  /// an easy to use container; there are no complex methods or calculations to be found.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class Burden
  {
    public string Code { get; private set; }
    public string Description { get; private set; }
    [ExcelField(ExcelFormatType.String)]
    public string LaborType { get { return GetLaborType(Code, Description); } }

    /// <summary>
    /// Div100 is set because the rates are held as percentage numbers, for example 7.5 rather than
    /// 0.075.
    /// </summary>
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double FBRate { get { return _fbRate; } set { _fbRate = value; } }
    [ExcelField(ExcelFormatType.Currency)]
    public double FBAmt { get { return _fbAmt; } set { _fbAmt = value; } }
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double WCRate { get { return _wcRate; } set { _wcRate = value; } }
    [ExcelField(ExcelFormatType.Currency)]
    public double WCAmt { get { return _wcAmt; } set { _wcAmt = value; } }
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double GLRate { get { return _glRate; } set { _glRate = value; } }
    public int ComponentID { get; private set; }

    /// <summary>
    /// Accumulated tax (FICA[DC,SS], SUI, Medicare, etc.)
    /// </summary>
    public double BurdenTaxAccum { get; private set; }
    [ExcelField(ExcelFormatType.String)]
    public string TotalBurden
    {
      get
      {
        // When a tax delegate was supplied it is called on every read, so the total follows the
        // current taxes; otherwise the stored BurdenTaxAccum is used.
        double taxes = (GetLBTax == null) ? BurdenTaxAccum : GetLBTax();
        // Rates are summed as plain percentage points, and the flat amounts are kept apart. For
        // example, taxes 7.65, FB 10, WC 3.2 and GL 1.5 give "22.350% + $X".
        double burden = (taxes + _fbRate + _wcRate + _glRate);
        // The {1:c2} part uses the current culture's currency symbol, so the exported text depends
        // on the machine's locale.
        return String.Format("{0:n3}% + {1:c2}", burden, (_fbAmt + _wcAmt));
      }
    }

    /// <summary>
    /// Gets the accumulated taxes for a particular Prime labor burden code
    /// </summary>
    /// <returns>The total tax as a percentage</returns>
    public delegate double GetLBTaxDelegate();
    private GetLBTaxDelegate GetLBTax;

    public static string GetLaborType(string code, string desc)
    {
      // Gives the bare code when the description is null or empty, otherwise "code (desc)". A null
      // code with a description gives " (desc)".
      return String.IsNullOrEmpty(desc)
        ? code
        : code + " (" + desc + ")";
    }

    /// <summary>
    /// Leaves ComponentID at 0 and BurdenTaxAccum at 0. TotalBurden depends on getLBTax unless it
    /// is null.
    /// </summary>
    public Burden(GetLBTaxDelegate getLBTax, string code, string desc, double fbRate, double fbAmt, double wcRate, double wcAmt, double glRate) 
    {
      GetLBTax = getLBTax;
      Code = code;
      Description = desc;
      _fbRate = fbRate;
      _fbAmt = fbAmt;
      _wcRate = wcRate;
      _wcAmt = wcAmt;
      _glRate = glRate;
    }
    /// <summary>
    /// Leaves the delegate null, so TotalBurden uses the burdenTaxAccum passed here.
    /// </summary>
    public Burden(int cmpID, string code, string desc, double fbRate, double fbAmt, double wcRate, double wcAmt, double glRate, double burdenTaxAccum) 
    {
      ComponentID = cmpID;
      Code = code;
      Description = desc;
      _fbRate = fbRate;
      _fbAmt = fbAmt;
      _wcRate = wcRate;
      _wcAmt = wcAmt;
      _glRate = glRate;
      BurdenTaxAccum = burdenTaxAccum;
    }

    private double _fbRate;
    private double _fbAmt;
    private double _wcRate;
    private double _wcAmt;
    private double _glRate;
  }
}
