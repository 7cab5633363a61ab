/*
 * Holds a labor minimum's category, selector, description and ID as a subset of LabMin, without
 * the amount, OP or taxable fields. Key is rebuilt on every read from category and selector
 * through Item.BuildCode, so it follows any later change to either.
 */
using System;
using System.Linq;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Subset of LabMin structure (used by Pricelist.DBGetLabminList).
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class SmLabMin
  {
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string LbrMinCat { get { return _category; } set { _category = value; } }
    [ExcelField(ExcelFormatType.String)]
    [NotNull]
    public string Selector { get { return _selector; } set { _selector = value; } }
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string Description { get { return _description; } set { _description = value; } }
    [ExcelField(ExcelFormatType.String)]
    [NotNull]
    public string ID { get { return _id; } set { _id = value; } }
    [NotNull]
    public string Key { get { return Item.BuildCode(_category, _selector); } }

    /// <summary>
    /// Creates a SmLabMin object from the passed cat/sel.
    /// </summary>
    public SmLabMin([NotNull] string cat, [NotNull] string sel, [NotNull] string desc, string id)
    {
      _category = cat;
      _selector = sel;
      _description = desc;
      _id = id;
    }
    /// <summary>
    /// Category, selector and description start as empty strings. _id is not assigned here, so it
    /// stays null until ID is set.
    /// </summary>
    public SmLabMin()
    {
      _category = "";
      _selector = "";
      _description = "";
    }

    private string _category;
    private string _selector;
    private string _description;
    private string _id;
  }
}
