using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The image list of the document.
    /// </summary>
    public interface IImagesDoc : ICollectionDoc<IImageDoc>
    {
    }
}
