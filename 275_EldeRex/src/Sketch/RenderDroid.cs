using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Sketch.Data.Res;
using Sketch.Sys;
using Jalterel.Core.Calculations;
using Bitmap = Android.Graphics.Bitmap;
using Rect = Android.Graphics.Rect;
using Color = Android.Graphics.Color;

namespace EldeRex.Sketch
{
   class RenderDroid : RenderBase2d
   {
      private const int MIN_GRID_PIXELS = 10;

      Paint _paint = new Paint();
      Path _path = new Path();
      Rect _rect = new Rect();
      RectF _oval = new RectF();
      Matrix _matrix = new Matrix();

      public RenderDroid(Context context, DisplayMetrics metrics)
      {
         _metrics = metrics;
         _images = new JavaDictionary<string, Bitmap>();
         _typbrimeRelResource = typeof(RC);
         _asmSketchResources = System.Reflection.Assembly.GetAssembly(_typbrimeRelResource);
         _context = context;
      }

      DisplayMetrics _metrics;
      System.Reflection.Assembly _asmSketchResources;
      Type _typbrimeRelResource;
      Context _context;
      JavaDictionary<string, Bitmap> _images;
      public Canvas Canvas { get; set; }
      public Bitmap Bitmap { get; set; }

      float WindowsFontPointToAndroidFontPoint(float windowsFontPoint)
      {
         // Scales a point size by GetDPI and then by 1.25. For example, 10pt at ScaledDensity 2
         // gives 10 * 3 * 1.25 = 37.5 pixels of text size.
         return (windowsFontPoint * GetDPI() * 1.25F );
      }

      float GetDPI()
      {
         // The +1 keeps the factor at 1 or more even when ScaledDensity is 0.
         return _metrics.ScaledDensity + 1;
      }

      public override object GetRenderOutput(RenderBase2d.RenderOutputType outputType)
      {
         base.GetRenderOutput(outputType);

         // The bitmap is encoded as PNG at quality 100 and returned as a byte array, whatever
         // output type was requested.
         var ms = new System.IO.MemoryStream();
         Bitmap.Compress(Bitmap.CompressFormat.Png, 100, ms);
         return ms.ToArray();
      }

      public override void GetTextSize(string text, out double width, out double height)
      {
         if (Canvas == null)
         {
            width = height = 0;
            return;
         }
         ComputeScaleFactor();
         _paint.Reset();
         _paint.TextSize = WindowsFontPointToAndroidFontPoint(_fontSize);
         _paint.SetTypeface(MapFontStyle(_fontStyle));
         _paint.GetTextBounds(text, 0, text.Length, _rect);

         int w = (int)Math.Ceiling((double)_rect.Width());
         int h = (int)Math.Ceiling((double)_rect.Height());

         // The sizes are divided by the scale in the next step, so a zero scale has to return zero
         // sizes first.
         if (_scaleX == 0.0 || _scaleY == 0.0)
         {
            width = height = 0;
            return;
         }
         width = SysMath.RoundDoubleToInt(w / _scaleX);
         height = SysMath.RoundDoubleToInt(h / _scaleY);
      }

      public override void Clear(int clearColor)
      {
         base.Clear(clearColor);
         Canvas.DrawColor(Color.Rgb(SysCore.GetRed(clearColor), SysCore.GetGreen(clearColor), SysCore.GetBlue(clearColor)));
      }

      public override void Finish()
      {
         // Primitives are painted layer by layer from key 0 to 11, so a lower key ends up
         // underneath a higher one. Keys outside that range are never drawn, yet they are still
         // dropped by the Clear at the end.
         for (var idx = 0; idx < 12; idx++)
         {
            if (_primitives.TryGetValue(idx, out List<Primitive> primList))
            {
               foreach (var prim in primList)
               {
                  var type = prim.TypeID;

                  if (type == Primitive.PrimitiveType.Text)
                  {
                     // draw the text in the correct position and size in the canvas
                     Canvas.Save();
                     // transform
                     Canvas.Translate((float)prim.Point.X, (float)prim.Point.Y);
                     // The angle is negated because Canvas rotates clockwise for positive degrees.
                     Canvas.Rotate((float)-prim.Angle);

                     // config paint
                     _paint.Reset();
                     _paint.TextSize = WindowsFontPointToAndroidFontPoint(prim.FontSize);
                     // NOTE: Font might not be rendered properly since font family isn't used
                     _paint.SetTypeface(MapFontStyle(prim.TextStyle));
                     _paint.GetTextBounds(prim.Text, 0, prim.Text.Length, _rect);

                     _paint.Color = Color.Rgb(SysCore.GetRed(prim.PenColor), SysCore.GetGreen(prim.PenColor), SysCore.GetBlue(prim.PenColor));
                     _paint.LinearText = true;
                     _paint.SubpixelText = true;
                     _paint.AntiAlias = true;

                     // The text is drawn with its baseline one bounds-height below the translated
                     // point, so the point acts as the top-left corner of the text rather than the
                     // baseline.
                     Canvas.DrawText(prim.Text, 0, _rect.Height(), _paint);
                     Canvas.Restore();
                  }
                  else if (type == Primitive.PrimitiveType.Image)
                  {
                     Bitmap imgBmp = null;
                     var key = prim.ImageName;
                     if (_images.ContainsKey(key))
                     {
                        imgBmp = _images[key];
                     }
                     else
                     {
                        // images placed in sketchresources are prefixed with the resource namespace before the file name
                        // ex:  Sketch.Data.Res.1_25inch.png
                        const string resourceRoot = "Sketch.Data.Res.";

                        // key resource with prim image name
                        var resource = prim.ImageName;
                        // Android drawable names cannot contain dots or uppercase letters. For
                        // example, "1_25inch.png" is turned into the drawable name "1_25inch".
                        var drawableRes = prim.ImageName.Replace(".png", string.Empty)
                           .Replace('.', '_').ToLower();


                        // GetIdentifier returns 0 when no drawable has that name, and in that case
                        // the embedded resource is tried instead.
                        var pkg = _context.Resources.GetIdentifier(drawableRes, "drawable", _context.PackageName);
                        if (pkg != 0)
                        {
                           imgBmp = BitmapFactory.DecodeResource(_context.Resources, pkg);
                        }
                        if (imgBmp == null)
                        {
                           // A leading underscore is removed before building the manifest resource
                           // name.
                           if (prim.ImageName.Substring(0, 1) == "_") { resource = resource.Substring(1); }
                           imgBmp = BitmapFactory.DecodeStream(_asmSketchResources.GetManifestResourceStream(resourceRoot + resource));
                        }

                        // A failed load is also cached as null, so the lookup is not retried on
                        // later frames and nothing is drawn for that image.
                        _images.Add(key, imgBmp);
                     }

                     var pd = Project(prim.Point);

                     _paint.Reset();

                     if (imgBmp != null)
                     {
                        Canvas.DrawBitmap(imgBmp, (float)pd.X, (float)pd.Y, _paint);
                     }
                  }
                  else if (type == Primitive.PrimitiveType.Polygon)
                  {
                     Canvas.Save();
                     // called when drawing a floor
                     var path = GetPolyPath(prim);

                     _paint.Reset();

                     var key = prim.ImageName;
                     Bitmap imgBmp;
                     if (_images.ContainsKey(key))
                     {
                        imgBmp = _images[key];
                     }
                     else
                     {
                        // images placed in sketchresources are prefixed with the resource namespace before the file name
                        // ex:  Sketch.Data.Res.1_25inch.png
                        const string resourceRoot = "Sketch.Data.Res.";

                        // key resource with prim image name
                        var resource = prim.ImageName;
                        // This path only looks at embedded resources and never at the drawable
                        // lookup used for images, but it shares the same cache keyed by image
                        // name.
                        if (prim.ImageName.Substring(0, 1) == "_") { resource = resource.Substring(1); }
                        imgBmp = BitmapFactory.DecodeStream(_asmSketchResources.GetManifestResourceStream(resourceRoot + resource));
                        _images.Add(key, imgBmp);
                     }

                     if (imgBmp != null)
                     {
                        // The texture is tiled in both directions so that it covers a polygon of
                        // any size.
                        var bs = new BitmapShader(imgBmp, Shader.TileMode.Repeat, Shader.TileMode.Repeat);
                        _paint.SetShader(bs);
                        Canvas.DrawPath(path, _paint);
                     }

                     Canvas.Restore();
                  }
#if false // The engine's polygons take the Polygon branch above; no version of PrimitiveType holds POLYGON_FILLED or POLYGON_OPEN.
                  else if (type == Primitive.PrimitiveType.POLYGON_FILLED)
                  {
                     Canvas.Save();
                     // called when drawing a floor
                     var path = GetPolyPath(prim);

                     _paint.Reset();
                     _paint.AntiAlias = true;

                     // fill
                     if (prim.RenderFillType != RenderFillType.RFT_OUTLINE && prim.FillStyle != RenderFillStyle.RFS_NONE)
                     {
                        _paint.Color = Color.Argb(prim.FillAlpha, SysCore.GetRed(prim.FillColor), SysCore.GetGreen(prim.FillColor), SysCore.GetBlue(prim.FillColor));
                        _paint.SetStyle(Paint.Style.Fill);
                        Canvas.DrawPath(path, _paint);
                     }

                     // line
                     if (prim.RenderFillType != RenderFillType.RFT_FILL)
                     {
                        _paint.Color = Color.Rgb(SysCore.GetRed(prim.PenColor), SysCore.GetGreen(prim.PenColor), SysCore.GetBlue(prim.PenColor));
                        _paint.SetStyle(Paint.Style.Stroke);

                        Canvas.DrawPath(path, _paint);
                     }

                     Canvas.Restore();
                  }
                  // Intentionally ignored
                  else if (type == Primitive.PrimitiveType.POLYGON_OPEN)
                  {
                  }
#endif
                  else
                  {
                     // all the other types use the ops below
                     Canvas.Save();

                     // build the pathitems to be shown in this primitive
                     var path = GetPath(prim);

                     _paint.Reset();
                     // transform for this path (https://developer.android.com/reference/android/graphics/Matrix)
                     _matrix.Reset();

                     _paint.AntiAlias = true;
                     _paint.StrokeWidth = prim.PenWidth;

                     if (prim.RenderFillType != RenderFillType.RFT_OUTLINE && prim.FillStyle != RenderFillStyle.RFS_NONE)
                     {
                        _paint.Color = Color.Argb(prim.FillAlpha, SysCore.GetRed(prim.FillColor), SysCore.GetGreen(prim.FillColor), SysCore.GetBlue(prim.FillColor));
                        _paint.SetStyle(Paint.Style.Fill);
                        SetPathFillStyle(prim);

                        Canvas.DrawPath(path, _paint);
                     }

                     if (prim.RenderFillType != RenderFillType.RFT_FILL)
                     {
                        _paint.Color = Color.Rgb(SysCore.GetRed(prim.PenColor), SysCore.GetGreen(prim.PenColor), SysCore.GetBlue(prim.PenColor));
                        _paint.SetStyle(Paint.Style.Stroke);

                        SetPathLineStyle(prim);

                        Canvas.DrawPath(path, _paint);
                     }

                     Canvas.Restore();
                  }
               }
            }
         }

         // Primitives are drawn only once, so the next frame starts with an empty set.
         _primitives.Clear();
      }

      public override void SetLineWidth(double points)
      {
         var ppi = 96;  // pixels per inch

         // Converts points to pixels at a fixed 96 ppi, independent of the device. For example,
         // 1.5pt becomes 2px, and anything that rounds to 0 is raised to 1 pixel.
         var pts = points / 72 * ppi;

         _penWidth = Math.Max(SysMath.RoundDoubleToInt(pts), 1);
         _lineWidthPts = points;
      }

      public override void Grid(int gridColor, double gridSize)
      {
         _paint.Reset();
         _paint.AntiAlias = false;
         _paint.StrokeWidth = 2;

         // MIN_GRID_PIXELS is passed as the minimum grid spacing in pixels when the dot
         // coordinates are worked out.
         GetCoords(gridSize, MIN_GRID_PIXELS, out int[] x, out int[] y);

         _paint.Color = Color.Rgb(Color.GetRedComponent(gridColor), Color.GetGreenComponent(gridColor), Color.GetBlueComponent(gridColor));

         foreach (int xi in x)
         {
            foreach (var yi in y)
            {
               // When no canvas is set, the loops still run but nothing is drawn.
               Canvas?.DrawPoint(xi, yi, _paint);
            }
         }
      }

      static Android.Graphics.Typeface MapFontStyle(RenderFontStyle fontStyle)
      {
         if (fontStyle.HasFlag(RenderFontStyle.BOLD))
         {
            return Typeface.DefaultBold;
         }
         return Typeface.Default;
      }

      Path GetPath(Primitive prim)
      {
         _path.Reset();

         foreach (var f in prim.Path.Figures)
         {
            for (int k = 0; k < f.Count; ++k)
            {
               var pi = f[k];
               if (pi.PathItemType == PathItemType.Arc)
               {
                  var x = (float) pi.X;
                  var y = (float) pi.Y;
                  var width = (float) pi.Width;
                  var height = (float) pi.Height;
                  _oval.Left = x;
                  _oval.Top = y;
                  _oval.Right = (x + width);
                  _oval.Bottom = (y + height);

                  _path.AddOval(_oval, Android.Graphics.Path.Direction.Cw);
                  // The matrix is never reset between items. A second Arc in the same primitive
                  // therefore adds its rotation to the first one, and each Transform also rotates
                  // everything already in the path.
                  _matrix.PostRotate((float)pi.StartAngle, _oval.Left + width / 2, _oval.Top + height / 2);
                  // Passing the path as both the source and the destination transforms it in
                  // place.
                  _path.Transform(_matrix, _path);
               }
#if false // The engine's arcs take the Arc branch above; no version of PathItemType holds ArcLine.
               else if (pi.PathItemType == PathItemType.ArcLine)
               {
                  var w = (double)pi.Width;
                  var h = (double)pi.Height;
                  var startAngle = (float) pi.StartAngle;
                  var sweepAngle = (float) pi.SweepAngle;
                  var oval = new RectF((float) pi.X, (float) pi.Y, (float) (pi.X + w), (float) (pi.Y + h));
                  _path.AddArc(oval, startAngle, sweepAngle);
               }
#endif
               else
               {
                  AddItemToPath(_path, pi, prim.Path.ProjectToScreen, prim.TypeID);
               }
            }
         }

         return _path;
      }

      // call this for polylines
      Path GetPolyPath(Primitive prim)
      {
         Path path = new Path();

         foreach (var figure in prim.Path.Figures)
         {
            for (int k = 0; k < figure.Count; ++k)
            {
               var pi = figure[k];
               if (pi.PathItemType == PathItemType.Arc)
               {
                  var x = (float)pi.X;
                  var y = (float)pi.Y;
                  var width = (float)pi.Width;
                  var height = (float)pi.Height;
                  var startAngle = (float)pi.StartAngle;
                  var sweepAngle = (float)pi.SweepAngle;

                  // improve accuracy using projected w and h (tested with angle ≅ 0, 90 and 90 > x > 0)
                  var pp = new PointD(x, y, 0);
                  var pd = Project(pp);
                  // Width and height are each scaled and then added, so the result becomes both
                  // sides of a square oval centred on the projected point. For example, width 2 at
                  // scaleX 10 plus height 2 at scaleY 10 gives a 40 by 40 oval.
                  var r = width * _scaleX + height * _scaleY;
                  width = (float)r;
                  height = (float)r;
                  x = (float)pd.X;
                  y = (float)pd.Y;

                  var oval = new RectF(new RectF(x - width / 2, y - height / 2, x + width / 2, y + height / 2));
                  path.AddArc(oval, startAngle, sweepAngle);
               }
               else if(pi.PathItemType == PathItemType.Move)
               {
                  path.MoveTo((float)pi.X, (float)pi.Y);
               }
               else if (pi.PathItemType == PathItemType.Bezier)
               {
                  // A curve item first draws a straight line to its start point and then the cubic
                  // through the next three points, so Points must hold at least four entries.
                  path.LineTo((float)pi.Points[0].X, (float)pi.Points[0].Y);
                  path.CubicTo((float) pi.Points[1].X, (float) pi.Points[1].Y, (float)pi.Points[2].X, (float)pi.Points[2].Y, (float)pi.Points[3].X, (float)pi.Points[3].Y);
               }
               else
               // all line and lineclosed
               {
                  AddItemToPath(path, pi, prim.Path.ProjectToScreen, prim.TypeID);
               }
            }
         }

         return path;
      }

      private void AddItemToPath(Path path, PathItem pi, bool project, Primitive.PrimitiveType primType)
      {
         if (pi.PathItemType == PathItemType.Line || pi.PathItemType == PathItemType.Lines || pi.PathItemType == PathItemType.Polygon)
         {
            foreach (var pp in pi.Points)
            {
               var point = pp;
               if (project)
               {
                  var p = pp;
                  point = Project(p);
               }

               // The first point of an otherwise empty path becomes a MoveTo, and every following
               // point becomes a LineTo. After a Close, IsEmpty is still false, so the next item
               // carries on the same contour with a line.
               if (path.IsEmpty)
               {
                  path.MoveTo((float)point.X, (float)point.Y);
               }
               else
               {
                  path.LineTo((float)point.X, (float)point.Y);
               }
            }
         }

         if (pi.PathItemType == PathItemType.Polygon)
         {
            path.Close();
         }
      }

      void SetPathLineStyle(Primitive prim)
      {
         if(prim.LineStyle == RenderLineStyle.RLS_DOT)
         {
            // Draws dashes 2px long separated by 5px gaps.
            _paint.SetPathEffect(new DashPathEffect(new float[]{2, 5}, 0));
         }
      }

      void SetPathFillStyle(Primitive prim)
      {
         if (prim.FillStyle == RenderFillStyle.RFS_HORIZONTAL)
         {
            // A 5px diagonal gradient that repeats from the fill colour to white gives a striped
            // fill.
            _paint.SetShader(new LinearGradient(0,0,5,5, Color.Argb(prim.FillAlpha, SysCore.GetRed(prim.FillColor), SysCore.GetGreen(prim.FillColor), SysCore.GetBlue(prim.FillColor)), Color.White, Shader.TileMode.Repeat));
         }
      }
   }
}
