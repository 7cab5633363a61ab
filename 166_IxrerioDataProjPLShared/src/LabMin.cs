using System;
using System.Linq;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Allows working with a Prime Labor Minimum (for a particular whole Pricelist).
  /// It is a combination of a Labor Minimum Category and Selector.
  /// <seealso cref="Item" />
  /// <seealso cref="Category.LBRM" />
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class LabMin
  {
    /// <summary>
    /// These three fields are marked NotNull, but the setters and the constructor do not enforce
    /// it.
    /// </summary>
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string LbrMinCat { get { return _category; } set { _category = value; } }
    [ExcelField(ExcelFormatType.String)]
    [NotNull]
    public string Selector { get { return _selector; } set { _selector = value; } }
    /// <summary>
    /// Only Description may be null, which is why Excel export and any caller reading it has to
    /// handle null.
    /// </summary>
    [CanBeNull]
    [ExcelField(ExcelFormatType.String)]
    public string Description { 
      get { return _description; } 
      set { _description = value; } }
    /// <summary>
    /// OP is carried but not exported to Excel.
    /// </summary>
    public bool OP { get { return _op; } set { _op = value; } }
    public bool Taxable { get { return _taxable; } set { _taxable = value; } }
    /// <summary>
    /// Three decimal places, to match the Comp price format.
    /// </summary>
    [ExcelField(ExcelFormatType.Currency, DecimalPlaces = 3)]
    public double Amount { get { return _amount; } set { _amount = value; } }
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string ID { get { return _id; } set { _id = value; } }
    /// <summary>
    /// Worked out from category and selector on every read, so it changes if either setter is used.
    /// </summary>
    [NotNull]
    public string Key { get { return Item.BuildCode(_category, _selector); } }

    /// <summary>
    /// Creates a LabMin object from the passed cat/sel.  
    /// </summary>
    /// <param name="cat">Labor Minimum Category</param>
    /// <param name="sel">Labor Minimum Selector</param>
    /// <param name="desc">Description</param>
    /// <param name="amnt">The amount of the labor minimum.</param>
    /// <param name="op">Outside Prime (OP) flag (whether this labor minimum is subject to what type of OP calculation (the OP calculation doesn't effect labor minimmums but we carry the flag anyway -- so for some reason it's possible that pricelists do contain different OP values for the same labor minimum / Prime pricelist)</param>
    /// <param name="taxable"></param>
    public LabMin([NotNull] string cat, [NotNull] string sel, [CanBeNull] string desc, double amnt, bool op, bool taxable, string id)
    {
      _category = cat;
      _selector = sel;
      _description = desc;
      _amount = amnt;
      _op = op;
      _taxable = taxable;
      _id = id;
    }
 
    private string _category;
    private string _selector;
    private string _description;
    private double _amount;
    private bool _op;
    private bool _taxable;
    private string _id;
  }
}
