using System;
using System.Linq;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Provides structure for the various types of 'Labor Minimum' items used in Prime,
  /// i.e., a labor minimumm item has a code (made from the category and selector).
  /// <seealso cref="LabMin"/>
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class LabMinItem
  {
    [NotNull]
    public string Category { get { return _cat; } set { _cat = value; } }
    [NotNull]
    public string Selector { get { return _sel; } set { _sel = value; } }
    /// <summary>
    /// Worked out from Category and Selector on each read, so it has no setter.
    /// </summary>
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string Code { get { return Item.BuildCode(_cat, _sel); } }
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string Unit { get { return _unit; } set { _unit = value; } }
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string Description { get { return _desc; } set { _desc = value; } }
    [ExcelField(ExcelFormatType.Currency)]
    public double Price { get { return _price; } set { _price = value; } }

    /// <summary>
    /// The parameters are marked NotNull but are not checked.
    /// </summary>
    public LabMinItem([NotNull] string cat, [NotNull] string sel, [NotNull] string unit, [NotNull] string description, double price)
    {
      _cat = cat;
      _sel = sel;
      _unit = unit;
      _desc = description;
      _price = price;
    }

    /// <summary>
    /// All strings start empty, so Code is built from two empty parts, and Price is 0.
    /// </summary>
    public LabMinItem()
    {
      _cat = "";
      _sel = "";
      _unit = "";
      _desc = "";
    }

    private string _cat;
    private string _sel;
    private string _unit;
    private string _desc;
    private double _price;
  }
}
