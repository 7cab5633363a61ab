/*
 * Renders one stored symbol's render list through the display engine held by a DisplayParams, and
 * can compute a symbol's bounding box without drawing. Each Draw overload first fixes per-call
 * state in fields: the target point, rotation point, normalised angle, source offset (s_x, s_y)
 * and source and target sizes. It then calls DrawSymbol, which sets pen, fill and line style per
 * primitive and dispatches to a Process method by primitive type. Each Process method builds
 * points in symbol coordinates, applies the primitive's own transform, then the shared Transform
 * steps (shift, unit scale, resize, move, rotate) before calling the engine. The helpers read _pDP
 * and the other fields, so they only work inside a Draw call, while _pDP is set.
 */
using Sketch.Interface;
using Sketch.Interface.Extras;
using System;
using Sketch.Sys;
using static Sketch.Sys.Symbols;

namespace Sketch.Busi
{
    /// <summary>
    /// Draw state lives in instance fields that the Draw overloads and GetBounds overwrite, so one
    /// instance carries a single draw at a time.
    /// </summary>
    public class SvgDraw : ISvgDraw
    {
        #region Properties
        /// <summary>
        /// When true, fill is dropped for every shape and each shape is outlined even when its pen
        /// width is zero.
        /// </summary>
        public bool OutlineOnly
        {
            get { return _outlineOnly; }
            set { _outlineOnly = value; }
        }

        /// <summary>
        /// When true, SetDrawProps replaces every primitive's line style with a dash.
        /// </summary>
        public bool Dotted
        {
            get { return _dotted; }
            set { _dotted = value; }
        }

        /// <summary>
        /// Only has an effect for symbol ids in the vent range, where PATH primitives are drawn
        /// blue with pen width 4 and fill alpha 75.
        /// </summary>
        public bool Highlighted
        {
            get { return _highlighted; }
            set { _highlighted = value; }
        }

        /// <summary>
        /// Same effect as Highlighted; either flag being true triggers the blue drawing of PATH
        /// primitives in the vent range.
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        /// <summary>
        /// When true, pen and fill colours of every primitive are replaced by GRAY(210).
        /// </summary>
        public bool Underlay
        {
            get { return _underlay; }
            set { _underlay = value; }
        }
        #endregion Properties

        #region Membervariables
        /// <summary>
        /// Inclusive lower bound for SymbolIdInRangeOfNewVentSvgs; ids in range get a negated
        /// centre offset, a different bounds offset and highlight colouring.
        /// </summary>
        private int minRefPointSvgId = 422; // SymbolId of ReferencePointType.TypeV referenced in new vents SVGs
        /// <summary>
        /// Inclusive upper bound of the same id range.
        /// </summary>
        private int maxRefPointSvgId = 457; // SymbolId of ReferencePointType.TypeV referenced in new vents SVGs

        /// <summary>
        /// Subtracted from every x by Transform before scaling, so the symbol's source anchor lands
        /// on the origin; s_y plays the same role for y.
        /// </summary>
        private double s_x;

        //  symbol draw translation factor from symbol position to draw at origin
        private double s_y;
        //  symbol draw translation factor from symbol position to draw at origin

        private DisplayParams _pDP; //  current display params used

        /// <summary>
        /// Target point of the last translation in Transform, i.e. where the symbol's anchor is
        /// placed.
        /// </summary>
        private PointD _pt;

        //  draw offset in Sketch units
        private PointD _rotatePt;
        //  stored rotate pt for labels

        private double _width;

        //  stored width
        private double _height;

        //  stored height
        private double _newWidth;

        //  stored width
        private double _newHeight;

        //  stored height
        private double _angle;

        //  angle param
        private bool _outlineOnly;

        /// <summary>
        /// These four flags are only read while drawing and are set from outside through the
        /// properties.
        /// </summary>
        private bool _dotted;
        private bool _highlighted;
        private bool _selected;

        private bool _underlay;

        /// <summary>
        /// Picks the unit amounts in the constructor; not read anywhere else in this class.
        /// </summary>
        private bool _usbrimeRelUnits;

        /// <summary>
        /// Multiplier from symbol units to drawing units (127 when the constructor flag is true,
        /// else 1); DrawSymbol temporarily multiplies it by the symbol scale.
        /// </summary>
        private double _unitAmountX;
        private double _unitAmountY;
        #endregion Membervariables

        #region public methods
        /// <summary>
        /// Inclusive range test: 422 and 457 are in range, 421 and 458 are not.
        /// </summary>
        private bool SymbolIdInRangeOfNewVentSvgs(int symbolId)
        { return ((symbolId >= minRefPointSvgId) && (symbolId <= maxRefPointSvgId)); }

        /// <summary>
        /// Both unit amounts become 127.0 when usbrimeRelUnits is true, otherwise 1.0; they stay
        /// like this between draws because DrawSymbol restores them.
        /// </summary>
        public SvgDraw(bool usbrimeRelUnits)
        {
            _usbrimeRelUnits = usbrimeRelUnits;
            _unitAmountX = (_usbrimeRelUnits) ? 127.0 : 1.0;
            _unitAmountY = (_usbrimeRelUnits) ? 127.0 : 1.0;
            _usbrimeRelUnits = usbrimeRelUnits;
            _pt = PointD.Origin;
            _rotatePt = PointD.Origin;
        }

        /// <summary>
        /// Draws a symbol at its own size with its centre-derived anchor placed at pt. Returns
        /// false only when a coordinate of pt is outside the Int32 range; an unknown symbol id
        /// still returns true with nothing drawn.
        /// </summary>
        public bool Draw(DisplayParams dp, int symbolID, PointD pt, PointD rotatePt, double angle, bool isMetric)
        {
            if ((pt.X > Int32.MaxValue) || (pt.X < Int32.MinValue) || (pt.Y > Int32.MaxValue) || (pt.Y < Int32.MinValue))
                return false;

            _pDP = dp;
            _pt = pt;
            _rotatePt = rotatePt;
            _angle = Angle.KeepInRange(angle, true);

            IHost host = dp.view.Host;
            // A null result skips all drawing but still clears _pDP and reports success.
            Symbol symbol = Symbols.GetSymbol(symbolID, host);
            if (symbol != null)
            {
                // Anchor is the centre of the source box, with width and height divided by ScaleX;
                // e.g. X=10, Width=40, ScaleX=2 gives s_x = 10 + 10 = 20.
                s_x = (symbol.X + (symbol.Width / symbol.ScaleX) / 2);
                s_y = (symbol.Y + (symbol.Height / symbol.ScaleX) / 2);
                // For non-point symbols in the vent range the centre y is negated; for the rest
                // s_y is set to minus the height, discarding Y, so Height 30 makes Transform shift
                // y up by 30.
                if (!symbol.IsPoint)
                {
                    // For new scalable vents MN and GS both SVGs have y up and need to do y * -1
                    if (SymbolIdInRangeOfNewVentSvgs(symbol.Id))
                        s_y *= -1.0;
                    else
                        s_y = symbol.Height * -1.0;
                }
                // Target size equals source size here, so Transform applies no extra resize for
                // this overload.
                _width = symbol.Width * _unitAmountX;
                _height = symbol.Height * _unitAmountY;
                _newWidth = _width;
                _newHeight = _height;
                // isMetric reaches only the text case, where it swaps the "GFCI" label.
                DrawSymbol(symbol, isMetric);
            }
            // Cleared after drawing so the display params are only held for the duration of the
            // call.
            _pDP = null;
            return true;
        }

        /// <summary>
        /// Draws a symbol fitted into rect, with its source point (not its centre) at the rect's
        /// top-left; unlike the other overload there is no coordinate range check and metric text
        /// swapping is off.
        /// </summary>
        public bool Draw(DisplayParams dp, int symbolID, Rect rect, PointD rotatePt, double angle)
        {
            //_pt        is the draw target.
            //rotatePt is just stored for text label attached to object at draw target.
            //rect       gives us the draw x,y and the new width,height we need to display the symbol.
            //symbol     is the source information we need to draw the symbol, x,y, width & height

            _pDP = dp;
            // Top-left becomes the final translation target; rect size becomes the target size
            // compared with the source size in Transform.
            _pt = rect.GetTopLeft();
            _newWidth = rect.Width;
            _newHeight = rect.Height;
            _rotatePt = rotatePt;
            _angle = Angle.KeepInRange(angle, true);

            IHost host = dp.view.Host;
            Symbol symbol = Symbols.GetSymbol(symbolID, host);
            if (symbol != null)
            {
                s_x = symbol.X;
                s_y = symbol.Y;
                // Only point symbols have Y negated here, the reverse of the condition in the
                // other overload.
                if (symbol.IsPoint)
                {
                    s_y *= -1;
                }

                // Resize ratio comes from this and rect size; e.g. Width 10 at unit 127 gives
                // 1270, and a rect 635 wide gives a 0.5 x scale.
                _width = symbol.Width * _unitAmountX;
                _height = symbol.Height * _unitAmountY;
                DrawSymbol(symbol, false);
            }
            _pDP = null;
            return true;
        }

        /// <summary>
        /// Returns the axis-aligned box of a symbol-sized rectangle hanging below pt, shifted by
        /// the symbol's offset; null gives BoundingCube.Empty. angle and pt are only stored in
        /// _angle and _rotatePt; the box itself is not rotated.
        /// </summary>
        public BoundingCube GetBounds(Symbol symbol, PointD pt, double angle)
        {
            if (symbol == null)
                return BoundingCube.Empty;

            _rotatePt = pt;
            _angle = angle;

            double x;
            double y;
            // Vent-range ids use the negated centre in drawing units; others use the scaled source
            // point, e.g. X=2, ScaleX=1, unit 127 gives x = 254.
            if (SymbolIdInRangeOfNewVentSvgs(symbol.Id))
            {
                // For new scalable vents MN and GS both SVGs have y up and need to do y * -1
                x = -(symbol.X + (symbol.Width / symbol.ScaleX) / 2) * _unitAmountX;
                y = -(symbol.Y + (symbol.Height / symbol.ScaleX) / 2) * _unitAmountY;
            }
            else
            { 
                x = symbol.X * symbol.ScaleX * _unitAmountX;
                y = symbol.Y * symbol.ScaleY * _unitAmountY;
            }

            // Also sets the target size equal to the source size, overwriting what a previous
            // rect-based Draw left in these fields.
            _width = _newWidth = symbol.Width * _unitAmountX;
            _height = _newHeight = symbol.Height * _unitAmountY;

            //  build rect
            PointD LeftEdge = new PointD(_width, 0, 0);
            // Corners run pt-height, pt+width-height, pt+width, pt, so the box spans x from pt.X
            // to pt.X+_width and y from pt.Y-_height to pt.Y.
            PointD TopEdge = new PointD(0, _height, 0);

            GeomD polyGD = new Sketch.Sys.Polygon();
            polyGD.AddPoint(pt - TopEdge);
            polyGD.AddPoint(pt + LeftEdge - TopEdge);
            polyGD.AddPoint(pt + LeftEdge);
            polyGD.AddPoint(pt);
            
            // y is negated when shifting, matching the downward-growing y used for the rectangle
            // corners.
            PointD shiftXY = new PointD(x, -y, 0);
            polyGD.Translate(shiftXY);

            return polyGD.GetBoundingCube();
        }
        #endregion public methods

        #region private methods
        /// <summary>
        /// Temporarily multiplies the unit amounts by the symbol scale (e.g. 127 by ScaleX 0.5
        /// gives 63.5) and restores them at the end, so every Draw starts from the constructor
        /// values.
        /// </summary>
        private void DrawSymbol(Symbol symbol, bool metric)
        {
            double oldUnitAmountX = _unitAmountX; // Save off since running in Timer thread
            double oldUnitAmountY = _unitAmountY; // Save off since running in Timer thread
            if (symbol.ScaleX != 1.0)
            {
                _unitAmountX *= symbol.ScaleX;
            }
            if (symbol.ScaleY != 1.0)
            {
                _unitAmountY *= symbol.ScaleY;
            }

            // Primitives are drawn in list order, so later entries paint over earlier ones.
            int listLength = symbol.renderList.Count;
            for (int i = 0; i < listLength; i++)
            {
                RenderBase primitive = symbol.renderList[i];

                #region Colorize new Scalable Vents
                // ReSharper disable once PossibleNullReferenceException
                double oldpenWidth = primitive.penWidth;
                // ReSharper disable once PossibleNullReferenceException
                int oldfillColor = primitive.fillColor;
                // ReSharper disable once PossibleNullReferenceException
                int oldpenColor = primitive.penColor;
                // Pen width, colours and fill alpha are saved before any highlight override and
                // written back after the primitive is drawn, so the override lasts for one
                // primitive only.
                int oldFillAlpha = _pDP.engine.GetFillAlpha();
                if (SymbolIdInRangeOfNewVentSvgs(symbol.Id))
                {
                    // Only PATH primitives of vent-range symbols are recoloured; other primitive
                    // types keep their own colours when highlighted.
                    if (_highlighted || _selected)
                    {
                        if (primitive.type == PrimitiveType.PATH)
                        {
                            primitive.penWidth = 4.0;
                            primitive.fillColor = SysCore.STDCOLOR_BLUE;
                            primitive.penColor = SysCore.STDCOLOR_BLUE;
                            _pDP.engine.SetFillAlpha(75);
                        }
                    }
                }
                #endregion Colorize new Scalable Vents

                // Runs after the highlight override so the engine receives the overridden pen and
                // fill values.
                SetDrawProps(primitive);
                // Types with no case are not drawn, but their saved values are still restored
                // below.
                switch (primitive.type)
                {
                    case PrimitiveType.RECT:
                        ProcessRect((Rectangle)primitive);
                        break;
                    case PrimitiveType.TEXT:
                        Text text=(Text)primitive;
                        // The replacement is written into the primitive and is kept after drawing,
                        // unlike the pen and fill values.
                        if (text.text.Equals("GFCI")&&metric==true)
                            text.text= "RCD";
                        ProcessText(text);
                        break;
                    case PrimitiveType.CIRCLE:
                        ProcessCircle((Circle)primitive);
                        break;
                    case PrimitiveType.POLYGON:
                        ProcessPolygon((Sketch.Sys.Symbols.Polygon)primitive);
                        break;
                    case PrimitiveType.POLYLINE:
                        ProcessPolyline((PolyLine)primitive);
                        break;
                    case PrimitiveType.LINE:
                        ProcessLine((Line)primitive);
                        break;
                    case PrimitiveType.ELLIPSE:
                        ProcessEllipse((Ellipse)primitive);
                        break;
                    case PrimitiveType.PATH:
                        ProcessPath((Sketch.Sys.Symbols.Path)primitive);
                        break;
                }

                // ReSharper disable once PossibleNullReferenceException
                primitive.penWidth = oldpenWidth;
                // ReSharper disable once PossibleNullReferenceException
                primitive.fillColor = oldfillColor;
                // ReSharper disable once PossibleNullReferenceException
                primitive.penColor = oldpenColor;
                // Fill alpha is restored for every primitive, whether or not it was changed.
                _pDP.engine.SetFillAlpha(oldFillAlpha);
            }
            _unitAmountX = oldUnitAmountX; // Restore since running in Timer thread
            _unitAmountY = oldUnitAmountY; // Restore since running in Timer thread
        }

        /// <summary>
        /// Both ends go through the primitive's own transform and then the shared Transform
        /// including rotation, so a line rotates with the symbol.
        /// </summary>
        private void ProcessLine(Line line)
        {
            PointD pt1 = new PointD(line.x1, line.y1, 0);
            PointD pt2 = new PointD(line.x2, line.y2, 0);
            GeomD poly = new GeomD();
            poly.AddPoint(pt1);
            poly.AddPoint(pt2);
            if (line.hasTransform)
            {
                poly.Transform(line.Transform);
            }
            Transform(poly);
            pt1 = poly.P0;
            pt2 = poly.P1;
            _pDP.engine.Line(pt1, pt2, (float)line.penWidth);
        }

        /// <summary>
        /// Points are copied without Z, passed through the primitive transform and shared
        /// Transform, then drawn as an open strip.
        /// </summary>
        private void ProcessPolyline(PolyLine polyline)
        {
            GeomD poly = new GeomD(polyline.points.Count);
            RenderFillType fillType;
            for (int i = 0; i < polyline.points.Count; i++)
            {
                PointD pt = polyline.points[i];
                poly.AddPoint(pt.NoZ());
            }
            if (polyline.hasTransform)
            {
                poly.Transform(polyline.Transform);
            }
            Transform(poly);
            // Fill choice: a visible fill colour without outline-only gives BOTH when pen width is
            // positive and FILL otherwise; else OUTLINE when pen width is positive or outline-only
            // is set; with neither, nothing is drawn.
            if (polyline.fillColor != SysCore.STDCOLOR_TRANSPARENT && !_outlineOnly)
            {
                if (polyline.penWidth > 0)
                {
                    fillType = RenderFillType.RFT_BOTH;
                }
                else
                {
                    fillType = RenderFillType.RFT_FILL;
                }
            }
            else
            {
                if ((polyline.penWidth > 0) || _outlineOnly)
                {
                    fillType = RenderFillType.RFT_OUTLINE;
                }
                else
                {
                    return;
                }
            }
            _pDP.engine.LineStrip(poly.GetPoints(), fillType, (float)polyline.penWidth);
        }

        /// <summary>
        /// Same point handling and fill choice as the polyline, drawn as a closed polygon.
        /// </summary>
        private void ProcessPolygon(Sketch.Sys.Symbols.Polygon poly)
        {
            Sketch.Sys.Polygon polygon = new Sketch.Sys.Polygon(poly.points.Count);
            RenderFillType fillType;
            for (int i = 0; i < poly.points.Count; i++)
            {
                PointD pt = poly.points[i];
                ((GeomD)polygon).AddPoint(pt.NoZ());
            }
            if (poly.hasTransform)
            {
                ((GeomD)polygon).Transform(poly.Transform);
            }
            Transform(polygon);
            if (poly.fillColor != SysCore.STDCOLOR_TRANSPARENT && !_outlineOnly)
            {
                if (poly.penWidth > 0)
                {
                    fillType = RenderFillType.RFT_BOTH;
                }
                else
                {
                    fillType = RenderFillType.RFT_FILL;
                }
            }
            else
            {
                if ((poly.penWidth > 0) || _outlineOnly)
                {
                    fillType = RenderFillType.RFT_OUTLINE;
                }
                else
                {
                    return;
                }
            }
            _pDP.engine.Polygon(polygon, fillType, (float)poly.penWidth);
        }

        /// <summary>
        /// The rect's y is its top edge; corners are built going down by h, e.g. y=10, h=4 gives
        /// corners at y 10 and 6.
        /// </summary>
        private void ProcessRect(Rectangle rect)
        {
            double x = rect.x;
            double y = rect.y;
            double w = rect.width;
            double h = rect.height;
            PointD p1 = new PointD(x, y, 0);
            PointD p2 = new PointD(x + w, y, 0);
            PointD p3 = new PointD(x + w, y - h, 0);
            PointD p4 = new PointD(x, y - h, 0);
            Sketch.Sys.Polygon poly = new Sketch.Sys.Polygon(p1, p2, p3, p4);
            if (rect.hasTransform)
            {
                ((GeomD)poly).Transform(rect.Transform);
            }
            Transform(poly);
            RenderFillType fillType;
            if (rect.fillColor != SysCore.STDCOLOR_TRANSPARENT && !_outlineOnly)
            {
                if (rect.penWidth > 0)
                {
                    fillType = RenderFillType.RFT_BOTH;
                }
                else
                {
                    fillType = RenderFillType.RFT_FILL;
                }
            }
            else
            {
                if ((rect.penWidth > 0) || _outlineOnly)
                {
                    fillType = RenderFillType.RFT_OUTLINE;
                }
                else
                {
                    return;
                }
            }
            _pDP.engine.Polygon(poly, fillType, (float)rect.penWidth);
        }

        /// <summary>
        /// Only the centre is transformed; the radius is scaled separately by the X unit and the
        /// mean of the two resize ratios, e.g. r=2, unit 127 gives 254, and ratios 0.5 and 1 give
        /// 254 x 0.75 = 190.5.
        /// </summary>
        private void ProcessCircle(Circle circle)
        {
            PointD pt = new PointD(circle.cx, circle.cy, 0);
            double r = circle.r * _unitAmountX;
            r *= ((_newWidth / _width) + (_newHeight / _height)) * 0.5;

            GeomD poly = new GeomD();
            poly.AddPoint(pt);
            if (circle.hasTransform)
            {
                poly.Transform(circle.Transform);
                // The primitive transform's effect on the radius is approximated by the mean of
                // its two diagonal scale entries.
                r *= (circle.Transform[0, 0] + circle.Transform[1, 1]) / 2;
            }

            Transform(poly);
            pt = poly.P0;
            RenderFillType fillType;
            if (circle.fillColor != SysCore.STDCOLOR_TRANSPARENT && !_outlineOnly)
            {
                if (circle.penWidth > 0)
                {
                    fillType = RenderFillType.RFT_BOTH;
                }
                else
                {
                    fillType = RenderFillType.RFT_FILL;
                }
            }
            else
            {
                if ((circle.penWidth > 0) || _outlineOnly)
                {
                    fillType = RenderFillType.RFT_OUTLINE;
                }
                else
                {
                    return;
                }
            }
            _pDP.engine.Arc(pt, r, fillType, 0, 360, (float)circle.penWidth);
        }

        /// <summary>
        /// rx and ry are scaled by their own axis unit and resize ratio, and by the transform's
        /// diagonal entries when present.
        /// </summary>
        private void ProcessEllipse(Ellipse ellipse)
        {
            PointD center = new PointD(ellipse.cx, ellipse.cy, 0);
            double width = ellipse.rx * _unitAmountX * _newWidth / _width;
            double height = ellipse.ry * _unitAmountY * _newHeight / _height;

            GeomD poly = new GeomD();
            poly.AddPoint(center);
            if (ellipse.hasTransform)
            {
                poly.Transform(ellipse.Transform);
                width *= ellipse.Transform[0, 0];
                height *= ellipse.Transform[1, 1];
            }

            Transform(poly);
            center = poly.P0;
            RenderFillType fillType;
            if (ellipse.fillColor != SysCore.STDCOLOR_TRANSPARENT && !_outlineOnly)
            {
                if (ellipse.penWidth > 0)
                {
                    fillType = RenderFillType.RFT_BOTH;
                }
                else
                {
                    fillType = RenderFillType.RFT_FILL;
                }
            }
            else
            {
                if ((ellipse.penWidth > 0) || _outlineOnly)
                {
                    fillType = RenderFillType.RFT_OUTLINE;
                }
                else
                {
                    return;
                }
            }
            // Only the centre is rotated by Transform, so the symbol angle is passed negated to
            // the engine to turn the ellipse itself.
            _pDP.engine.Ellipse(center, width, height, fillType, -_angle, (float)ellipse.penWidth);
        }

        /// <summary>
        /// The anchor goes through the shared Transform without rotation, is then shifted so the
        /// text is centred on it, and only then rotated about _rotatePt, keeping the centring
        /// offset in the unrotated frame.
        /// </summary>
        private void ProcessText(Text text)
        {
            PointD pt = new PointD(text.x, text.y, 0);
            LineSeg line = new LineSeg(pt, pt);
            if (text.hasTransform)
            {
                line = line.Transform(text.Transform);
            }
            Transform(ref line, false);
            pt = line.P0;
            double textWidth;
            double textHeight;
            _pDP.engine.GetTextSize(text.text, out textWidth, out textHeight);
            // e.g. an anchor at (100,50) with text size 20 by 10 becomes (90,55) before rotation.
            pt = new PointD(pt.X - textWidth/2, pt.Y + textHeight/2, pt.Z);

            if (!_angle.EQ0())
            {
                line = new LineSeg(pt, pt);
                line = line.RotateXY(Angle.ToTurnDegrees(_angle), _rotatePt);
                pt = line.P0;
            }
            _pDP.engine.Text(text.text, pt, textWidth, SK_TEXT_JUSTIFY.SK_TEXT_LEFT, (float)text.penWidth);
        }

        /// <summary>
        /// All parameters of all path primitives are read as consecutive x,y pairs into one point
        /// list; the loop bound skips a trailing odd value, e.g. 5 params give pairs (0,1) and
        /// (2,3).
        /// </summary>
        private void ProcessPath(Path path)
        {
            GeomD poly = new GeomD();

            for (int i=0; i < path.Prims.Count; i++)
            {
                Path.Primitive primitive=path.Prims[i];
                for (int j = 0; j < primitive.Params.Count-1; j+=2)
                {
                    PointD pt = new PointD(primitive.Params[j], primitive.Params[j + 1], 0);
                    poly.AddPoint(pt);
                }
            }

            if (path.hasTransform)
            {
                 poly.Transform(path.Transform);
            }

            Transform(poly);
            RenderFillType fillType;
            if (path.fillColor != SysCore.STDCOLOR_TRANSPARENT && !_outlineOnly)
            {
                if (path.penWidth > 0)
                {
                    fillType = RenderFillType.RFT_BOTH;
                }
                else
                {
                    fillType = RenderFillType.RFT_FILL;
                }
            }
            else
            {
                if ((path.penWidth > 0) || _outlineOnly)
                {
                    fillType = RenderFillType.RFT_OUTLINE;
                }
                else
                {
                    return;
                }
            }
            // The transformed points and the path object itself both go to the engine.
            _pDP.engine.RawPath(poly.GetPoints(), fillType, path);
        }

        /// <summary>
        /// Default form used by every shape except text: applies the full chain including rotation.
        /// </summary>
        private void Transform(GeomD polygon)
        {
            Transform(polygon, true);
        }

        /// <summary>
        /// Order: shift by -s_x,-s_y, scale by unit amounts at the origin, scale by the
        /// target-to-source size ratios, move to _pt, then rotate about _rotatePt. E.g. point
        /// (15,-5) with s_x 10, s_y -30, unit 1, no resize and _pt (100,200) becomes (5,25) and
        /// then (105,225).
        /// </summary>
        private void Transform(GeomD polygon, bool rotate)
        {
            PointD shiftXY = new PointD(-s_x, -s_y, 0);
            polygon.Translate(shiftXY);
            PointD xyScale = new PointD(_unitAmountX, _unitAmountY, 1);
            PointD orgScale = PointD.Origin; //  scale at origin
            polygon.Scale(xyScale, orgScale);
            // The ratio step is skipped when target and source sizes compare equal, as in the
            // point-based Draw.
            if ((!_newWidth.EQ(_width)) || (!_newHeight.EQ(_height)))
            {
                //  move and resize
                double scaleX = _newWidth/_width;
                double scaleY = _newHeight/_height;
                xyScale = new PointD(scaleX, scaleY, 1);
                polygon.Scale(xyScale, orgScale);
            }
            // Uses _pt's X and Y with Z taken from the earlier shift, which is 0.
            shiftXY = _pt.SetZ(shiftXY.Z); 
            polygon.Translate(shiftXY);
            if (rotate)
            {
                if (!_angle.EQ0())
                {
                    // Rotation comes last, so it is about _rotatePt in final drawing coordinates.
                    polygon.RotateXY(Angle.ToTurnDegrees(_angle), _rotatePt);
                }
            }
        }

        /// <summary>
        /// Same chain as the GeomD version, but LineSeg operations return new values, so each
        /// result is reassigned through the ref parameter.
        /// </summary>
        private void Transform(ref LineSeg lineSeg, bool rotate)
        {
            PointD shiftXY = new PointD(-s_x, -s_y, 0);
            lineSeg = lineSeg.Translate(shiftXY);
            PointD xyScale = new PointD(_unitAmountX, _unitAmountY, 1);
            PointD orgScale = PointD.Origin; //  scale at origin
            lineSeg = lineSeg.Scale(xyScale,orgScale);
            if ((!_newWidth.EQ(_width)) || (!_newHeight.EQ(_height)))
            {
                //  move and resize
                double scaleX = _newWidth/_width;
                double scaleY = _newHeight/_height;
                xyScale=new PointD(scaleX, scaleY, 1);
                lineSeg = lineSeg.Scale(xyScale, orgScale);
            }

            shiftXY = _pt.SetZ(shiftXY.Z); //  keep the plane
            lineSeg = lineSeg.Translate(shiftXY);
            if (rotate)
            {
                if (!_angle.EQ0())
                {
                    lineSeg = lineSeg.RotateXY(Angle.ToTurnDegrees(_angle), _rotatePt);
                }
            }
        }

        /// <summary>
        /// Underlay overrides both colours with GRAY(210), Dotted forces a dash style, and pen
        /// width is always taken from the primitive as it is at this point.
        /// </summary>
        private void SetDrawProps(RenderBase primitive)
        {
            _pDP.engine.SetPenColor(_underlay?SysCore.GRAY(210):primitive.penColor);
            _pDP.engine.SetFillColor(_underlay?SysCore.GRAY(210):primitive.fillColor);
            _pDP.engine.SetLineWidth(primitive.penWidth);
            _pDP.engine.SetLineStyle(_dotted ? RenderLineStyle.RLS_DASH : primitive.lineStyle);
        }
        #endregion private methods
    }
#pragma warning restore CS0169
}
