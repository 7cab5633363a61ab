using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Jalterel.Core.Report.Imaging
{
    /// <summary>
    /// Re-purposing for Android's CanvasArtist class, which is used to paint multi-user annotations on photos in the "Group Lab"
    /// </summary>
    public class Annotation
    {
        // From Android's Annotation class constant
        public const int ANNOTATION_BORDER_WHITE_SPACE = 100;

        /// <summary>
        /// Return a "combined" image from the Photo's data bytes and AdjSketchImgBytes (annotations)
        /// </summary>
        /// <param name="imageBytes"></param>
        /// <param name="annotationImageBytes"></param>
        public static Bitmap CombineImageWithAnnotation(byte[] imageBytes, byte[] annotationImageBytes)
        {
            // The image stream stays open for the image's lifetime because GDI+ may read from it
            // lazily; the copy made below no longer needs it.
            using (MemoryStream imageData = new MemoryStream(imageBytes, false))
            {
                using (Image image = Image.FromStream(imageData, true))
                {
                    // No annotations? Return just the image
                    if (annotationImageBytes == null)
                    {
                        // Copying into a new Bitmap detaches the result from the stream and the
                        // Image that the using blocks dispose.
                        return new Bitmap(image);
                    }

                    using (MemoryStream annotationData = new MemoryStream(annotationImageBytes, false))
                    {
                        // Load the annotation image
                        using (Image annotation = Image.FromStream(annotationData, true))
                        {
                            // Create blank Image that's the same size as the annotation
                            Bitmap bmp = new Bitmap(annotation.Width, annotation.Height);

                            // The canvas takes the annotation's size, so the annotation is
                            // expected to already include the border. For example, a 800x600 photo
                            // with a 100 border needs a 1000x800 annotation to show in full; a
                            // smaller annotation clips the photo.
                            using (var gfx = Graphics.FromImage(bmp))
                            {
                                // Clear it with a white background
                                gfx.Clear(Color.White);

                                // Add the image with white space border around it
                                Rectangle imageRect = new Rectangle(ANNOTATION_BORDER_WHITE_SPACE, ANNOTATION_BORDER_WHITE_SPACE,
                                                        image.Width, image.Height);
                                // Unscaled draw keeps photo pixels one-to-one with the annotation
                                // coordinates; any part past the canvas edge is cut off rather
                                // than shrunk.
                                gfx.DrawImageUnscaledAndClipped(image, imageRect);

                                // Add on the annotations
                                gfx.DrawImageUnscaledAndClipped(annotation, new Rectangle(0, 0, bmp.Width, bmp.Height));
                                // Drawing order matters: the annotation goes last so its strokes
                                // sit on top of the photo.
                                gfx.Flush();
                            }

                            // Ownership passes to the caller, who must dispose the returned
                            // Bitmap.
                            return bmp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the bytes for a combined image from the Photo's data and AdjSketchImgBytes
        /// </summary>
        /// <param name="imageBytes"></param>
        /// <param name="annotationImageBytes"></param>
        public static byte[] GetAnnotatedImageBytes(byte[] imageBytes, byte[] annotationImageBytes)
        {
            // Null or empty photo data yields null instead of an exception from image decoding; a
            // null annotation still returns the plain photo.
            if (imageBytes == null || imageBytes.Length == 0) return null;

            using (Image combinedImage = CombineImageWithAnnotation(imageBytes, annotationImageBytes))
            {
                using (MemoryStream outputData = new MemoryStream())
                {
                    // PNG keeps the result lossless regardless of the source format.
                    combinedImage.Save(outputData, ImageFormat.Png);
                    return outputData.ToArray();
                }
            }
        }
    }
}
