/*
 * Every override except GetTextSize hands its arguments straight to RenderBase2d, so drawing,
 * state, camera and lifecycle behave as in the base renderer. The class adds an export step that
 * reads the inherited _primitives map and the inherited _vpRect. GetSVG takes layers from
 * GetPrimitives in ascending key order, writes an HTML page around one svg element, and sends each
 * primitive through AddPrim. AddPrim picks a writer by primitive type. The writers share small
 * helpers for points, stroke, fill, width and sketchid fragments, and the primitive's
 * RenderFillType decides whether fill and stroke are written or set to none. GetSVG reads whatever
 * _primitives holds when it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Symbols;

namespace Sketch.Sys
{


    /// <summary>
    /// Keeps the whole RenderBase2d surface, so it can stand wherever that base type is expected;
    /// the collected result is then read as markup through GetSVG or as raw layers through
    /// GetPrimitives.
    /// </summary>
    public class RenderSVG : RenderBase2d
    {

        /// <summary>
        /// Declares no fields of its own; everything the SVG writers read lives in inherited
        /// fields.
        /// </summary>
        public RenderSVG()
        {

        }

        public override void AddArcToPath(Arc arc)
        {
            base.AddArcToPath(arc);
        }

        public override void AddArcToPath(Arc arc, bool reverse)
        {
            base.AddArcToPath(arc, reverse);
        }

        public override void AddLineToPath(PointD pt0, PointD pt1)
        {
            base.AddLineToPath(pt0, pt1);
        }

        public override void Angle(PointD pos, double width, double height, double angle)
        {
            base.Angle(pos, width, height, angle);
        }

        /// <summary>
        /// Forwarded unchanged. AddPrim writes nothing for primitives typed Arc, Ellipse or Curve,
        /// so content stored under those types is absent from GetSVG's markup.
        /// </summary>
        public override void Arc(PointD topLeft, PointD bottomRight, double startAngle, double sweepDegrees, RenderFillType type)
        {
            base.Arc(topLeft, bottomRight, startAngle, sweepDegrees, type);
        }

        public override void Arc(PointD centerPt, double radius, RenderFillType type, double startAngle, double endAngle)
        {
            base.Arc(centerPt, radius, type, startAngle, endAngle);
        }

        public override void Arc(PointD centerPt, double radius, RenderFillType type, double startAngle, double endAngle, float penWidth)
        {
            base.Arc(centerPt, radius, type, startAngle, endAngle, penWidth);
        }

        public override void Bezier(double[] vertices3iv, RenderFillType type)
        {
            base.Bezier(vertices3iv, type);
        }

        /// <summary>
        /// Forwarded unchanged. AddPrim skips Image, NamedImage, ImagePolygon and TexturedQuad
        /// primitives, so no primitive of those types reaches the SVG.
        /// </summary>
        public override void Bitmap(string bitmapName, PointD worldPt, double width, double height, double angle)
        {
            base.Bitmap(bitmapName, worldPt, width, height, angle);
        }

        /// <summary>
        /// Cleanup and document or page lifecycle calls are forwarded. GetSVG does not call them;
        /// it only reads the primitives stored at the moment it runs.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
        }

        public override void Clear(int clearColor)
        {
            base.Clear(clearColor);
        }

        public override void ClosePathFigure()
        {
            base.ClosePathFigure();
        }

        public override void CreateNewPage()
        {
            base.CreateNewPage();
        }

        /// <summary>
        /// 3D shape, camera and projection calls are forwarded unchanged. The SVG writers use each
        /// primitive's stored coordinates directly and apply no projection of their own.
        /// </summary>
        public override void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, int id, RenderFillType type, double texWidth, double texHeight)
        {
            base.Cube(center, lVec, wVec, hVec, length, width, height, id, type, texWidth, texHeight);
        }

        public override void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, List<PointD> pts)
        {
            base.Cube(center, lVec, wVec, hVec, length, width, height, pts);
        }

        public override void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, List<Polygon> polys)
        {
            base.Cube(center, lVec, wVec, hVec, length, width, height, polys);
        }

        public override void Cube(PointD center, PointD lVec, PointD wVec, PointD hVec, double length, double width, double height, List<double> pts, List<float> normals, List<float> texCoords, double texWidth, double texHeight)
        {
            base.Cube(center, lVec, wVec, hVec, length, width, height, pts, normals, texCoords, texWidth, texHeight);
        }

        public override void CullBackFaces(bool cull)
        {
            base.CullBackFaces(cull);
        }

        public override void Curve(double[] vertices3iv, int verts, RenderFillType type)
        {
            base.Curve(vertices3iv, verts, type);
        }

        public override void Cylinder(PointD basecenter, double baseRadius, double topRadius, double height)
        {
            base.Cylinder(basecenter, baseRadius, topRadius, height);
        }

        public override void Cylinder(uint baseRadius, PointD p1, PointD p2)
        {
            base.Cylinder(baseRadius, p1, p2);
        }

        public override void DrawCachedPath(RenderFillType rft)
        {
            base.DrawCachedPath(rft);
        }

        public override void DrawQuad(PointD p1, PointD p2, PointD p3, PointD p4, int id, RenderFillType type,
            double texWidth, double texHeight)
        {
            base.DrawQuad(p1, p2, p3, p4, id, type, texWidth, texHeight);
        }

        public override void DrawQuadBatch(int numQuads, double[] vertices, float[] normals, float[] texCoords,
            int texId, RenderFillType rfType)
        {
            base.DrawQuadBatch(numQuads, vertices, normals, texCoords, texId, rfType);
        }

        public override void DrawSkyBox(float x, float y, float z, float width, float height, float length)
        {
            base.DrawSkyBox(x, y, z, width, height, length);
        }

        public override void DrawTextDirect(string text, float fontSize, TextPosition position)
        {
            base.DrawTextDirect(text, fontSize, position);
        }

        public override void DrawTriangleBatch(int numTris, double[] vertices, float[] normals, float[] texCoords,
            int texId, RenderFillType rfType)
        {
            base.DrawTriangleBatch(numTris, vertices, normals, texCoords, texId, rfType);
        }

        public override void DrawWindow(Polygon poly)
        {
            base.DrawWindow(poly);
        }

        public override void Ellipse(PointD centerPt, double radiusX, double radiusY, RenderFillType type, double angle)
        {
            base.Ellipse(centerPt, radiusX, radiusY, type, angle);
        }

        public override void Ellipse(PointD centerPt, double radiusX, double radiusY, RenderFillType type, double angle,
            float penWidth)
        {
            base.Ellipse(centerPt, radiusX, radiusY, type, angle, penWidth);
        }

        public override void EndDocument()
        {
            base.EndDocument();
        }

        /// <summary>
        /// Equality and hashing both stay with the base implementation, so the two remain
        /// consistent with each other.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override void ExistingProposedWatermark(bool isExisting, string structureName)
        {
            base.ExistingProposedWatermark(isExisting, structureName);
        }

        public override void Finish()
        {
            base.Finish();
        }

        public override void FinishOnePage(string sketchName, string levelName, string insured, string claimNum,
            object logo, string footerText)
        {
            base.FinishOnePage(sketchName, levelName, insured, claimNum, logo, footerText);
        }

        public override void Frustum(double left, double right, double bottom, double top, double nearPl, double farPl)
        {
            base.Frustum(left, right, bottom, top, nearPl, farPl);
        }

        public override RenderDashCap GetDashCap()
        {
            return base.GetDashCap();
        }

        public override float GetDetail()
        {
            return base.GetDetail();
        }

        public override void GetDPI(out int dpiX, out int dpiY)
        {
            base.GetDPI(out dpiX, out dpiY);
        }

        public override int GetFillAlpha()
        {
            return base.GetFillAlpha();
        }

        public override int GetFillColor()
        {
            return base.GetFillColor();
        }

        public override RenderFillStyle GetFillStyle()
        {
            return base.GetFillStyle();
        }

        public override int GetFreeImageID()
        {
            return base.GetFreeImageID();
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override byte[] GetImageBuffer()
        {
            return base.GetImageBuffer();
        }

        public override void GetImageInfo(BoxedImage image, out double width, out double height)
        {
            base.GetImageInfo(image, out width, out height);
        }

        public override uint GetLayer()
        {
            return base.GetLayer();
        }

        public override RenderLineCap GetLineCap()
        {
            return base.GetLineCap();
        }

        public override RenderLineStyle GetLineStyle()
        {
            return base.GetLineStyle();
        }

        public override double GetLineWidth()
        {
            return base.GetLineWidth();
        }

        public override void GetLookAt(out PointD eye, out PointD center, out PointD up)
        {
            base.GetLookAt(out eye, out center, out up);
        }

        public override int GetPenColor()
        {
            return base.GetPenColor();
        }

        public override void GetRect(ref Rect rect, bool hasTitle)
        {
            base.GetRect(ref rect, hasTitle);
        }

        /// <summary>
        /// Forwarded unchanged. The SVG string is built only by GetSVG, which the base class cannot
        /// reach through this call because GetSVG is not an override.
        /// </summary>
        public override object GetRenderOutput(RenderOutputType outputType)
        {
            return base.GetRenderOutput(outputType);
        }

        public override double GetScale(out bool isDirty)
        {
            return base.GetScale(out isDirty);
        }

        /// <summary>
        /// Measures without any font: width is the character count and height is always 1, with no
        /// base call. For example, "Hello" gives width 5 and height 1. A null text throws when
        /// Length is read.
        /// </summary>
        public override void GetTextSize(string text, out double width, out double height)
        {
            height = 1;
            width = text.Length;
        }

        public override RenderTextureMode GetTextureMode()
        {
            return base.GetTextureMode();
        }

        public override void Grid(int gridColor, double gridSize)
        {
            base.Grid(gridColor, gridSize);
        }

        public override void Grid3D(PointD start, PointD basevec1, PointD basevec2, int color)
        {
            base.Grid3D(start, basevec1, basevec2, color);
        }

        public override void Grid3D(PointD start, PointD basevec1, PointD basevec2, double total1, double total2,
            int color1, int color2)
        {
            base.Grid3D(start, basevec1, basevec2, total1, total2, color1, color2);
        }

        public override void Image(BoxedImage image, PointD point, double width, double height, double rotationAngle, bool project)
        {
            base.Image(image, point, width, height, rotationAngle, project);
        }

        public override void ImagePolygon(double[] vertices3iv, int verts, double rotation, double scale, string imageName)
        {
            base.ImagePolygon(vertices3iv, verts, rotation, scale, imageName);
        }

        public override void ImageRectangle(BoxedImage image, Polygon quad)
        {
            base.ImageRectangle(image, quad);
        }

        public override bool IsSoftware()
        {
            return base.IsSoftware();
        }

        public override void Line(LineSeg line)
        {

            base.Line(line);
        }

        public override void Line(PointD end1, PointD end2)
        {
            base.Line(end1, end2);
        }

        public override void Line(PointD end1, PointD end2, float penWidth)
        {
            base.Line(end1, end2, penWidth);
        }

        public override void LineStrip(double[] ends3iv)
        {
            base.LineStrip(ends3iv);
        }

        public override void LineStrip(double[] ends3iv, RenderFillType type, float penWidth)
        {
            base.LineStrip(ends3iv, type, penWidth);
        }

        public override void Lock(PointD pos, int color, bool open, double width, double height, double angle)
        {
            base.Lock(pos, color, open, width, height, angle);
        }

        public override void LookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz,
            double upx, double upy, double upz)
        {
            base.LookAt(eyex, eyey, eyez, centerx, centery, centerz, upx, upy, upz);
        }

        public override void OrthoProjection(double left, double right, double bottom, double top, double nearPl, double farPl)
        {
            base.OrthoProjection(left, right, bottom, top, nearPl, farPl);
        }

        public override void Path(RenderFillType type, PathInfo path)
        {
            base.Path(type, path);
        }

        public override void Perspective(double field, double aspect, double nearPl, double farPl)
        {
            base.Perspective(field, aspect, nearPl, farPl);
        }

        public override void Polygon(GeomD geomD, PointD normal, RenderFillType type, byte opacity)
        {
            base.Polygon(geomD, normal, type, opacity);
        }

        public override void Polygon(TessInfo tess, RenderFillType type, byte opacity)
        {
            base.Polygon(tess, type, opacity);
        }

        public override void Polygon(GeomD geomD, PointD normal, RenderFillType type)
        {
            base.Polygon(geomD, normal, type);
        }

        public override void Polygon(GeomD geomD, PointD normal, RenderFillType type, float penWidth)
        {
            base.Polygon(geomD, normal, type, penWidth);
        }

        public override void Polygon(TessInfo tess, RenderFillType type)
        {
            base.Polygon(tess, type);
        }

        public override PointD Project(PointD worldPt)
        {
            var ret = base.Project(worldPt);
            return ret;
        }

        public override void Pyramid(PointD center, double baseWidth, double baseHeight, double height, List<Polygon> polys)
        {
            base.Pyramid(center, baseWidth, baseHeight, height, polys);
        }

        public override void PyramidPointer(PointD center, double baseWidth, double baseHeight, double height, List<Polygon> polys)
        {
            base.PyramidPointer(center, baseWidth, baseHeight, height, polys);
        }

        public override void RawPath(double[] vertices3iv, RenderFillType type, Symbols.Path path)
        {
            base.RawPath(vertices3iv, type, path);
        }

        public override void RenderRoofAnnotation(string sketchName, string levelName, string roofAnnotation, bool isMetric,
            object logo, string footerText)
        {
            base.RenderRoofAnnotation(sketchName, levelName, roofAnnotation, isMetric, logo, footerText);
        }

        public override void RoundedRect(Rect rect, double cornerRadius, PointD normal, RenderFillType type)
        {
            base.RoundedRect(rect, cornerRadius, normal, type);
        }

        /// <summary>
        /// Forwarded unchanged. The sketchid attributes in the markup come from each stored
        /// primitive's ObjectId, not from this call directly.
        /// </summary>
        public override void SetCurrentObjectID(int id, string idPrefix)
        {
            base.SetCurrentObjectID(id, idPrefix);
        }

        public override void SetDashCap(RenderDashCap dashCap)
        {
            base.SetDashCap(dashCap);
        }

        public override void SetDetail(float d)
        {
            base.SetDetail(d);
        }

        public override void SetFillAlpha(int alpha)
        {
            base.SetFillAlpha(alpha);
        }

        /// <summary>
        /// Forwarded unchanged. The SVG writers read FillColor, PenColor, PenWidth and
        /// RenderFillType from each stored primitive, not from the renderer's current settings.
        /// </summary>
        public override void SetFillColor(int color)
        {
            base.SetFillColor(color);
        }

        public override void SetFillColor(int color, byte opacity)
        {
            base.SetFillColor(color, opacity);
        }

        public override void SetFillStyle(RenderFillStyle style)
        {
            base.SetFillStyle(style);
        }

        /// <summary>
        /// Forwarded unchanged. AddText writes no font family, size, style or angle, so these
        /// settings never appear in the markup.
        /// </summary>
        public override void SetFont(string faceName, int sizePts, RenderFontStyle style, double angle)
        {
            base.SetFont(faceName, sizePts, style, angle);
        }

        public override void SetFont(string faceName)
        {
            base.SetFont(faceName);
        }

        public override void SetFont(int sizePts)
        {
            base.SetFont(sizePts);
        }

        public override void SetFont(RenderFontStyle style)
        {
            base.SetFont(style);
        }

        public override void SetFont(double angle)
        {
            base.SetFont(angle);
        }

        public override void SetImageID(int id)
        {
            base.SetImageID(id);
        }

        public override void SetLayer(uint layer)
        {
            base.SetLayer(layer);
        }

        public override void SetLineCap(RenderLineCap lineCap)
        {
            base.SetLineCap(lineCap);
        }

        public override void SetLineStyle(RenderLineStyle newStyle)
        {
            base.SetLineStyle(newStyle);
        }

        public override void SetLineWidth(double points)
        {
            base.SetLineWidth(points);
        }

        public override void SetNumMajorObjs(int numObjs)
        {
            base.SetNumMajorObjs(numObjs);
        }

        public override void SetPenColor(int color)
        {
            base.SetPenColor(color);
        }

        public override void SetShading(double shading)
        {
            base.SetShading(shading);
        }

        public override void SetTextureMode(RenderTextureMode mode)
        {
            base.SetTextureMode(mode);
        }

        public override void SetupMemoryDisplay()
        {
            base.SetupMemoryDisplay();
        }

        public override void SetupSpotlight(PointD center, PointD eye)
        {
            base.SetupSpotlight(center, eye);
        }

        public override void SetZOrder(int zOrder)
        {
            base.SetZOrder(zOrder);
        }

        public override void Sphere(PointD center, double radius)
        {
            base.Sphere(center, radius);
        }

        public override bool Start()
        {
            return base.Start();
        }

        public override bool Start(string filename)
        {
            return base.Start(filename);
        }

        public override bool Start(object directContent, object directContentUnder)
        {
            return base.Start(directContent, directContentUnder);
        }

        public override bool Start(Rect clipRect)
        {
            return base.Start(clipRect);
        }

        public override bool Start(string filename, PaperSizes paperSize, bool isLandscape)
        {
            return base.Start(filename, paperSize, isLandscape);
        }

        public override void StartDocument()
        {
            base.StartDocument();
        }

        public override void StartPathFigure()
        {
            base.StartPathFigure();
        }

        public override void Text(string text, PointD point, SK_TEXT_JUSTIFY justify)
        {
            base.Text(text, point, justify);
        }

        public override void Text(string text, PointD worldPt, double textWidth, SK_TEXT_JUSTIFY justify)
        {
            base.Text(text, worldPt, textWidth, justify);
        }

        public override void Text(string text, PointD worldPt, double textWidth, SK_TEXT_JUSTIFY justify,
            float penWidth)
        {
            base.Text(text, worldPt, textWidth, justify, penWidth);
        }

        public override void Text(string text, PointD worldPt, out double textWidth, out double textHeight, SK_TEXT_JUSTIFY justify)
        {
            base.Text(text, worldPt, out textWidth, out textHeight, justify);
        }

        public override void Text3D(string text, PointD point3I, double zAngle)
        {
            base.Text3D(text, point3I, zAngle);
        }

        public override void Text3D(string text, PointD point, Mat4 transform, SK_TEXT_JUSTIFY horjustify, SK_TEXT_JUSTIFY_VERTICAL verjustify)
        {
            base.Text3D(text, point, transform, horjustify, verjustify);
        }

        public override void TexturedPolygon(TessInfo tess, double[] texCoords3dv, int textureID)
        {
            base.TexturedPolygon(tess, texCoords3dv, textureID);
        }

        public override void TexturedQuad3dTo2d(BoxedImage image, Polygon quad)
        {
            base.TexturedQuad3dTo2d(image, quad);
        }

        public override string ToString()
        {
            return base.ToString();
        }

        public override PointD UnProject(PointD winPoint)
        {
            return base.UnProject(winPoint);
        }

        public override PointD UnProject(PointD winPoint, double gridSize)
        {
            return base.UnProject(winPoint, gridSize);
        }

        /// <summary>
        /// Forwarded unchanged. Header sizes the svg from the inherited _vpRect as it stands when
        /// GetSVG runs.
        /// </summary>
        public override void ViewPort(Rect newRect)
        {
            base.ViewPort(newRect);
        }

        /// <summary>
        /// Forwards disposal; this class holds nothing of its own to release.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Copies the int keys of the inherited _primitives map, sorts them ascending and returns
        /// each key's list in that order. For example, keys 5, 0 and 2 give the lists for 0, 2 and
        /// 5. The inner lists are the same list objects held in the map, not copies. An empty map
        /// yields an empty outer list.
        /// </summary>
        public List<List<Primitive>> GetPrimitives()
        {
            var keys = new List<int>();
            foreach (var i in _primitives.Keys)
            {
                keys.Add(i);
            }
            // Dictionary enumeration order is not guaranteed, so the keys are sorted; GetSVG
            // relies on this order to stack the layers.
            keys.Sort();
            var ret = new List<List<Primitive>>();
            foreach (var i in keys)
            {
                var p = _primitives[i];
                ret.Add(p);
            }
            return ret;
        }

        /// <summary>
        /// Builds the whole document in one StringBuilder: the header with the svg open tag, every
        /// layer's primitives, then the closing tags. SVG paints later elements over earlier ones,
        /// so higher-keyed layers, and later primitives within a layer, end up on top. With no
        /// primitives the result is just the empty html and svg shell.
        /// </summary>
        public string GetSVG()
        {
            List<List<Primitive>> layers = GetPrimitives();
            var sb = new StringBuilder();
            Header(sb);
            foreach (List<Primitive> layer in layers)
            {
                AddLayer(sb, layer);
            }
            Footer(sb);
            string ret = sb.ToString();
            return ret;
        }

        /// <summary>
        /// Writes an HTML5 doctype and html/body wrappers, so the output is a web page with inline
        /// SVG rather than a standalone svg file. Width and height are written with default number
        /// formatting; 800 by 600 gives &lt;svg height = "600" width = "800"&gt;. No viewBox is
        /// set, so primitive coordinates are used directly as user units.
        /// </summary>
        private void Header(StringBuilder sb)
        {
            sb.Append("<!DOCTYPE html>");
            sb.Append("<html>");
            sb.Append("<body>");
            double w = _vpRect.Width;
            double h = _vpRect.Height;
            sb.Append($"<svg height = \"{h}\" width = \"{w}\">");
        }
        /// <summary>
        /// Closes the three elements Header opened, in reverse order; it must run after every layer
        /// has been written.
        /// </summary>
        private void Footer(StringBuilder sb)
        {
            sb.Append("</svg>");
            sb.Append("</body>");
            sb.Append("</html>");
        }

        /// <summary>
        /// Writes primitives in list order, so within one layer later entries draw over earlier
        /// ones.
        /// </summary>
        private void AddLayer(StringBuilder sb, List<Primitive> layer)
        {
            foreach (Primitive prim in layer)
            {
                AddPrim(sb, prim);
            }
        }

        /// <summary>
        /// Dispatches on TypeID. Only Text, Line, LineStrip, Polygon and Path produce markup; None
        /// and the other listed types are skipped silently. A TypeID not listed here throws
        /// ArgumentOutOfRangeException and aborts the whole GetSVG call, so any added PrimitiveType
        /// member needs a case here.
        /// </summary>
        private void AddPrim(StringBuilder sb, Primitive prim)
        {
            switch (prim.TypeID)
            {
                case Primitive.PrimitiveType.None:
                    break;
                case Primitive.PrimitiveType.Text:
                    AddText(sb, prim);
                    break;
                case Primitive.PrimitiveType.Line:
                    AddLine(sb, prim);
                    break;
                case Primitive.PrimitiveType.LineStrip:
                    AddLineStrip(sb, prim);
                    break;
                case Primitive.PrimitiveType.Polygon:
                    AddPolygon(sb, prim);
                    break;
                // Skipped: nothing is written for any of these types.
                case Primitive.PrimitiveType.Arc:
                    break;
                case Primitive.PrimitiveType.Ellipse:
                    break;
                case Primitive.PrimitiveType.Curve:
                    break;
                case Primitive.PrimitiveType.Image:
                    break;
                case Primitive.PrimitiveType.NamedImage:
                    break;
                case Primitive.PrimitiveType.ImagePolygon:
                    break;
                case Primitive.PrimitiveType.Lock:
                    break;
                case Primitive.PrimitiveType.Angle:
                    break;
                case Primitive.PrimitiveType.Path:
                    AddPath(sb, prim);
                    break;
                case Primitive.PrimitiveType.TexturedQuad:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Places the text at the primitive's point, with text-anchor taken from its justification.
        /// The content is HTML-encoded, so characters such as &lt;, &gt; and &amp; appear as
        /// entities. Unlike the line and polygon writers, it writes no sketchid, font, fill or
        /// size. x and y use default number formatting rather than two decimals.
        /// </summary>
        private void AddText(StringBuilder sb, Primitive prim)
        {
            double x = prim.Point.X;
            double y = prim.Point.Y;
            string anchor = GetAnchorString(prim);
            string text = WebUtility.HtmlEncode(prim.Text);
            sb.Append($"<text x=\"{x}\" y=\"{y}\" style=\"text-anchor: {anchor}\">{text}</text>");
        }

        /// <summary>
        /// Reads the first two points of the first item in the first figure of the primitive's
        /// path, so a Line primitive must carry at least that much; any further points or figures
        /// are ignored. For example, points (0,0) and (10,5) with pen components 255,0,0 and width
        /// 2 give x1="0.00" y1="0.00" x2="10.00" y2="5.00" and
        /// style="stroke:rgb(255,0,0);stroke-width:2".
        /// </summary>
        private void AddLine(StringBuilder sb, Primitive prim)
        {
            PathInfo path = prim.Path;
            Figure pfig = path[0];
            PathItem pitem = pfig[0];
            PointD pt0 = pitem.Points[0];
            PointD pt1 = pitem.Points[1];
            float pw = prim.PenWidth;
            // Splits the pen color into components and discards alpha, so the written stroke
            // carries no transparency.
            Color.GetArgbFromColor(prim.PenColor, out byte _, out byte r, out byte g, out byte b);
            sb.Append($"<line x1=\"{pt0.X:F2}\" y1=\"{pt0.Y:F2}\" x2=\"{pt1.X:F2}\" y2=\"{pt1.Y:F2}\" style=\"stroke:rgb({r},{g},{b});stroke-width:{pw}\" ");
            AddSketchIdAttributeAndValue(sb, prim);
            sb.Append(" />");
        }

        /// <summary>
        /// A polyline is never filled and gets no sketchid attribute, unlike lines and
        /// polygons.
        /// </summary>
        private void AddLineStrip(StringBuilder sb, Primitive prim)
        {
            // Takes its points only from the first item of the first figure, exactly as AddPolygon
            // does; the stroke color is written whatever the fill type is.
            sb.Append("<polyline ");
            AddPointsAttribute(sb, prim);
            sb.Append(" style=\"fill:none;");
            AddStrokeAndRGBValue(sb, prim);
            sb.Append(";");
            AddStrokeWidthAndValue(sb, prim);
            sb.Append("\" />");
        }

        /// <summary>
        /// Builds the style as fill;stroke;stroke-width, and either the fill or the stroke can be
        /// none depending on RenderFillType. For example, RFT_FILL with fill components 0,0,255 and
        /// pen width 1 gives style="fill:rgb(0,0,255);stroke:none;stroke-width:1". Points come only
        /// from the first item of the first figure.
        /// </summary>
        private void AddPolygon(StringBuilder sb, Primitive prim)
        {
            sb.Append("<polygon ");
            AddPointsAttribute(sb, prim);
            sb.Append(" style=\"");
            AddFillAndValue(sb, prim);
            sb.Append(";");
            AddStrokeAndRGBValueOrNone(sb, prim);
            sb.Append(";");
            AddStrokeWidthAndValue(sb, prim);
            sb.Append("\" ");
            AddSketchIdAttributeAndValue(sb, prim);
            sb.Append(" />");
        }

        /// <summary>
        /// Emits one &lt;path&gt; element per figure. Each element shares the primitive's fill,
        /// stroke and width, and each is closed with Z however the figure ends. Only Move and Line
        /// items add commands; the other listed item types are skipped, and an unlisted type
        /// throws. For example, Move(0,0), Line(10,0), Line(10,5) gives d="M0.00 0.00 L10.00 0.00
        /// L10.00 5.00 Z". Zero figures write nothing, a figure with no items writes d="Z", and no
        /// sketchid is written.
        /// </summary>
        private void AddPath(StringBuilder sb, Primitive prim)
        {
            PathInfo path = prim.Path;
            int numFigs = path.Count;
            for (int figi = 0; figi < numFigs; figi++)
            {
                Figure fig = path[figi];
                sb.Append("<path d=\"");
                int numItems = fig.Count;
                for (int itemi = 0; itemi < numItems; itemi++)
                {
                    PathItem item = fig[itemi];
                    switch (item.PathItemType)
                    {
                        case PathItemType.Move:
                            AddPathMove(sb, item);
                            break;
                        case PathItemType.Line:
                            AddPathLine(sb, item);
                            break;
                        case PathItemType.Arc:
                            break;
                        case PathItemType.Polygon:
                            break;
                        case PathItemType.Lines:
                            break;
                        case PathItemType.Curve:
                            break;
                        case PathItemType.Bezier:
                            break;
                        case PathItemType.Ellipse:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                // Z joins the subpath back to its starting point, so open figures are drawn closed
                // and a fill gets its final edge.
                sb.Append("Z\" style=\"");
                AddFillAndValue(sb, prim);
                sb.Append(";");
                AddStrokeAndRGBValueOrNone(sb, prim);
                sb.Append(";");
                AddStrokeWidthAndValue(sb, prim);
                sb.Append("\"/>");
            }
        }

        /// <summary>
        /// Maps justification to SVG text-anchor: left becomes start, center becomes middle, right
        /// becomes end, and any other value falls back to start.
        /// </summary>
        private string GetAnchorString(Primitive prim)
        {
            switch (prim.TextJustify)
            {
                case SK_TEXT_JUSTIFY.SK_TEXT_LEFT:
                    return "start";
                case SK_TEXT_JUSTIFY.SK_TEXT_CENTER:
                    return "middle";
                case SK_TEXT_JUSTIFY.SK_TEXT_RIGHT:
                    return "end";
                default:
                    return "start";
            }
        }

        /// <summary>
        /// Move items give their target through X and Y, whereas line items use Points[0]. Both
        /// write two decimals, and the trailing space separates one command from the next.
        /// </summary>
        private void AddPathMove(StringBuilder sb, PathItem ele)
        {
            sb.Append($"M{ele.X:F2} {ele.Y:F2} ");
        }
        /// <summary>
        /// Uses only the first point, so a Line item holding several points adds a single segment.
        /// </summary>
        private void AddPathLine(StringBuilder sb, PathItem ele)
        {
            sb.Append($"L{ele.Points[0].X:F2} {ele.Points[0].Y:F2} ");
        }

        /// <summary>
        /// Emits space-separated x,y pairs with two decimals. For example, (1,2) and (3.456,4) give
        /// points="1.00,2.00 3.46,4.00 ", and the trailing whitespace is allowed by the SVG points
        /// grammar. Only the first item of the first figure is read, and an item with no points
        /// writes an empty list.
        /// </summary>
        private void AddPointsAttribute(StringBuilder sb, Primitive prim)
        {
            PathInfo path = prim.Path;
            Figure pfig = path[0];
            PathItem pitem = pfig[0];
            int num = pitem.Points.Length;
            sb.Append("points=\"");
            for (int i = 0; i < num; i++)
            {
                PointD p = pitem.Points[i];
                sb.Append($"{p.X:F2},{p.Y:F2} ");
            }
            sb.Append("\"");
        }

        /// <summary>
        /// Writes the pen color whatever RenderFillType is, so polylines keep their stroke even for
        /// fill types that would suppress the pen on polygons.
        /// </summary>
        private void AddStrokeAndRGBValue(StringBuilder sb, Primitive prim)
        {
            Color.GetArgbFromColor(prim.PenColor, out byte _, out byte r, out byte g, out byte b);
            sb.Append($"stroke:rgb({r},{g},{b})");
        }
        /// <summary>
        /// Leaves the decision between a color and none to GetPenColorOrNone.
        /// </summary>
        private void AddStrokeAndRGBValueOrNone(StringBuilder sb, Primitive prim)
        {
            string val = GetPenColorOrNone(prim);
            sb.Append($"stroke:{val}");
        }

        /// <summary>
        /// Writes the pen width with default float formatting rather than two decimals; 1.5 gives
        /// stroke-width:1.5.
        /// </summary>
        private void AddStrokeWidthAndValue(StringBuilder sb, Primitive prim)
        {
            float pw = prim.PenWidth;
            sb.Append($"stroke-width:{pw}");
        }
        private void AddFillAndValue(StringBuilder sb, Primitive prim)
        {
            string val = GetFillColorOrNone(prim);
            sb.Append($"fill:{val}");
        }

        /// <summary>
        /// Returns none for RFT_NONE and RFT_OUTLINE, otherwise the fill color's RGB without alpha.
        /// Combined with GetPenColorOrNone, RFT_NONE draws neither fill nor stroke, RFT_OUTLINE
        /// draws stroke only, RFT_FILL draws fill only, and any other fill type draws both.
        /// </summary>
        private string GetFillColorOrNone(Primitive prim)
        {
            if (prim.RenderFillType == RenderFillType.RFT_NONE || prim.RenderFillType == RenderFillType.RFT_OUTLINE)
            {
                return "none";
            }
            Color.GetArgbFromColor(prim.FillColor, out byte _, out byte r, out byte g, out byte b);
            string ret = $"rgb({r},{g},{b})";
            return ret;
        }
        /// <summary>
        /// Mirrors GetFillColorOrNone: the pen is suppressed for RFT_NONE and RFT_FILL.
        /// </summary>
        private string GetPenColorOrNone(Primitive prim)
        {
            if (prim.RenderFillType == RenderFillType.RFT_NONE || prim.RenderFillType == RenderFillType.RFT_FILL)
            {
                return "none";
            }
            Color.GetArgbFromColor(prim.PenColor, out byte _, out byte r, out byte g, out byte b);
            string ret = $"rgb({r},{g},{b})";
            return ret;
        }

        /// <summary>
        /// Writes the primitive's ObjectId as a custom sketchid attribute, HTML-encoded in case the
        /// id text contains markup characters. Browsers do not use the attribute when drawing.
        /// </summary>
        private void AddSketchIdAttributeAndValue(StringBuilder sb, Primitive prim)
        {
            string id = WebUtility.HtmlEncode($"{prim.ObjectId}");
            sb.Append($"sketchid=\"{id}\"");
        }


        //
        // End of class
        //
    }
}
