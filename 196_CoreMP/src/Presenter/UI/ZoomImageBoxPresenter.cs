/*
 * Holds the zoom and pan state for an image view and converts mouse, wheel, key and resize input
 * into Zoom, image size and scroll offsets on a ZoomImageBoxModel. _currPos is the image's
 * top-left corner in client coordinates, and the offsets published to the view are always set to
 * its negation. Zoom changes go through CalcZoom, which keeps the point under the cursor roughly
 * fixed. Resizing refits the image through ZoomImageToFillWindow, and RepositionImage then centres
 * a smaller image or snaps a larger one so it leaves no gap at the edges. A press and release
 * within 2 pixels is reported as a click in image-relative fractions.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using Core.MP.Model.UI;
using Core.Sys;
using System.Windows.Input;
using System.Windows.Media;

namespace Core.MP.Presenter.UI
{
  public class ZoomImageBoxPresenter : Presenter<ZoomImageBoxModel>
  {

    #region Constructor

    public ZoomImageBoxPresenter()
      : this(new ZoomImageBoxModel())
    {
    }

    public ZoomImageBoxPresenter(ZoomImageBoxModel model)
      : base(model)
    {
      _model = model;
    }

    #endregion Constructor

    #region ImageBox Setup

    /// <summary>
    /// Set the initial value for the zoom box
    /// </summary>
    public override void Initialized()
    {
      // Resets to the unpanned state at 1:1, so the displayed size equals the bitmap's pixel size.
      _currPos.X = 0;
      _currPos.Y = 0;
      Zoom = 1.0;
      HorizontalOffset = -_currPos.X;
      VerticalOffset = -_currPos.Y;

      if (ZoomImage != null)
      {
        ZoomImageHeight = ZoomImage.PixelHeight * Zoom;
        ZoomImageWidth = ZoomImage.PixelWidth * Zoom;
      }
    }

    #endregion ImageBox Setup

    #region Exposed Properties

    public BitmapImage ZoomImage
    {
      get
      {
        return _model.ZoomImage;
      }
      set
      {
        _model.ZoomImage = value;
        OnChange("ZoomImage");
      }
    }

    [CanBeNull]
    public BitmapSource OverlayImage
    {
      get
      {
        return _model.OverlayImage;
      }
      set
      {
        _model.OverlayImage = value;
        OnChange("OverlayImage");
      }
    }

    public double ZoomImageHeight
    {
      get
      {
        return _model.ZoomImageHeight;
      }
      set
      {
        _model.ZoomImageHeight = value;
        OnChange("ZoomImageHeight");
      }
    }

    public double ZoomImageWidth
    {
      get
      {
        return _model.ZoomImageWidth;
      }
      set
      {
        _model.ZoomImageWidth = value;
        OnChange("ZoomImageWidth");
      }
    }

    public double HorizontalOffset
    {
      get
      {
        return _model.HoriztonalOffset;
      }
      set
      {
        _model.HoriztonalOffset = value;
        // Writing an offset also moves _currPos, so these setters are the single place where the
        // view offsets and the internal position are kept in step.
        _currPos.X = -value;
        OnChange("HorizontalOffset");
      }
    }

    public double VerticalOffset
    {
      get
      {
        return _model.VerticalOffset;
      }
      set
      {
        _model.VerticalOffset = value;
        _currPos.Y = -value;
        OnChange("VerticalOffset");
      }
    }

    public Double Zoom
    {
      get
      {
        return _model.Zoom;
      }
      set
      {
        // Equal values do nothing. Other values are clamped to 0.1 through 100, so for example
        // setting 250 stores 100, and callers must read Zoom back instead of trusting what they
        // assigned.
        if (!value.EQ(_model.Zoom))
        {
          if (value < ZOOM_MIN)
          {
            _model.Zoom = ZOOM_MIN;
          }
          else if (value > ZOOM_MAX)
          {
            _model.Zoom = ZOOM_MAX;
          }
          else
          {
            _model.Zoom = value;
          }
          OnChange("Zoom");
        }
      }
    }

    public bool AllowPan
    {
      get
      {
        return _model.AllowPan;
      }
      set
      {
        _model.AllowPan = value;
        OnChange("AllowPan");
      }
    }

    public bool ZoomImageToFill
    {
      get
      {
        return _model.ZoomImageToFill;
      }
      set
      {
        _model.ZoomImageToFill = value;
        OnChange("ZoomImageToFill");
      }
    }

    public Rect ImageClientRect
    {
      get
      {
        return _model.ImageClientRect;
      }
      set
      {
        // Unlike most setters here, ImageClientRect and OrigClientRect raise no change
        // notification.
        _model.ImageClientRect = value;
      }
    }

    public Rect OrigClientRect
    {
      get
      {
        return _model.OrigClientRect;
      }
      set
      {
        _model.OrigClientRect = value;
      }
    }

    public Point CurrPos
    {
      get
      {
        return _currPos;
      }
      set
      {
        _currPos = value;
      }
    }

    #endregion Exposed Properties

    #region Public Methods

    /// <summary>
    /// Maps between client and image pixel coordinates with the matrix (scale Zoom, then translate
    /// _currPos). For example, with Zoom 2 and _currPos (-50,-20), the client point (150,80) maps
    /// to the image point (100,50) when toImagePt is true. If the transform has no inverse, (0,0)
    /// is returned.
    /// </summary>
    public Point TransformPoint(Point pt, bool toImagePt)
    {
      var mt = new MatrixTransform();
      var m = new Matrix(Zoom, 0, 0, Zoom, _currPos.X, _currPos.Y);
      mt.Matrix = m;
      return toImagePt == false ? mt.Transform(pt) : mt.Inverse != null ? mt.Inverse.Transform(pt) : new Point();
    }

    /// <summary>
    /// Converts pixels to fractions of the image size and back. For example, (100,50) in a 400x200
    /// image becomes (0.25,0.25). The point passes through unchanged when there is no image.
    /// </summary>
    public Point TranslatePointToImageVec(Point pt, bool toVec)
    {
      if (ZoomImage != null)
      {
        if (toVec)
        {
          pt.X = pt.X / ZoomImage.PixelWidth;
          pt.Y = pt.Y / ZoomImage.PixelHeight;
        }
        else
        {
          pt.X = pt.X * ZoomImage.PixelWidth;
          pt.Y = pt.Y * ZoomImage.PixelHeight;
        }
      }
      return pt;
    }

    public void ZoomImageToFillWindow(bool onlyIfSmaller)
    {
      if (ZoomImage == null)
      {
        return;
      }

      int w = ZoomImage.PixelWidth;
      int h = ZoomImage.PixelHeight;
      Rect clientRect = OrigClientRect;

      // Compares using the current Zoom, so with onlyIfSmaller the image is only enlarged when it
      // already fits inside the client in both directions.
      bool IsSmaller = (w * Zoom < clientRect.Width) && (h * Zoom < clientRect.Height);

      if (IsSmaller || onlyIfSmaller == false)
      {
        // The 1-pixel margin and the smaller of the two ratios make the whole image fit. For
        // example, a 400x200 image in an 801x401 client gets 800/400 = 2 and 400/200 = 2, so Zoom
        // becomes 2. A zero-sized client gives a negative ratio, which the Zoom setter clamps to
        // 0.1.
        double dblZoomX = (clientRect.Width - 1) / w;
        double dblZoomY = (clientRect.Height - 1) / h;

        Zoom = dblZoomX < dblZoomY ? dblZoomX : dblZoomY;
        ZoomImageHeight = h * Zoom;
        ZoomImageWidth = w * Zoom;

        RepositionImage(OrigClientRect);
      }
    }

    public void RepositionImage(Rect clientRect)
    {
      if (ZoomImage == null)
      {
        return;
      }

      ZoomImageHeight = ZoomImage.PixelHeight * Zoom;
      ZoomImageWidth = ZoomImage.PixelWidth * Zoom;

      // Widths and heights are truncated to whole pixels before the edge comparisons.
      var currRect = new Rect(_currPos.X, _currPos.Y, (int)(ZoomImage.PixelWidth * Zoom), (int)(ZoomImage.PixelHeight * Zoom));
      //horizontal
      if (clientRect.Width < currRect.Width)
      {
        // The image is wider than the client. Its exposed right edge is pulled to the client's
        // right, or else its exposed left edge to the client's left, so no empty strip shows.
        if (clientRect.Right > currRect.Right)
        {
          _currPos.X += clientRect.Right - currRect.Right;
        }
        else if (clientRect.Left < currRect.Left)
        {
          _currPos.X += clientRect.Left - currRect.Left;
        }
      }
      else
      {
        // The image is not wider than the client, so it is centred. For example, an 800-wide
        // client and a 400-wide image give X = 200.
        _currPos.X = (clientRect.Width - currRect.Width) / 2;
      }
      //vertical
      if (clientRect.Height < currRect.Height)
      {
        if (clientRect.Bottom > currRect.Bottom)
        {
          _currPos.Y += clientRect.Bottom - currRect.Bottom;
        }
        else if (clientRect.Top < currRect.Top)
        {
          _currPos.Y += clientRect.Top - currRect.Top;
        }
      }
      else
      {
        _currPos.Y = (clientRect.Height - currRect.Height) / 2;
      }
      HorizontalOffset = -_currPos.X;
      VerticalOffset = -_currPos.Y;
    }

    #endregion Public Methods

    #region Private Methods

    private void CalcZoom(double zoomCount, Point zoomPt)
    {
      if (ZoomImage != null)
      {
        // Each step scales Zoom by 10% per count. For example, Zoom 2 with count 1 gives 2.2, and
        // with count -1 gives 1.8. A result above 100 abandons the step entirely instead of
        // clamping.
        double zoom = Math.Max(Zoom + (Zoom * ZOOM_INCREMENT_CHANGE_RATIO * zoomCount), ZOOM_MIN);

        if (zoom > ZOOM_MAX || zoom < ZOOM_MIN)
        {
          return;
        }

        Rect clientRect = ImageClientRect;

        //are we smaller than the viewport
        double isWidthSmaller = ZoomImage.PixelWidth * Zoom > clientRect.Width ? -1 : 1;
        double isHeightSmaller = ZoomImage.PixelHeight * Zoom > clientRect.Height ? -1 : 1;
        int dx = 0;
        int dy = 0;

        //only pan if the image is limited with the viewport - otherwise no point
        if (isWidthSmaller == -1 || isHeightSmaller == -1)
        {
          //get the on screen location of the mouse relative to the old zoom
          var scrnPnt = new Point(zoomPt.X - _currPos.X, zoomPt.Y - _currPos.Y);
          // Keeps the cursor's image point steady. For example, with _currPos (0,0), the cursor at
          // (100,100) and zoom 2 to 2.2, the point scales to (110,110), so dx = -10 and _currPos.X
          // becomes -10. Math.Min(0, …) stops the left and top edges from moving right of or below
          // the client origin.
          double zoomScale = zoom / Zoom;
          //get the modified screenpoint
          var modScrnPnt = new Point((int)(scrnPnt.X * zoomScale), (int)(scrnPnt.Y * zoomScale));
          dx = (int)(scrnPnt.X - modScrnPnt.X);
          dy = (int)(scrnPnt.Y - modScrnPnt.Y);

          if (isWidthSmaller == -1)
          {
            _currPos.X = Math.Min(0, dx + _currPos.X);
          }

          if (isHeightSmaller == -1)
          {
            _currPos.Y = Math.Min(0, dy + _currPos.Y);
          }
        }
        Zoom = zoom;
        ZoomImageHeight = ZoomImage.PixelHeight * Zoom;
        ZoomImageWidth = ZoomImage.PixelWidth * Zoom;
        // The offsets are clamped to 0 through the new zoomed size, and their setters rewrite
        // _currPos. RepositionImage then snaps or centres the final result.
        HorizontalOffset = Math.Min(ZoomImageWidth, Math.Max(0, HorizontalOffset - dx));
        VerticalOffset = Math.Min(ZoomImageHeight, Math.Max(0, VerticalOffset - dy));
        RepositionImage(ImageClientRect);
      }
    }

    #endregion Private Methods

    #region Event handling

    public void ZoomImageBox_Render(object sender, EventArgs e)
    {
      if (ZoomImageBox_OnRender != null)
      {
        ZoomImageBox_OnRender(sender, e);
      }
    }

    public void ZoomImageBox_MouseWheel(int delta, Point pos)
    {
      // A standard wheel notch is 120, so one notch is one 10% step.
      double zoom = delta / 120.0;
      CalcZoom(zoom, pos);
    }

    public void ZoomImageBox_MouseMove(Point pos)
    {
      // _mouseDownPt is only non-null during a drag that began with AllowPan set. Turning AllowPan
      // off mid-drag drops the drag.
      if (_mouseDownPt != null)
      {
        if (AllowPan == false)
        {
          _mouseDownPt = null;
          return;
        }
        if (ZoomImage != null)
        {
          var imgRect = new Rect(_currPos.X, _currPos.Y, (int)(ZoomImage.PixelWidth * Zoom), (int)(ZoomImage.PixelHeight * Zoom));
          Rect clientRect = ImageClientRect;
          bool imgFitsH = (clientRect.Left < imgRect.Left) && (clientRect.Right > imgRect.Right);
          bool imgFitsV = (clientRect.Top < imgRect.Top) && (clientRect.Bottom > imgRect.Bottom);

          // Panning happens only when the image does not sit strictly inside the client on both
          // axes. When it does, _lastPos is not updated either.
          if (imgFitsH == false || imgFitsV == false)
          {
            _currPos.X = _currPos.X + (pos.X - _lastPos.X);
            _currPos.Y = _currPos.Y + (pos.Y - _lastPos.Y);
            _lastPos = new Point(pos.X, pos.Y);
            HorizontalOffset = -_currPos.X;
            VerticalOffset = -_currPos.Y;
          }
        }
      }
    }

    public void ZoomImageBox_KeyDown(Key key)
    {
      Rect clientRect = ImageClientRect;
      // Key zooms are anchored at the middle of the client rectangle.
      var clientRectPt = new Point(clientRect.Right / 2, clientRect.Bottom / 2);
      switch (key)
      {
        case Key.Subtract:
          CalcZoom(-1, clientRectPt);
          break;

        case Key.Add:
        case Key.Separator:
          CalcZoom(1, clientRectPt);
          break;

        default:
          break;
      }
    }

    public void ZoomImageBox_MouseLButtonUp(Point pos)
    {
      if (_mouseDownPt != null)
      {
        var mousePt = (Point)_mouseDownPt;
        // Movement under 2 pixels on both axes counts as a click. Since _mouseDownPt is only set
        // when AllowPan is on, clicks are only reported in that mode.
        if (Math.Abs(mousePt.X - pos.X) < 2)
        {
          if (Math.Abs(_mouseDownPt.Value.Y - pos.Y) < 2 && ZoomImageBox_ImageClicked != null)
          {
            Point imgPt = TransformPoint(pos, true);
            ZoomImageBox_ImageClicked(this, TranslatePointToImageVec(imgPt, true));
          }
        }
      }

      if (AllowPan && _mouseDownPt != null)
      {
        _mouseDownPt = null;
        // At the end of a drag, the image snaps back so no empty strip stays visible.
        RepositionImage(ImageClientRect);
      }
    }

    public void ZoomImageBox_MouseLButtonDown(Point pos)
    {
      if (AllowPan)
      {
        _mouseDownPt = new Point(pos.X, pos.Y);
        _lastPos = new Point(pos.X, pos.Y);
      }
    }

    public void SizeChanged(Object sender, SizeChangedEventArgs e, Double viewPortWidth, Double viewPortHeight)
    {
      // Every resize refits unconditionally, so any zoom or pan the user made is replaced by the
      // fit-to-window zoom.
      OrigClientRect = new Rect(0, 0, viewPortWidth, viewPortHeight);
      ZoomImageToFillWindow(false);
    }

    #endregion Event handling

    #region Private Fields

    private const double ZOOM_INCREMENT_CHANGE_RATIO = 0.1;
    public const double ZOOM_MAX = 100.0;
    public const double ZOOM_MIN = 0.1;

    private Point _currPos;
    /// <summary>
    /// Null whenever no drag is in progress.
    /// </summary>
    private Point? _mouseDownPt;
    private Point _lastPos;

    #endregion Private Fields

    #region Delegate classes

    /// <summary>
    /// ptVec is the click position as fractions of the image's width and height.
    /// </summary>
    public delegate void ImageClickedEventHandler(object sender, Point ptVec);

    public delegate void ZoomImageBoxRenderEventHandler(object sender, EventArgs e);

    #endregion Delegate classes

    #region Events

    public event ImageClickedEventHandler ZoomImageBox_ImageClicked;

    public event ZoomImageBoxRenderEventHandler ZoomImageBox_OnRender;

    #endregion Events
  }
}
