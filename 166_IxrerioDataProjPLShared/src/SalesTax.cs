using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Provides structure for the various types of 'Sales Tax' used in ProjPL, including
  /// the "Select Depot for Quick Import into ProjPL" wizard page.  Functions just as
  /// an easy to use container; there are no complex methods or calculations to be found.
  /// TaxOP and Job are two of the more capricious values that are supported.
  /// </summary>
  public class SalesTax
  {
    /// <summary>
    /// These are static and shared by every instance. They must be set before TaxOP or Job is read.
    /// </summary>
    public static string[] OPChoices { get { return _opChoices; } set { _opChoices = value; } }
    public static string[] JobChoices { get { return _jobChoices; } set { _jobChoices = value; } }

    [ExcelField(ExcelFormatType.Number)]
    public int Order { get { return _order; } set { _order = value; } }
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string Name { get { return _name; } set { _name = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string RealName { get { return _realName; } set { _realName = value; } }
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string Base { get { return _base; } set { _base = value; } }
    /// <summary>
    /// Held as percentage points and divided by 100 on export.
    /// </summary>
    [ExcelField(ExcelFormatType.Percentage, DecimalPlaces = 3, Div100 = true)]
    public double Rate { get { return _rate; } set { _rate = value; } }
    [NotNull]
    public string Result { get { return _result; } set { _result = value; } }
    public int TaxType { get { return _taxType; } set { _taxType = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string TaxOP { get { return _opChoices[_taxType]; } }
    public int JobType { get { return _jobType; } set { _jobType = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Job
    {
      get
      {
        // Returns String.Empty when the choices are unset or JobType is too large. A negative
        // JobType still throws.
        return (_jobChoices != null && _jobType < _jobChoices.Length)
          ? _jobChoices[_jobType]
          : String.Empty;
      }
    }
    public int ItemsToTax 
    { get { return _items; } set { _items = value; } }
    public int TaxList 
    { get { return _list; } set { _list = value; } }

    /// <summary>
    /// The NotNull parameters are not checked, and TaxType is not checked against OPChoices here.
    /// </summary>
    public SalesTax(int order, [NotNull] string name, string realName, [NotNull] string taxbase, double rate,
      [NotNull] string result, int taxtype, int jobtype, int items, int list)
    {
      _order = order;
      _name = name;
      _realName = realName;
      _base = taxbase;
      _rate = rate;
      _result = result;
      _taxType = taxtype;
      _jobType = jobtype;
      _items = items;
      _list = list;
    }

    private static string[] _opChoices;
    private static string[] _jobChoices;
    private int _order;
    [NotNull]
    private string _name;
    private string _realName;
    [NotNull]
    private string _base;
    private double _rate;
    [NotNull]
    private string _result;
    private int _taxType;
    private int _jobType;
    private int _items;
    private int _list;
  }
}
