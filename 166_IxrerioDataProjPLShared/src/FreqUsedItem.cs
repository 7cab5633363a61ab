using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Contains the structure for the Prime 'Frequently Used Items' list. When a user has a
  /// pricelist open (or likely, any number of pricelists open), PRIME will keep track (in memory)
  /// of which pricelist items the user is navigating to.  When the Project List is accessed
  /// from the toolbar the user, if they have more than 1 pricelist open, is given this list
  /// to select from.
  /// <para>When the 'most used' list is selected, the back end takes all of the pricelist 
  /// items that the user has navigated to and creates a list of the 'most used'.</para>
  /// <para>This class is simply a container -- no business rules or complex functions are contained
  /// within it.</para>
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class FreqUsedItem
  {
    /// <summary>
    /// Count comes from the caller. Nothing here keeps it up to date or sorts by it.
    /// </summary>
    [ExcelField(ExcelFormatType.Number)]
    public int Count { get { return _count; } set { _count = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Cat { get { return _cat; } set { _cat = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Sel { get { return _sel; } set { _sel = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Desc { get { return _desc; } set { _desc = value; } }

    /// <summary>
    /// The values are stored as passed. Cat and Sel are not joined into a code here.
    /// </summary>
    public FreqUsedItem(int count, string cat, string sel, string desc)
    {
      _count = count;
      _cat = cat;
      _sel = sel;
      _desc = desc;
    }

    private int _count;
    private string _cat;
    private string _sel;
    private string _desc;
  }
}
