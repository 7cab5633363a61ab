using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Photos.Annotations {

  /// <summary>
  /// For doing freehand drawings.
  /// </summary>
  internal class FreeformAnnotation : IAnnotationDrawable, IBundleStorage, IDisposable {
    #region Properties
    private Paint _paint;
    private Path _path;
    private bool _disposed;
    private List<PointF> _points;
    private Color _color;
    private int _toolSize;
    #endregion

    #region Constructor
    public FreeformAnnotation() {
    }

    /// <summary>
    /// The path must exist before the first Update, which appends lines to it.
    /// </summary>
    public FreeformAnnotation(Color color, int toolSize, PointF startPoint) {
      InitPath(startPoint);
      InitPaint(color, toolSize);
    }
    #endregion

    #region Methods
    /// <summary>
    /// Update the line drawing with a new point from the user's input.
    /// </summary>
    /// <param name="currentPoint">Point designating where the user has drawn to thus far.</param>
    public void Update(PointF currentPoint) {
      // path starts at initial point, and is continously updated as the user drags their finger
      _path.LineTo(currentPoint.X, currentPoint.Y);
      // Points are kept alongside the path so the stroke can be rebuilt on Scale and Retrieve. The
      // caller's PointF is stored as given, so later mutation by the caller alters the stroke.
      _points.Add(currentPoint);
    }

    public void Draw(Canvas canvas) {
      canvas.DrawPath(_path, _paint);
    }

    public void Scale(float XScale, float YScale, float XOffsetToOrigin, float YOffsetToOrigin, float newXOffsetToOrigin,
        float newYOffsetToOrigin) {
      if (_points != null) {

        // This copies only the list. The PointF objects are shared with _points and are scaled in
        // place.
        List<PointF> copyPoints = new List<PointF>(_points);
        for (int pointIndex = 0; pointIndex < copyPoints.Count; ++pointIndex) {
          copyPoints[pointIndex].X = AnnotationFunction.Scale(copyPoints[pointIndex].X, XScale,
              XOffsetToOrigin, newXOffsetToOrigin);
          copyPoints[pointIndex].Y = AnnotationFunction.Scale(copyPoints[pointIndex].Y, YScale,
              YOffsetToOrigin, newYOffsetToOrigin);
        }

        // The stroke width scales with X only, rounded to the nearest dp.
        InitPaint(_color,
            (int)UiDisplayUtil.PxToDp(UiDisplayUtil.DpToPx(_toolSize) * XScale + 0.5f));
        InitPath(copyPoints);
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
      // A small corner radius smooths the joints between sampled touch points.
      _paint.SetPathEffect(new CornerPathEffect(2));
      _paint.AntiAlias = true;
    }

    protected void InitPath(PointF point) {
      _path = new Path();
      _path.MoveTo(point.X, point.Y);
      _points = new List<PointF>();
      _points.Add(point);
    }


    /// <summary>
    /// An empty list yields an empty path.
    /// </summary>
    protected void InitPath(List<PointF> newPoints) {
      _path = new Path();
      _points = new List<PointF>(newPoints);

      for (int pointIndex = 0; pointIndex < _points.Count; ++pointIndex) {
        if (pointIndex == 0) {
          _path.MoveTo(_points[pointIndex].X, _points[pointIndex].Y);
        } else {
          _path.LineTo(_points[pointIndex].X, _points[pointIndex].Y);
        }
      }
    }

    /// <summary>
    /// Store the instance of this object to the inputed The bundle.
    /// </summary>
    /// <param name="bundle">Bundle to store the instance of this object to.</param>
    public void Store(Bundle bundle, string uniqueKey) {
      bundle.PutInt(uniqueKey + "PointCount", _points.Count);
      for (int pointIndex = 0; pointIndex < _points.Count; ++pointIndex) {
        float[] storePoints = new float[2];
        storePoints[0] = _points[pointIndex].X;
        storePoints[1] = _points[pointIndex].Y;
        // The "p" prefix separates point keys from the other keys sharing the same uniqueKey.
        bundle.PutFloatArray(uniqueKey + "p" + pointIndex.ToString(), storePoints);
      }
      bundle.PutInt(uniqueKey + "color", _color.ToArgb());
      bundle.PutInt(uniqueKey + "toolsize", _toolSize);
    }

    /// <summary>
    /// Retrieves the instance of this object from the inputed bundle.
    /// </summary>
    /// <param name="bundle">The Bundle to retrieve the instance of this object from.</param>
    public void Retrieve(Bundle bundle, string uniqueKey) {
      int pointCount = bundle.GetInt(uniqueKey + "PointCount");
      List<PointF> tempPoints = new List<PointF>();
      for (int pointIndex = 0; pointIndex < pointCount; ++pointIndex) {
        float[] storePoint = bundle.GetFloatArray(uniqueKey + "p" + pointIndex.ToString());
        tempPoints.Add(new PointF(storePoint[0], storePoint[1]));
      }
      InitPath(tempPoints);
      int colorRGB = bundle.GetInt(uniqueKey + "color");
      Color colorStore = new Color(colorRGB);
      int toolSize = bundle.GetInt(uniqueKey + "toolsize");
      InitPaint(colorStore, toolSize);
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Unlike the arrow, this dereferences _path without a null check, so disposing an instance
    /// that was never initialized throws.
    /// </summary>
    protected void Dispose(bool disposing) {
      if (!_disposed) {
        if (disposing) {
          _path.Dispose();
          _disposed = true;
        }
      }
    }

    ~FreeformAnnotation() {
      Dispose(false);
    }
    #endregion
  }
}
