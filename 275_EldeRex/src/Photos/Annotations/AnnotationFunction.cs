/*
 * Maps a coordinate between frames: subtract the old origin, multiply by the scale, add the new
 * origin; for example, (300-500)*2+400 gives 0.
 */
namespace EldeRex.Photos.Annotations
{
    internal static class AnnotationFunction
    {
        public static float Scale(float p, float scale, float offsetToOrigin, float newOffsetToOrigin)
        {
            p -= offsetToOrigin;
            p *= scale;
            p += newOffsetToOrigin;
            return p;
        }

        public static float Scale(float p, float scale)
        {
            p *= scale;
            return p;
        }
    }
}
