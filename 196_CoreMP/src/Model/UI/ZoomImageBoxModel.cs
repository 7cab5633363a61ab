/*
 * Plain state for a zoomable image box: the image and an optional overlay, image size, pan
 * offsets, zoom factor, pan and fill switches, and two client rectangles.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using Core.Sys;

namespace Core.MP.Model.UI
{
  public class ZoomImageBoxModel : IModel
  {
    public BitmapImage ZoomImage { get; set; }

    [CanBeNull]
    public BitmapSource OverlayImage { get; set; }

    public double ZoomImageHeight { get; set; }

    public double ZoomImageWidth { get; set; }

    public double HoriztonalOffset { get; set; }

    public double VerticalOffset { get; set; }

    public double Zoom { get; set; }

    public bool AllowPan { get; set; }

    public bool ZoomImageToFill { get; set; }

    public Rect ImageClientRect { get; set; }

    public Rect OrigClientRect { get; set; }
  }

   
}
