/*
 * Draws an outlined rectangle whose opposite corners are the touch-down point and the current drag
 * point, and saves and restores it through a Bundle. Update moves the far corner and rebuilds the
 * path, Draw strokes it, and Scale maps both corners and the stroke width to a new display scale
 * before rebuilding paint and path. Store and Retrieve must be given the same uniqueKey, since
 * each value sits under that key plus a fixed suffix.
 */
using System;
using Android.Graphics;
using Android.OS;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Photos.Annotations {
  /// <summary>
  /// Draws a rectangle shape. Can be created by user input.
  /// </summary>
  internal class RectangleAnnotation : IAnnotationDrawable, IBundleStorage, IDisposable {
    #region Properties
    private Paint _paint;
    private bool _disposed;
    private Path _path;
    /// <summary>
    /// Set at construction so Retrieve can write coordinates into it after the parameterless
    /// constructor.
    /// </summary>
    private PointF _startPoint = new PointF();
    private PointF _endPoint = new PointF();
    private Color _color;
    private int _toolSize;
    #endregion

    #region Constructor
    public RectangleAnnotation() {
    }

    public RectangleAnnotation(Color color, int toolSize, PointF startPoint) {
      _startPoint = startPoint;
      // Until the first Update both fields refer to the same PointF, so the path starts as a
      // zero-size rectangle at the touch point.
      _endPoint = _startPoint; // reset end point for new annotation.
      InitPaint(color, toolSize);
      InitPath(_startPoint, _endPoint);
    }
    #endregion

    #region Methods
    public void Update(PointF currentPoint) {
      // Keeps the caller's PointF reference, so later Scale calls change that object in place.
      _endPoint = currentPoint;
      InitPath(_startPoint, _endPoint);
    }

    public void Draw(Canvas canvas) {
      canvas.DrawPath(_path, _paint);
    }

    public void Scale(float XScale, float YScale, float XOffsetToOrigin, float YOffsetToOrigin, float newXOffsetToOrigin, float newYOffsetToOrigin) {
      if (_startPoint != null) {
        _startPoint.X = AnnotationFunction.Scale(_startPoint.X, XScale, XOffsetToOrigin, newXOffsetToOrigin);
        _startPoint.Y = AnnotationFunction.Scale(_startPoint.Y, YScale, YOffsetToOrigin, newYOffsetToOrigin);
      }
      if (_endPoint != null) {
        _endPoint.X = AnnotationFunction.Scale(_endPoint.X, XScale, XOffsetToOrigin, newXOffsetToOrigin);
        _endPoint.Y = AnnotationFunction.Scale(_endPoint.Y, YScale, YOffsetToOrigin, newYOffsetToOrigin);
      }

      // Only XScale sets the new stroke width, and the int cast truncates it to whole dp.
      InitPaint(_color,
          (int)UiDisplayUtil.PxToDp(UiDisplayUtil.DpToPx(_toolSize) * XScale + 0.5f));   // xamarin bug causes pxTodp to return float

      if (_startPoint != null && _endPoint != null) {
        InitPath(_startPoint, _endPoint);
      }
    }


    private void InitPaint(Color color, int toolSize) {
      _paint = new Paint();
      _paint.Color = _color = color;
      _toolSize = toolSize;
      _paint.StrokeWidth = UiDisplayUtil.DpToPx(_toolSize);
      _paint.SetStyle(Paint.Style.Stroke);   // brush stroke, outlines shape
      _paint.StrokeJoin = Paint.Join.Round;  // rounds the edges
      _paint.StrokeCap = Paint.Cap.Round;    // rounds the end caps   
      _paint.SetPathEffect(new CornerPathEffect(2));
      _paint.AntiAlias = true;
    }


    /// <summary>
    /// Goes from start to end's Y, across to end's X, back to start's Y, then closes at start; e.g.
    /// start (10,20), end (50,80) gives (10,20), (10,80), (50,80), (50,20), (10,20). The corners
    /// need no ordering, so any drag direction works.
    /// </summary>
    protected void InitPath(PointF start, PointF end) {
      _path = new Path();
      _path.MoveTo(start.X, start.Y);
      _path.LineTo(start.X, end.Y);
      _path.LineTo(end.X, end.Y);
      _path.LineTo(end.X, start.Y);
      _path.LineTo(start.X, start.Y);
    }

    /// <summary>
    /// Store the instance of this object to the inputed The bundle.
    /// </summary>
    /// <param name="bundle">Bundle to store the instance of this object to.</param>
    public void Store(Bundle bundle, string uniqueKey) {
      bundle.PutFloat(uniqueKey + "startx", _startPoint.X);
      bundle.PutFloat(uniqueKey + "starty", _startPoint.Y);
      bundle.PutFloat(uniqueKey + "endx", _endPoint.X);
      bundle.PutFloat(uniqueKey + "endy", _endPoint.Y);
      bundle.PutInt(uniqueKey + "color", _color.ToArgb());
      bundle.PutInt(uniqueKey + "toolsize", _toolSize);
    }

    /// <summary>
    /// Retrieves the instance of this object from the inputed bundle.
    /// </summary>
    /// <param name="bundle">The Bundle to retrieve the instance of this object from.</param>
    public void Retrieve(Bundle bundle, string uniqueKey) {
      _startPoint.X = bundle.GetFloat(uniqueKey + "startx");
      _startPoint.Y = bundle.GetFloat(uniqueKey + "starty");
      _endPoint.X = bundle.GetFloat(uniqueKey + "endx");
      _endPoint.Y = bundle.GetFloat(uniqueKey + "endy");
      // A key missing from the Bundle reads as 0, which puts that corner at the origin.
      InitPath(_startPoint, _endPoint);
      int colorRGB = bundle.GetInt(uniqueKey + "color");
      Color colorStore = new Color(colorRGB);
      int toolSize = bundle.GetInt(uniqueKey + "toolsize");
      InitPaint(colorStore, toolSize);
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing) {
      if (!_disposed) {
        if (disposing) {
          // Only the Path is released, and only on an explicit Dispose; the finalizer passes false
          // and releases nothing.
          _path.Dispose();
          _disposed = true;
        }
      }
    }

    ~RectangleAnnotation() {
      Dispose(false);
    }
    #endregion
  }
}
