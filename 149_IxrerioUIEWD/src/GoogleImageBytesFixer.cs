namespace Ixrerio.UI.EWD
{
  using System;
  using Core.UI;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media.Imaging;
  using System.Windows.Media;
  using Core.Sys.Drawing;

  /// <summary>
  /// Class to fix the images provided by google.  Google is sometimes returning garbage
  /// jpeg files that are valid.  WPF does not recognize this.  The solution is to render
  /// the image onto a canvas and then recapture it.
  /// </summary>
  public class GoogleImageBytesFixer
  {
    /// <summary>
    /// Fix the actual bytes passed in by rendering them to a canvas
    /// </summary>
    /// 
    /// <param name="bytes">the byte array to fix</param>
    /// <returns>new byte array that has been rendered to a canvas</returns>
    public static byte[] FixBytes(byte[] bytes)
    {
      var binaryConverter = new BinaryImageConverter();
      // The cast assumes the converter returns a BitmapImage; any other result throws here.
      var bitmapImage = (BitmapImage) binaryConverter.Convert(bytes, typeof(BitmapSource), null, null);
      var image = new System.Windows.Controls.Image {Source = bitmapImage};
      // Pixel size is used rather than DIP size, so the re-render keeps the source resolution at
      // 96 DPI. For example, a 640x480 image gives a 640x480 target.
      var originalSize = new Size(bitmapImage.PixelWidth, bitmapImage.PixelHeight);
      image.Measure(originalSize);
      // The Image is never added to a visual tree, so Measure and Arrange must run here or
      // ActualWidth and ActualHeight stay 0.
      image.Arrange(new Rect(new Point(0.0, 0.0), originalSize));
      var image2 = new RenderTargetBitmap(
        Convert.ToInt32(image.ActualWidth),
        Convert.ToInt32(image.ActualHeight),
        96.0,
        96.0,
        PixelFormats.Default);
      image2.Render(image);
      return XImage.GetJpegByteArrayFromWritableBitmap(image2);
    }
  }
}
