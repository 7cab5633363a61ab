/*
 * Used when no resource folder could be made. It reports no root and answers every image request
 * with the shared failed image.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.WebResources
{
    using Core.Sys.Functional;

    public class FailedWebResourceFactory : IWebResourceFactory
    {
        public Option<string> ResourcesRoot => Option<string>.None();

        public ImageResource MakeImageResource(string imageName, byte[] image)
        {
            return ImageResource.FailedImageResource;
        }
    }
}
