using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Photos.Annotations {
  /// <summary>
  /// Arrow Annotation
  /// </summary>
  internal class ArrowAnnotation : IAnnotationDrawable, IBundleStorage, IDisposable {
    private Paint _paint;
    private PointF _startPoint;
    private List<PointF> _points;
    private bool _disposed;
    private float _degreesToRotate;
    private Path _path;
    private Color _color;
    private int _toolSize;

    public ArrowAnnotation() {
    }

    public ArrowAnnotation(Color color, float toolSize, PointF startingPoint) {
      _startPoint = startingPoint;
      InitPaint(color, (int)toolSize);
    }

    /// <summary>
    /// Update the arrow itself based on the user's input.
    /// </summary>
    /// <param name="currentPoint">The current point the user's finger has drug the cursor too.</param>
    public void Update(PointF currentPoint) {
      // Only the start point is fixed; every call rebuilds the whole outline from the start point
      // to the current finger position, so the arrow follows the drag.
      if (currentPoint != null) {
        // find rotation angle
        _degreesToRotate = (float)(System.Math.Atan2(currentPoint.Y - _startPoint.Y, currentPoint.X - _startPoint.X) * (180 / System.Math.PI));

        // find arrow length
        float arrowLength = (float)System.Math.Sqrt(System.Math.Pow(currentPoint.X - _startPoint.X, 2) + System.Math.Pow(currentPoint.Y - _startPoint.Y, 2));

        // The outline is built lying flat along +X from the start point, and Draw rotates it into
        // place. For a 100px drag the head is 25px tall and starts 75px out.
        float arrowHeight = arrowLength * 0.25f;                     // height of the arrow will be 25% of total arrow length
        float arrowSetback = arrowLength * 0.75f;                    // head of arrow starts at 75% of total length (75% of arrow will be stem, 25% head)
        float baseStartX = _startPoint.X;                            // baseStartX is at the start point of the arrow
        float headStartX = baseStartX + arrowSetback;                // headStartX is the beginning of the arrow's point
        float headEndX = _startPoint.X + arrowLength;                // headEndX is the end of the arrow's point, also the end of the arrow
        float baseStartY = _startPoint.Y;                            // Y coordinate at the beginning of the arrow
        float headUpperY = baseStartY - arrowHeight / 2;             // upper height of the arrow head
        float headLowerY = baseStartY + arrowHeight / 2;             // lower height of the arrow head
        // The stem is half as thick as the head. For a 100px arrow the head spans 25px and the
        // stem 12.5px, centred on the start Y.
        float tailUpperArrowMidpointY = (headUpperY + baseStartY) / 2;  // Y value used to create tail of arrow
        float tailLowerArrowMidpointY = (baseStartY + headLowerY) / 2;  // Y value used to create tail of arrow

        // vertices of the arrow outline
        System.Collections.Generic.List<PointF> newPoints = new System.Collections.Generic.List<PointF> {
                    new PointF(baseStartX, tailUpperArrowMidpointY), // 1ST PART: top tail corner
					new PointF(headStartX, tailUpperArrowMidpointY), // 2ND PART: top-left tail corner
					new PointF(headStartX, headUpperY), // 3RD PART: upper-left corner of arrow head
					new PointF(headEndX, baseStartY), // 4TH PART: arrow point
					new PointF(headStartX, headLowerY), // 5TH PART: lower-left corner of arrow head
					new PointF(headStartX, tailLowerArrowMidpointY), // 6TH PART: lower-right tail corner
					new PointF(baseStartX, tailLowerArrowMidpointY) // 7TH PART: bottom tail corner
                };

        // set arrow vertices
        InitPath(newPoints);
      }
    }

    /// <summary>
    /// The path is stored unrotated, so the rotation about the start point must happen here. Save
    /// and Restore keep the rotation from leaking into later drawing on the same canvas.
    /// </summary>
    public void Draw(Canvas canvas) {
      if (_path != null) {
        canvas.Save();
        canvas.Rotate(_degreesToRotate, _startPoint.X, _startPoint.Y);
        canvas.DrawPath(_path, _paint);
        canvas.Restore();
      }
    }


    public void Scale(float XScale, float YScale, float XOffsetToOrigin, float YOffsetToOrigin, float newXOffsetToOrigin,
        float newYOffsetToOrigin) {
      // A null _points means no outline has been built yet (a new arrow with no Update call), so
      // there is nothing to rescale.
      if (_points != null) {
        if (_startPoint != null) {
          // The start point is the rotation pivot and must move together with the vertices, or the
          // arrow would swing away from the mark when drawn.
          _startPoint.X = AnnotationFunction.Scale(_startPoint.X, XScale, XOffsetToOrigin, newXOffsetToOrigin);
          _startPoint.Y = AnnotationFunction.Scale(_startPoint.Y, YScale, YOffsetToOrigin, newYOffsetToOrigin);
        }

        // This copies only the list. The PointF objects are shared with _points, so the scaling
        // below changes the stored vertices in place.
        List<PointF> copyPoints = new List<PointF>(_points);
        for (int pointIndex = 0; pointIndex < copyPoints.Count; ++pointIndex) {
          copyPoints[pointIndex].X = AnnotationFunction.Scale(copyPoints[pointIndex].X, XScale, XOffsetToOrigin,
              newXOffsetToOrigin);
          copyPoints[pointIndex].Y = AnnotationFunction.Scale(copyPoints[pointIndex].Y, YScale, YOffsetToOrigin,
              newYOffsetToOrigin);
        }

        // The stroke width follows only the X scale. Adding 0.5 before the int cast rounds to the
        // nearest dp instead of truncating.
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
      _paint.SetStyle(Paint.Style.FillAndStroke);
      _paint.AntiAlias = true;
    }

    /// <summary>
    /// This overload starts a single-point path. The arrow class itself only uses the list
    /// overload.
    /// </summary>
    protected void InitPath(PointF point) {
      _path = new Path();
      _path.MoveTo(point.X, point.Y);
      _points = new System.Collections.Generic.List<PointF>();
      _points.Add(point);
    }

    /// <summary>
    /// The first vertex opens the path and the rest are joined by lines. The outline is filled
    /// (FillAndStroke) without an explicit Close, which Android closes implicitly when filling.
    /// </summary>
    protected void InitPath(System.Collections.Generic.List<PointF> newPoints) {
      _path = new Path();
      _points = new System.Collections.Generic.List<PointF>(newPoints);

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
      // Keys are prefixed with uniqueKey so several annotations can share one bundle. This assumes
      // Update or Retrieve has already run, since _points is dereferenced.
      bundle.PutFloat(uniqueKey + "angle", _degreesToRotate);
      bundle.PutFloat(uniqueKey + "startx", _startPoint.X);
      bundle.PutFloat(uniqueKey + "starty", _startPoint.Y);
      bundle.PutInt(uniqueKey + "PointCount", _points.Count);
      for (int pointIndex = 0; pointIndex < _points.Count; ++pointIndex) {
        float[] storePoints = new float[2];
        storePoints[0] = _points[pointIndex].X;
        storePoints[1] = _points[pointIndex].Y;
        // Vertex keys carry a "point" tag before the index, so they cannot collide with bare
        // numeric keys of other annotations or with the named keys.
        bundle.PutFloatArray(uniqueKey + "point" + pointIndex.ToString(), storePoints);
      }
      bundle.PutInt(uniqueKey + "color", _color.ToArgb());
      bundle.PutInt(uniqueKey + "toolsize", _toolSize);
    }

    /// <summary>
    /// Retrieves the instance of this object from the inputed bundle.
    /// </summary>
    /// <param name="bundle">The Bundle to retrieve the instance of this object from.</param> 
    public void Retrieve(Bundle bundle, string uniqueKey) {
      // The parameterless constructor leaves the start point null, and restoring must create it
      // before filling it in.
      if (_startPoint == null) {
        _startPoint = new PointF();
      }
      _degreesToRotate = bundle.GetFloat(uniqueKey + "angle");
      _startPoint.X = bundle.GetFloat(uniqueKey + "startx");
      _startPoint.Y = bundle.GetFloat(uniqueKey + "starty");
      int pointCount = bundle.GetInt(uniqueKey + "PointCount");
      List<PointF> tempPoints = new List<PointF>();
      for (int pointIndex = 0; pointIndex < pointCount; ++pointIndex) {
        float[] storePoint = bundle.GetFloatArray(uniqueKey + "point" + pointIndex.ToString());
        tempPoints.Add(new PointF(storePoint[0], storePoint[1]));
      }
      // The path is rebuilt from the saved vertices. The saved angle is reapplied at draw time, so
      // nothing is recomputed here.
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
    /// Only the managed path is released, and only on explicit disposal. The finalizer path does
    /// nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (!_disposed) {
        if (disposing) {
          _path?.Dispose();
          _disposed = true;
        }
      }
    }

    ~ArrowAnnotation() {
      Dispose(false);
    }
  }
}
