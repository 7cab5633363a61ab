/*
 * Lists three ways of holding an image: raw bytes, system image, bitmap source.
 */
namespace Sketch.Sys
{
    public enum BoxedImageTypes
    {
        ByteArray,
        SystemImage,
        BitmapSource
    }
}
