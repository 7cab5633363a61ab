using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The proj image list of the document.
    /// </summary>
    public interface IProjImagesDoc : ICollectionDoc<IProjImageDoc>
    {
    }
}
