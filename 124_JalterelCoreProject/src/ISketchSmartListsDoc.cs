using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The smart lists of the sketch.
    /// </summary>
    public interface ISketchSmartListsDoc : ICollectionDoc<ISmartListDoc>
    {
    }
}
