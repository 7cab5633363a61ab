/*
 * Holds one sales tax line: its name, base amount, rate and resulting amount. For Excel, the rate
 * is exported as a three-decimal percentage divided by 100 and the money fields as currency.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Subset of SalesTax structure (used by Project.GetPLTaxes)
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class SmSalesTax
  {
    [ExcelField(ExcelFormatType.String)]
    public string Name { get { return _name; } set { _name = value; } }
    /// <summary>
    /// Base is a monetary amount here, while Base on SalesTax is a string.
    /// </summary>
    [ExcelField(ExcelFormatType.Currency)]
    public double Base { get { return _base; } set { _base = value; } }
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double Rate { get { return _rate; } set { _rate = value; } }
    [ExcelField(ExcelFormatType.Currency)]
    public double Amount { get { return _amt; } set { _amt = value; } }

    public SmSalesTax(string name, double taxbase, double rate, double amt)
    {
      _name = name;
      _base = taxbase;
      _rate = rate;
      _amt = amt;
    }

    private string _name;
    private double _base;
    private double _rate;
    private double _amt;
  }
}
