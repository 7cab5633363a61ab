/*
 * Declares a factory with an optional resources root that builds image resources from an image
 * name and raw bytes.
 */
using Core.Sys.Functional;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.WebResources
{
    public interface IWebResourceFactory
    {
        Option<string> ResourcesRoot { get; }
        ImageResource MakeImageResource(string imageName, byte[] image);
    }
}
