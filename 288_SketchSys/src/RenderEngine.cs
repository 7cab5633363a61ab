using System;
using System.Collections.Generic;


namespace Sketch.Sys
{
	/// <summary>
	/// This is the drawing engine's required interface,
	/// the application must supply a _public_ RenderEngine derivative
	/// that implements these functions; this drawing engine is platform
	/// independent.
	/// </summary>
	[Serializable]
	public abstract class RenderEngine : IDisposable
	{
		/// <summary>
		/// Pen and font state kept here so the default getters can answer even when a derived
		/// engine ignores the setters.
		/// </summary>
		protected double     _lineWidthPts  = 1.0;
		/// <summary>
		/// Not applied to _fillColor; the two-argument SetFillColor carries opacity inside the
		/// color instead.
		/// </summary>
		protected int        _fillAlpha     = 255;  // for transparency (255 is OPAQUE, 0 transparent)
		protected int        _penColor      = SysCore.STDCOLOR_WHITE;
		/// <summary>
		/// Stored as given; the range is not enforced here.
		/// </summary>
		protected float      _detail        = 1.0f; // [0.1 ... 2.0]
		protected string     _fontName      = "Arial";
		protected float      _fontSize      = 10.0f; //in illustrator's units
		protected Rect       _vpRect;
		protected int        _fillColor;
		protected RenderTextureMode _textureMode;
		protected RenderFontStyle   _fontStyle;
		protected RenderLineStyle   _lineStyle;
		protected double            _fontAngle;
		protected long              _currentObjectId;

		#region Dispose

		/// <summary>
		/// Set once so repeated Dispose calls do nothing.
		/// </summary>
		protected bool Disposed = false;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Derived engines should release their resources before calling this, since the flag
		/// blocks any later pass.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (this.Disposed) return;

			this.Disposed = true;
		}

		#endregion

		#region Settings (many unsupported)
		

		/// <summary>
		/// Base engines have no projection, so every point maps to the origin.
		/// </summary>
		public virtual PointD Project(PointD world3i)
		{
			return PointD.Origin;
		}

		public virtual PointD UnProject(PointD winPoint, double gridSize)
		{
			return PointD.Origin;
		}
        /// <summary>
        /// A grid size of -1 is passed on to the two-argument overload.
        /// </summary>
        public virtual PointD UnProject(PointD winPoint)
        {
            return UnProject(winPoint, -1);
        }

		// assume it sets some kind of "clip rect"
		public virtual void ViewPort(Rect newRect)
		{
			_vpRect = newRect;
		}

		// NOTE: this is assumed to wipe out
		// any color curve stuff that may change us
		// over the life of this object, so it's best to
		// first call this to establish a known state
		public virtual void SetPenColor(int color)
		{
			// Overrides should keep this assignment so GetPenColor still reports the last color
			// set.
			_penColor = color;
		}

		public virtual int GetPenColor()
		{
			return _penColor;
		}

		// specify how (heavy) to draw lines
		public virtual void SetLineWidth(double points)
		{
			_lineWidthPts = points;
		}

		public virtual double GetLineWidth()
		{
			return _lineWidthPts;
		}

		public virtual void SetFillColor(int color)
		{
			_fillColor = color;
		}

		/// <summary>
		/// Sets the color of a material along with a specific opacity.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <param name="opacity">The opacity.</param>
		public virtual void SetFillColor(int color, byte opacity)
		{
			byte a, r, g, b;
			// Keeps the red, green and blue of the color and replaces only its alpha with opacity.
			Color.GetArgbFromColor(color, out a, out r, out g, out b);
			SetFillColor(Color.GetColorFromArgb(opacity, r, g, b));
		}

		public virtual int GetFillColor()
		{
			return _fillColor;
		}

		public virtual void SetFillAlpha(int alpha)
		{
			_fillAlpha = alpha;
		}

		public virtual int GetFillAlpha()
		{
			return _fillAlpha;
		}

		public virtual void SetDetail(float d)
		{
			_detail = d;
		}

		/// <summary>
		/// Each part goes through its own virtual overload, so a derived engine that overrides only
		/// one of them still gets it applied here.
		/// </summary>
		public virtual void SetFont(string faceName, int sizePts, RenderFontStyle style,
			double angle)
		{
			SetFont(faceName);
			SetFont(sizePts);
			SetFont(style);
			SetFont(angle);
		}

		public virtual void SetFont(string faceName)
		{
			_fontName = faceName;
		}

		public virtual void SetFont(int sizePts)
		{
			// correction factor: 
			// treat all fonts as if they
			// were in Times New Roman,
			// as most are!
            _fontSize = sizePts * .8f;
		}



		public virtual void SetFont(RenderFontStyle style)
		{
			_fontStyle = style;
		}

		public virtual void SetFont(double angle)
		{
			_fontAngle = angle;
		}

		// Modelview Transformations
		public virtual void LookAt(double eyex, double eyey, double eyez,
			double centerx, double centery, double centerz,
			double upx, double upy, double upz)
		{
		}
		public virtual void Perspective(double field, double aspect,
			double nearPl, double farPl)
		{
		}

		public virtual void SetShading(double shading)
		{
		}

		public virtual void GetLookAt(out PointD eye, out PointD center, out PointD up)
		{
			eye = center = up = PointD.Origin;
		}

		public virtual void SetTextureMode(RenderTextureMode mode)
		{
			_textureMode = mode;
		}

		public virtual void OrthoProjection(double left, double right,
			double bottom, double top, double nearPl, double farPl)
		{
		}

		public virtual void SetLineStyle(RenderLineStyle newStyle)
		{
			_lineStyle = newStyle;
		}

		/// <summary>
		/// Always reports solid, whatever SetLineStyle stored.
		/// </summary>
		public virtual RenderLineStyle GetLineStyle()
		{
			return RenderLineStyle.RLS_SOLID;
		}

		public virtual void SetFillStyle(RenderFillStyle fillStyle)
		{
		}

		public virtual RenderFillStyle GetFillStyle()
		{
			return RenderFillStyle.RFS_SOLID;
		}

		public virtual void SetLineCap(RenderLineCap lineCap)
		{
		}
		public virtual void SetDashCap(RenderDashCap dashCap)
		{
		}
		public virtual RenderLineCap GetLineCap()
		{
			return RenderLineCap.FLAT;
		}

		public virtual RenderDashCap GetDashCap()
		{
			return RenderDashCap.FLAT;
		}

		public virtual void SetLayer(uint layer)
		{
		}

		public virtual uint GetLayer()
		{
			return 0;
		}
		#endregion

		#region Drawing

		// fill with some arbitrary (?) color
		public virtual void Clear(int clearColor)
		{
		}

		// this clipped or scaled weirdly when used as a sort of grid too
		// as opposed to a fixed grid!
		public virtual void Grid(int gridColor, double gridSize)
		{
		}

		/// <summary>
		/// Draws a grid in 3d.
		/// </summary>
		/// <param name="start">The start of the grid Plane.</param>
		/// <param name="basevec1">A base vector for the grid.</param>
		/// <param name="basevec2">A base vector for the grid.</param>
		/// <param name="total1">The number of increments away from start for the first base vector.</param>
		/// <param name="total2">The number of increments away from start for the second base vector.</param>
		/// <param name="color1">Color to use for each alternating line.</param>
		/// <param name="color2">Color to use for each alternating line.</param>
		public virtual void Grid3D(PointD start, PointD basevec1, PointD basevec2, double total1, double total2, int color1, int color2)
		{
		}

		// Nonstandard (hopefully optimizable TEXT function :)
		public virtual void GetTextSize(string text, out double width, out double height)
		{
			width = height = 0;
		}

		public virtual void Text(string text, PointD point3i, out double width, out double height, SK_TEXT_JUSTIFY justify)
		{
			width = height = 0;
		}
		public virtual void Text(string text, PointD point3i, double width, SK_TEXT_JUSTIFY justify)
		{
		}

		public virtual void Text(string text, PointD point3i, double width, SK_TEXT_JUSTIFY justify, float penWidth)
		{
		}

		/// <summary>
		/// Renders flat text (parallel to the viewport) at a specified point in world space
		/// </summary>
		/// <param name="text">Text to be displayed</param>
		/// <param name="point"></param>
		/// <param name="horjustify">Un-transformed horizontal Justification</param>
		/// <param name="verjustify">Un-transformed vertical Justification</param>
		/// <param name="transform">How to move the text around so it's in the Right© place!</param>
		public virtual void Text3D(string text, PointD point, 
			Mat4 transform,
			SK_TEXT_JUSTIFY horjustify,
			SK_TEXT_JUSTIFY_VERTICAL verjustify)
		{
		}
		/// <summary>
		/// Renders flat text (parallel to the viewport) at a specified point in world space
		/// </summary>
		/// <param name="text">Text to be displayed</param>
		/// <param name="horjustify">Un-transformed horizontal Justification</param>
		/// <param name="verjustify">Un-transformed vertical Justification</param>
		/// <param name="transform">How to move the text around so it's in the Right© place!</param>
		public virtual void Text3DOutline(string text,   
			Mat4 transform,
			SK_TEXT_JUSTIFY horJustify = SK_TEXT_JUSTIFY.SK_TEXT_LEFT,
			SK_TEXT_JUSTIFY_VERTICAL verJustify = SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_TOP)
		{
		}

		// render a bitmap of some kind,
		// angle should be specified in degrees
		public void Bitmap(string bitmapName, PointD anchorPoint,
			double width, double height)
		{
			// Zero rotation; the angle is in degrees.
			Bitmap(bitmapName, anchorPoint, width, height, 0.0);
		}

		public virtual void Bitmap(string bitmapName, PointD anchorPoint,
			double width, double height, double angle)
		{
		}

		public virtual void Image(BoxedImage image, PointD point, double width, double height, double rotationAngle, bool project)
		{
		}

		public virtual void GetImageInfo(BoxedImage image, out double width, out double height)
		{
			width = height = 0;
		}

		public virtual void Arc(PointD center3i, double radius,
			RenderFillType type, double startAngle, double endAngle)
		{
		}

		public virtual void Arc(PointD center3i, double radius,
			RenderFillType type, double startAngle, double endAngle, float penWidth)
		{
		}

		// a curve defined by N equally-spaced control points
		public virtual void Bezier(double[] vertices3iv, RenderFillType type)
		{
		}

		public virtual void Ellipse(PointD center3i, double radiusX, double radiusY,
			RenderFillType type, double angle)
		{
		}

		public virtual void Ellipse(PointD center3i, double radiusX, double radiusY,
			RenderFillType type, double angle, float penWidth)
		{
			// This is virtual cause if you inherit from this class
			// it better draw a bloody ellipse!
		}

		// a little lock
		// angle is degrees
		public virtual void Lock(PointD pos, int color, bool open, double width, double height, double angle)
		{
		}

		// a little angle indicator thing
		// angle is degress
		public virtual void Angle(PointD pos, double width, double height, double angle)
		{
		}

		// begin a drawing
		public virtual bool Start()
		{
			return true;
		}

		public virtual bool Start(string filename)
		{
			return true;
		}

		// finish a drawing ...
		public virtual void Finish()
		{
		}

		public virtual void BeginImmediateModeCapture()
		{

		}

		public virtual void EndImmediateModeCapture()
		{
			
		}

		// drawing lines, use the specified color and width
		public virtual void Line(PointD end1, PointD end2)
		{
		}

		public virtual void Line(PointD end1, PointD end2, float penWidth)
		{
		}

		/// <summary>
		/// Draws the segment through the two-point overload, so overriding that one covers this
		/// too.
		/// </summary>
		public virtual void Line(LineSeg line)
		{
			PointD end1 = line.P0;
			PointD end2 = line.P1;

			Line(end1, end2);
		}

		public virtual void LineStrip(double[] ends3iv)
		{
		}

		public virtual void LineStrip(double[] ends3iv,
			RenderFillType type, float penWidth)
		{
		}
		public virtual void RoundedRect(Rect rect, double cornerRadius,
			PointD normal, RenderFillType type)
		{
		}

		// assume vertical
		public void Polygon(GeomD geomD, RenderFillType type)
		{
			// A zero normal is passed when none is given.
			PointD normal = PointD.Origin;
			Polygon(geomD, normal, type);
		}

		public virtual void Polygon(GeomD geomD, PointD normal, RenderFillType type)
		{
		}

		public virtual void Polygon(GeomD geomD, RenderFillType type, float penWidth)
		{
		}

		public virtual void Polygon(TessInfo tess, RenderFillType type)
		{
		}

		public virtual void Polygon(GeomD geomD, RenderFillType type, byte opacity)
		{
		}

		public virtual void Polygon(TessInfo tess, RenderFillType type, byte opacity)
		{
		}

		#endregion
		#region Texture stuff

		public virtual void TexturedPolygon(TessInfo tess, double[] texCoords3dv, int textureID)
		{
		}

		// Drawing a rectangle AFAIK can still be done even if you can't
		// iterate pointwise; the engine could provide some hints as to the
		// most efficient way to do it ... but not sure that even matters ...?!
		public virtual void Rectangle(object owner, PointD center, double width,
			double height, double angle, uint layersAwayFromCamera = 1)
		{
		}

		#endregion
		#region SketchHelpers

		// Set the ID of the object that is currently being rendered.
        public virtual void SetCurrentObjectID(long id, string idPrefix)
		{
			_currentObjectId = id;
		}

		public virtual void Sphere(PointD center, double radius)
		{
		}

		public virtual void Cylinder(PointD basecenter, double baseRadius, double topRadius, double height)
		{
		}

		public virtual void Cylinder(uint baseRadius, PointD p1, PointD p2)
		{
		}


		public virtual void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, int id, RenderFillType type, double texWidth, double texHeight)
		{

		}


        public virtual void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, List<PointD> pts)
        {

        }

        public virtual void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, List<Polygon> polys)
        {

        }

		public virtual void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, 
			List<double> pts, List<float> normals, List<float> texCoords, double texWidth, double texHeight)
		{

		}

		/// <summary>
		/// Appends five faces in order: the base quad, then the four sides, each from one base edge
		/// to topPt. Existing entries in polys are kept.
		/// </summary>
		public void PyramidBase(PointD base0, PointD base1, PointD base2, PointD base3, PointD topPt, List<Polygon> polys)
		{
			Polygon poly1 = new Polygon();
			poly1.SetAsQuad(base0, base1, base2, base3);

			Polygon poly2 = new Polygon();
			poly2.SetAsTriangle(base3, base0, topPt);

			Polygon poly3 = new Polygon();
			poly3.SetAsTriangle(base0, base1, topPt);

			Polygon poly4 = new Polygon();
			poly4.SetAsTriangle(base1, base2, topPt);

			Polygon poly5 = new Polygon();
			poly5.SetAsTriangle(base2, base3, topPt);

			polys.Add(poly1);
			polys.Add(poly2);
			polys.Add(poly3);
			polys.Add(poly4);
			polys.Add(poly5);
		}

		/// <summary>
		/// The base lies in the plane z = center.Z and the apex rises along +Z. For center (0,0,0),
		/// width 2, height 4 the corners are (-1,2), (1,2), (1,-2), (-1,-2).
		/// </summary>
		public virtual void Pyramid(PointD center, double baseWidth, double baseHeight, double height, List<Polygon> polys)
		{
			// Wind them clockwise
			PointD base0 = new PointD(center.X - baseWidth / 2, center.Y + baseHeight / 2, center.Z);
			PointD base1 = new PointD(center.X + baseWidth / 2, center.Y + baseHeight / 2, center.Z);
			PointD base2 = new PointD(center.X + baseWidth / 2, center.Y - baseHeight / 2, center.Z);
			PointD base3 = new PointD(center.X - baseWidth / 2, center.Y - baseHeight / 2, center.Z);
			PointD topPt = new PointD(center.X, center.Y, center.Z + height);

			PyramidBase(base0, base1, base2, base3, topPt, polys);

		}


		/// <summary>
		/// Same shape turned to point along +X: the base lies in the plane x = center.X, with
		/// baseWidth along Z and baseHeight along Y.
		/// </summary>
		public virtual void PyramidPointer(PointD center, double baseWidth, double baseHeight, double height, List<Polygon> polys)
		{

			// Wind them clockwise
			PointD base0 = new PointD(center.X, center.Y + baseHeight / 2, center.Z - baseWidth / 2);
			PointD base1 = new PointD(center.X, center.Y + baseHeight / 2, center.Z + baseWidth / 2);
			PointD base2 = new PointD(center.X, center.Y - baseHeight / 2, center.Z + baseWidth / 2);
			PointD base3 = new PointD(center.X, center.Y - baseHeight / 2, center.Z - baseWidth / 2);
			PointD topPt = new PointD(center.X + height, center.Y, center.Z);

			PyramidBase(base0, base1, base2, base3, topPt, polys);

		}


		// Draws a bitmap / texture at an exact world position
		public virtual void DrawQuad(PointD p1, PointD p2, PointD p3, PointD p4, int id, RenderFillType type, double texWidth, double texHeight)
		{

		}


		public virtual void DrawQuadBatch(int numQuads, double[] vertices, 
										  float[] normals, float[] texCoords, 
										  int texId, RenderFillType rfType)
		{

		}


		public virtual void DrawTriangleBatch(int numTris, double[] vertices, float[] normals, 
											  float[] texCoords, int texId, RenderFillType rfType)
		{

		}

		// Draws a little diamond with the center of the diamond at the center of pt's "pixel space"
		public void DrawCenteredBox(PointD pt, double size, RenderFillType rft)
		{
			// The box is always drawn facing +Z.
			Polygon poly = Sketch.Sys.Polygon.BuildCenteredBox(pt, size);
			PointD normal = new PointD(0, 0, 1);
			Polygon(poly, normal, rft);
		}

		// Same as DrawCenteredBox, but uses a planeEq rather than x,y,z.
		public void DrawCenteredBox(PlaneEq planeEq, PointD someNearPoint, double size, RenderFillType rft)
		{
			Polygon poly;
			// Draws nothing when the plane cannot build a polygon near the point.
			if (!planeEq.BuildCenteredPolygon(someNearPoint, size, out poly)) return;

			PointD normal = planeEq.GetNormal();
			Polygon(poly, normal, rft);

		}
		#endregion

		public virtual void SetupSpotlight(PointD center, PointD eye) {}

		// What the OpenGL engines (Opengl's RENDER_3D, RenderSharpGL) and the sketch pad ask of
		// every engine; an engine without them draws and keeps nothing for them.
		public virtual void Frustum(double left, double right, double bottom, double top, double nearPl, double farPl) {}

		public virtual void CullBackFaces(bool cull) {}

		public virtual void DrawSkyBox(float x, float y, float z, float width, float height, float length) {}

		public virtual bool IsSoftware() { return false; }

		public virtual int GetFreeImageID() { return 0; }

		public virtual void ImageRectangle(BoxedImage image, Polygon quad) {}

		public virtual void SetupMemoryDisplay() {}

		public virtual byte[] GetImageBuffer() { return null; }

		public virtual void ExistingProposedWatermark(bool isExisting, string structureName) {}

		public virtual void DrawWindow(Polygon poly) {}

		/// <summary>
		/// Sets the Z-order of the next thing we're drawing.  Lowest is drawn FIRST,
		/// then following ones are drawn on top.  Depth buffering is disabled, so this
		/// will ensure that foreground things will be drawn on top of others.
		/// </summary>
		/// <param name="zOrder">Lowest is drawn first, then things are drawn on top of one-another.</param>
		public virtual void SetZOrder(int zOrder) { }

		public virtual void SetImageID(int id) { }

		public virtual void ImagePolygon(double[] vertices3iv, int verts, double rotation, double scale, string imageName) { }

		public virtual void Path(RenderFillType type, PathInfo path)
		{

		}

		public virtual void RawPath(double[] vertices3iv, RenderFillType type, Symbols.Path path)
		{

		}

        /// <summary>
        /// Base engines report no scale and never dirty.
        /// </summary>
        public virtual double GetScale(out bool dirty)
        {
            dirty = false; return 0;
        }

	}
}
