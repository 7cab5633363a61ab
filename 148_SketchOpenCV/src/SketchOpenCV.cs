/*
 * Inverts image colours and rotates images about their centre using System.Drawing, returning the
 * results as encoded byte arrays. InvertImage decodes the bytes, flips every channel byte in a
 * 24-bit copy and re-encodes the result as JPEG. GrabCutFromFile decodes the input, rotates it,
 * writes the rotated copy to a uniquely named PNG in the temp folder, builds its return value with
 * ConvertToStream, and deletes the temp file in a finally block. Errors inside GrabCutFromFile are
 * written to debug output rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Linq.Expressions;


using Core.Data;
using Core.Sys;

using Sketch.Interface;


namespace SketchOpenCV
{
    public class SketchOpenCV : ISketchOpenCV, ISketchInvertImage
    {
        public virtual byte[] InvertImage(byte[] imageBytes)
        {
            var imageArray = new byte[0];

            // A null input returns an empty array, but a zero-length array falls through to the
            // throw at the end.
            if (imageBytes == null)
            {
                return imageArray; // shortcut
            }

            if (imageBytes.Length > 0)
            {
                var image =
                  new Bitmap(Image.FromStream(new MemoryStream(imageBytes)));
                var rect = new Rectangle(0, 0, image.Width, image.Height);
                // Cloning to 24bpp makes every byte in the locked buffer exactly one colour
                // channel, so the byte-wise inversion below works whatever the source format was.
                image = image.Clone(rect, PixelFormat.Format24bppRgb);

                var imageData =
                  image.LockBits(rect, ImageLockMode.ReadWrite,
                    image.PixelFormat);
                var ptr = imageData.Scan0;
                // Stride can be negative for bottom-up bitmaps, and it includes row padding, so
                // the buffer covers whole padded rows; padding bytes are inverted too.
                int length = (Math.Abs(imageData.Stride) * image.Height);
                imageArray = new byte[length];
                System.Runtime.InteropServices.Marshal
                  .Copy(ptr, imageArray, 0, length);
                for (int i = 0; i < imageArray.Length; i++)
                {
                    // Each channel is mirrored within 0 to 255, for example 200 becomes 55 and 0
                    // becomes 255.
                    imageArray[i] = (byte)(255 - imageArray[i]);
                }
                // The changes must be copied back before UnlockBits, or the bitmap keeps its
                // original pixels.
                System.Runtime.InteropServices.Marshal
                  .Copy(imageArray, 0, ptr, length);

                image.UnlockBits(imageData);

                var output = new MemoryStream();
                image.Save(output, ImageFormat.Jpeg);
                return output.ToArray();
            }

            throw new NullReferenceException("GrabCut byte array is null");
        }


        public virtual byte[] GrabCutFromFile(int x, int y, int rectWidth,
            int rectHeight, double rotationAngle, byte[] imageBytes)
        {
            var fileName = String.Empty;
            var grab = new byte[0];
            if (imageBytes == null)
            {
                return grab; // shortcut
            }

            // The name is created before the try block so the finally block can delete the file
            // even if decoding or saving fails.
            fileName = CreateFileName();

            try
            {
                var image = ConvertByteArrayToImage(imageBytes);
                SaveImage(RotateImageByAngle(image, (float)rotationAngle), fileName);


                grab = ConvertToStream(image.Width, image.Height, grab);
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed here, so a failure returns whatever grab held at that
                // point, initially an empty array.
                Debug.WriteLine(ex.Message);
            }
            finally
            {
                if (fileName != null && System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                }
            }

            return grab;
        }

        private static void SaveImage(Image image, string fileName)
        {
            if (fileName == null)
            {
                throw new NullReferenceException("GrabCut file name is null");
            }

            if (image == null)
            {
                throw new NullReferenceException("GrabCut image is null");
            }

            image.Save(fileName);
        }

        static Bitmap RotateImageByAngle(Image oldBitmap, float angle)
        {
            if (oldBitmap == null) return new Bitmap(0, 0);


            // The pivot is the image centre, for example (320, 240) for a 640 by 480 image.
            float x = (float)(oldBitmap.Width * 0.5);
            float y = (float)(oldBitmap.Height * 0.5);


            return RotateImageByAngle(oldBitmap, angle, x, y);
        }

        static Bitmap RotateImageByAngle(Image oldBitmap, float angle, float x, float y)
        {
            if (oldBitmap == null)
            {
                return new Bitmap(0, 0);
            }
            // A zero angle skips drawing and returns a plain copy.
            if (SysMath.DoubleEQ(angle, 0d))
            {
                return new Bitmap(oldBitmap);
            }
            //create a new empty bitmap to hold rotated image
            var returnBitmap = new Bitmap(oldBitmap.Width, oldBitmap.Height);
            //make a graphics object from the empty bitmap
            var g = Graphics.FromImage(returnBitmap);
            //Put the rotation point in the center of the image
            g.TranslateTransform(x, y);
            //rotate the image
            g.RotateTransform(angle);
            //move the image back
            g.TranslateTransform(-x, -y);
            //draw passed in image onto graphics object
            g.DrawImage(oldBitmap, new PointF());
            // Copying the DPI keeps the rotated image the same physical size as the source.
            returnBitmap.SetResolution(oldBitmap.HorizontalResolution, oldBitmap.VerticalResolution);
            return returnBitmap;
        }
        
        private static string CreateFileName()
        {
            var tempPath = Paths.TempPath;
            var projName = "ASV2GCTemp";
            // A fresh GUID per call keeps concurrent calls from sharing a temp file.
            var fileName =
              Path.Combine(tempPath,
                String.Format("{0}{1}.png", projName, Guid.NewGuid().ToString()));
            return fileName;
        }

        private static byte[] ConvertToStream(int width, int height,
          byte[] bytes)
        {
            if (bytes == null)
            {
                return new byte[0];  // shortcut
            }

            // rgb is the byte offset of the current pixel and i is its pixel index.
            int rgb = 0;  // there are 24 bits in an rgb tuple
            var image = new Bitmap(width, height);
            int byteCount = bytes.Length;

            int i = 0;
            while (rgb < byteCount)
            {
                // Bytes are read as blue, green, red triples and reordered into Color.FromArgb's
                // red, green, blue arguments; the length must be a multiple of three or the last
                // read goes out of range.
                var c = Color.FromArgb(bytes[rgb + 2],
                  bytes[rgb + 2 - 1], bytes[rgb]);
                // Pixels fill row by row with no row padding; with width 4, pixel 5 lands at (1,
                // 1).
                image.SetPixel((i % width), (i / width), c);
                i++;
                rgb += 3;
            }
            var output = new MemoryStream();
            image.Save(output, ImageFormat.Png);
            return output.ToArray();
        }

        private static Image ConvertByteArrayToImage(byte[] bytes)
        {
            // Both null and empty input reach the same NullReferenceException.
            if (bytes != null && bytes.Length > 0)
            {
                return
                  Image.FromStream(new MemoryStream(bytes));
            }
            else
            {
                throw new NullReferenceException("GrabCut byte array is null");
            }
        }

        private static void CleanupImage(string fileName)
        {
            if ((fileName != null) && System.IO.File.Exists(fileName))
            {
                System.IO.File.Delete(fileName);
            }
        }

    }
}
