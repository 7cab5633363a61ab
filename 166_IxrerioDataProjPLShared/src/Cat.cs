using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Provides structure for the various types of 'Calculation Assumptions Types' (Cats)
  /// used in ProjPL, including the "Select Depot for Quick Import into ProjPL" wizard page. 
  /// Functions just as an easy to use container; there are no complex methods or calculations
  /// to be found.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class Cat
  {
    /// <summary>
    /// Only CatCode and Description are exported. The flags and the int columns are not.
    /// </summary>
    [ExcelField(ExcelFormatType.String)]
    public string CatCode { get { return _code; } set { _code = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Description { get { return _desc; } set { _desc = value; } }
    public bool OP { get { return _op; } set { _op = value; } }
    public bool Taxable { get { return _taxable; } set { _taxable = value; } }
    public bool Ignore { get { return _ignore; } set { _ignore = value; } }
    /// <summary>
    /// Labor, Material and Equipment are plain ints. This class gives no range or meaning for them.
    /// </summary>
    public int Labor { get { return _lab; } set { _lab = value; } }
    public int Material { get { return _mat; } set { _mat = value; } }
    public int Equipment { get { return _equ; } set { _equ = value; } }

    /// <summary>
    /// The values are stored as given and nothing is checked, so null codes are possible.
    /// </summary>
    public Cat(string code, string desc, bool op, bool taxable, bool ignore, int labor, int material, int equipment)
    {
      _code = code;
      _desc = desc;
      _op = op;
      _taxable = taxable;
      _ignore = ignore;
      _lab = labor;
      _mat = material;
      _equ = equipment;
    }

    private string _code;
    private string _desc;
    private bool _op;
    private bool _taxable;
    private bool _ignore;
    private int _lab;
    private int _mat;
    private int _equ;
  }
}
