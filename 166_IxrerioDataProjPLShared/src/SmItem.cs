/*
 * Carries an item code, activity, description and price as a slimmer form of CatItem. Unlike
 * CatItem, it stores the code as one string instead of building it from a category and selector on
 * each read.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Subset of CatItem structure
  /// <seealso cref="CatItem"/>
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class SmItem
  {
    [ExcelField(ExcelFormatType.String)]
    public string ItemCode { get { return _itemCode; } set { _itemCode = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Activity { get { return _activity; } set { _activity = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Description { get { return _desc; } set { _desc = value; } }
    [ExcelField(ExcelFormatType.Currency)]
    public double Price { get { return _price; } set { _price = value; } }

    public SmItem(string itemCode, string activity, string description, double price)
    {
      _itemCode = itemCode;
      _activity = activity;
      _desc = description;
      _price = price;
    }
    /// <summary>
    /// The strings start empty rather than null. Price keeps the double default of zero.
    /// </summary>
    public SmItem()
    {
      _itemCode = "";
      _activity = "";
      _desc = "";
    }

    private string _itemCode;
    private string _activity;
    private string _desc;
    private double _price;
  }
}
