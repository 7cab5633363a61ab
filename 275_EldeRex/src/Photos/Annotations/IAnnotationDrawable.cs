using Android.Graphics;

namespace EldeRex.Photos.Annotations
{
    /// <summary>
    /// One annotation shape drawn over a photo.
    /// </summary>
    public interface IAnnotationDrawable
    {
        /// <summary>
        /// Extends the shape to the given point while it is being drawn.
        /// </summary>
        void Update(PointF p);
        void Draw(Canvas c);

        // The offset to origin is used to find the origin (pivot) for scaling the path
        void Scale(float XScale, float YScale, float XOffsetToOrigin, float YOffsetToOrigin, float newXOffsetToOrigin, float newYOffsetToOrigin);
    }
}
