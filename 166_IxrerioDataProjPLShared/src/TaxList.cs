using System;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Provides structure for the various 'Tax List's used in ProjPL, including
  /// the "Select Depot for Quick Import into ProjPL" wizard page.  Functions just as
  /// an easy to use container; there are no complex methods or calculations to be found.
  /// <para>Tax Lists are Tax item collections.  For example, the 'State of Oregon' tax list
  /// could contain the 'State Sales Tax' and the 'Lane County Tax' tax items.</para>
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class TaxList
  {
    [ExcelField(ExcelFormatType.String)]
    public string Name { get { return _name; } set { _name = value; } }
    /// <summary>
    /// Items is a single string, not a collection, and this class does not split it.
    /// </summary>
    [ExcelField(ExcelFormatType.String)]
    public string Items { get { return _items; } set { _items = value; } }

    /// <summary>
    /// Both strings are stored exactly as given.
    /// </summary>
    public TaxList(string name, string items)
    {
      _name = name;
      _items = items;
    }

    private string _name;
    private string _items;
  }
}
