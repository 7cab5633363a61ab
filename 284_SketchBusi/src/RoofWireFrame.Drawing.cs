/*
 * Renders a roof wire frame and answers hit tests on it. In plan views DrawLines draws each wire
 * line in a type or wire-area colour, with end grips and pink marks for disconnected edges; camera
 * views instead draw line pieces from a cache. Contours and overhangs are also drawn from caches,
 * which are filled on a draw that finds them empty. The selection methods pick lines, points or
 * correspondence points depending on the view's EXT_UNSET flag, and edit-handle indexes follow the
 * order of GetPoints(-1). The editing helpers delete a face or area while reassigning the parent
 * faces of its edges, and merge a line into a parallel neighbour of the same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    public partial class RoofWireFrame : Base
    {
        /// <summary>
        /// Draws two short parallel ticks across the middle of a segment whose direction passes
        /// IsOrthogonal. The first tick runs from 508 on one side of the midpoint to 508 on the
        /// other side. Both of its ends are then shifted 254 along the segment, and the second tick
        /// is drawn there, so the two ticks stand 254 apart.
        /// </summary>
        public static void DrawOrthoTicks(DisplayParams dp, PointD pt0, PointD pt1)
        {
            if (IsOrthogonal(pt0, pt1))
            {
                LineSeg ticks = new LineSeg(pt0, pt1);
                PointD midPoint = ticks.GetMidPoint(), wvec = ticks.GetVectorXY();
                // Moves 508 to one side of the line. The next step goes 1016 back the other way,
                // so the tick is centred on the line.
                midPoint = midPoint.Translate(wvec.RotateXY90(), 508.0);
                PointD finPoint = midPoint.Translate(wvec.RotateXYMinus90(), 1016.0);
                dp.engine.Line(midPoint, finPoint);
                midPoint = midPoint.Translate(wvec, 254.0);
                finPoint = finPoint.Translate(wvec, 254.0);
                dp.engine.Line(midPoint, finPoint);
            }
        }

        /// <summary>
        /// Takes the absolute XY angle of pt0→pt1 and accepts 0, 45, 90, 135 or 180 within EQ's
        /// tolerance, so diagonals count as well as the axes. For example, a segment from (0,0) to
        /// (5,5) has an angle of 45 and passes.
        /// </summary>
        public static bool IsOrthogonal(PointD pt0, PointD pt1)
        {
            double wAng = Math.Abs(PointD.VectorXY(pt0, pt1).Angle);
            return wAng.EQ(0) ||
                   wAng.EQ(90) ||
                   wAng.EQ(180) ||
                   wAng.EQ(45) || wAng.EQ(135);
        }

        /// <summary>
        /// Marks every angle between pairs of edges that meet at each point of the view's current
        /// wire area. Each unordered pair is visited once because j starts at i + 1. A right angle
        /// gets a small square corner. Any other angle gets an arc, a label with the whole degrees,
        /// and two dots on the edges.
        /// </summary>
        private void DrawAngleMarks(DisplayParams dp)
        {
            // utility drawing function for wire frames
            foreach (RoofWirePoint wpt0 in GetPoints(dp.view.WireAreaID))
            {
                PointD pt0 = wpt0.PointXY;
                RoofWireLines wLine0 = FindEdges(wpt0.ID);
                for (int i = 0; i < wLine0.Count; i++)
                {
                    RoofWireLine wl0 = wLine0[i];
                    // pt1 is the far end of edge i, whichever of its two ends is the shared point.
                    PointD pt1 = (wl0.Pt0Id == wpt0.ID) ? GetPointXY(wl0.Pt1Id) : GetPointXY(wl0.Pt0Id);
                    for (int j = i + 1; j < wLine0.Count; j++)
                    {
                        RoofWireLine wl1 = wLine0[j];
                        PointD pt2 = (wl1.Pt0Id == wpt0.ID) ? GetPointXY(wl1.Pt1Id) : GetPointXY(wl1.Pt0Id);
                        double ang0 = pt0.AngularDistanceXY(pt1, pt2, true);
                        double ang1 = pt0.AngularDistanceXY(pt1, pt2, false);
                        // Both turning directions from pt1 to pt2 are measured and the smaller one
                        // is kept. For example, edges pointing at 0° and 300° give 300 one way and
                        // 60 the other, so the mark spans 60°.
                        bool ccw = ang0 < ang1;
                        double ang = ccw ? ang0 : ang1;

                        PointD vec10 = PointD.VectorXY(pt0, pt1);
                        PointD vec20 = PointD.VectorXY(pt0, pt2);
                        PointD atPtStart = pt0.Translate(vec10, 762.0);
                        // The corner square turns toward the second edge: it rotates by −90 when
                        // the short way is counter-clockwise and by +90 otherwise.
                        PointD atPtEnd = atPtStart.Translate((ccw) ?
                                                              vec10.RotateXYMinus90() : vec10.RotateXY90(),
                                                              762.0);
                        PointD atPtCorner = pt0.Translate(vec20, 762.0);
                        if (ang.EQ(90))
                        {
                            dp.engine.Line(atPtStart, atPtEnd);
                            dp.engine.Line(atPtEnd, atPtCorner);
                        }
                        else
                        {
                            // The arc's start and end angles are ordered so that it sweeps the
                            // smaller angle, from edge 1 to edge 2 when the short way is
                            // counter-clockwise and from edge 2 to edge 1 otherwise.
                            double angSt = ccw ? vec10.Angle360 : vec20.Angle360;
                            double angEn = ccw ? vec20.Angle360 : vec10.Angle360;
                            dp.engine.Arc(pt0, 1524.0, RenderFillType.RFT_OUTLINE, angSt, angEn);
                            string fnt = "Arial";
                            dp.engine.SetFont(fnt, dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, false), RenderFontStyle.REGULAR, 0);
                            double wdth, height;
                            dp.engine.Text(Sketch.Interface.Extras.SktMath.Round(ang, 0).ToString() + "°", atPtEnd, out wdth, out height,
                                SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
                            dp.engine.Ellipse(atPtStart,
                                127.0, 127.0, RenderFillType.RFT_FILL, 360);
                            dp.engine.Ellipse(atPtCorner,
                                127.0, 127.0, RenderFillType.RFT_FILL, 360);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the wire lines in one of two ways. Camera views draw from _cachedLines and tag
        /// each piece with its line ID. Plan views draw each RoofWireLine with its colour, style,
        /// ortho ticks, highlight and end grips. SelectiveViewMode.HIDE draws nothing in either
        /// mode.
        /// </summary>
        private void DrawLines(DisplayParams dp, RoofWireFaces faces, RoofWireLines roofWireLines, bool camera, bool wiremode)
        {
            SelectiveViewMode svm = GetSelectiveViewMode(null, null, dp);
            if (svm == SelectiveViewMode.HIDE)
                return;
            if (camera)
            {
                // The camera cache is built only when it is empty and faces are supplied. With no
                // faces and an empty cache, nothing is drawn.
                if (faces != null && faces.Count > 0 && _cachedLines.Count == 0)  //caching code starts
                    CacheLines(faces, roofWireLines);
                bool defaultColor = svm != SelectiveViewMode.OUTLINE &&
                                    !(dp.dispFlags).IsFlagOn(DisplayFlags.DIM) &&
                                    !dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET) &&
                                    !dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET);

                dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                dp.engine.SetLineWidth(2.0);
                // In dimmed, unset or outline modes, one light gray pen is used for every piece.
                // Otherwise each cached piece sets its own colour inside the loop.
                if (!defaultColor)  // use color of faces
                    dp.engine.SetPenColor(SysCore.GRAY(210));  //SKETCH_SELECTED_COLOR
                // The using block pairs the loop with a callback that sets the current object ID
                // back to 0, so later drawing is not tagged with the last line's ID.
                using (Cage cageProcessObject = new Cage(null,
                                () =>
                                {
                                    dp.engine.SetCurrentObjectID(0, "");  // deletes what you just set
                                }))
                {
                    foreach (KeyValuePair<SktID, List<LineCache>> cachedLists in _cachedLines)
                    {
                        foreach (LineCache lc in cachedLists.Value)
                        {
                            dp.engine.SetCurrentObjectID((long)lc.lineid, "wireline");  // highlighting lines in same manor as faces
                            if (defaultColor)
                                dp.engine.SetPenColor(lc.Color);
                            // With EXT_UNSET on, ridge lines are drawn only through the spans that
                            // piecewiseVisible marks true. Every other piece is drawn whole.
                            if (lc.LineType == RoofWireLineType.Ridge && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
                            {
                                foreach (LineSeg ls in lc.piecewiseVisible.GetLineSegsByBool(lc.Line, true))
                                    dp.engine.LineStrip(ls.GetPoints());
                            }
                            else
                                dp.engine.LineStrip(lc.Line.GetPoints());
                        }
                    }
                }
            }
            else
            {
                if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
                    return;//don't render the roof wirefame when in tinure.
                // Faded lines are drawn 1 wide and dashed. The DRAW_UNSET flag also narrows lines
                // to 1 and, when the lines are not faded, dots them.
                bool faded = (dp.dispFlags).IsFlagOn(DisplayFlags.DIM) ||
                             dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET) ||
                             svm == SelectiveViewMode.OUTLINE;
                bool noDisplayParent = dp.dispFlags.IsFlagOn(DisplayFlags.DRAW_UNSET);
                dp.engine.SetZOrder(9);
                var stateVars = Manager.StateVars;
                // Grips are shown on every line while the parent RoofWireFrameGroup is selected.
                RoofWireFrameGroup rwfg = Parent as RoofWireFrameGroup;
                bool parentHighlightedOrSelected = false;
                if (rwfg != null)
                    parentHighlightedOrSelected = dp.view.IsObjSelected(rwfg.ID);
                foreach (RoofWireLine line in roofWireLines)
                {
                    // Drawn before the line itself, so the pink disconnection mark sits under the
                    // normal stroke.
                    if (wiremode)
                        DrawForDisconnectedRWF2Editing(dp, line);
                    bool selected = dp.view.IsObjSelected(line.ID);
                    if (selected)
                    {
                        if (!dp.dispFlags.IsFlagOn(DisplayFlags.DRAW_UNSET))
                            DrawHighlightedLines(dp, line);
                    }

                    PointD pt0 = GetPointXY(line.Pt0Id);
                    PointD pt1 = GetPointXY(line.Pt1Id);

                    // finish specifying the line display.
                    dp.engine.SetLineWidth((faded || noDisplayParent) ? 1.0 : 2.0);
                    int cl = SysCore.STDCOLOR_BLUE;
                    bool valid = true;
                    // Lines tied to a wire area other than the view's current one turn light gray
                    // and are marked invalid, which suppresses their grips. Lines with no wire
                    // area (ID ≤ 0) take their colour from their type. Lines in the current area
                    // stay blue.
                    if (line.WireAreaID > 0)
                    {
                        if (line.WireAreaID != dp.view.WireAreaID)
                        {
                            cl = SysCore.STDCOLOR_LIGHTGRAY;
                            valid = false;
                        }
                    }
                    else
                    {
                        cl = GetLineColorFromType(line.LineType);
                    }
                    // Outline mode overrides every colour chosen above.
                    if (svm == SelectiveViewMode.OUTLINE)
                        cl = SysCore.GRAY(210);
                    dp.engine.SetPenColor(cl);
                    // explicity set the line style below, 2 for faded, 1 for highlighted, 0 for default
                    dp.engine.SetLineStyle(faded
                        ? RenderLineStyle.RLS_DASH
                        : dp.dispFlags.IsFlagOn(DisplayFlags.DRAW_UNSET) ? RenderLineStyle.RLS_DOT : RenderLineStyle.RLS_SOLID); //SKT_LINE_STYLE;
                    foreach (LineSeg lseg in line.GetLineSegsToDraw())
                        dp.engine.Line(lseg);
                    if (!wiremode)
                        DrawOrthoTicks(dp, pt0, pt1);
                    //Draw grips for selected or editable lines
                    bool adjacentObjSelectedFace = selected || parentHighlightedOrSelected;
                    // In wire mode, a line's grips also appear when any face that shares this edge
                    // is selected. The face search stops at the first selected face.
                    if (!adjacentObjSelectedFace && wiremode)
                    {
                        var faceSktIDs_collection = GetFaces();
                        if (faceSktIDs_collection.Any())
                        {
                            RoofWireFaces foundRWFaces = new RoofWireFaces();
                            WireArea.FindFacesByEdge(faceSktIDs_collection, this, line, foundRWFaces);
                            foreach (var rwface in foundRWFaces)
                            {
                                adjacentObjSelectedFace = dp.view.IsObjSelected(rwface.ID);
                                if (adjacentObjSelectedFace)
                                    break;
                            }
                        }
                    }
                    // Invalid lines never get grips. Outside wire mode, valid lines always get
                    // them.
                    if (valid && (!wiremode || adjacentObjSelectedFace))
                    {
                        // Two passes, one for each end: pass 0 handles Pt0Id and pass 1 handles
                        // Pt1Id.
                        for (int loopCounter = 0; loopCounter < 2; loopCounter++)
                        {
                            var sktid = loopCounter == 0 ? line.Pt0Id : line.Pt1Id;
                            // An end touched by only one line in roofWireLines gets a resize-scale
                            // handle, and a shared end gets a move handle. A highlighted point
                            // overrides both with an edge-move handle.
                            var ptEh = roofWireLines.GetLinesByPt(sktid).Count == 1 ? SKT_EH_TYPE_ID.SKT_EHT_POINT_RESIZE_SCALE : SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE;
                            if (dp.view.IsObjHighlighted(sktid))
                                ptEh = SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE;
                            var pt = GetPointXY(sktid);
                            EditHandle eh = new EditHandle(ptEh, pt, TypeID.AnnoLineNew, null, WALL_BREAK_SEG.WALL_SEG_NONE, stateVars);
                            eh.Display(dp, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Which ends of a line are disconnected (WhoIsDisconnectedRWF2Editing): one bit an end, so
        /// both together mean the whole line. Named by the callers below; no version held it.
        /// </summary>
        private enum RWF2EditEndhandleMode
        {
            Unknown = 0,
            OnlyStartHalf = 1,
            /// <summary>
            /// Bit value 2. When it is ORed with OnlyStartHalf (1), the result 3 marks the whole
            /// line.
            /// </summary>
            OnlyEndHalf = 2
        }

        /// <summary>
        /// Paints a thick pink stroke over the disconnected part of a line. Start-only covers P0 to
        /// the midpoint, end-only covers the midpoint to P1, and both bits (3) cover the full line.
        /// Mode 0 draws nothing and leaves the pen settings unchanged.
        /// </summary>
        private void DrawForDisconnectedRWF2Editing(DisplayParams dp, RoofWireLine line)
        {
            const int half = (int)RWF2EditEndhandleMode.OnlyStartHalf | (int)RWF2EditEndhandleMode.OnlyEndHalf;
            int mode = WhoIsDisconnectedRWF2Editing(line);
            // nothing disconnected
            if (mode == (int)RWF2EditEndhandleMode.Unknown)
                return;
            dp.engine.SetLineWidth(10.0);
            dp.engine.SetPenColor(SysCore.STDCOLOR_PINK);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);  //SKT_LINE_STYLE
            LineSeg lineWithWidth = line.GetLine();
            switch (mode)
            {
                case (int)RWF2EditEndhandleMode.OnlyStartHalf:
                    dp.engine.Line(lineWithWidth.P0, lineWithWidth.GetMidPoint()); break;
                case (int)RWF2EditEndhandleMode.OnlyEndHalf:
                    dp.engine.Line(lineWithWidth.GetMidPoint(), lineWithWidth.P1); break;
                case half:
                    dp.engine.Line(lineWithWidth); break;
            }
        }

        /// <summary>
        /// RWF2ModifyCommand and RoofWireFrameTable - No editing change if we are totally connected to one face
        /// </summary>
        private int WhoIsDisconnectedRWF2Editing(RoofWireLine line)
        {
            // only process lines with more than one adjacent face
            RoofWireFaces lineFaces = line.GetConnectedFaces();
            if(lineFaces.Count < 2)
                return (int)RWF2EditEndhandleMode.Unknown;
            int mode = (int)RWF2EditEndhandleMode.Unknown;//sanity
            LineSeg workingLine = line.GetLine();
            var p0 = workingLine.P0;
            var p1 = workingLine.P1;
            for (int k = 0; k < lineFaces.Count; k++)
            {
                PlaneEq i = lineFaces[k].FacePlaneEq;
                double zi0 = i.GetZ(p0.X, p0.Y); double zi1 = i.GetZ(p1.X, p1.Y);
                for (int j = k+1; j < lineFaces.Count; j++)
                {
                    PlaneEq y = lineFaces[j].FacePlaneEq;
                    double zy0 = y.GetZ(p0.X, p0.Y); double zy1 = y.GetZ(p1.X, p1.Y);
                    // Example: the two planes give z 10 and 10 at p0, and z 10 and 12 at p1. Only
                    // bit 2 is set, so DrawForDisconnectedRWF2Editing marks the half that ends at
                    // P1.
                    if(!zi0.EQ(zy0, IsDisconnectedEpsilon))
                        mode |= (int)RWF2EditEndhandleMode.OnlyStartHalf;
                    if(!zi1.EQ(zy1, IsDisconnectedEpsilon))
                        mode |= (int)RWF2EditEndhandleMode.OnlyEndHalf;
                    // Once both bits are set (3), no further pair can change the result, so the
                    // search stops.
                    if(mode > (int)RWF2EditEndhandleMode.OnlyEndHalf)
                        return mode;
                }
            }
            return mode;
        }

        /// <summary>
        /// Highlights each drawable segment of the line. A null line draws nothing.
        /// </summary>
        public static void DrawHighlightedLines(DisplayParams dp, RoofWireLine line)
        {
            // draw the highlighted wire-line
            if (line == null)
                return;
            foreach (LineSeg lseg in line.GetLineSegsToDraw())
                DrawHighlightedLines(dp, lseg);
        }

        public static void DrawHighlightedLines(DisplayParams dp, LineSeg origline)
        {
            // draw an hignlighter (white dashed lines around a black line) when handles are visible
            if (origline == null || dp == null)
                return;
            // The sideways offset is measured in world units. Dividing 4 by the engine scale gives
            // a fixed screen spacing; for example, a scale of 2 gives an offset of 2.
            PointD normal = origline.GetNonNormalizedVector();//since how were doing the trick were gonna stick to to the world dimentions instead of pixles
            bool throwaway;
            double scale = dp.engine.GetScale(out throwaway);
            // When the scale is exactly zero, the offset falls back to a fixed 127.
            double offset = scale != 0 ? 4 / scale : 127.0;
            normal = normal.RotateXY90().ScaledVector(offset);
            LineSeg upDspLine = origline.Translate(normal);
            LineSeg loDspLine = origline.Translate(-normal);

            // Each offset copy is drawn solid black, then dashed white over the same path, so the
            // result looks like black-and-white dashes on both sides of the line.
            dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
            dp.engine.SetLineWidth(2);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.Line(upDspLine);
            dp.engine.Line(loDspLine);

            dp.engine.SetPenColor(SysCore.STDCOLOR_WHITE);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
            dp.engine.Line(upDspLine);
            dp.engine.Line(loDspLine);
        }

        /// <summary>
        /// Highlights a face's underlay. In plan view, ULAY mode first redraws the face itself at Z
        /// order 10, and the underlay highlight then goes on at Z order 11. Other views keep the
        /// current Z order. Nothing is drawn when the face has no parent RoofWireFrame or that
        /// frame has no _roofUnderlay.
        /// </summary>
        public static void DrawHighlightedRoofUnderlay(DisplayParams dp, RoofWireFace rwFace, RoofUnderlay.HighlightModeEnum highlightMode)
        {
            if (rwFace == null || dp == null)
                return;
            RoofWireFrame roofWireFrame = rwFace.Parent as RoofWireFrame;
            if (roofWireFrame == null || roofWireFrame._roofUnderlay == null)
                return;
            if (dp.view.Type == View.ViewType.Plan)
            {
                if (highlightMode == RoofUnderlay.HighlightModeEnum.ULAY)
                {
                    dp.engine.SetZOrder(10);
                    rwFace.PlanDisplay(dp);
                }
                dp.engine.SetZOrder(11);
            }

            roofWireFrame._roofUnderlay.DrawHighlightedFace(dp, rwFace.ID, highlightMode);
        }

        /// <summary>
        /// Works like DrawHighlightedLines for a single LineSeg, but uses a purple 1.75-wide stroke
        /// under the white dashes and compares the scale to zero with EQ's tolerance.
        /// </summary>
        public static void DrawScopedLineSelection(DisplayParams dp, RoofWireLine line)
        {
            if (line == null || dp == null)
                return;
            LineSeg origline = line.GetLine();
            PointD normal = origline.GetNonNormalizedVector();
            double scale, offset;
            LineSeg upDspLine, loDspLine;
            bool throwaway;
            scale = dp.engine.GetScale(out throwaway);
            // world unit thickness / screen scale
            offset = !scale.EQ(0) ? 4 / scale : 127.0;
            normal = normal.RotateXY90().ScaledVector(offset);
            upDspLine = origline.Translate(normal);
            loDspLine = origline.Translate(-normal);

            dp.engine.SetPenColor(SysCore.STDCOLOR_PURPLE);
            dp.engine.SetLineWidth(1.75);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.Line(upDspLine);
            dp.engine.Line(loDspLine);

            dp.engine.SetPenColor(SysCore.STDCOLOR_WHITE);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
            dp.engine.Line(upDspLine);
            dp.engine.Line(loDspLine);
        }

        /// <summary>
        /// A hidden line keeps its type's red, green and blue but has its alpha set to 32, so it
        /// shows faintly.
        /// </summary>
        public static int GetLineColorFromType(RoofWireLineType type, bool hidden)
        {
            if (hidden)
            {
                int val = GetLineColorFromType(type);
                int r = SysCore.GetRed(val);
                int g = SysCore.GetGreen(val);
                int b = SysCore.GetBlue(val);
                return SysCore.MakeArgb(32, r, g, b);
            }
            return GetLineColorFromType(type);
        }

        /// <summary>
        /// Flash and StepFlash share orange. None and any unlisted type fall back to gray.
        /// </summary>
        public static int GetLineColorFromType(RoofWireLineType type)
        {
            switch (type)
            {
                case RoofWireLineType.HipRidge:
                    return SysCore.STDCOLOR_SLATE_BLUE;
                case RoofWireLineType.Ridge:
                    return SysCore.STDCOLOR_DARKBLUE;
                case RoofWireLineType.Valley:
                    return SysCore.STDCOLOR_RED;
                case RoofWireLineType.Edge:
                    return SysCore.STDCOLOR_GREEN;
                case RoofWireLineType.Flash:
                case RoofWireLineType.StepFlash:
                    return SysCore.STDCOLOR_ORANGE;
                case RoofWireLineType.TransitionRidge:
                    return SysCore.STDCOLOR_LIGHTBLUE;
                case RoofWireLineType.TransitionValley:
                    return SysCore.STDCOLOR_PINK;
                case RoofWireLineType.None:
                    return SysCore.STDCOLOR_GRAY;
                default:
                    return SysCore.STDCOLOR_GRAY;
            }
        }

        /// <summary>
        /// Fills the contour-line cache for the given areas: roof faces get level lines (see
        /// CalcContourLines(RoofWireFace, double, double)) across the height range of all the
        /// given faces, so the lines of neighbouring faces meet at the same heights; other wire
        /// areas get their fill lines. Named by DrawContour and PostPropertyChange; no version held
        /// this overload.
        /// </summary>
        private void CalcContourLines(List<WireArea> facesOrAreas)
        {
            // The range starts inverted, so that startZ ≤ endZ holds only after at least one face
            // with a non-empty polygon widens it.
            double startZ = double.MaxValue;
            double endZ = double.MinValue;
            foreach (WireArea area in facesOrAreas)
            {
                if (area is RoofWireFace face)
                {
                    Polygon poly = GetPolygon(face);
                    if (poly.Count == 0)
                        continue;
                    BoundingCube bc = poly.GetBoundingCube();
                    startZ = Math.Min(startZ, bc.Lo.Z);
                    endZ = Math.Max(endZ, bc.Hi.Z);
                }
            }
            // Second pass: every face is contoured over the shared range from the first pass, and
            // non-face areas get CalcAreaFillLines. When no face contributed a range, faces get no
            // contour lines, but other areas still get their fill lines.
            foreach (WireArea area in facesOrAreas)
            {
                if (area is RoofWireFace face)
                {
                    if (startZ <= endZ)
                        CalcContourLines(face, startZ, endZ);
                }
                else if (area != null)
                {
                    CalcAreaFillLines(area);
                }
            }
        }

        /// <summary>
        /// Draws the cached contour lines in dotted light gray at Z order 3, tagging each list with
        /// its key ID. The cache is rebuilt only while it is empty and areas are supplied.
        /// </summary>
        private void DrawContour(DisplayParams dp, List<WireArea> facesOrAreas)
        {
            if (facesOrAreas != null && facesOrAreas.Count > 0 && _contourLines.Count == 0)
                CalcContourLines(facesOrAreas);  //caching code starts
            dp.engine.SetZOrder(3);
            dp.engine.SetPenColor(SysCore.MakeArgb(210, 210, 210)); // SKT_CONTOUR_COLOR
            dp.engine.SetLineStyle(RenderLineStyle.RLS_DOT); // SKT_CONTOUR_STYLE
            dp.engine.SetLineWidth(0.5); // SKT_CONTOUR_WIDTH
            using (Cage cageProcessObject = new Cage(null,
                        () =>
                        {
                            dp.engine.SetCurrentObjectID(0, "");  // deletes what you just set
                        }))
            {
                foreach (var neighborLstPair in _contourLines)
                {
                    if (neighborLstPair.Value != null && ShouldDrawContour(dp, facesOrAreas, neighborLstPair.Key))
                    {
                        dp.engine.SetCurrentObjectID((long)neighborLstPair.Key, "countourline");  // highlighting lines in same manor as faces
                        foreach (LineCache lc in neighborLstPair.Value)
                        {
                            // A line is drawn when the view has no current wire area, when the
                            // line has no wire area, or when the two match. For example, view area
                            // 5 shows lines of area 5 and lines of area 0, but not lines of area
                            // 7.
                            if (dp.view.WireAreaID <= 0 || lc.WireAreaID <= 0 || dp.view.WireAreaID == lc.WireAreaID)
                            {
                                dp.engine.Line(lc.Line);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Non-camera views without EXT_UNSET draw every contour. Otherwise the contours of a face
        /// with a surface texture are skipped. Non-face areas and IDs not found in the list are
        /// still drawn.
        /// </summary>
        private bool ShouldDrawContour(DisplayParams dp, List<WireArea> facesOrAreas, SktID id)
        {
            if(dp.view.Type != View.ViewType.Camera && !dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
                return true;
            foreach(var wa in facesOrAreas)
            {
                if(wa.ID == id)
                {
                    RoofWireFace wf = wa as RoofWireFace;
                    return wf == null || wf.SurfaceTextureID == 0;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Draws every side of each cached lower-overhang polygon as a dotted orange line, or light
        /// gray in outline mode. The cache is computed only when it is empty and faces are given.
        /// </summary>
        public void DrawOverhangs(DisplayParams dp, RoofWireFaces faces)
        {
            SelectiveViewMode svm = GetSelectiveViewMode(null,null,dp);
            if(svm == SelectiveViewMode.HIDE)
                return;
            if (faces != null && faces.Count > 0 && _lowerOverhangs.Count == 0)
                CalcOverhangs(faces);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_DOT);  //SKT_LINE_STYLE
            dp.engine.SetPenColor(SysCore.STDCOLOR_ORANGE);
            if(svm == SelectiveViewMode.OUTLINE)
                dp.engine.SetPenColor(SysCore.GRAY(210));
            foreach (var kvp in _lowerOverhangs)
            {
                if (kvp.Value != null && kvp.Value.OverhangPolygon != null)
                {
                    for (int j = 0; j < kvp.Value.OverhangPolygon.Count; j++)
                    {
                        LineSeg shadowPoints = kvp.Value.OverhangPolygon.GetSide(j);
                        dp.engine.Line(shadowPoints);
                    }
                }
            }
        }

        public SktID LineSelect(DisplayParams dp, PointD point)
        {
            // returns the first selected line, not the closest one
            SelectiveViewMode svm = GetSelectiveViewMode(null, null, dp);
            // Outline mode blocks line selection only when dp is non-null. HIDE blocks it in every
            // case.
            if ((dp != null && svm == SelectiveViewMode.OUTLINE) || svm == SelectiveViewMode.HIDE)
                return (SktID) 0;
            // Without EXT_UNSET, only a RoofWireFrame2 allows line picks. With EXT_UNSET on, the
            // pick goes to eave handles instead of lines.
            if (dp != null && !dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) && !IsA(TypeID.RoofWireFrame2))
                return (SktID) 0;
            if (dp != null && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
                return EaveHandleSelect(dp, point);
            foreach (RoofWireLine line in this.ChildrenOfType<RoofWireLine>())
            {
                if (line.PlanSelect(dp, point) > 0)
                    return line.ID;
            }
            return (SktID) 0;
        }

        public SktID PointSelect(DisplayParams dp, PointD point)
        {
            if (dp == null)
                return (SktID) 0;
            SelectiveViewMode svm = GetSelectiveViewMode(null, null, dp);
            if (svm == SelectiveViewMode.HIDE || svm == SelectiveViewMode.OUTLINE)
                return (SktID) 0;
            if (!dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) && !IsA(TypeID.RoofWireFrame2))
                return (SktID) 0;
            if (!dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
            {
                // Without EXT_UNSET, only points in the view's current wire area are tested, and
                // the first hit wins.
                foreach (RoofWirePoint wpt in GetPoints(dp.view.WireAreaID))
                {
                    if (wpt.PlanSelect(dp, point) > 0)
                        return wpt.ID;
                }
                return (SktID) 0;
            }
            // With EXT_UNSET on, the correspondence points of the current oblique image are
            // tested. Inactive types and grades are skipped.
            RoofWireCorrespondence wrc = GetCorrespondenceByImageID(dp.view.CurrentObliqueImageID);
            if (wrc != null)
            {
                RoofWireCorrespondencePoints wrcPoints = GetCorrespondencePoints(wrc.ID);
                // Projection is judged from the first point only: when it has no projected face
                // points, the whole set is projected before hit testing.
                if (wrcPoints.Count > 0 && wrcPoints[0].PointXYFace.Count <= 0)            // if the first one is not projected, project them now ...
                    ProjectCorrespondencePoints(wrc, (SktID)0, true);
                foreach (RoofWireCorrespondencePoint wrcpt in wrcPoints)
                {
                    if (wrc.IsActive(wrcpt.CorrespondenceType, wrcpt.grade) && wrcpt.PlanSelect(dp, point) > 0)
                        return wrcpt.ID;
                }
            }
            return (SktID)0;
        }

        /// <summary>
        /// The frame adds nothing to the extents unless EXT_UNSET is on, the view is not
        /// IsView3D2D, and the selective mode is SHOW.
        /// </summary>
        public override BoundingCube GetBoundingCube(DisplayParams dp)
        {
            if (dp != null && (!dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) || dp.view.IsView3D2D))
                return BoundingCube.Empty;
            if (GetSelectiveViewMode(null,null,dp) != SelectiveViewMode.SHOW)
                return BoundingCube.Empty;
            return base.GetBoundingCube(dp);
        }

        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            if (dp == null || !dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
                return false;
            // Handle index i is the point's position in GetPoints(-1). GetEditHandlePt resolves an
            // index with ElementAtOrDefault on the same call, so both calls must enumerate the
            // points in the same order.
            IEnumerable<RoofWirePoint> pts = GetPoints(-1);
            int i = 0;
            foreach (RoofWirePoint wpt in pts)
            {
                PointD pt = wpt.PointXY;
                EditHandleInfo ehi = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, i, pt);
                ehInfos.Add(ehi);
                i++;
            }
            return true;
        }

        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            pt = PointD.Origin;
            // A move-handle index past the end leaves pt at the origin but still returns true.
            if (ehType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
            {
                RoofWirePoint wpt = GetPoints(-1).ElementAtOrDefault(ehID);
                if (wpt != null)
                    pt = wpt.PointXY;
                return true;
            }
            // For an edge-move handle, ehID is read as a line ID and pt becomes the line's
            // midpoint. This branch, like any other type, returns false.
            if (ehType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE)
            {
                RoofWireLine line = GetByID<RoofWireLine>((SktID)ehID);
                if (line != null)
                    pt = GetLineSeg(line.Pt0Id, line.Pt1Id).GetMidPoint();
            }
            return false;
        }

        /// <summary>
        /// After the base transform moves the geometry, the frame is marked dirty and its render
        /// list and cache are cleared.
        /// </summary>
        public override void Transform(Transform transform, Base pSource)
        {
            base.Transform(transform, pSource);
            SetDirty();
            ClearCache();
        }

        public void SetDirty()
        {
            Dirty = true;
            ClearRenderList();
        }

        /// <summary>
        /// Records the faces tied to a face ID, but only when this frame owns that face. Each call
        /// appends a new entry, even when the same ID was added before.
        /// </summary>
        public void AddConnectingFaces(SktID faceSktID, List<RoofWireFace> faces)
        {
            // takes in a collection of faces that we are not going to select,
            // because our click point will always contain the face Id we are looking at
            // we will use this list to see what faces we are going to select, so we don't highlight
            // a room and its children -- it's a special kind of face
            if (GetFace(faceSktID) == null)
                return;
            _allConnectedFaces.Add(new KeyValuePair<SktID, List<RoofWireFace>>(faceSktID, faces));
        }

        public List<KeyValuePair<SktID, List<RoofWireFace>>> GetConnectingFaces()
        {
            return _allConnectedFaces;
        }

        /// <summary>
        /// A linear search of the per-edge face lists by line ID. It returns null when the line was
        /// never registered or no list exists yet.
        /// </summary>
        public RoofWireFaces FindFacesByEdge(RoofWireLine line)
        {
            if (_facesOnEdge != null)
            {
                foreach (KeyValuePair<SktID, RoofWireFaces> kvp in _facesOnEdge)
                {
                    if (kvp.Key == line.ID)
                    {
                        return kvp.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The list is created on first use. After that, the first registration for a line wins,
        /// and later calls for the same line are ignored.
        /// </summary>
        public void AddFacesByEdge(RoofWireLine line, RoofWireFaces faces)
        {
            if (_facesOnEdge == null)
                _facesOnEdge = new List<KeyValuePair<SktID, RoofWireFaces>>();
            else if (FindFacesByEdge(line) != null)
                return;
            _facesOnEdge.Add(new KeyValuePair<SktID, RoofWireFaces>(line.ID, faces));
        }

        public void DeleteWireFaceOrArea(SktID id)
        {
            WireArea wa = GetByID<WireArea>(id);
            if (wa == null)
                return;
            Document doc = Document;
            // check to see if we're dealing with a face.
            bool isFace = wa.IsA(TypeID.RoofWireFace);

            // Only RoofWireFrame2 frames rework the edges. Other frames just clear the cache and
            // delete the area.
            if (IsA(TypeID.RoofWireFrame2))
            {
                // find all the areas in the wire frame (faces + areas)
                List<WireArea> foundAreas = new List<WireArea>(this.ChildrenOfType<WireArea>());

                // find all the edges of the area/face we're deleting
                RoofWireLines rwLines = FindFaceEdges(wa);
                if (rwLines != null)
                {
                    Dictionary<RoofWireLine, List<SktFaceID>> rwParentIDCollection = new Dictionary<RoofWireLine, List<SktFaceID>>();
                    foreach (RoofWireLine rwLine in rwLines)
                    {
                        // Lines listed in SkipDeleteLineIDs are left completely untouched: they
                        // are neither deleted nor updated.
                        if (SkipDeleteLineIDs == null || !SkipDeleteLineIDs.Contains(rwLine.ID))
                        {
                            // find all the wire frames connected to the old edge
                            List<WireArea> foundFaces = new List<WireArea>();
                            WireArea.FindFacesByEdge(foundAreas, this, rwLine, foundFaces);

                            // if we have only our face connected to this edge, delete it.
                            // this will delete lines that aren't useful that border the exterior of the roof.
                            if (foundFaces.Count == 1 && foundFaces[0] == wa)
                                DeleteWireLine(rwLine.ID, false, false);

                            // if we're a face, update our children lines
                            if (isFace)
                            {
                                // remove our deleted face from the line's face
                                rwLine.FaceIDs.Remove(((RoofWireFace)wa).FaceID);

                                // A copy of the line's remaining face IDs is kept, and only the
                                // first copy per line is stored. The copies are written back to
                                // FaceIDs after every edge has been handled.
                                List<SktFaceID> lSktFaceIDs = new List<SktFaceID>();
                                lSktFaceIDs.AddRange(rwLine.FaceIDs);
                                if (!rwParentIDCollection.ContainsKey(rwLine))
                                    rwParentIDCollection.Add(rwLine, lSktFaceIDs);
                                
                                // if we have two children, preserve the polygon structure by saving the other face as the parent
                                if (foundFaces.Count == 2)
                                {
                                    // With exactly two faces on the edge, the parent becomes the
                                    // face that is not being deleted.
                                    SktFaceID NewtParentID = foundFaces[0] == wa ? ((RoofWireFace)foundFaces[1]).FaceID : ((RoofWireFace)foundFaces[0]).FaceID;
                                    rwLine.SetParentFaceID(NewtParentID);
                                }
                                // if we have more than two children, find the largest and save it as the parent
                                else if (foundFaces.Count > 2)
                                {
                                    // With more than two faces, the remaining RoofWireFace with
                                    // the largest 3D polygon area becomes the parent. For example,
                                    // areas of 40 and 65 leave the face with 65 as the parent.
                                    double area = 0.0;
                                    foreach (var child in foundFaces)
                                    {
                                        if (child != wa)
                                        {
                                            RoofWireFace rwfChild = child as RoofWireFace;
                                            if (rwfChild != null)
                                            {
                                                double newArea = rwfChild.Polygon3D().Area();
                                                if (newArea > area)
                                                {
                                                    area = newArea;
                                                    rwLine.SetParentFaceID(rwfChild.FaceID);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    foreach (KeyValuePair<RoofWireLine, List<SktFaceID>> kvp in rwParentIDCollection)
                    {
                        kvp.Key.FaceIDs = kvp.Value;
                    }
                }
            }
            // The face is cleared from the caches before the document delete, and the internal
            // cache is cleared after it. A frame with no Document skips only the delete.
            ClearFaceFromCache(wa.ID);
            doc?.DeleteByID(wa.ID);
            ClearCacheInternal();
        }

        /// <summary>
        /// Returns the first line of the given type whose XY direction lies within the
        /// Angle.Turn.Deg2_0 tolerance of vec. foundLine stays null when nothing matches or when
        /// lines is null.
        /// </summary>
        public bool HasParallelLineOfSameType(PointD vec, RoofWireLines lines, RoofWireLineType type, out RoofWireLine foundLine)
        {
            foundLine = null;
            if (lines == null)
                return false;
            foreach (var line in lines)
            {
                if (line.LineType == type)
                {
                    var lineVec = line.GetLine().GetVectorXY();
                    if (vec.IsParallelXY(lineVec, Angle.Turn.Deg2_0))
                    {
                        foundLine = line;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Searches the lines at Pt0 first and then the lines at Pt1, with the line itself removed
        /// from each set. sharedPt0 is true only when the match was found at Pt0.
        /// </summary>
        public bool HasParallelConnectingLine(RoofWireLine line, out RoofWireLine foundLine, out bool sharedPt0)
        {
            foundLine = null;
            sharedPt0 = false;
            if (line == null)
                return false; // no parallel line
            var vec = line.GetLine().GetVectorXY();
            var type = line.LineType;
            var lines = GetRoofWireLines(line.Pt0Id);
            lines.Remove(line);
            if(HasParallelLineOfSameType(vec, lines, type, out foundLine))
            {
                sharedPt0 = true;
                return true;
            }
            lines = GetRoofWireLines(line.Pt1Id);
            lines.Remove(line);
            return HasParallelLineOfSameType(vec, lines, type, out foundLine);
        }

        /// <summary>
        /// When the line has a parallel neighbour of the same type at one end, that end becomes the
        /// saved point and the other end the dropped point. Each remaining line at the saved point
        /// and each wire area is rewritten with ReplacePtInLines and ReplaceWireAreaPoint using
        /// those two IDs, and the line is then deleted without deleting its faces. The method
        /// returns false, and changes nothing, when the line is missing or has no such neighbour.
        /// </summary>
        public bool DeleteShortWireLineAndCoalesce(SktID id, bool deleteFaces, bool coalesce)
        {
            RoofWireLine line = GetByID<RoofWireLine>(id);
            if (line == null)
                return false;
            bool sharedPt0;
            RoofWireLine foundLine;
            if (HasParallelConnectingLine(line, out foundLine, out sharedPt0))
            {
                SktID droppedID, savedID;
                if(sharedPt0)
                {
                    savedID = line.Pt0Id;
                    droppedID = line.Pt1Id;
                }
                else
                {
                    savedID = line.Pt1Id;
                    droppedID = line.Pt0Id;
                }
                var lines = GetRoofWireLines(savedID);
                lines.Remove(line);
                lines.ReplacePtInLines(savedID, droppedID);
                ReplaceWireAreaPoint(savedID, droppedID);
                DeleteWireLine(id, false, false);
                return true;
            }
            return false; // not yet handled
        }
    }
}
