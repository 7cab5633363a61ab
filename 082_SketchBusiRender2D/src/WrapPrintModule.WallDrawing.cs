/*
 * Builds the printed wall-unfold page. The page rectangle is split into three regions. Shaded wall
 * panels and their openings are drawn. Measurement and name labels are collected into one
 * AdjustLabelPositions instance and drawn at the positions it returns; an older path draws them
 * directly instead. A plan view is drawn with highlighted segments and a compass. A 3D camera view
 * of the page's walls is rendered into an off-screen bitmap and placed as an image through a
 * PdfContentByte. Shading, measuring and label placement share the same geometry helpers
 * (IsRectangle, GetIndexOfBottom, LinearIntorpolationAndClamp), so a change to one of them affects
 * several outputs.
 */
using Sketch;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Busi;
using Sketch.Busi.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Sketch.Data.Res;
using Sketch.CoreInterface;
using Bitmap = System.Drawing.Bitmap;

namespace Sketch.Busi.Render2D
{
    public partial class WrapPrintModule : IPrint
    {
        #region Draw Unfold Geometry

        /* Draws the Wall Panels with shading and Openings.
         * Score Lines:
         * Measurements and Levels
         * Information: Levels, Measurements, and Labels.
         */

        static void DrawWalls(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElementPage list,
            Polygons holes,
            PointD normVec,
            int openingFillcolor,
            int outlineColor,
            double minShade,
            double maxShade)
        {

            // The outline colour is set once here; DrawWall only changes the fill colour, so this
            // pen stays in effect for every panel and hole drawn below.
            dp.engine.SetPenColor(outlineColor);

            foreach (var line in list)
            {
                // The first element of each line supplies the reference normal, so each line must
                // hold at least one element. Every panel in that line, including stacked children,
                // is shaded by how its own normal compares with this one.
                var normal = line[0].Node.GetGeometry3dNormal();
                foreach (var unfoldElem in line)
                {
                    DrawWall(dp, unfoldElem, normVec, normal, minShade, maxShade);
                }
            }


            // Holes are drawn only after every wall of every line, so they land on top of the
            // shaded panel fills.
            dp.engine.SetFillColor(openingFillcolor);
            foreach (Polygon hole in holes)
            {
                dp.engine.Polygon(hole, normVec, RenderFillType.RFT_OUTLINE);
            }
        }

        static void DrawWall(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElement ue,
            PointD normVec,
            PointD normal,
            double minShade,
            double maxShade)
        {

            // The dot product of the panel normal and the line's reference normal is mapped from
            // -1..1 onto minShade..maxShade and clamped. For example, with minShade 100, maxShade
            // 220 and dot 0.5: 100 + (1.5 / 2) * 120 = 190. A panel facing the same way as the
            // reference gets maxShade.
            double dotprod = ue.Node.GetGeometry3dNormal().DotProduct(normal);
            double val = LinearIntorpolationAndClamp(dotprod, -1, 1, minShade, maxShade);
            // The cast drops the fraction, so 190.9 becomes 190. The clamp holds the value only to
            // minShade..maxShade, so those bounds are expected to lie in 0..255.
            byte ui8Lum = (byte)val;
            // An opaque grey with the same value in red, green and blue.
            int rgb = Sketch.Sys.Color.GetColorFromArgb(255, ui8Lum, ui8Lum, ui8Lum);
            dp.engine.SetFillColor(rgb);

            // An element without page polygons fills nothing itself, but its stacked children
            // below are still visited.
            if (ue.PolygonsPage.Count > 0)
            {
                foreach (Polygon poly in ue.PolygonsPage)
                {
                    // Always ["Solid"]
                    dp.engine.Polygon(poly, normVec, RenderFillType.RFT_FILL);
                }
            }

            foreach (var keyvalue in ue.StackChildren)
            {
                // The same reference normal is passed down, so stacked children are shaded against
                // the line's first element, not against their parent.
                DrawWall(dp, keyvalue.Value, normVec, normal, minShade, maxShade);
            }

        }

        static void DrawMeasureAndLabels_v2(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElementPage list,
            int measurementColor,
            int wallLabelColor,
            int openingLabelColor,
            int wallLabelFontSize,
            int openingLabelFontSize)
        {
            // A single solver instance collects every measurement and name label on the page, so
            // positions are resolved across all of them together.
            var alp = new AdjustLabelPositions(null);

            // Every label must be added before GetAnswer is called, because GetAnswer is what
            // fills in PositionAnswer. Measurements are added first, then names.
            GatherWallMeasurements(dp, list, measurementColor, alp);
            GatherLabels(dp, list, wallLabelColor, openingLabelColor, wallLabelFontSize, openingLabelFontSize, alp);
            List<AdjustLabelPositions.Label> answer = alp.GetAnswer();

            foreach (AdjustLabelPositions.Label lab in answer)
            {
                // Font, size, style, angle and colour are set again for each label, because
                // measurement labels are rotated Tahoma text and name labels are Arial in their
                // own colours.
                dp.engine.SetPenColor(lab.FontColor);
                dp.engine.SetFont(lab.FontName, lab.FontSizePts, lab.FontStyle, lab.FontAngle);
                PointD p = lab.PositionAnswer;

                dp.engine.Text(
                    lab.Text,
                    p,
                    lab.TextWidth,
                    lab.TextJustify);
            }
        }

        static void GatherWallMeasurements(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElementPage list,
            int measurementColor,
            AdjustLabelPositions alp)
        {

            foreach (var line in list)
            {
                foreach (var unfoldElem in line)
                {
                    // Each top-level element is walked; the overload below recurses into its
                    // stacked children.
                    GatherWallMeasurements(dp, unfoldElem, measurementColor, alp);
                }
            }
        }

        static void GatherWallMeasurements(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElement ue,
            int measurementColor,
            AdjustLabelPositions alp)
        {
            // Every polygon of this element's page geometry contributes measurement labels.
            WallReportDisplayLineLabel(dp, ue.PolygonsPage, alp, measurementColor);

            foreach (var keyvalue in ue.StackChildren)
            {
                GatherWallMeasurements(dp, keyvalue.Value, measurementColor, alp);
            }
        }

        static void GatherLabels(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElementPage list,
            int wallLabelColor,
            int openingLabelColor,
            int wallLabelFontSize,
            int openingLabelFontSize,
            AdjustLabelPositions alp)
        {

            foreach (var line in list)
            {
                foreach (var unfoldElem in line)
                {
                    GatherLabels(dp, unfoldElem, wallLabelColor, openingLabelColor, wallLabelFontSize, openingLabelFontSize, alp);
                }
            }
        }

        static void GatherLabels(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElement ue,
            int wallLabelColor,
            int openingLabelColor,
            int wallLabelFontSize,
            int openingLabelFontSize,
            AdjustLabelPositions alp)
        {

            // One label text serves the element. Each opening's label extends it with a suffix
            // chosen by the opening's index.
            string labelText = ue.GetLabelText();

            // Only the opening labels need to be drawn first, because they can't be moved.
            // Those are written into the wall polygons. 
            // So if any wall has openings, draw the openings so they can't be moved.

            if (ue.HolesPage.Count > 0)
            {
                for (int i = 0; i < ue.HolesPage.Count; ++i)
                {
                    PointD labelPositionTemp = GetLabelPosition(ue.HolesPage[i]);
                    // Passing the loop index gives each opening of the same element a distinct
                    // suffix.
                    string suffix = GraphExteriorSurface.UnfoldElement.GetOpeningLabelSuffixText(i);
                    string openingLabelText = labelText + suffix;

                    // The font must be set before GetTextSize, so that the measured width and
                    // height match the opening font size.
                    dp.engine.SetFont("Arial", openingLabelFontSize, RenderFontStyle.REGULAR, 0);
                    dp.engine.GetTextSize(openingLabelText, out double width, out double height);
                    // The anchor is shifted along y by half the measured text height, the same
                    // shift that is applied to wall labels.
                    labelPositionTemp += new PointD(0, height * 0.5, 0);

                    var label2 = new AdjustLabelPositions.Label(openingLabelText, labelPositionTemp, width, height);
                    label2.FontColor = openingLabelColor;
                    label2.FontName = "Arial";
                    label2.FontSizePts = openingLabelFontSize;
                    label2.FontStyle = RenderFontStyle.REGULAR;
                    alp.AddLabel(label2);
                    // An AreaIn constraint ties the opening label to its own hole polygon, so the
                    // solver keeps it inside that opening.
                    alp.AddConstraintToLatestLabel(new AdjustLabelPositions.Constraint(AdjustLabelPositions.ConstraintType.AreaIn, ue.HolesPage[i]));
                }
            }

            // A wall name label is made only when the element has page polygons, because
            // PolygonsPage[0] is used as its containing area.
            if (ue.PolygonsPage.Count > 0)
            {
                // The name is measured in bold, the same style it is later drawn in, so the size
                // handed to the solver matches the rendered text.
                dp.engine.SetFont("Arial", wallLabelFontSize, RenderFontStyle.BOLD, 0);
                dp.engine.GetTextSize(labelText, out double wallWidth, out double wallHeight);

                PointD labelPosition = GetLabelPosition(ue, wallWidth, wallHeight);
                labelPosition += new PointD(0, wallHeight * 0.5, 0); // Geometry y is up. Int coords, y is down.
                var label = new AdjustLabelPositions.Label(labelText, labelPosition, wallWidth, wallHeight);
                label.FontColor = wallLabelColor;
                label.FontName = "Arial";
                label.FontSizePts = wallLabelFontSize;
                label.FontStyle = RenderFontStyle.BOLD;
                alp.AddLabel(label);
                // The label is constrained only to the first page polygon, even when the element
                // has several.
                alp.AddConstraintToLatestLabel(new AdjustLabelPositions.Constraint(AdjustLabelPositions.ConstraintType.AreaIn, ue.PolygonsPage[0]));

                foreach (var hole in ue.HolesPage)
                {
                    // An AreaOut constraint for every hole of the element keeps the wall name out
                    // of all of its openings.
                    alp.AddConstraintToLatestLabel(new AdjustLabelPositions.Constraint(AdjustLabelPositions.ConstraintType.AreaOut, hole));
                }
            }


            foreach (var keyvalue in ue.StackChildren)
            {
                // Stacked children are visited after this element's labels have been added, so a
                // parent's labels enter the solver before its children's.
                GatherLabels(dp, keyvalue.Value, wallLabelColor, openingLabelColor, wallLabelFontSize, openingLabelFontSize, alp);
            }
        }

        #endregion

        #region Draw Overhead and 3D walls

        /// <summary>
        /// These static offsets are read by Draw3dWalls as the image's absolute position on the PDF
        /// page, so they must be set before it runs.
        /// </summary>
        public static void SetDraw3dWallsOffsetX(double x) { draw3dWallsOffsetX = x; }
        public static void SetDraw3dWallsOffsetY(double y) { draw3dWallsOffsetY = y; }

        // Measurements and Labels

        static void DrawMeasureAndLabels(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElementPage list,
            int measurementColor,
            int wallLabelColor,
            int openingLabelColor,
            int wallLabelFontSize,
            int openingLabelFontSize)
        {
            // This older path draws measurements through RoofReportStore and then draws labels
            // directly, with no collision adjustment between them.
            DrawMeasurements(dp, list, measurementColor);
            DrawLabels(dp, list, wallLabelColor, openingLabelColor, wallLabelFontSize, openingLabelFontSize);
        }

        static void DrawMeasurements(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElementPage list,
            int measurementColor)
        {
            // The store collects one LineStore per measured side; nothing is drawn until the three
            // store calls after the loop.
            RoofReportStore rrs = new RoofReportStore();

            // The pen colour must be set before gathering, because each collected label copies the
            // current pen colour.
            dp.engine.SetPenColor(measurementColor);

            foreach (var line in list)
            {
                foreach (var unfoldElem in line)
                {
                    // Only the top-level elements are measured here; stacked children are not
                    // visited, unlike the _v2 gathering.
                    RoofWallReportDisplayLineLabel(dp, unfoldElem.PolygonsPage, rrs);
                }
            }

            // Clustering, filtering and display run in this order over the whole page's collected
            // lines.
            rrs.ClusterNoOpAndUpdate(dp);
            rrs.Filter(dp);
            rrs.RoofReportDisplay(dp);
        }

        static void DrawLabels(
            DisplayParams dp,
            GraphExteriorSurface.UnfoldElementPage list,
            int wallLabelColor,
            int openingLabelColor,
            int wallLabelFontSize,
            int openingLabelFontSize)
        {

            foreach (var line in list)
            {
                foreach (var unfoldElem in line)
                {
                    string labelText = unfoldElem.GetLabelText();


                    // Only the opening labels need to be drawn first, because they can't be moved.
                    // Those are written into the wall polygons. 
                    // So if any wall has openings, draw the openings so they can't be moved.

                    if (unfoldElem.HolesPage.Count > 0)
                    {
                        // The font and pen are set once per element, because all of its opening
                        // labels share them.
                        dp.engine.SetFont("Arial", openingLabelFontSize, RenderFontStyle.REGULAR, 0);
                        dp.engine.SetPenColor(openingLabelColor);

                        for (int i = 0; i < unfoldElem.HolesPage.Count; ++i)
                        {
                            var labelPosition = GetLabelPosition(unfoldElem.HolesPage[i]);
                            string suffix = GraphExteriorSurface.UnfoldElement.GetOpeningLabelSuffixText(i);
                            string openingLabelText = labelText + suffix;

                            dp.engine.GetTextSize(openingLabelText, out double width, out double height);
                            labelPosition += new PointD(0, height * 0.5, 0);

                            // Each opening label is drawn at once, centred at its computed
                            // position, without consulting any other label.
                            dp.engine.Text(openingLabelText, labelPosition, width, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);
                        }
                    }

                    if (unfoldElem.PolygonsPage.Count > 0)
                    {
                        // The wall name is measured with the bold font just set, so the width
                        // passed to Text matches what is drawn.
                        dp.engine.SetFont("Arial", wallLabelFontSize, RenderFontStyle.BOLD, 0);
                        dp.engine.SetPenColor(wallLabelColor);
                        dp.engine.GetTextSize(labelText, out double wallWidth, out double wallHeight);

                        PointD labelPosition = GetLabelPosition(unfoldElem, wallWidth, wallHeight);

                        // Geometry y is up. Int coords, y is down.
                        labelPosition += new PointD(0, wallHeight * 0.5, 0);

                        dp.engine.Text(labelText, labelPosition, wallWidth, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);
                    }
                }
            }
        }

        #endregion

        #region Create Images to embed for 3d walls

        /// <summary>
        /// Draw overhead
        /// </summary>
        static void DrawOverhead(
            DisplayParams dp,
            GraphExteriorSurface ges,
            List<LineSeg> seglist,
            Level level,
            Rect clipRect,
            Rect rectOverhead,
            int lightcolor,
            int darkcolor,
            PointD dummy)
        {

            // The surface's 2D segments serve two purposes: they define the plan bounds, and they
            // are drawn as the light lines.
            List<LineSeg> shapesoverhead = ges.GetGeometry2ds();

            PointD min;
            PointD max;

            // The starting bounds are inverted extremes, so the first segment added replaces both
            // corners.
            min = PointD.Max;
            max = PointD.Min;

            foreach (var l in shapesoverhead)
            {
                l.AddToBoundingCube(ref min, ref max);
            }

            int buffer = 1524;
            // The padded bounds are then fitted to the overhead rectangle's aspect ratio, so the
            // orthographic projection does not stretch the plan.
            Add2DBufferToBounds(ref min, ref max, buffer);

            PIWallAdjustBoundsToMatchAspectRatio(
                rectOverhead.Width,
                rectOverhead.Height,
                min, max,
                out PointD minOverhead,
                out PointD maxOverhead);


            // The fitted bounds are passed through the span-doubling and quarter-move helpers
            // before they become the orthographic window.
            DoubleYSpanOfBounds(ref minOverhead, ref maxOverhead);
            DoubleXSpanOfBounds(ref minOverhead, ref maxOverhead);

            MoveDownYSpanQuarterOfBounds(ref minOverhead, ref maxOverhead);
            MoveLeftXSpanQuarterOfBounds(ref minOverhead, ref maxOverhead);

            dp.engine.OrthoProjection(minOverhead.X, maxOverhead.X, minOverhead.Y, maxOverhead.Y, 3000, 4000000);

            // Plan outlines are drawn first in the light colour, so the dark segments drawn after
            // them stay on top.
            dp.engine.SetPenColor(lightcolor);

            foreach (var l in shapesoverhead)
            {
                PointD p0 = l.P0;
                PointD p1 = l.P1;

                dp.engine.Line(p0, p1);
            }

            // Branching story lines.

            double lw = dp.engine.GetLineWidth();

            // The current line width was saved above and is restored after the segment list is
            // drawn at width 2, so later drawing keeps its previous width.
            dp.engine.SetPenColor(darkcolor);
            dp.engine.SetLineWidth(2);

            foreach (LineSeg seg in seglist)
            {
                PointD p0 = seg.P0;
                PointD p1 = seg.P1;

                dp.engine.Line(p0, p1);
            }

            dp.engine.SetLineWidth(lw);

            // The compass is drawn last, over both sets of lines.
            CalculateAndDrawCompassCustom(dp, level, clipRect, 3.5, 0);
        }

        static void Draw3dWalls(
            Document pDoc,
            Level level,
            DisplayParams dp,
            GraphExteriorSurface ges,
            GraphExteriorSurface.UnfoldElementPage list,
            Rect clipRect,
            Rect rect3D,
            int clearColor,
            object directContent,
            object directContentUnder)
        {
            // The off-screen viewport is four times the target rectangle in each dimension;
            // ScaleToFit later shrinks the image into rect3D. For example, a 200 x 150 rect3D
            // renders at 800 x 600.
            Rect Rect3d = new Rect(0.0, 0.0, rect3D.Width * 4, rect3D.Height * 4);

            // Get Direction Data
            PointD min = default;
            PointD max = default;
            // The page model's bounds give the camera target at their centre.
            list.GetBoundsOfModel(out min, out max);

            // Put view on the outside normal
            PointD center = (max + min) * 0.5;
            // The camera sits at the centre plus the returned direction vector, looks back at the
            // centre, and keeps Z as up.
            PointD outNormal = GetDirectionToCamera(dp, ges, list);
            PointD pos = center + outNormal;
            PointD target = center;

            var up = new PointD(0, 0, 1);

            View view3D = dp.view.Manager.CreateTempObject<View>();
            view3D.Type = View.ViewType.Camera;
            view3D.SetCamera(pos, target, up);
            view3D.SetViewPort(Rect3d, false);
            // The vertices used to fit the zoom come from the page's structure groups; when there
            // are none, points from all pages are used instead.
            var pointList = ges.GetVertsOfStructureGroupsOfPage(list);

            if (pointList.Count <= 0)
            {
                pointList = ges.GetModelPointsOfAllPages();
            }

            // A perspective fit is tried first; when it returns false, a plain zoom to the
            // bounding cube is used.
            if (!view3D.ZoomTo3dPerspective(pointList, new BoundingCube(min, max)))
            {
                // If Perspective zoom fails... this can happen when the position of the camera is skewed
                // from the center and some points fail (Perspective) clip test.
                // Just move the render engine back if we can't do a Perspective projection.
                view3D.ZoomTo3d(new BoundingCube(min, max));
            }

            // Using the view depends on the fact that it has and upto date copy of the
            // scene. Need to to make sure we add all the scene objects!!!

            // Render unfold model object(s) indications and walls3d
            byte[] imageBytes = GetImageDraw3dWallsPrintView3D(pDoc, level, true, Rect3d, view3D, ges, list, clearColor);

            // A null image means no document, a non-camera view or no render engine; in each case
            // nothing is placed on the page.
            if (imageBytes == null)
            {
                return;
            }

            // Only a PdfContentByte passed as directContentUnder can take the image; any other
            // object makes this a no-op.
            PdfContentByte cb = directContentUnder as PdfContentByte;
            if (cb == null)
            {
                return;
            }

            try
            {
                // The position comes from the values set through SetDraw3dWallsOffsetX and
                // SetDraw3dWallsOffsetY.
                var x = draw3dWallsOffsetX;
                var y = draw3dWallsOffsetY;

                // Draw wall panels Unfolded
                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(imageBytes);

                image.SetAbsolutePosition((float)x, (float)y);
                // ScaleToFit keeps the image's aspect ratio while fitting it inside rect3D's width
                // and height.
                image.ScaleToFit((float)rect3D.Width, (float)rect3D.Height);
                cb.AddImage(image);
            }
            catch (Exception)
            {
            }
        }

        static byte[] GetImageDraw3dWallsPrintView3D(
            Document pDoc,
            Level level,
            bool useOpenGL,
            Rect clipRect,
            View pView,
            GraphExteriorSurface ges,
            GraphExteriorSurface.UnfoldElementPage list,
            int clearColor)
        {
            // Callers treat a null return as "no image", so each early exit here returns null.
            if (pDoc == null)
            {
                return null;
            }

            if (pView == null || pView.Type != View.ViewType.Camera)
            {
                return null;
            }

            RenderBase3d engine = null;
            // The bitmap and graphics are sized to clipRect and are disposed on every path that
            // returns after this point.
            ImageHelper.CreateGraphics(clipRect, out Bitmap bitmap, out Graphics graphics);

            // Create the Memory Context for the view
            if (useOpenGL)
            {
                // The OpenGL engine draws through the device context borrowed from the graphics
                // object; it is released only after the image buffer has been read.
                IntPtr hDC = graphics.GetHdc();
                engine = GetOpenGlEngine(pDoc.Host, hDC); // Uses system drawing context
            }
            else
            {
                // The non-OpenGL path renders 3D through a 2D renderer into the same graphics, and
                // the bytes are then read from the bitmap.
                Rend2dWin rend2d = new Rend2dWin();
                rend2d.SetGraphics(graphics);

                Render3dTo2d rend3d = new Render3dTo2d();
                rend3d.SetRender2d(rend2d);
                engine = rend3d;
            }

            if (engine == null)
            {
                // When no engine could be created, the bitmap and graphics are disposed and null
                // is returned.
                graphics.Dispose();
                bitmap.Dispose();
                return null;
            }

            DisplayParams dp = new DisplayParams(
                0u,
                pView,
                engine);

            dp.view.SetDisplayFlag(2048u, true); // Skip unlit faces
            // The 128 display flag and all selective view flags are on only while the level
            // displays itself, and are switched off before the page walls are drawn.
            dp.view.SetDisplayFlag(128u, true);
            dp.view.SetSelectiveViewFlag(uint.MaxValue, true);

            // The engine must be made current and configured by the view before the memory display
            // is set up and started. Clear and all drawing must fall between Start and Finish.
            engine.MakeCurrent(false);
            pView.ConfigureRenderEngine(engine);

            engine.SetupMemoryDisplay();
            engine.Start();

            // Set the background color to the allowed color
            engine.Clear(clearColor);

            // Render Objects
            level.CameraDisplay(dp);

            dp.view.SetDisplayFlag(128u, false);
            dp.view.SetSelectiveViewFlag(uint.MaxValue, false);

            // The page's own walls are drawn after the level and after the flags are reset.
            Draw3d(list, dp);

            engine.Finish();

            byte[] imageBytes = null;

            if (useOpenGL)
            {
                // The clip size is truncated to whole pixels to match the engine's image buffer.
                // The buffer is read before FlushCurrent and before the device context is
                // released.
                uint w = (uint)clipRect.Width;
                uint h = (uint)clipRect.Height;
                ImageHelper.SetBitmapBits(w, h, engine.GetImageBuffer(), out imageBytes, true);
                engine.FlushCurrent();
                graphics.ReleaseHdc();
            }
            else
            {
                imageBytes = ImageHelper.GetBytes(bitmap);
            }

            // The engine is disposed before the graphics and bitmap it drew into.
            engine.Dispose();
            graphics.Dispose();
            bitmap.Dispose();

            return imageBytes;
        }

        static void Draw3d(
            GraphExteriorSurface.UnfoldElementPage list,
            DisplayParams dp)
        {

            foreach (var line in list)
            {
                foreach (var unfoldElem in line)
                {
                    // Each entry returned by MyChildrenAndI for an element has its surface
                    // displayed through the same camera parameters.
                    foreach (var wall in unfoldElem.MyChildrenAndI())
                    {
                        wall.Node.Surface.CameraDisplay(dp);
                    }
                }
            }
        }

        static List<PointD> GetVertsOfGroup(GraphExteriorSurface ges, GraphExteriorSurface.UnfoldElementPage list)
        {
            foreach (var line in list)
            {
                foreach (var unfoldElem in line)
                {
                    // A negative lowest cycle index means the node belongs to no cycle, so it is
                    // skipped.
                    int hitCycleIndex = unfoldElem.Node.GetLowestCycleIndex();
                    if (hitCycleIndex >= 0)
                    {
                        // return all of the nodes that are on the same cycles as the hit node.

                        var pointList = GetVertsOfAllNodesInCyclesOfNode(ges, unfoldElem.Node);
                        if (pointList.Count > 0)
                        {
                            // The first element, in page order, whose cycles yield at least one
                            // vertex decides the result; when none does, an empty list is
                            // returned.
                            return pointList;
                        }
                    }
                }
            }

            return new List<PointD>();
        }

        static List<PointD> GetVertsOfAllNodesInCyclesOfNode(GraphExteriorSurface ges, GraphExteriorSurface.Node node)
        {
            List<PointD> pointList = new List<PointD>();

            Dictionary<int, GraphExteriorSurface.Node> nodesInCycle = GetNodesInCyclesOfNode(ges, node);

            foreach (var keyvalue in nodesInCycle)
            {
                // All vertices of every polygon are appended, so points shared by neighbouring
                // polygons can appear more than once.
                foreach (Polygon poly in keyvalue.Value.MyChildrenAndIGeometry3D())
                {
                    for (int i = 0; i < poly.Count; ++i)
                    {
                        pointList.Add(poly[i]);
                    }
                }

            }

            return pointList;
        }


        static Dictionary<int, GraphExteriorSurface.Node> GetNodesInCyclesOfNode(
            GraphExteriorSurface ges,
            GraphExteriorSurface.Node node)
        {
            // Return Value
            Dictionary<int, GraphExteriorSurface.Node> nodesInCycle = new Dictionary<int, GraphExteriorSurface.Node>();

            // In Export or something, there is no data.
            if (ges.CyclesData == null)
            {
                // With no cycle data, an empty dictionary is returned, so callers get no vertices.
                return nodesInCycle;
            }

            foreach (var keyvalue in node.CycleSides)
            {
                // Each key of CycleSides is used as an index into the cycle list.
                var path = ges.CyclesData.List[keyvalue.Key];

                foreach (var cycleNode in path.NodeList)
                {
                    // Keying by node Index means a node that lies on several cycles of this node
                    // is kept only once.
                    if (nodesInCycle.ContainsKey(cycleNode.Index) == false)
                    {
                        nodesInCycle.Add(cycleNode.Index, cycleNode);
                    }
                }
            }

            return nodesInCycle;
        }


        #endregion

        #region Helpers to format the Line and Measurement Reports and Labels

        static void RoofWallReportDisplayLineLabel(DisplayParams dp, Polygons polys, RoofReportStore rrs)
        {
            foreach (Polygon p in polys)
            {
                RoofWallReportDisplayLineLabel(dp, p, rrs);
            }
        }

        static void RoofWallReportDisplayLineLabel(DisplayParams dp, Polygon p, RoofReportStore rrs)
        {
            // For rectangles, only the side at the bottom index and the side after it are
            // measured, since opposite sides match within tolerance.
            if (IsRectangle(p))
            {
                int indexOfBottom = GetIndexOfBottom(p);

                LineSeg top = p.GetSide(indexOfBottom);
                RoofWallReportDisplayLineLabel(dp, top, rrs);

                // The modulo wraps the index; a bottom index of 3 measures side 0.
                LineSeg side0 = p.GetSide((indexOfBottom + 1) % 4);
                RoofWallReportDisplayLineLabel(dp, side0, rrs);
            }
            else
            {
                // we don't understand the panel shape. just draw the lines.
                for (int i = 0; i < p.Count; ++i)
                {
                    LineSeg seg = p.GetSide(i);
                    RoofWallReportDisplayLineLabel(dp, seg, rrs);
                }
            }
        }

        static void RoofWallReportDisplayLineLabel(DisplayParams dp, LineSeg line, RoofReportStore rrs)
        {
            // This is the pre-scale that will be applied to all the polygons.
            double scale = line.GetLength() * 0.0006561679790026247;

            var lineInfo = new RoofReportStore.LineStore();

            lineInfo.seg = line;
            lineInfo.scaleCompare = scale;
            lineInfo.label.faceName = "Tahoma";
            lineInfo.label.sizePts = LOW_RES_FONT_SIZE;
            lineInfo.label.style = RenderFontStyle.REGULAR;
            lineInfo.label.color = dp.engine.GetPenColor();
            lineInfo.label.justify = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;


            // Only appended here; the store's cluster, filter and display calls later decide what
            // is drawn.
            rrs.lines.Add(lineInfo);
        }

        static void WallReportDisplayLineLabel(DisplayParams dp, Polygons polys, AdjustLabelPositions alp, int measurementColor)
        {
            foreach (Polygon p in polys)
            {
                WallReportDisplayLineLabel(dp, p, alp, measurementColor);
            }
        }

        static void WallReportDisplayLineLabel(DisplayParams dp, Polygon p, AdjustLabelPositions alp, int measurementColor)
        {
            if (IsRectangle(p))
            {
                int indexOfBottom = GetIndexOfBottom(p);

                // draw the side
                LineSeg side0 = p.GetSide((indexOfBottom + 1) % 4);
                WallReportDisplayLineLabel(dp, p, side0, alp, measurementColor);

                // draw the other side
                LineSeg side0a = p.GetSide((indexOfBottom + 2) % 4);
                WallReportDisplayLineLabel(dp, p, side0a, alp, measurementColor);
            }
            else
            {
                // we don't understand the panel shape. just draw the lines.
                for (int i = 0; i < p.Count; ++i)
                {
                    LineSeg seg = p.GetSide(i);
                    WallReportDisplayLineLabel(dp, p, seg, alp, measurementColor);
                }
            }
        }

        static void WallReportDisplayLineLabel(DisplayParams dp, Polygon p, LineSeg line, AdjustLabelPositions alp, int measurementColor)
        {
            // This is the pre-scale that will be applied to all the polygons.
            double scale = line.GetLength() * 0.0006561679790026247;
            string labelText = GetClampedString(scale);

            // The font is set before measuring, so the width and height reflect Tahoma at
            // LOW_RES_FONT_SIZE.
            dp.engine.SetFont("Tahoma", LOW_RES_FONT_SIZE, RenderFontStyle.REGULAR, 0);
            dp.engine.GetTextSize(labelText, out double width, out double height);

            var vec = line.GetVectorXY();

            // The direction is flipped so its X is never negative, so a segment and its reverse
            // give the same angle and label side. A vertical segment, whose X is zero within EQ
            // tolerance, uses the Y axis.
            PointD norm = SktMathExt.EQ(vec.X, 0) ? new PointD(0, 1, 0) : vec.X < 0 ? -vec : vec;

            double lineAngle = norm.Angle;
            var labelNormal = norm.RotateXY90();
            // The offset is 1.2 text heights when the test is positive and 0.4 otherwise; with a
            // text height of 10, that is 12 or 4 units from the midpoint.
            double offset = PointD.DotProductXY(labelNormal, norm.RotateXY90()) > 0 ? height * 1.2 : height * 0.4;
            var labelPos = line.GetMidPoint() + labelNormal * offset;

            // Create the outline of the text starting from 
            // an origin that is the bottom middle-ish.

            var poly = new Polygon(4);
            var boundR = new PointD(-width / 2, 0, 0);
            var boundL = new PointD(width / 2, 0, 0);
            var boundTL = new PointD(width / 2, -height, 0);
            var boundBL = new PointD(-width / 2, -height, 0);

            poly.AddPoint(boundR);     // C0
            poly.AddPoint(boundL);     // C1
            poly.AddPoint(boundTL);    // C2
            poly.AddPoint(boundBL);    // C3

            // Refashion this label so it runs parallel to the wall
            // and sits on top of the wall, no collision with the geom.
            var mat = new Mat4();
            // The box is rotated by the line angle converted with ToTurnDegrees and moved to
            // labelPos, so its corners give the solver the label's real footprint along the wall.
            mat.RotateXY((lineAngle).ToTurnDegrees());
            mat.Translate(labelPos);
            poly.Transform(mat);

            // Unlike name labels, measurement labels pass their scale value and the transformed
            // box polygon to the solver.
            var label = new AdjustLabelPositions.Label(labelText, scale, labelPos, poly, width, height);
            label.FontColor = measurementColor;
            label.FontName = "Tahoma";
            label.FontSizePts = LOW_RES_FONT_SIZE;
            label.FontStyle = RenderFontStyle.REGULAR;
            // FontAngle takes the unconverted line angle, while the box rotation used the
            // ToTurnDegrees form of the same angle.
            label.FontAngle = lineAngle;
            alp.AddLabel(label);
        }


        /// <summary>
        /// Is the face (a panel) a rectangle (within some tolerance)?
        /// </summary>
        static bool IsRectangle(Polygon p)
        {
            // The tolerance of 127 model units, noted as 0.5 inch, applies to each comparison
            // below.
            const int TOL = 127; /* 0.5 inch */

            if (p.Count != 4)
            {
                return false;
            }

            PointD p0 = p[0];
            PointD p1 = p[1];
            PointD p2 = p[2];
            PointD p3 = p[3];

            // Both pairs of opposite sides must match in length. For example, sides of 3000 and
            // 3100 differ by 100 and pass, while 3000 and 3200 fail.
            double dist = p0.Distance(p1);
            double dist2 = p2.Distance(p3);
            double delta = dist2 - dist;

            if (Math.Abs(delta) > TOL)
            {
                return false;
            }

            dist = p1.Distance(p2);
            dist2 = p3.Distance(p0);
            delta = dist2 - dist;

            if (Math.Abs(delta) > TOL)
            {
                return false;
            }

            // Equal diagonals on top of equal opposite sides are what separate a rectangle from a
            // general parallelogram.
            dist = p0.Distance(p2);
            dist2 = p1.Distance(p3);

            delta = dist2 - dist;

            if (Math.Abs(delta) > TOL)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Helpers for Label positioning


        static int GetIndexOfBottom(Polygon rect)
        {
            PointD zeroX = new PointD(1, 0, 0);

            // The first two edges are consecutive, so one of them lies along the pair of more
            // horizontal sides and the other does not.
            PointD v0 = rect[1] - rect[0];
            PointD v1 = rect[2] - rect[1];

            // Crossing with the X axis leaves the edge's Y component, so each value is the sine of
            // the edge's angle to horizontal; the smaller one marks the flatter edge.
            double ap = Math.Abs(PointD.CrossProductXY(zeroX, v0) / v0.MagnitudeXY);
            double bp = Math.Abs(PointD.CrossProductXY(zeroX, v1) / v1.MagnitudeXY);

            // there are two Flat walls
            int index = ap <= bp ? 0 : 1;
            // In a four-vertex polygon, the side opposite side index starts two vertices later.
            int index2 = index + 2;

            // which is closest to the floor? 
            // made so t=0 is up on a project, yMin is top of screen.
            double ht0 = rect[index].Y;
            double ht1 = rect[index2].Y;

            // The start vertex with the smaller Y wins. For the rectangle (0,0),(4,0),(4,3),(0,3):
            // ap is 0 and bp is 1, so index is 0 and index2 is 2; Y values 0 and 3 give a result
            // of 0.
            return ht0 > ht1 ? index2 : index;
        }

        static double LinearIntorpolationAndClamp(double value, double minValue, double maxValue, double minAnswer, double maxAnswer)
        {
            // The value is mapped linearly from the value range onto the answer range; for
            // example, 0 on -1..1 onto 50..200 gives 125.
            var answer = minAnswer + ((value - minValue) / (maxValue - minValue)) * (maxAnswer - minAnswer);

            // The result is clamped to minAnswer..maxAnswer, which assumes minAnswer is not
            // greater than maxAnswer.
            return answer > maxAnswer ? maxAnswer : answer < minAnswer ? minAnswer : answer;
        }

        #endregion

        #region Misc


        // Declaring two Portrait Caddetail Regions
        // Overhead
        // Report Top Left
        static void PIWallGetViewRects(
            Rect clipRect,
            out Rect rectUnfold,
            out Rect rectOverhead,
            out Rect rect3D)
        {
            double left = clipRect.Left;
            double top = clipRect.Top;
            double w = clipRect.Width;
            double h = clipRect.Height;

            double halfleft = left * 0.5;
            double halftop = top * 0.5;
            double halfwidth = w * 0.5;
            double halfheight = h * 0.5;

            // The overhead region starts half a width to the right, and the unfold region sits
            // half a height below top.
            double newleft = left + halfwidth;
            double newtop = top - halfheight;

            // For example, with left 0, top 1000, width 800 and height 600: unfold is (0, 700,
            // 800, 300), overhead is (400, 1000, 400, 300), and 3D is (0, 1000, 400, 300).
            rectUnfold = new Rect(left, newtop, w, halfheight);

            rectOverhead = new Rect(newleft, top, halfwidth, halfheight);
            rect3D = new Rect(left, top, halfwidth, halfheight);
        }

        #endregion

    }
}
