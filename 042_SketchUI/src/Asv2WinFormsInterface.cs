/*
 * Adapts the sketch interface to WinForms by turning RGB planes, int arrays and encoded bytes into
 * System.Drawing bitmaps and back, each wrapped in a BoxedImage tagged with its kind. Debug
 * visualization saves PNG files, and BytesFromRgbPlanes gives JPEG bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Sketch.Busi;
using Sketch.Busi.Render2D;
using Sketch.UI.Controls;
using Sketch.Interface;
using Sketch.Sys;
using Core.Sys;

namespace Sketch.UI
{
   #region class Asv2WinFormsInterface
   public sealed class Asv2WinFormsInterface : AerialSketchDotNetInterface
   {
      #region constructor
      public Asv2WinFormsInterface([NotNull] IHost iHost, bool useSegmenter)
         : base(iHost, useSegmenter)
      {
      }
      #endregion constructor

      #region public methods
      /// <summary>
      /// Writes the planes as a PNG named after fileName into a fixed folder; fileName is used
      /// unescaped, so path characters in it change where the file goes.
      /// </summary>
      public static void StaticVisualize([NotNull] RgbPlanes image, [NotNull] string fileName)
      {
         Bitmap bitmap = ImageBytes.ConvertRgbPlanesToBitmapWinForms(image);
         bitmap.Save(string.Format(@"C:\dd\{0}.png", fileName), ImageFormat.Png);
      }
      #endregion public methods

      #region override methods
      /// <summary>
      /// The instance override only forwards to the static helper, so both save the same way.
      /// </summary>
      public override void Visualize([NotNull] RgbPlanes image, [NotNull] string fileName)
      {
         StaticVisualize(image, fileName);
      }
      /// <summary>
      /// The width and height arguments are not used; the bitmap size comes from the array itself.
      /// </summary>
      public override void Visualize(Int32[][] image, int width, int height, string filename)
      {
         Bitmap bitmap = ImageBytes.ConvertIntArraryToBitmapWinForms(image);
         bitmap.Save(string.Format(@"C:\dd\{0}.png", filename), ImageFormat.Png);
      }
      /// <summary>
      /// Decodes the encoded bytes into an image and tags it as a drawing bitmap, which is the only
      /// kind ToRgbPlanes accepts.
      /// </summary>
      protected override BoxedImage ConvertByteArrayToBoxedImage(byte[] imageBytes)
      {
         Image img = ImageHelper.ConvertByteArrayToImage(imageBytes);
         return new BoxedImage(img, BoxedImageTypes.DrawingBitmap);
      }
      [NotNull]
      protected override RgbPlanes ToRgbPlanes([CanBeNull] BoxedImage image)
      {
         // A null image gives empty 0 by 0 planes instead of an error.
         if (image == null) return new RgbPlanes(0, 0);
         // Any other tag throws, for example a ByteArray box from BytesFromRgbPlanes.
         if (image.ImageType != BoxedImageTypes.DrawingBitmap)
            throw new ArgumentException("Expected System.Drawing.Bitmap in image.");
         var newRgb = ImageBytes.ConvertBitmapToRgbPlanesWinForms((Bitmap)image.Image);
         return newRgb;
      }

      [NotNull]
      protected override BoxedImage FromRgbPlanes([NotNull] RgbPlanes planes)
      {
         return new BoxedImage(ImageBytes.ConvertRgbPlanesToBitmapWinForms(planes), BoxedImageTypes.DrawingBitmap);
      }

      /// <summary>
      /// Returns JPEG-compressed bytes tagged ByteArray, so the result cannot go back through
      /// ToRgbPlanes.
      /// </summary>
      protected override BoxedImage BytesFromRgbPlanes(RgbPlanes planes)
      {
         return new BoxedImage(
            ImageBytes.ConvertRgbPlanesToCompressedBytes(planes, ImageFormat.Jpeg),
             BoxedImageTypes.ByteArray
            );
      }
      protected override BoxedImage FromIntArray(Int32[][] image)
      {
         return new BoxedImage(ImageBytes.ConvertIntArraryToBitmapWinForms(image), BoxedImageTypes.DrawingBitmap);
      }
      #endregion override methods
   }
   #endregion class Asv2WinFormsInterface
}
