using System;
using System.Linq;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Busi {
  /// <summary>
  /// One row of the labor summary export, covering either a Trade or a BCType. Hours are kept
  /// unrounded and rounded to 2 places only when read for export.
  /// </summary>
  public class LaborSummaryComponent : IExcelExportable {
    #region Properties

    public int ID { get; set; }

    /// <summary>
    /// Display code for the current row, either a Trade or a BCType.
    /// </summary>
    public string DisplayCode { get; set; }

    /// <summary>
    /// Display description for the current row, either a Trade or a BCType.
    /// </summary>
    public string DisplayDesc { get; set; }

    /// <summary>
    /// Summed number of NormalHours from the PLC's created for this Trade/BCType.
    /// </summary>
    public double NormalHours { get; set; }

    /// <summary>
    /// Summed number of DirectHours from the PLC's created for this Trade/BCType.
    /// </summary>
    public double DirectHours { get; set; }

    /// <summary>
    /// NormalHours less DirectHours.
    /// </summary>
    public double SupportingEventHours {
      // This can go negative when DirectHours is greater than NormalHours. Nothing clamps it.
      get {
        return NormalHours - DirectHours;
      }
    }

    /// <summary>
    /// Single value computed by summing up the BSCHours from the PLC's
    /// created for this Trade/BCType.
    /// </summary>
    public double BSCHours { get; set; }

    /// <summary>
    /// Sum of the DirectHours, SupportingEventHours and BSCHours.
    /// </summary>
    public double TotalHours {
      get {
        // SupportingEventHours is NormalHours minus DirectHours, so this total works out to
        // NormalHours plus BSCHours. With Normal 10, Direct 6 and BSC 1.5 it gives 6 + 4 + 1.5 =
        // 11.5.
        return DirectHours + SupportingEventHours + BSCHours;
      }
    }
    #endregion

    public object GetColumnValue(string columnName) {
      switch (columnName) {
        case "TradeCode":
          return DisplayCode;
        case "Description":
          return DisplayDesc;
        case "DirectHours":
          return SysMath.Round(DirectHours, 2);
        case "SEHours":
          return SysMath.Round(SupportingEventHours, 2);
        case "BSCHours":
          return SysMath.Round(BSCHours, 2);
        case "TotalHours":
          return SysMath.Round(TotalHours, 2);
        // Column names that aren't listed give an empty string rather than null or an exception,
        // so those export cells come out blank.
        default:
          return "";
      }
    }
  }
}
