namespace Ixrerio.Rpt.DataParse {
  using Jalterel.Core.Project;
  using Jalterel.Core.Report;

  /// <summary>
  ///   Class that determines the paper size of the PDF depending on the application region.
  /// </summary>
  public class PdfPageSize {
    /// <summary>
    ///   Returns the page size of the PDF from the static application region.
    /// </summary>
    /// <returns>The page size of the PDF.</returns>
    public static PageSize FromStaticApplicationRegion() {
      // Reads the region each time it is called, so a change to the application region shows up on
      // the next report.
      return FromApplicationRegion(Core.Data.ApplicationRegion.GetApplicationRegion());
    }

    /// <summary>
    ///   Returns the page size of the PDF from an application region.
    /// </summary>
    /// <param name="applicationRegionEnum">The application region to get the page size from.</param>
    /// <returns>The page size of the PDF.</returns>
    public static PageSize FromApplicationRegion(Core.Data.ApplicationRegionEnum applicationRegionEnum) {
      // Only the NorthAmerica region gets Letter paper; every other region, including any value added to the
      // enum later, falls through to A4.
      return applicationRegionEnum == Core.Data.ApplicationRegionEnum.NorthAmerica
        ? PageSize.Letter
        : PageSize.A4;
    }
  }
}
