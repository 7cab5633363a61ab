/*
 * Records drawing calls as Primitive objects instead of drawing them at once, converting world
 * coordinates to screen pixels through an orthographic projection and the viewport size, with Y
 * flipped so larger world Y sits higher on screen. Recorded primitives are grouped by the current
 * z-order in a dictionary. Those recorded through AddPrimitive are stamped with the pen, fill,
 * line and font state current at that moment, so state setters must be called before the drawing
 * call they should affect. Scale factors are cached and recomputed lazily after ViewPort or
 * OrthoProjection mark them dirty. The lock and angle markers are fixed pixel shapes transformed
 * around a projected point. Document, page and output members are empty or default hooks for
 * subclasses.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys.Extras;
using static Sketch.Interface.Extras.SktMath;
using static Sketch.Interface.Extras.SktMathExt;
using static Sketch.Sys.Angle;
using static System.Math;

namespace Sketch.Sys
{
    /// <summary>
    /// Renderer that doesn't use a GPU to do drawing
    /// </summary>
    public abstract class RenderBase2d : RenderEngine
    {
        /// <summary>
        /// Bounds set by OrthoProjection: [0] left, [1] right, [2] bottom, [3] top, [4] near, [5]
        /// far. Only the first four take part in the scale and projection math here.
        /// </summary>
        protected double[] _proj = new double[6];
        /// <summary>
        /// Pixels per world unit on each axis. They are valid only after ComputeScaleFactor has run
        /// with non-degenerate bounds, and several drawing calls read them directly, so they hold
        /// whatever was last computed.
        /// </summary>
        protected double _scaleX;
        protected double _scaleY;
        /// <summary>
        /// Starts true so the first Project or UnProject computes the scale. ViewPort and
        /// OrthoProjection set it again because either one changes the ratio.
        /// </summary>
        protected bool _scaleDirty = true;

        /// <summary>
        /// Current cap styles, copied onto each primitive recorded through AddPrimitive. The lock
        /// and angle markers get a FLAT line cap from CreateOutlinePrim instead.
        /// </summary>
        protected RenderLineCap _lineCap;
        protected RenderDashCap _dashCap;

        /// <summary>
        /// Solid fill and a pen width of 1 apply until changed. CopyDrawProps stamps both onto each
        /// primitive recorded through AddPrimitive.
        /// </summary>
        protected RenderFillStyle _fillStyle = RenderFillStyle.RFS_SOLID;
        protected float _penWidth = 1f;

        /// <summary>
        /// Key of the bucket that new drawing calls append to. Changing it affects only primitives
        /// recorded afterwards.
        /// </summary>
        protected int _zOrder;

        /// <summary>
        /// Recorded output grouped by z-order. Each list keeps call order, but Dictionary
        /// enumeration gives no ordering of its keys, so back-to-front drawing needs the keys
        /// sorted.
        /// </summary>
        protected Dictionary<int, List<Primitive>> _primitives = new Dictionary<int, List<Primitive>>();

        /// <summary>
        /// Output kinds a subclass may produce from GetRenderOutput; this class returns null for
        /// all of them.
        /// </summary>
        public enum RenderOutputType
        {
            UIElement,
            Bmp,
            Jpeg,
            Png
        }

        //=========================================================================
        public virtual void BeginImageContext(double width, double height)
        {
        }

        /// <summary>
        /// The image context hooks are empty here; subclasses that render to an image override this
        /// pair.
        /// </summary>
        public virtual void EndImageContext()
        {
        }

        //=========================================================================
        public override void ViewPort(Rect newRect)
        {
            // The scale depends on the viewport size, so the cached factors are invalidated once
            // the base class has taken the new rectangle.
            base.ViewPort(newRect);
            _scaleDirty = true;
        }

        //=========================================================================
        /// <summary>
        /// Sets the projection values for this renderer
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        /// <param name="top"></param>
        /// <param name="nearPl"></param>
        /// <param name="farPl"></param>
        public override void OrthoProjection(
            double left, double right, double bottom,
            double top, double nearPl, double farPl)
        {
            // Bottom goes in [2] and top in [3]; Project maps world Y equal to [2] onto the
            // viewport's bottom pixel row.
            _proj[0] = left;
            _proj[1] = right;
            _proj[3] = top;
            _proj[2] = bottom;
            _proj[4] = nearPl;
            _proj[5] = farPl;
            // Any change to the bounds invalidates the cached scale, which is recomputed on next
            // use rather than here.
            _scaleDirty = true;
        }

        //=========================================================================
        private static double SnapToGrid(double coord, double gridSize)
        {
            // IEEERemainder returns coord minus the nearest multiple of gridSize, a value between
            // -gridSize/2 and gridSize/2, so subtracting it rounds to the nearest grid line. With
            // grid 5, coord 7 gives remainder 2 and result 5, and coord 8 gives -2 and 10. An
            // exact half goes to the even multiple, so 7.5 gives 10.
            double c = IEEERemainder(coord, gridSize);
            return coord - c;
        }

        //=========================================================================
        public override PointD UnProject(PointD winPoint, double gridSize)
        {
            // The base-class signatures forward to the overloads below with rounding off.
            return UnProject(winPoint, gridSize, false);
        }

        //=========================================================================
        public override PointD Project(PointD worldPt)
        {
            return Project(worldPt, false);
        }

        //=========================================================================
        /// <summary>
        /// convert screen coordinates into world coordinates
        /// </summary>
        /// <param name="winPoint"></param>
        /// <param name="gridSize"></param>
        /// <param name="round"></param>
        /// <returns></returns>
        public PointD UnProject(PointD winPoint, double gridSize, bool round)
        {
            // Reverses Project: x = winX / scaleX + left and y = (viewport height - winY) / scaleY
            // + bottom. With bounds left 0, right 100, bottom 0, top 50 and a 200 by 100 viewport,
            // both scales are 2, so window point (20, 80) gives world (10, 10).
            ComputeScaleFactor();

            // A near-zero scale would make the divisions below blow up, so the origin is returned
            // instead.
            if (_scaleX.EQ0(1e-6) || _scaleY.EQ0(1e-6))
            {
                return PointD.Origin;
            }

            double x = winPoint.X / _scaleX;
            double y = (_vpRect.Height - winPoint.Y) / _scaleY;

            // Rounding applies to the offset from the projection edge, before left and bottom are
            // added back.
            if (round)
            {
                x = RoundDoubleToInt(x);
                y = RoundDoubleToInt(y);
            }

            PointD pt = new PointD(x + _proj[0], y + _proj[2]);

            // Grid snapping comes last, on the final world point; a gridSize of zero or less
            // leaves the point unsnapped.
            if (gridSize > 0)
            {
                pt = new PointD(SnapToGrid(pt.X, gridSize), SnapToGrid(pt.Y, gridSize), pt.Z);
            }
            return pt;
        }

        //=========================================================================
        public PointD Project(PointD worldPt, bool round)
        {
            // Maps world to pixels: x = (worldX - left) * scaleX + viewport left and y = viewport
            // height - (worldY - bottom) * scaleY + viewport top. With the bounds in the UnProject
            // example and a viewport at (0, 0), world (10, 10) lands at (20, 80). The result's Z
            // is always 0.
            ComputeScaleFactor();

            double wptx = worldPt.X - _proj[0];
            double wpty = worldPt.Y - _proj[2];

            wptx *= _scaleX;
            wpty = -wpty * _scaleY + _vpRect.Height;

            // Rounding is applied before the viewport offset is added.
            if (round)
            {
                wptx = RoundDoubleToInt(wptx);
                wpty = RoundDoubleToInt(wpty);
            }
            return new PointD(wptx + _vpRect.Left, wpty + _vpRect.Top, 0.0);
        }

        //=========================================================================
        protected void ProjectScale(double worldX, out double winX, double worldY, out double winY)
        {
            // Scales a size rather than a position: there is no bounds offset and no Y flip, so it
            // suits widths, heights and radii. It reads the cached factors, so a Project call
            // should come first when the scale may be dirty.
            winX = worldX * _scaleX;
            winY = worldY * _scaleY;
        }

        //=========================================================================
        protected void ComputeScaleFactor()
        {
            // The early exit keeps repeated Project calls from redoing the divisions.
            if (!_scaleDirty)
                return;

            // With zero-width or zero-height bounds the division is undefined, so both scales fall
            // back to 1 and the flag stays dirty; every later call retries until valid bounds
            // arrive. Abs keeps the scales positive when right is less than left or top less than
            // bottom.
            if (_proj[1] != _proj[0] && _proj[3] != _proj[2])
            {
                _scaleDirty = false;
                // Example: a viewport 200 wide with bounds from 0 to 100 gives 2 pixels per unit.
                _scaleX = Abs(_vpRect.Width / (_proj[1] - _proj[0]));
                _scaleY = Abs(_vpRect.Height / (_proj[3] - _proj[2]));
            }
            else
                _scaleX = _scaleY = 1.0;
        }

        //=========================================================================
        public override void SetLineStyle(RenderLineStyle newStyle)
        {
            // The style setters only store state. A value reaches output through CopyDrawProps
            // when the next primitive is recorded.
            _lineStyle = newStyle;
        }

        //=========================================================================
        public override void SetLineCap(RenderLineCap lineCap)
        {
            _lineCap = lineCap;
        }

        //=========================================================================
        public override void SetDashCap(RenderDashCap dashCap)
        {
            _dashCap = dashCap;
        }

        //=========================================================================
        public override RenderLineStyle GetLineStyle()
        {
            return _lineStyle;
        }

        //=========================================================================
        public override RenderLineCap GetLineCap()
        {
            return _lineCap;
        }

        //=========================================================================
        public override RenderDashCap GetDashCap()
        {
            return _dashCap;
        }

        //=========================================================================
        public override void SetFillStyle(RenderFillStyle style)
        {
            _fillStyle = style;
        }

        //=========================================================================
        public override RenderFillStyle GetFillStyle()
        {
            return _fillStyle;
        }

        //=========================================================================
        public override void SetZOrder(int zOrder)
        {
            // Earlier primitives stay in the bucket they were recorded in.
            _zOrder = zOrder;
        }

        //=========================================================================
        public override void Bitmap(string bitmapName, PointD worldPt, double width, double height, double angle)
        {
            // The image keeps its anchor in world coordinates, unlike most primitives here, while
            // its size is converted to pixels.
            var bitmap = new Primitive(Primitive.PrimitiveType.NamedImage);

            AddPrimitive(bitmap, RenderFillType.RFT_NONE);

            // Size becomes whole pixels using the cached scale, and zero stays 0. For example,
            // width 10 at scale 2 gives 20.
            int w = width != 0 ? RoundDoubleToInt(width * _scaleX) : 0;
            int h = height != 0 ? RoundDoubleToInt(height * _scaleY) : 0;

            bitmap.ImageName = bitmapName;
            bitmap.Point = worldPt;
            bitmap.Width = w;
            bitmap.Height = h;
            // This replaces the font angle that AddPrimitive copied in.
            bitmap.Angle = angle;
        }

        //=========================================================================
        public override void Lock(PointD pos, int color, bool open, double width, double height, double angle)
        {
            int black = Color.GetColorFromArgb(255, 0, 0, 0);

            // The requested size is scaled to pixels and rounded; zero gives 0, which collapses
            // the icon.
            double w = width.EQ0() ? 0 : RoundDoubleToInt(width * _scaleX);
            double h = height.EQ0() ? 0 : RoundDoubleToInt(height * _scaleY);

            // All lock geometry below is in pixel space around this projected point, so only the
            // requested size, not the world scale, changes the icon's shape.
            PointD center = Project(pos);

            // The four calls set up scaling and rotation about the projected center. The icon is
            // designed on a 24-pixel base, so a 48-pixel size doubles it. The angle goes through
            // ToTurnDegrees and is negated before rotating.
            Mat4 lockTransform = new Mat4();
            lockTransform.Translate(new PointD(-center.X, -center.Y, 0));
            lockTransform.Scale(new PointD(w / 24f, h / 24f, 1));
            lockTransform.RotateXY(-angle.ToTurnDegrees());
            lockTransform.Translate(new PointD(center.X, center.Y, 0));

            // Twelve points in three groups of four: [0..3] the body, and [4..7] and [8..11] two
            // small rectangles filled black on top of it.
            PointD[] coord = new PointD[12];

            // coordinates for unlocked lock
            /*________
             [1]   [7]  |        |
            |  |  |       |--------|
             [2]  [6]|       |        |
            |        |       |        |
            [3]   [5]  [4]     |        |
            ---------
            */

            const int width_base = 16;
            // The body is 16 by 10 pixels with its top-left at the anchor; screen Y grows
            // downward, so it extends right of and below the anchor.
            const int height_base = 10;
            // square parts of unlocked lock
            coord[0] = new PointD(center.X, center.Y);
            coord[1] = new PointD(coord[0].X + width_base, coord[0].Y);
            coord[2] = new PointD(coord[0].X + width_base, coord[0].Y + height_base);
            coord[3] = new PointD(coord[0].X, coord[0].Y + height_base);

            const int vdelta = 6;
            const int padding = 1; // amount of padding between locked and unlocked circles
            const int hsize = 2; // the width of the space between the circles
            const int voffset = 2; // how far the circles are offset from the tops of the square

            // The first black rectangle spans x +7 to +9 (vdelta 6 plus padding 1, then hsize 2)
            // and y +2 to +7 from the anchor.
            coord[4 + 0] = new PointD(coord[0].X + vdelta + padding, coord[0].Y + voffset);
            coord[4 + 1] = new PointD(coord[0].X + vdelta + padding + hsize, coord[0].Y + voffset);
            coord[4 + 2] = new PointD(coord[0].X + vdelta + padding + hsize, coord[0].Y + voffset + 5);
            coord[4 + 3] = new PointD(coord[0].X + vdelta + padding, coord[0].Y + voffset + 5);

            // Coordinates of what the deleted area will look like
            coord[8 + 0] = new PointD(coord[0].X + vdelta, coord[0].Y + voffset);
            // The second black rectangle spans x +6 to +10 and y +2 to +4, wider and shorter than
            // the first.
            coord[8 + 1] = new PointD(coord[0].X + vdelta + hsize + hsize, coord[0].Y + voffset);
            coord[8 + 2] = new PointD(coord[0].X + vdelta + hsize + hsize, coord[0].Y + voffset + (5 - 3));
            coord[8 + 3] = new PointD(coord[0].X + vdelta, coord[0].Y + voffset + (5 - 3));

            // The shackle is an open line. It rises from 20 percent of the body width (x +3.2) to
            // 8 pixels above the body's top edge, crosses to 80 percent (x +12.8), then comes back
            // down.
            int oVsize = 8; // height of the box part of the lock

            PointD[] delLockCoords = new PointD[4];

            delLockCoords[0] = new PointD(coord[0].X + .20 * width_base, coord[0].Y);
            delLockCoords[1] = new PointD(coord[0].X + .20 * width_base, coord[0].Y - oVsize);
            delLockCoords[2] = new PointD(coord[0].X + .80 * width_base, coord[0].Y - oVsize);
            // When closed, the right leg reaches the body's top edge; when open it stops 5 pixels
            // above it, leaving a gap.
            delLockCoords[3] = open
              ? new PointD(coord[0].X + .80 * width_base, coord[0].Y - (oVsize - 3))
              : new PointD(coord[0].X + .80 * width_base, coord[0].Y);


            // Body, black shapes and shackle all pass through the same transform, so the parts
            // stay aligned after scaling and rotation.
            PointD[] tCoord = new PointD[12];
            for (int i = 0; i < 12; i++)
            {
                tCoord[i] = lockTransform.Transform(coord[i]);
            }

            PointD[] trCoord = new PointD[4];
            for (int i = 0; i < 4; i++)
            {
                trCoord[i] = lockTransform.Transform(delLockCoords[i]);
            }

            // The body uses the caller's color, while both black rectangles share one fill
            // primitive as two polygons.
            Primitive l = CreateFillPrim(Primitive.PrimitiveType.Polygon, color);
            l.Path.AddPolygon(new[] { tCoord[0], tCoord[1], tCoord[2], tCoord[3] });

            Primitive lc = CreateFillPrim(Primitive.PrimitiveType.Polygon, black);
            lc.Path.AddPolygon(new[] { tCoord[4], tCoord[5], tCoord[6], tCoord[7] });
            lc.Path.AddPolygon(new[] { tCoord[8], tCoord[9], tCoord[10], tCoord[11] });

            // The shackle is a 2-pixel black outline primitive of type Arc whose path holds only
            // straight segments.
            Primitive lo = CreateOutlinePrim(Primitive.PrimitiveType.Arc, black, 2.0f);
            lo.Path.AddLines(trCoord);

            // These three primitives skip AddPrimitive, so they carry only what CreateFillPrim and
            // CreateOutlinePrim set, not the current object id, font or line state. They join the
            // current z-order bucket in the order body, black shapes, shackle.
            if (!_primitives.TryGetValue(_zOrder, out List<Primitive> zOrderPrims))
            {
                zOrderPrims = new List<Primitive>();
                _primitives.Add(_zOrder, zOrderPrims);
            }
            zOrderPrims.Add(l);
            zOrderPrims.Add(lc);
            zOrderPrims.Add(lo);
        }

        //=========================================================================
        public override void Angle(PointD pos, double width, double height, double angle)
        {
            int black = Color.GetColorFromArgb(255, 0, 0, 0);
            int blue = Color.GetColorFromArgb(255, 0, 0, 200);

            // The pixel sizing matches Lock.
            double w = width.EQ0() ? 0 : RoundDoubleToInt(width * _scaleX);
            double h = height.EQ0() ? 0 : RoundDoubleToInt(height * _scaleY);

            PointD center = Project(pos);

            // The base here is 25 pixels, so a 50-pixel size doubles the marker.
            Mat4 angleTransform = new Mat4();
            angleTransform.Translate(-center.NoZ());
            angleTransform.Scale(new PointD(w / 25f, h / 25f, 1));
            angleTransform.RotateXY(-angle.ToTurnDegrees());
            angleTransform.Translate(center.NoZ());

            // Nine pixel offsets from the projected center, with Y growing downward. [0..2] form a
            // black two-segment corner from the center to (-16, +10) and on to (0, +10). [3] to
            // [4] is a blue line from (-20, +6) to (-4, -4). [5]-[6] and [7]-[8] are short blue
            // ticks centered on each end of that line, reaching 2 pixels either way on both axes.
            PointD[] coord = new PointD[9];

            //       /|(0,0)  
            // (-16,10)| /|
            //     _   |/ |(0,0)
            //       \/  |   
            // (-20,6)\  |
            //         \ |
            //          \|(-4,-4)
            coord[0] = center.NoZ();
            coord[1] = new PointD(center.X - 16, center.Y + 10);
            coord[2] = new PointD(center.X, center.Y + 10);
            coord[3] = new PointD(center.X - 4 - 16, center.Y - 4 + 10);
            coord[4] = new PointD(center.X - 4, center.Y - 4);
            coord[5] = new PointD(center.X - 4 - 2, center.Y - 4 - 2);
            coord[6] = new PointD(center.X - 4 + 2, center.Y - 4 + 2);
            coord[7] = new PointD(center.X - 4 - 16 - 2, center.Y - 4 + 10 - 2);
            coord[8] = new PointD(center.X - 4 - 16 + 2, center.Y - 4 + 10 + 2);

            PointD[] tCoord = new PointD[9];
            for (int i = 0; i < 9; i++)
            {
                tCoord[i] = angleTransform.Transform(coord[i]);
            }

            Primitive plc = CreateOutlinePrim(Primitive.PrimitiveType.LineStrip, black, 2.0f);
            plc.Path.AddLines(new[] { tCoord[0], tCoord[1], tCoord[2] });

            Primitive plc2 = CreateOutlinePrim(Primitive.PrimitiveType.Line, blue, 1.0f);
            plc2.Path.AddLines(new[] { tCoord[3], tCoord[4] });

            var plc3 = CreateOutlinePrim(Primitive.PrimitiveType.Line, blue, 1.0f);
            plc3.Path.AddLines(new[] { tCoord[5], tCoord[6] });

            var plc4 = CreateOutlinePrim(Primitive.PrimitiveType.Line, blue, 1.0f);
            plc4.Path.AddLines(new[] { tCoord[7], tCoord[8] });

            // The bucket for the current z-order is created on first use, as in AddPrimitive.
            if (!_primitives.TryGetValue(_zOrder, out List<Primitive> zOrderPrims))
            {
                zOrderPrims = new List<Primitive>();
                _primitives.Add(_zOrder, zOrderPrims);
            }
            zOrderPrims.Add(plc);
            zOrderPrims.Add(plc2);
            zOrderPrims.Add(plc3);
            zOrderPrims.Add(plc4);
        }

        //=========================================================================
        public override void ImagePolygon(double[] vertices3iv, int verts,
                                          double rotation, double scale, string imageName)
        {
            var r = new Primitive(Primitive.PrimitiveType.ImagePolygon);

            AddPrimitive(r, RenderFillType.RFT_NONE);

            // vertices3iv holds x, y, z triples and needs at least 3 * verts values; verts of 2
            // reads indexes 0 to 5.
            PointD[] pts = new PointD[verts];
            int index = 0;
            for (int i = 0; i < verts; i++)
            {
                pts[i] = new PointD(vertices3iv[index],
                                       vertices3iv[index + 1], vertices3iv[index + 2]);
                index += 3;
            }
            // Points stay in world coordinates and ProjectToScreen marks the path for projection
            // later, unlike Polygon, which projects each point itself.
            r.Path.AddPolygon(pts);
            r.ImageName = imageName;
            r.Angle = rotation;
            r.Scale = scale;
            r.Path.ProjectToScreen = true;
        }

        //=========================================================================
        public override void Text(string text, PointD worldPt, double textWidth, SK_TEXT_JUSTIFY justify)
        {
            // Overloads without a pen width pass 1.
            Text(text, worldPt, textWidth, justify, 1f);
        }

        //=========================================================================
        public override void Text(string text, PointD worldPt, double textWidth, SK_TEXT_JUSTIFY justify, float penWidth)
        {
            // A zero width records nothing, so the measuring overload below also draws nothing
            // when the measured width is zero, even with a nonzero height.
            if (textWidth.EQ0())
                return;

            var prim = new Primitive(Primitive.PrimitiveType.Text);
            prim.PenWidth = penWidth;

            // The primitive is stored before its point and text are known; both are filled in at
            // the end. Fill alpha is forced opaque after CopyDrawProps copied the current alpha.
            AddPrimitive(prim, RenderFillType.RFT_OUTLINE);
            prim.FillAlpha = (int)SktAlphas.ALPHA_OPAQUE;

            PointD pt;

            // Left-justified text anchors at the given point. For center and right, the anchor
            // moves back along the text direction by half or all of textWidth, in world units,
            // before projecting.
            if (justify == SK_TEXT_JUSTIFY.SK_TEXT_LEFT)
            {
                pt = Project(worldPt);
            }
            else
            {
                PointD offset;
                // shove the text over so that it's in the equivalent spot to where it would
                // be if it were horizontal.

                int curAngle = Convert.ToInt32(_fontAngle);
                switch (curAngle)
                {
                    // The cases from -90 to 90 in steps of 45 use fixed vectors, with
                    // 0.707106781186548 being cos 45°. The -45 case pairs +0.7071 in X with
                    // -0.7071 in Y.
                    case -90:
                        offset = new PointD(0, -textWidth);
                        break;
                    case -45:
                        offset = new PointD(
                            textWidth * 0.707106781186548,
                            textWidth * -0.707106781186548);
                        break;
                    case 0:
                        offset = new PointD(textWidth, 0);
                        break;
                    case 45:
                        offset = new PointD(
                            textWidth * 0.707106781186548,
                            textWidth * 0.707106781186548);
                        break;
                    case 90:
                        offset = new PointD(0, textWidth);
                        break;
                    default:
                        // Any other angle rotates the +X unit vector by the font angle, converted
                        // with ToTurnDegrees, then scales it to textWidth.
                        offset = new PointD(1, 0); // base: +X axis
                        offset = offset.RotateXY(_fontAngle.ToTurnDegrees());
                        offset *= textWidth;
                        break;
                }

                PointD worldPtT;
                // Example: with font angle 0, textWidth 10 and point (50, 20), centered text
                // anchors at (45, 20) and right-justified text at (40, 20). Any other justify
                // value keeps the original point.
                switch (justify)
                {
                    case SK_TEXT_JUSTIFY.SK_TEXT_CENTER:
                        // we are using justification.
                        worldPtT = new PointD(worldPt.X - offset.X * 0.5, worldPt.Y - offset.Y * 0.5);
                        break;
                    case SK_TEXT_JUSTIFY.SK_TEXT_RIGHT:
                        worldPtT = new PointD(worldPt.X - offset.X, worldPt.Y - offset.Y);
                        break;
                    default:
                        worldPtT = worldPt;
                        break;
                }
                pt = Project(worldPtT);
            }
            prim.Point = pt;
            prim.Text = text;
        }

        //=========================================================================
        /// <summary>
        /// Draws the text and returns the size in world coordinates
        /// </summary>
        /// <param name="text"></param>
        /// <param name="worldPt"></param>
        /// <param name="textWidth"></param>
        /// <param name="textHeight"></param>
        /// <param name="justify"></param>
        public override void Text(string text, PointD worldPt, out double textWidth,
                                         out double textHeight, SK_TEXT_JUSTIFY justify)
        {
            // GetTextSize measures the text, and the sizes reach the caller even when nothing is
            // drawn.
            GetTextSize(text, out textWidth, out textHeight);

            if (textWidth.EQ0() && textHeight.EQ0())
                return;

            Text(text, worldPt, textWidth, justify);
        }

        //=========================================================================
        public override void Line(PointD end1, PointD end2)
        {
            Line(end1, end2, 1f);
        }

        //=========================================================================
        public override void Line(PointD end1, PointD end2, float penWidth)
        {
            var l = new Primitive(Primitive.PrimitiveType.Line);
            l.PenWidth = penWidth;
            AddPrimitive(l, RenderFillType.RFT_OUTLINE);
            PointD[] pts = new PointD[2];

            // Both ends are projected to pixels at record time, so a later projection change does
            // not move lines already recorded.
            pts[0] = Project(end1);
            pts[1] = Project(end2);
            l.Path.AddLine(pts);
        }

        //=========================================================================
        /// <summary>
        /// Connects each set of 3 coordinates with a line
        /// </summary>
        /// <param name="ends3iv"></param>
        public override void LineStrip(double[] ends3iv)
        {
            // The default is an outline with pen width 1.
            LineStrip(ends3iv, RenderFillType.RFT_OUTLINE, 1);
        }

        //=========================================================================
        /// <summary>
        /// Connects each set of 3 coordinates with a line
        /// </summary>
        /// <param name="ends3iv"></param>
        /// <param name="type"></param>
        /// <param name="penWidth"></param>
        public override void LineStrip(double[] ends3iv, RenderFillType type, float penWidth)
        {
            // Null or empty input records nothing.
            if (ends3iv == null || ends3iv.Length == 0)
            {
                return;
            }
            var l = new Primitive(Primitive.PrimitiveType.LineStrip);
            l.PenWidth = penWidth;
            AddPrimitive(l, type);
            // One point per x, y, z triple, so 6 values give 2 points joined by one segment. Input
            // is read in whole triples, so its length needs to be a multiple of 3.
            var pts = new PointD[ends3iv.Length / 3];

            for (int index = 0; index < ends3iv.Length; index += 3)
            {
                var p1 = new PointD(ends3iv[index], ends3iv[index + 1], ends3iv[index + 2]);
                PointD trans = Project(p1);

                pts[index / 3] = trans;
            }
            l.Path.AddLines(pts);
        }

        //=========================================================================
        /// <summary>
        ///     Draws a polygon outline or filled
        /// </summary>
        /// <param name="geomD"></param>
        /// <param name="normal"></param>
        /// <param name="type"></param>
        public override void Polygon(GeomD geomD, PointD normal, RenderFillType type)
        {
            // The normal is not used; the call forwards with pen width 1.
            this.Polygon(geomD, type, 1.0f);
        }

        //=========================================================================
        public override void Polygon(GeomD geomD, RenderFillType type, float penWidth)
        {
            var r = new Primitive(Primitive.PrimitiveType.Polygon);
            r.PenWidth = penWidth;

            AddPrimitive(r, type);

            // Each vertex is projected to pixels. The primitive is already registered, so with
            // fewer than three points it stays in its bucket with no polygon in its path.
            int count = geomD.Count;
            var pts = new PointD[count];
            for (int i = 0; i < count; i++)
            {
                PointD gpt = geomD[i];
                PointD ppt = Project(gpt);
                pts[i] = ppt;
            }
            if (pts.Length >= 3)
            {
                r.Path.AddPolygon(pts);
            }
        }

        //=========================================================================
        public override void Polygon(TessInfo tess, RenderFillType type)
        {
            // Coordinates come as flat triangles of 9 values each, three x, y, z points. Values
            // past the last full group of 9 are ignored, so 20 values give 2 triangles.
            var coords = tess.GetCoords();
            for (int i = 0, cnt = coords.Count / 9; i < cnt; i++)
            {
                int idx = i * 9;

                var p1 = new PointD(coords[idx + 0], coords[idx + 1], coords[idx + 2]);
                var p2 = new PointD(coords[idx + 3], coords[idx + 4], coords[idx + 5]);
                var p3 = new PointD(coords[idx + 6], coords[idx + 7], coords[idx + 8]);

                // Each triangle is recorded as its own polygon primitive, with p1 passed in the
                // normal position.
                Polygon poly = new Polygon(p1, p2, p3);

                Polygon(poly, p1, type);
            }
        }

        //=========================================================================
        public override void RoundedRect(Rect rect, double cornerRadius, PointD normal, RenderFillType type)
        {
            var prim = new Primitive(Primitive.PrimitiveType.Path);

            AddPrimitive(prim, type);

            // Only the top-left corner is projected; width, height and radius are scaled as sizes.
            // Project runs first, which also refreshes the scale that ProjectScale then reads. The
            // normal is not used.
            PointD pt = rect.GetTopLeft();
            PointD origin = Project(pt, false);
            ProjectScale(rect.Width, out double w, rect.Height, out double h);
            ProjectScale(cornerRadius, out double xRadius, cornerRadius, out double yRadius);
            // All four corners are rounded, with the radius scaled separately on each axis.
            RoundedRectSetPath(prim.Path, origin.X, origin.Y, w, h, xRadius, yRadius,
                               true, true, true, true);
        }

        //=========================================================================
        protected static void RoundedRectSetPath(PathInfo p,
                                                double x, double y, double width, double height, double radiusX, double radiusY,
                                                bool roundTopLeft, bool roundTopRight, bool roundBottomRight, bool roundBottomLeft)
        {
            // Each arc's bounding box is twice the radius. The path runs top-left corner, top
            // edge, top-right, right edge, bottom-right, bottom edge, bottom-left, left edge, each
            // part starting where the previous one ended. Example: at x 0, y 0 with width 100,
            // height 50 and radius 10, the top edge runs from x 10 to 90 and the right edge from y
            // 10 to 40.
            double arc_width = 2 * radiusX;
            double arc_height = 2 * radiusY;

            // A square corner is two lines meeting at the corner point, covering the same ends an
            // arc would.
            if (roundTopLeft)
            {
                // Start angles step through 180, 270, 0 and 90 around the four corners, each
                // sweeping 90 degrees.
                p.AddArc(x, y, arc_width, arc_height, 180, 90);
            }
            else
            {
                AddLine(p, x, y + radiusY, x, y);
                AddLine(p, x, y, x + radiusX, y);
            }

            AddLine(p, x + radiusX, y, x + width - radiusX, y);

            if (roundTopRight)
            {
                p.AddArc(x + width - arc_width, y, arc_width, arc_height, 270, 90);
            }
            else
            {
                AddLine(p, x + width - radiusX, y, x + width, y);
                AddLine(p, x + width, y, x + width, y + radiusY);
            }

            AddLine(p, x + width, y + radiusY, x + width, y + height - radiusY);

            if (roundBottomRight)
            {
                p.AddArc(x + width - arc_width, y + height - arc_height, arc_width, arc_height, 0, 90);
            }
            else
            {
                AddLine(p, x + width, y + height - radiusY, x + width, y + height);
                AddLine(p, x + width, y + height, x + width - radiusX, y + height);
            }

            AddLine(p, x + width - radiusX, y + height, x + radiusX, y + height);

            if (roundBottomLeft)
            {
                p.AddArc(x, y + height - arc_height, arc_width, arc_height, 90, 90);
            }
            else
            {
                AddLine(p, x + radiusX, y + height, x, y + height);
                AddLine(p, x, y + height, x, y + height - radiusY);
            }

            AddLine(p, x, y + height - radiusY, x, y + radiusY);
        }

        //=========================================================================
        protected static void AddLine(PathInfo p, double x1, double y1, double x2, double y2)
        {
            // Wraps the two coordinates as one two-point segment for PathInfo.AddLine.
            PointD[] arr = new PointD[]
                               {
                                   new PointD(x1, y1),
                                   new PointD(x2, y2),
                               };
            p.AddLine(arr);
        }

        //=========================================================================
        /// <summary>
        /// draws a bezier curve between these 4 points.
        /// </summary>
        /// <param name="vertices3iv"></param>
        /// <param name="type"></param>
        public override void Bezier(double[] vertices3iv, RenderFillType type)
        {
            var g = new Primitive(Primitive.PrimitiveType.Path);
            AddPrimitive(g, type);
            // Exactly four x, y, z points are read from the first 12 values. Extra values are
            // ignored, and fewer than 12 throws an index error.
            var pts = new PointD[4];

            for (int index = 0; index < 4; index++)
            {
                var p = new PointD(vertices3iv[index * 3],
                                      vertices3iv[index * 3 + 1],
                                      vertices3iv[index * 3 + 2]);

                PointD trans = Project(p);

                pts[index] = trans;
            }

            g.Path.AddBezier(pts);
        }

        //=========================================================================
        public override void Arc(PointD centerPt, double radius,
                                  RenderFillType type, double startAngle, double endAngle)
        {
            this.Arc(centerPt, radius, type, startAngle, endAngle, 1.0f);
        }

        //=========================================================================
        public override void Arc(PointD centerPt, double radius,
                                  RenderFillType type, double startAngle, double endAngle, float penWidth)
        {
            var arc = new Primitive(Primitive.PrimitiveType.Arc);
            arc.PenWidth = penWidth;

            AddPrimitive(arc, type);

            // Project already refreshes the scale, so the next ComputeScaleFactor call exits early
            // unless the bounds are degenerate.
            PointD center = Project(centerPt);
            ComputeScaleFactor();

            // Only the size of the difference is kept. Start 90 with end 0 gives a 90-degree sweep
            // from 90, the same as start 90 with end 180.
            double angle = System.Math.Abs(startAngle - endAngle);
            // A span of 360 or more becomes a full circle whose radius averages the two axis
            // scales and is at least 1 pixel. Radius 5 with scales 2 and 4 gives 15.
            if (angle.GE(360))
            {
                double r = Max((radius * _scaleX + radius * _scaleY) / 2.0, 1.0);
                arc.Path.AddEllipse(center.X - r, center.Y - r, 2.0 * r, 2.0 * r, 0);
            }
            else
            {
                // Partial arcs keep separate X and Y radii, each at least 1 pixel, so a tiny arc
                // stays visible.
                double r = Max(radius * _scaleX, 1.0);
                double s = Max(radius * _scaleY, 1.0);

                arc.Path.AddArc(center.X - r, center.Y - s, 2.0 * r, 2.0 * s,
                                startAngle, angle);
            }
        }

        //=========================================================================
        public override void Ellipse(PointD centerPt, double radiusX, double radiusY,
                                      RenderFillType type, double angle)
        {
            Ellipse(centerPt, radiusX, radiusY, type, angle, 1);
        }

        //=========================================================================
        public override void Ellipse(PointD centerPt, double radiusX, double radiusY,
                                      RenderFillType type, double angle, float penWidth)
        {
            var ellipse = new Primitive(Primitive.PrimitiveType.Ellipse);
            ellipse.PenWidth = penWidth;

            AddPrimitive(ellipse, type);

            PointD center = Project(centerPt);
            ComputeScaleFactor();

            // Unlike Arc, the radii are not clamped to 1 pixel, and the angle goes to the path
            // unchanged.
            double rX = radiusX * _scaleX;
            double rY = radiusY * _scaleY;

            ellipse.Path.AddEllipse(center.X - rX, center.Y - rY, 2.0 * rX, 2.0 * rY, angle);
        }

        //=========================================================================
        public override void Path(RenderFillType type, PathInfo path)
        {
            var r = new Primitive(Primitive.PrimitiveType.Path);
            // The caller's PathInfo is used as given, with no projection applied here, and the
            // current draw state is stamped on afterwards.
            r.Path = path;
            AddPrimitive(r, type);
        }

        //=========================================================================
        public override void RawPath(double[] vertices3iv, RenderFillType type, Symbols.Path path)
        {
            var r = new Primitive(Primitive.PrimitiveType.Path);

            AddPrimitive(r, type);

            // This is set after AddPrimitive, so the symbol's own pen width replaces the current
            // one.
            r.PenWidth = (float)path.penWidth;
            // pos walks vertices3iv in triples, advancing by the number of points each step uses:
            // Move 1, the line-type steps 2, CubicCurve 4, any other type none. The array must
            // hold that many triples in step order, or later steps read the wrong values.
            int pos = 0;
            for (int i = 0; i < path.Prims.Count; i++)
            {
                PointD[] pts;
                switch (path.Prims[i].TypeID)
                {
                    case Symbols.Path.PathPrimitiveType.Move:
                        {
                            // C# evaluates arguments left to right, so the three pos++ reads take
                            // x, y and z in order.
                            var p1 = new PointD(vertices3iv[pos++], vertices3iv[pos++], vertices3iv[pos++]);
                            pts = new PointD[1];

                            pts[0] = Project(p1);
                            r.Path.AddMove(pts[0]);
                        }
                        break;
                    case Symbols.Path.PathPrimitiveType.ClosePath:
                    // ClosePath and EllipticalArcCurve are drawn as straight lines between their
                    // two points, like LineTo.
                    case Symbols.Path.PathPrimitiveType.LineTo:
                    case Symbols.Path.PathPrimitiveType.EllipticalArcCurve:
                        {
                            var p1 = new PointD(vertices3iv[pos++], vertices3iv[pos++], vertices3iv[pos++]);
                            var p2 = new PointD(vertices3iv[pos++], vertices3iv[pos++], vertices3iv[pos++]);
                            pts = new PointD[2];

                            pts[0] = Project(p1);
                            pts[1] = Project(p2);
                            r.Path.AddLine(pts);
                        }
                        break;
                    case Symbols.Path.PathPrimitiveType.CubicCurve:
                        pts = new PointD[4];
                        for (int index1 = 0; index1 < 4; index1++)
                        {
                            var p1 = new PointD(vertices3iv[pos++], vertices3iv[pos++], vertices3iv[pos++]);
                            PointD trans = Project(p1);
                            pts[index1] = trans;
                        }
                        r.Path.AddBezier(pts);
                        break;
                    default:
                        break;
                }
            }
        }

        //=========================================================================
        protected void AddPrimitive(Primitive p, RenderFillType type)
        {
            // Draw state is stamped first and the fill type after it. Any field CopyDrawProps
            // writes must be set after this call to take effect.
            CopyDrawProps(p);

            p.RenderFillType = type;

            // A bucket is created on the first use of a z-order, and each list keeps primitives in
            // call order.
            if (!_primitives.TryGetValue(_zOrder, out List<Primitive> zOrderPrims))
            {
                zOrderPrims = new List<Primitive>();
                _primitives.Add(_zOrder, zOrderPrims);
            }
            zOrderPrims.Add(p);
        }

        //=========================================================================
        private Primitive CreateOutlinePrim(Primitive.PrimitiveType ty, int color, float penwidth)
        {
            // Only fixed outline settings and the current z-order are set. Nothing is stored here;
            // the caller adds the primitive to a bucket.
            return new Primitive(ty)
            {
                RenderFillType = RenderFillType.RFT_OUTLINE,
                LineCapStyle = RenderLineCap.FLAT,
                LineStyle = RenderLineStyle.RLS_SOLID,
                PenColor = color,
                PenWidth = penwidth,
                ZOrder = _zOrder
            };
        }

        //=========================================================================
        private Primitive CreateFillPrim(Primitive.PrimitiveType ty, int color)
        {
            // Only fixed solid, opaque fill settings and the current z-order are set; storing is
            // left to the caller.
            return new Primitive(ty)
            {
                RenderFillType = RenderFillType.RFT_FILL,
                FillStyle = RenderFillStyle.RFS_SOLID,
                FillColor = color,
                FillAlpha = (int)SktAlphas.ALPHA_OPAQUE,
                ZOrder = _zOrder
            };
        }

        //=========================================================================
        private void CopyDrawProps(Primitive p)
        {
            // All current state is copied, including font and angle even for shapes; assignments
            // the caller makes later override it.
            p.ObjectId = _currentObjectId;
            // A negative font size falls back to 10.
            p.FontSize = _fontSize < 0 ? 10 : _fontSize;
            p.FontName = _fontName;
            p.TextStyle = _fontStyle;
            p.Angle = _fontAngle;
            p.LineCapStyle = _lineCap;
            p.DashCapStyle = _dashCap;
            p.FillStyle = _fillStyle;
            p.FillColor = _fillColor;
            p.FillAlpha = _fillAlpha;
            p.LineStyle = _lineStyle;
            p.PenColor = _penColor;
            p.PenWidth = _penWidth;
            p.ZOrder = _zOrder;
        }

        //=========================================================================
        public override double GetScale(out bool isDirty)
        {
            // Only the X scale is returned. After the refresh, isDirty stays true only when the
            // bounds are degenerate, in which case 1.0 is the fallback value rather than a
            // computed ratio.
            ComputeScaleFactor();
            isDirty = _scaleDirty;
            return _scaleX;
        }

        public virtual void TexturedQuad3dTo2d(BoxedImage image, Polygon quad)
        {
            int count = quad.Count;

            // Only quads of exactly four points are recorded; any other count returns without
            // adding anything.
            if (count != 4)
            {
                return;
            }

            var r = new Primitive(Primitive.PrimitiveType.TexturedQuad);
            AddPrimitive(r, RenderFillType.RFT_FILL);
            var pts = new PointD[count];
            // The corners are projected to pixels and kept in _quadpoints alongside the image; no
            // path is built.
            for (int i = 0; i < count; i++)
            {
                PointD gpt = quad[i];
                PointD ppt = Project(gpt);
                pts[i] = ppt;
            }
            r.Image = image;
            r._quadpoints = pts;
        }

        /// <summary>
        /// The document, page and layout hooks are empty here; page-producing renderers override
        /// them.
        /// </summary>
        public virtual void StartDocument()
        {

        }

        public virtual void EndDocument()
        {

        }
        public virtual void CreateNewPage()
        {

        }

        public virtual void GetRect(ref Rect rect, bool hasTitle)
        {

        }

        public virtual void RenderRoofAnnotation(
            string sketchName, string levelName, string roofAnnotation,
            bool isMetric, object logo, string footerText)
        {

        }

        /// <summary>
        /// Nine anchor positions for DrawTextDirect, which does nothing in this class.
        /// </summary>
        public enum TextPosition
        {
            TopLeft,
            TopCenter,
            TopRight,
            CenterLeft,
            Center,
            CenterRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        public virtual void DrawTextDirect(string text, float fontSize, TextPosition position)
        {

        }

        #region XPS RENDERER MEMBERS

        /// <summary>
        /// The page-output hooks are empty in this class.
        /// </summary>
        public virtual void SetNumMajorObjs(int numObjs)
        {
        }

        public virtual void FinishOnePage(
            string sketchName,
            string levelName,
            string insured,
            string claimNum,
            object logo,
            string footerText,
            bool flip = false)
        {

        }

        #endregion


        #region Environment-agnostic XPS RENDERER MEMBERS

        //-------------------------------------------------------------------------------
        public virtual bool Start(object directContent, object directContentUnder)
        {
            // override this
            return false;
        }

        //-------------------------------------------------------------------------------
        public virtual bool Start(Rect clipRect)
        {
            // override this
            return false;
        }

        //-------------------------------------------------------------------------------
        public virtual bool Start(string filename, PaperSizes paperSize, bool isLandscape)
        {
            // override this
            return false;
        }


        /// <summary>
        /// CleanUp does nothing here, and the Start overloads above return false unless a subclass
        /// overrides them.
        /// </summary>
        public virtual void CleanUp()
        {
        }

        #endregion

        #region Metric type Query Functions

        //-------------------------------------------------------------------------------
        public virtual void GetDPI(out int dpiX, out int dpiY)
        {
            // The default is 96 by 96 dots per inch; subclasses can report their device's value.
            dpiX = 96;  // typical for WPF. Can query rather than hardcode if needed.
            dpiY = 96;
        }
        #endregion

        //-------------------------------------------------------------------------------
        /// <summary>
        /// Gets any output produced by the renderer.
        /// </summary>
        /// <returns>is filestream</returns>
        public virtual object GetRenderOutput(RenderOutputType outputType)
        {
            // There is no output by default, whatever the output type.
            return null;
        }

        #region ** diagram tools
        //=========================================================================
        /// <summary>
        /// This was originally created for the Angle Diagram in the verbal diagrams. Not sure
        /// about everything that's going on here yet.
        /// </summary>
        /// <param name="gridSize"></param>
        /// <param name="minGridPixels"></param>
        /// <param name="xCoord"></param>
        /// <param name="yCoord"></param>
        protected void GetCoords(double gridSize, double minGridPixels,
                                  out int[] xCoord, out int[] yCoord)
        {
            // A grid of zero or less, or one that projects to fewer than minGridPixels per cell,
            // returns empty arrays, leaving nothing to draw.
            if (gridSize <= 0 || GridTooSmall(gridSize, minGridPixels))
            {
                xCoord = new int[0];
                yCoord = new int[0];
                return;
            }

            PointD topLeft = new PointD(Abs(_vpRect.Top), Abs(_vpRect.Left));
            PointD botRight = new PointD(Abs(_vpRect.Bottom), Abs(_vpRect.Right));

            PointD worldTopLeft = UnProject(topLeft);
            PointD worldBotRight = UnProject(botRight);

            // The starting point is the corner snapped to the nearest grid multiple, the same
            // rounding SnapToGrid uses.
            PointD last = new PointD(
                worldTopLeft.X - IEEERemainder(worldTopLeft.X, gridSize), worldTopLeft.Y - IEEERemainder(worldTopLeft.Y, gridSize));

            // Each count is a world span divided by gridSize, truncated, plus one; a span of 100
            // with grid 30 gives 4.
            int numHorizLines = (int)((worldTopLeft.Y - worldBotRight.Y) / gridSize) + 1;
            int numVertLines = (int)((worldBotRight.X - worldTopLeft.X) / gridSize) + 1;

            xCoord = new int[numHorizLines];
            yCoord = new int[numVertLines];

            PointD p = last;
            // Points step gridSize to the right in world X, and each projected pixel X is
            // truncated to an int.
            for (int i = 0; i < numHorizLines; i++)
            {
                p = new PointD(last.X + i * gridSize, p.Y);
                PointD e = Project(p);

                xCoord[i] = (int)e.X;
            }

            p = last;
            // Points step gridSize downward in world Y, which is downward on screen too, and the
            // projected pixel Y is kept.
            for (int i = 0; i < numVertLines; i++)
            {
                p = new PointD(p.X, last.Y - i * gridSize);
                PointD e = Project(p);

                yCoord[i] = (int)e.Y;
            }
        }

        //=========================================================================
        /// <summary>
        /// If the pixels in a grid square are too small, we don't want to draw the grid,
        /// or the program will freeze up trying to draw all of them.
        /// </summary>
        /// <returns></returns>
        protected bool GridTooSmall(double gridSize, double minGridPixels)
        {
            // One grid cell, from the world origin to (gridSize, gridSize), is projected and
            // measured in pixels on each axis. With scale 2 and grid 3 the cell is 6 pixels, so a
            // minimum of 5 lets the grid draw and a minimum of 8 does not.
            PointD worldOrg = default;
            PointD worldSize = new PointD(gridSize, gridSize);
            PointD p1 = Project(worldOrg);
            PointD p2 = Project(worldSize);

            // The difference is truncated toward zero before Abs, so 5.9 pixels counts as 5.
            int pixelsX = Abs((int)(p2.X - p1.X));
            int pixelsY = Abs((int)(p2.Y - p1.Y));

            // Both axes must reach the minimum; a cell too narrow on either axis counts as too
            // small.
            if (pixelsX >= minGridPixels && pixelsY >= minGridPixels)
            {
                return false;
            }
            return true;
        }
        #endregion ** diagram tools
    }
}
