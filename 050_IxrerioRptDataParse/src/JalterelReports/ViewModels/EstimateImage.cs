/*
 * Turns each image in the project document into a display record holding its type name, a caption
 * converted from RTF to plain text, and an image resource's address. Images with an attachment
 * file name are loaded synchronously from the estimate and registered under a name made from the
 * image ID and type. Images without one get the shared failed resource.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels {
  using System.Collections.Generic;
  using System.Linq;
  using Busi.EstimateData;
  using WebResources;
  using Jalterel.Core.Calculations;
  using Jalterel.Core.Project.ProjDoc;
  using Ixrerio.Data.ProjDoc;
  using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators;
  using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Taxes;
  using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Fees;
  using Fee = Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Fee;
  using Jalterel.Core.Project;

  public class EstimateImage {
    public string ImageName { get; }
    public string Caption { get; }
    public string ImageSrc { get; }

    EstimateImage(string imageName, string caption, ImageResource imageResource) {
      ImageName = imageName;
      Caption = caption;
      // AbsoluteUri needs Src to be an absolute Uri; a relative one throws
      // InvalidOperationException.
      ImageSrc = imageResource.Src.AbsoluteUri;
    }

    internal static IEnumerable<EstimateImage> GetEstimateImages(IWebResourceFactory resourceFactory,
                                                                 EstData estData) {
      // The result is lazy, so attachments are loaded and resources made again each time it is
      // enumerated.
      return ((ProjectDoc)estData.EstimateDoc).Images.Items.Select(
        (IProjImageDoc image) => new EstimateImage(
          image.Type,
          RtfParser.PlainTextFromRtf(image.Desc),
          MakeImageResource(resourceFactory, estData, image)));
    }

    static ImageResource MakeImageResource(IWebResourceFactory resourceFactory, EstData estData, IProjImageDoc image) {
      if (image.ImageReference.XssFileName != null) {
        var imageBytes = estData.GetAttachmentSync(image.ImageReference.XssFileName);
        // An image with ID 7 and type Front is named 7(Front).jpg.
        return resourceFactory.MakeImageResource($"{image.ID}({image.Type}).jpg", imageBytes);
      }
      return ImageResource.FailedImageResource;
    }
  }
}
