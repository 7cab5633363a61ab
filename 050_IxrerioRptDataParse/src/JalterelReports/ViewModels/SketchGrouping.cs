/*
 * Holds the thumbnail shown for a sketch grouping.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels {
  public class SketchGrouping {
    public SketchGroupingThumbnail Thumbnail { get; set; }
  }
}
