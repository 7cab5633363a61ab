using System;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Provides structure for the various types of 'Jurisdiction' used in PRIME, including
  /// the "Select Depot for Quick Import into ProjPL" wizard page.  Functions just as
  /// an easy to use container; there are no complex methods or calculations to be found.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class Jurisdiction
  {
    /// <summary>
    /// Only Name is exported, while the Default flag stays in memory.
    /// </summary>
    public bool Default { get { return _def; } set { _def = value; } }
    [ExcelField(ExcelFormatType.String)]
    public string Name { get { return _name; } set { _name = value; } }

    /// <summary>
    /// The values are stored without checks.
    /// </summary>
    public Jurisdiction(bool def, string name)
    {
      _def = def;
      _name = name;
    }

    private bool _def;
    private string _name;
  }
}
