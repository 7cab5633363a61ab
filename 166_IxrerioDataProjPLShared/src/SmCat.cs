/*
 * Pairs a category code with a description as a smaller form of Cat. ToString returns only the
 * code, so a string conversion or list display shows just the code.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Subset of Cat structure (used by ExcelCatDBAccess.DBGetCatList).
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class SmCat
  {
    [NotNull]
    [ExcelField(ExcelFormatType.String)]
    public string CatCode { get { return _code; } set { _code = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Description { get { return _desc; } set { _desc = value; } }

    public override string ToString()
    {
      return _code;
    }

    public SmCat([NotNull] string code, string desc)
    {
      _code = code;
      _desc = desc;
    }
    /// <summary>
    /// Both fields start as empty strings rather than null, so a default instance meets the NotNull
    /// mark on CatCode.
    /// </summary>
    public SmCat()
    {
      _code = "";
      _desc = "";
    }

    [NotNull] private string _code;
    private string _desc;
  }
}
