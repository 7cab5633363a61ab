using System;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Provides structure for the various types of 'Calculation Assumptions Type' items used in Prime,
  /// i.e., a Cat item has a code (really, the PARENTS CODE: cat) with actual items associated with it.
  /// Items reference an actual pricelist entry. THIS OBJECT IS NOT SET UP FOR MONETARY CALCULATIONS!! 
  /// <seealso cref="Cat"/>
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class CatItem
  {
    public string Category { get { return _cat; } set { _cat = value; } }
    public string Selector { get { return _sel; } set { _sel = value; } }
    /// <summary>
    /// Worked out on every read from Category and Selector, so it has no setter and changes
    /// whenever either one changes.
    /// </summary>
    [ExcelField(ExcelFormatType.String)]
    public string Code { get { return Item.BuildCode(_cat, _sel); } }
    [ExcelField(ExcelFormatType.String)]
    public string Description { get { return _desc; } set { _desc = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Unit { get { return _unit; } set { _unit = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string DefAct { get { return _act; } set { _act = value; } }
    [ExcelField(ExcelFormatType.Currency)]
    public double Price { get { return _price; } set { _price = value; } }

    /// <summary>
    /// Every field is stored exactly as passed, and null strings are not replaced.
    /// </summary>
    public CatItem(string cat, string sel, string description, string unit,
      string defAct, double price)
    {
      _cat = cat;
      _sel = sel;
      _unit = unit;
      _desc = description;
      _act = defAct;
      _price = price;
    }

    /// <summary>
    /// DefAct is not set here, so it stays null, unlike the other strings, and Price stays 0.
    /// </summary>
    public CatItem()
    {
      _cat = "";
      _sel = "";
      _unit = "";
      _desc = "";
    }

    private string _cat;
    private string _sel;
    private string _desc;
    private double _price;
    private string _unit;
    private string _act;
  }
}
