/*
 * Adapts the sketch interface to WPF, where images move as WriteableBitmaps in a BoxedImage tagged
 * WpfWriteableBitmap. Debug visualization opens a non-modal Telerik window and also writes a PNG
 * file. ToRgbPlanes gives empty planes instead of throwing when the box is missing or of another
 * kind.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Controls;
using Core.Sys;

namespace Sketch.UI
{
   public class Asv2WpfInterface : AerialSketchDotNetInterface
   {
      public Asv2WpfInterface([NotNull] IHost host, bool useSegmenter)
         : base(host, useSegmenter)
      {
      }

      #region override methods
      public override void Visualize([CanBeNull] RgbPlanes image, [NotNull] string fileName)
      {
         var boxedImage = FromRgbPlanes(image);
         // This cast holds because FromRgbPlanes always wraps a WriteableBitmap.
         var imageSource = (WriteableBitmap)boxedImage.Image;
         var blockImage = new Image
         {
            Source = imageSource,
            Stretch = System.Windows.Media.Stretch.None
         };
         var window = new RadWindow
         {
            Content = blockImage,
            Header = fileName ?? "Visual"
         };
         // Show returns at once, so the PNG below is written while the window stays open.
         window.Show();

         byte[] bytes = ImageBytes.RgbPlanesToCompressedBytesWpf(image, System.Drawing.Imaging.ImageFormat.Png);
         // The file name comes straight from fileName in a fixed folder.
         File.WriteAllBytes(string.Format(@"C:\dd\{0}.png", fileName), bytes);
      }
      public override void Visualize(Int32[][] image, int width, int height, string filename)
      {
      }
      public void VisualizeBitmapImage([CanBeNull] BitmapImage image, [CanBeNull] string name)
      {
         var blockImage = new Image
         {
            Source = image,
            Stretch = System.Windows.Media.Stretch.None
         };
         var window = new RadWindow
         {
            Content = blockImage
         };
         window.Show();
         // The header is set after Show, so the window may first appear untitled.
         window.Header = name ?? "Visual";
      }
      protected override RgbPlanes ToRgbPlanes([CanBeNull] BoxedImage boxedImage)
      {
         // A null box, a null image or a wrong tag all give empty 0 by 0 planes; the WinForms
         // version throws on a wrong tag.
         if (boxedImage == null || boxedImage.Image == null ||
            boxedImage.ImageType != BoxedImageTypes.WpfWriteableBitmap)
              return new RgbPlanes(0, 0);
         WriteableBitmap writeableBitmap = (WriteableBitmap)boxedImage.Image;
         RgbPlanes colorPlanes = ImageBytes.WriteableBitmapToRgbPlanesWpf(writeableBitmap);
         return colorPlanes;
      }

      protected override BoxedImage FromRgbPlanes([CanBeNull] RgbPlanes image)
      {
         var wbi = ImageBytes.ConvertRgbPlanesToWriteableBitmapWpf(image);
         return new BoxedImage(wbi, BoxedImageTypes.WpfWriteableBitmap);
      }


      /// <summary>
      /// JPEG bytes tagged ByteArray are not turned back into planes by ToRgbPlanes, which only
      /// reads WriteableBitmaps.
      /// </summary>
      protected override BoxedImage BytesFromRgbPlanes(RgbPlanes image)
      {
         return new BoxedImage(
            ImageBytes.RgbPlanesToCompressedBytesWpf
               (image, System.Drawing.Imaging.ImageFormat.Jpeg),
               BoxedImageTypes.ByteArray
            );
      }

      protected override BoxedImage FromIntArray(int[][] image)
      {
         return null;
      }

      protected override BoxedImage ConvertByteArrayToBoxedImage(byte[] imageBytes)
      {
         // The decoded source is copied into a WriteableBitmap so that ToRgbPlanes accepts it.
         var bitmap = ImageBytes.ConvertByteArrayToBitmapSourceWpf(imageBytes);
         var wb = new WriteableBitmap(bitmap);
         return new BoxedImage(wb, BoxedImageTypes.WpfWriteableBitmap);
      }
      #endregion override methods
   }
}
