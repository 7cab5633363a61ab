using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Sketch
{
    /// <summary>
    /// The sketch underlay image list of the document.
    /// </summary>
    public interface ISketchUnderlayImagesDoc : ICollectionDoc<ISketchUnderlayImageDoc>
    {
    }
}
