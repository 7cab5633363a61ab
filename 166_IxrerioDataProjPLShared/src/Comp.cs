namespace Ixrerio.Data.ProjPLShared
{
  using System;
  using Core.Sys;

  /// <summary>
  /// Provides structure for the various types of 'Components' used in ProjPL, including
  /// the "Select Depot for Quick Import into ProjPL" wizard page.  Functions just as an easy 
  /// to use container; there are no complex methods or calculations to be found.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class Comp
  {
    /// <summary>
    /// Only these three fields are held, and all of them are exported.
    /// </summary>
    [ExcelField(ExcelFormatType.String)]
    public string CmpCode { get { return _code; } set { _code = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Description { get { return _desc; } set { _desc = value; } }
    /// <summary>
    /// The price is shown with three decimal places, one more than the money columns in CatItem and
    /// SmItem.
    /// </summary>
    [ExcelField(ExcelFormatType.Currency, DecimalPlaces = 3)]
    public double Price { get { return _price; } set { _price = value; } }

    public Comp(string code, string desc, double price)
    {
      _code = code;
      _desc = desc;
      _price = price;
    }

    private string _code;
    private string _desc;
    private double _price;
  }
}
