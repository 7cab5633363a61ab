namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels {
  using System.Collections.Generic;
  using System.Linq;
  using System.Text.RegularExpressions;
  using Core.Sys;
  using WebResources;
  using Jalterel.Core.Project;

  public class CompanyHeader {
    /// <summary>
    /// Initializes a new instance of the <see cref="CompanyHeader"/> class
    /// from the given company header.
    /// </summary>
    /// <param name="resourceFactory">Our web resource factory.</param>
    /// <param name="companyHeader">The CompanyHeader object to show.</param>
    public CompanyHeader(IWebResourceFactory resourceFactory, ICompanyHeaderDoc companyHeader) {
      // A null header leaves the image and name null and the info lines empty.
      if (companyHeader == null) {
        InfoLines = Enumerable.Empty<string>();
        return;
      }

      if (companyHeader.Image != null) {
        var webResource = resourceFactory.MakeImageResource("companyHeader.jpg", companyHeader.Image);
        // A failed image still sets ImageSrc to a non-null text, so the header is not counted as
        // empty.
        ImageSrc = webResource == ImageResource.FailedImageResource
          ? "failed to create image resource"
          : webResource.Src.ToString();
      }

      CompanyName = companyHeader.Name;
      // Splits on the platform newline; info saved with other line endings stays on one line.
      InfoLines = !string.IsNullOrEmpty(companyHeader.Info)
        ? Regex.Split(companyHeader.Info, System.Environment.NewLine)
        : Enumerable.Empty<string>();
    }

    public string ImageSrc { get; }
    public string CompanyName { get; }
    public IEnumerable<string> InfoLines { get; }

    /// <summary>
    /// Returns true if the header contains no information to show.
    /// </summary>
    public bool IsEmpty {
      // Empty only when there is no image, no name and no info lines.
      get { return ImageSrc == null && string.IsNullOrEmpty(CompanyName) && !InfoLines.Any(); }
    }
  }
}
