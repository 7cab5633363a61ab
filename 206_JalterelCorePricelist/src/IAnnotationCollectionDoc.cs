/*
 * Annotation list that also carries a rotation angle and a layer width and height.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IAnnotationCollectionDoc : ICollectionDoc<IAnnotationDoc>
    {
        double AngleOfRotation { get; set; }
        double LayerWidth { get; set; }
        double LayerHeight { get; set; }
    }
}
