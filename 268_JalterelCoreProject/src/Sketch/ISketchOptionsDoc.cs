/*
 * A collection of sketch option items with a settable sketch tags version.
 */
namespace Jalterel.Core.Project.Sketch
{
    public interface ISketchOptionsDoc : Jalterel.Core.Pricelist.ICollectionDoc<ISketchOptionItemDoc>
    {
        int SketchTagsVersion { get; set; }
    }
}
