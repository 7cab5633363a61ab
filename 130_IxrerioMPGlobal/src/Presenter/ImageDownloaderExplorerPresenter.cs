/*
 * Links clicks on an aerial preview image to latitude and longitude, and draws a map pin over a
 * zoomed view of it. A click from a ZoomImageBoxPresenter is read as a fraction of the image's
 * width and height. It is mapped onto the preview's corner coordinates, and the result is stored
 * with a pixel-space pin point. Setting PinPoint redraws the pin into a render target bitmap kept
 * in the model. Setting PreviewData decodes the image to get its pixel size and places the pin
 * from the current coordinates, or at the center. ImmutableMode blocks new clicks and pin drawing.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Core.MP.Model.UI;
using Core.MP.Presenter.UI;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Calculations;
using Ixrerio.Busi;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
  public class ImageDownloaderExplorerPresenter : Presenter<ImageDownloaderExplorerModel>
  {
    /// <summary>
    /// Sizes in unzoomed units; DrawPin multiplies each by 1 / Zoom.
    /// </summary>
    private const int PIN_BALL_DIAMETER = 20;
    private const int PIN_POINT_LEN = 25;
    /// <summary>
    /// Degrees; the whole pin is tilted by this angle about its tip.
    /// </summary>
    private const float PIN_ROTATE_ANGLE = 30;

    /// <summary>
    /// When true, clicks leave the coordinates alone, the pin is not drawn and ShowImageToolTip is
    /// false.
    /// </summary>
    private bool _immutableMode;

    // Public Events
    // Event handlers to External Objects
    public event EventHandler LatitudeLongitude_Changed;


    public ImageDownloaderExplorerPresenter([NotNull] ImageDownloaderExplorerModel model)
        : base(model)
    { }

    // Public Checks and Methods

    public override void Initialized()
    {

    }


    // Focused Private Methods
    private bool SetNewLatLon([CanBeNull] AerialImagePreviewData imgData, [NotNull] Point clickVec)
    {
      if (!ImmutableMode
          && imgData != null)
      {
        double lat;
        double lon;

        // Latitude and Longitude are only written when every corner is nonzero; otherwise the
        // stored position stays as it was.
        if (CalcLatLonLocation(imgData, clickVec, out lat, out lon))
        {
          Latitude = lat;
          Longitude = lon;

          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Linear interpolation between the upper-left and lower-right corners. Example: ULLat 40,
    /// LRLat 39, ptVec.Y 0.25 gives 40 + (-1 × 0.25) = 39.75. If SysMathExt.EQ finds any corner
    /// equal to zero, it returns false and lat and lon stay 0.
    /// </summary>
    public static bool CalcLatLonLocation([NotNull] AerialImagePreviewData image, Point ptVec, out double lat, out double lon)
    {
      lat = 0;
      lon = 0;

      var topLat = image.ULLat;
      var leftLon = image.ULLon;
      var bottomLat = image.LRLat;
      var rightLon = image.LRLon;

      if (!SysMathExt.EQ(topLat, 0)
          && !SysMathExt.EQ(leftLon, 0)
          && !SysMathExt.EQ(bottomLat, 0)
          && !SysMathExt.EQ(rightLon, 0))
      {
        var latAdvance = bottomLat - topLat;
        var lonAdvance = rightLon - leftLon;

        lat = topLat + (latAdvance * ptVec.Y); 
        lon = leftLon + (lonAdvance * ptVec.X);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Inverse of CalcLatLonLocation, giving fractions with X from longitude and Y from latitude.
    /// Example: ULLat 40, LRLat 39, lat 39.75 gives (40 - 39.75) / 1 = 0.25. A lat or lon of zero
    /// also fails, so unset coordinates fall back to the caller's default.
    /// </summary>
    private static bool CalcPinPointFromLatLon([NotNull] AerialImagePreviewData image, double lat, double lon, out Point ptVec)
    {
      var topLat = image.ULLat;
      var leftLon = image.ULLon;
      var bottomLat = image.LRLat;
      var rightLon = image.LRLon;

      if (!SysMathExt.EQ(topLat, 0)
          && !SysMathExt.EQ(leftLon, 0)
          && !SysMathExt.EQ(bottomLat, 0)
          && !SysMathExt.EQ(rightLon, 0)
          && !SysMathExt.EQ(lat, 0)
          && !SysMathExt.EQ(lon, 0))
      {
        var latAdvance = topLat - bottomLat;
        var lonAdvance = leftLon - rightLon;

        var latLon = (topLat - lat) / latAdvance;
        var lonLon = (leftLon - lon) / lonAdvance;


        ptVec = new Point(lonLon, latLon);
        return true;
      }

      ptVec = new Point();
      return false;
    }

    public void DrawPin(int width, int height, [CanBeNull] BitmapImage zoomImage, Point pinPt)
    {
      if (zoomImage != null
        && !ImmutableMode
        && ZoomImageBoxPresenter != null
          )
      {
        // Make sure RenderTraget Exists!
        if (ZoomImageOverlay == null
            || ZoomImageOverlay.PixelWidth != width
            || ZoomImageOverlay.PixelHeight != height)
        {
          // The overlay uses the zoom image's DPI, so its pixels line up with the image it covers.
          var img = new RenderTargetBitmap(width, height, zoomImage.DpiX, zoomImage.DpiY, PixelFormats.Pbgra32);
          ZoomImageOverlay = img;
        }

        // Example at Zoom 2: diameter 10, radius 5, needle length 12.5, stroke 1.
        var pinDiameter = (1 / ZoomImageBoxPresenter.Zoom) * PIN_BALL_DIAMETER;
        var pinRadius = pinDiameter * 0.5;
        var pinLen = (1 / ZoomImageBoxPresenter.Zoom) * PIN_POINT_LEN;
        var pinStroke = 2 * (1 / ZoomImageBoxPresenter.Zoom);

        var markerPath = new System.Windows.Shapes.Path();
        var ptGeom = new EllipseGeometry();

        // The ball starts centered on the pin tip; the translate below lifts it into place.
        ptGeom.Center = pinPt;
        ptGeom.RadiusX = pinRadius;
        ptGeom.RadiusY = pinRadius;

        markerPath.Data = ptGeom;

        GradientStopCollection gradientStops = new GradientStopCollection();
        GradientStop gStop1 = new GradientStop();
        gStop1.Color = System.Windows.Media.Colors.White;
        gStop1.Offset = 0;
        gradientStops.Add(gStop1);

        GradientStop gStop2 = new GradientStop();
        gStop2.Color = Colors.Red;
        gStop2.Offset = 0.5;
        gradientStops.Add(gStop2);

        var rGradBrush = new RadialGradientBrush(gradientStops);
        rGradBrush.Center = new Point(0.66, 0.33);

        markerPath.Fill = rGradBrush;
        markerPath.Stroke = new SolidColorBrush(Colors.Black);


        #region Draw Pin/Circle On ImageOverlay
        var group = new TransformGroup();

        // Lifts the ball by pinLen + pinRadius so its bottom edge meets the top of the needle,
        // which runs from pinPt.Y - pinLen to pinPt.Y.
        var translate = new TranslateTransform()
        {
          X = 0,
          Y = -pinLen - pinRadius,
        };
        group.Children.Add(translate);

        // Added after the translate, so it acts on the lifted ball and turns it about the tip,
        // matching the needle lines that use the same rotate.
        var rotate = new RotateTransform()
        {
          Angle = PIN_ROTATE_ANGLE,
          CenterX = pinPt.X,
          CenterY = pinPt.Y,
        };
        group.Children.Add(rotate);

        // Create a DrawingVisual/DrawingContext to render with
        DrawingVisual drawingVisual = new DrawingVisual();
        using (DrawingContext drawingContext = drawingVisual.RenderOpen())
        {
          // The transform must be set on the geometry before DrawGeometry, or the ball would be
          // drawn untranslated at the tip.
          ptGeom.Transform = group;
          drawingContext.DrawGeometry(rGradBrush, new Pen(new SolidColorBrush(Colors.Black), 1), ptGeom);

          var pinLineGeom = new LineGeometry(new Point(pinPt.X, pinPt.Y - pinLen), new Point(pinPt.X, pinPt.Y), rotate);
          var pinLineGeom2 = new LineGeometry(new Point(pinPt.X + 1, pinPt.Y - pinLen), new Point(pinPt.X + 1, pinPt.Y), rotate);
          drawingContext.DrawGeometry(rGradBrush, new Pen(new SolidColorBrush(System.Windows.Media.Colors.White), pinStroke), pinLineGeom);
          drawingContext.DrawGeometry(rGradBrush, new Pen(new SolidColorBrush(System.Windows.Media.Colors.DarkGray), pinStroke), pinLineGeom2);
          
          // Persist the drawing content.
          drawingContext.Close();
        }

        // Clear the old and/or Render the overlay Image
        ((RenderTargetBitmap)ZoomImageOverlay).Clear();
        ((RenderTargetBitmap)ZoomImageOverlay).Render(drawingVisual);

        #endregion
      }
    }

    // Public Event Handlers
    public void ZoomImageBox_Clicked([NotNull] object sender, Point ptVec)
    {

      // Clicks from any other sender are ignored.
      var imgBox = sender as ZoomImageBoxPresenter;
      if (imgBox != null)
      {
        // Normalize our click vector to match the Pin Width/Height
        var imageScaledPinPt = imgBox.TranslatePointToImageVec(ptVec, false);

        // The raw click vector drives the coordinate math, while the pixel-space point becomes the
        // pin. Neither the pin nor the event changes unless the coordinates were set.
        if (SetNewLatLon(_model.PreviewData, ptVec))
        {
          PinPoint = new Point(imageScaledPinPt.X, imageScaledPinPt.Y);
          LatitudeLongitude_Changed?.Invoke(this, new EventArgs());
        }
      }
    }

    // Public Accessors
    // Presenter properties
    public bool ImmutableMode
    {
      get { return _immutableMode; }
      set
      {
        _immutableMode = value;

        // Update PinPoint to Hide if Changed to Immutable
        OnChange("PinPoint");
        OnChange("ShowImageToolTip");

        // Only switching back to editable redraws. Switching to immutable leaves the overlay
        // bitmap as it is.
        if (!_immutableMode
          && ZoomImageBoxPresenter != null
          && ZoomImageBoxPresenter.ZoomImage != null)
        {
          // The zoom image's own pixel size is passed, so the overlay is rebuilt whenever it
          // differs in size.
          DrawPin(ZoomImageBoxPresenter.ZoomImage.PixelWidth, ZoomImageBoxPresenter.ZoomImage.PixelHeight, ZoomImageBoxPresenter.ZoomImage, PinPoint);
        }
      }
    }

    [CanBeNull]
    public ZoomImageBoxPresenter ZoomImageBoxPresenter
    {
      get; set;
    }

    public Point PinPoint
    {
      get { return _model.PinPoint; }
      set
      {
        _model.PinPoint = value;
        OnChange("PinPoint");
        OnChange("ShowImageToolTip");

        if (ZoomImageBoxPresenter != null
            && ZoomImageBoxPresenter.ZoomImage != null
            && !ImmutableMode)
        {
          // Reads PinPoint back from the model, which was set just above.
          DrawPin(ZoomImageBoxPresenter.ZoomImage.PixelWidth, ZoomImageBoxPresenter.ZoomImage.PixelHeight, ZoomImageBoxPresenter.ZoomImage, PinPoint);
        }
      }
    }

    public double Latitude
    {
      get { return _model.Latitude; }
      set
      {
        _model.Latitude = value;
        OnChange("Latitude");
      }
    }

    public double Longitude
    {
      get { return _model.Longitude; }
      set
      {
        _model.Longitude = value;
        OnChange("Longitude");
      }
    }

    [CanBeNull]
    public AerialImagePreviewData PreviewData
    {
      get { return _model.PreviewData;  }
      set
      {
        _model.PreviewData = value;
        // PreviewImage is derived from PreviewData, so its bindings must be told to re-read.
        OnChange("PreviewImage");

        if (_model.PreviewData == null)
        {
          return;
        }

        // The image is decoded here only to learn its pixel size for placing the pin.
        var bitmap = new BitmapImage();

        var stream = new MemoryStream(_model.PreviewData.PreviewImage);
        bitmap.BeginInit();
        bitmap.StreamSource = stream;
        bitmap.EndInit();

        Point latLonPt;
        // Uses the already stored Latitude and Longitude. Example: fractions (0.25, 0.5) on an
        // 800×600 image give pin (200, 300); on failure the pin goes to the center, (400, 300).
        if (CalcPinPointFromLatLon(PreviewData, Latitude, Longitude, out latLonPt))
        {
          PinPoint = new Point(latLonPt.X * bitmap.PixelWidth, latLonPt.Y * bitmap.PixelHeight);
        }
        else
        {
          PinPoint = new Point(bitmap.PixelWidth / 2d, bitmap.PixelHeight / 2d);
        }
        
      }
    }

    [CanBeNull]
    public byte[] PreviewImage
    {

      get
      {
        if (PreviewData == null)
        {
          return null;
        }

        return PreviewData.PreviewImage;
      }
    }

    [CanBeNull]
    public BitmapSource ZoomImageOverlay
    {
      get { return _model.ZoomImageOverlay; }
      set
      {
        _model.ZoomImageOverlay = value;
        OnChange("ZoomImageOverlay");
      }
    }

    public bool ShowImageToolTip
    {
      get
      {
        // The pin must have strictly positive coordinates, so a pin at 0 on either axis hides the
        // tooltip.
        if (!ImmutableMode
          && PinPoint.X > 0
          && PinPoint.Y > 0)
        {
          return true;
        }

        return false;
      }
    }

  }
}
