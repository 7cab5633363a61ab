/*
 * Pairs a unit code with its description, both settable and exported to Excel as strings. The
 * constructor stores the values as given, without checking for null or empty input.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// A unit code 'Code' and Description
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class Unit
  {
    [ExcelField(ExcelFormatType.String)]
    public string Code { get { return _code; } set { _code = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Desc { get { return _desc; } set { _desc = value; } }

    public Unit(string code, string desc) 
    {
      _code = code;
      _desc = desc;
    }

    private string _code;
    private string _desc;
  }
}
