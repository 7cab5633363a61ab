namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels {
  using Busi.EstimateData;
  using Jalterel.Core.Project.Busi;
  using LaborMinimumVirtualizor = Jalterel.Core.Project.Busi.LaborMinimumVirtualizor;

  /// <summary>
  /// Makes a class that contains a few common bits that need to get passed around.
  /// </summary>
  public class EstimateBaggage {
    /// <summary>
    /// Null arguments are logged but still stored; callers must check the properties before use.
    /// </summary>
    public EstimateBaggage(LaborMinimumVirtualizor laborMinHelper, EstData estData) {
      if (laborMinHelper == null) {
        Logging.LogNullArgument("EstimateBaggage", "laborMinHelper");
      }
      if (estData == null) {
        Logging.LogNullArgument("EstimateBaggage", "estData");
      }
      LaborMinimumVirtualizor = laborMinHelper;
      EstData = estData;
    }

    public LaborMinimumVirtualizor LaborMinimumVirtualizor { get; }
    public EstData EstData { get; }
  }
}
