/*
 * Factory that builds an annotation drawable from color, tool size and starting point; because it
 * is IParcelable, it can be written into Android parcels.
 */
using Android.Graphics;
using Android.OS;

namespace EldeRex.Photos.Annotations
{
    public interface IAnnotationFactory : IParcelable
    {
        IAnnotationDrawable CreateAnnotation(Color color, int toolSize, PointF startingPoint);
    }
}
