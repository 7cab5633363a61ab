/*
 * Produces the PDF pages of an exterior report, plus the plan-view roof report drawing used with
 * it. PIReportPage2PDF splits the page into a 3D band and an overhead band, and draws the overhead
 * plan plus compass into the 2D engine. The 3D view is rendered off screen to image bytes and
 * placed onto the PDF's under-layer content. RoofReportDisplay draws roof walls, sectors and edge
 * lines straight away, but only collects labels in a RoofReportStore; the store clusters, filters
 * and draws them at the end. PIExtWallReportPDF and PIWallReportDisplay draw one 1-based page of
 * the unfolded exterior wall surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using static Sketch.Busi.Render2D.SysDrawNames;

namespace Sketch.Busi.Render2D
{
    public partial class WrapPrintModule : IPrint
    {

        /// <summary>
        /// Display flags are switched on the shared default print view before drawing and are not
        /// restored afterwards; only the engine line width is put back. The overhead band is drawn
        /// with SK_RF_RENDER_SELECT on, and the 3D band with it off. directContentUnder is used
        /// only when it is an iTextSharp PdfContentByte; directContent is passed along but not
        /// drawn to here.
        /// </summary>
        public void PIReportPage2PDF(Document pDoc, RenderBase2d engine, Rect clipRect,
            object directContent, object directContentUnder)
        {
            // Saved so the caller's line width is back in place after the overhead and 3D drawing.
            double oldWidth = engine.GetLineWidth();

            View pView = pDoc.GetDefaultLevelPrintView();
            // Both early returns happen before any flag or engine state is touched, so a document
            // without a print view or exterior level leaves the engine as it was.
            if (pView == null)
                return;

            Level pLevel;
            pLevel = pDoc.GetExteriorLevel();
            if (pLevel == null)
                return;

            pView.SetDisplayFlag(SK_DRAW_WIREFRAME, false);
            pView.SetDisplayFlag(SK_DISPLAY_INFO, false);
            pView.SetDisplayFlag(SK_DRAW_CAMERA, false);
            pView.SetDisplayFlag(SK_DRAW_SHADOWS, false);    // shadows in light blue on orthographic view is a bit unsightly here

            pView.SetExtDisplayFlag(SK_RF_PRINT_OUT, true);
            pView.SetExtDisplayFlag(SK_RF_RENDER_SELECT, true);

            var clearColor = SysCore.STDCOLOR_WHITE;
            // This one DisplayParams carries the 2D engine and the default view through the
            // overhead drawing; the 3D band builds its own view and engine.
            DisplayParams dp = new DisplayParams(SK_PICKPATH_NONE, pView, engine);


            // Example: a clipRect 600 tall starting at top 0 gives rect3D spanning 0 to 200 and
            // rectOverhead spanning 200 to 600.
            PIReportPage2PDFGetViewRects(clipRect, out var rectOverhead, out var rect3D);
            PIReportPage2PDFDrawOverhead(dp, pLevel, clipRect, rectOverhead);

            // Turned off after the overhead drawing so that only the overhead band uses
            // render-select mode.
            pView.SetExtDisplayFlag(SK_RF_RENDER_SELECT, false);


            PIReportPage2PDFDraw3dWalls(pDoc, pLevel, dp, clipRect, rect3D, clearColor, directContent, directContentUnder);


            // Finish is called once, after both bands, on the 2D engine; the 3D band runs its own
            // engine start and finish inside the image helper.
            dp.engine.Finish();


            engine.SetLineWidth(oldWidth);
        }


        /// <summary>
        /// Fits the level's model bounds to the overhead rectangle, projects the view onto the
        /// whole clipRect, draws the level plan and then a compass. The compass size is a sixth of
        /// the fitted Y span; for example, a span of 60 model units gives a size of 10.
        /// </summary>
        static void PIReportPage2PDFDrawOverhead(DisplayParams dp, Level pLevel, Rect clipRect, Rect rectOverhead)
        {
            // answer holds the minimum corner in Item1 and the maximum corner in Item2. The
            // SetProj call below passes max Y, min X, min Y and max X, in that order.
            PIReportPage2PDFGetModelBoundsOverhead(clipRect, rectOverhead, pLevel, dp, out var answer);


            //use clipRect instead of overheadViewPort otherwise 2 walls have missing pixel lines
            //do not use apply opengl viewport
            dp.view.SetViewPort(clipRect, false);


            //Set model bounds
            //do not use apply opengl viewproj
            dp.view.SetProj(
                answer.Item2.Y,
                answer.Item1.X,
                answer.Item1.Y,
                answer.Item2.X);
            // Must follow SetViewPort and SetProj so the engine receives the final viewport and
            // projection before PlanDisplay draws.
            dp.view.ConfigureRenderEngine(dp.engine);

            //do the wall and roof and rest of the drawing
            pLevel.PlanDisplay(dp);

            CalculateAndDrawCompassCustom(dp, pLevel, rectOverhead, 1.0, (answer.Item2.Y - answer.Item1.Y) / 6.0);
        }
        /// <summary>
        /// Renders the 3D walls to a bitmap four times the size of rect3D, then places the image on
        /// the PDF under-layer, scaled down to fit rect3D. Nothing is added if rendering returns
        /// null or directContentUnder is not a PdfContentByte.
        /// </summary>
        static void PIReportPage2PDFDraw3dWalls(Document pDoc, Level level, DisplayParams dp, Rect clipRect, Rect rect3D,
            int clearColor,
            object directContent, object directContentUnder)
        {
            // The returned view is a temporary camera view. rect3Dadjusted is rect3D scaled by 4,
            // and it sets the bitmap size used for rendering.
            var view = PIReportPage2PDFSetupCamera(level, dp, rect3D, out var rect3Dadjusted);
            // useOpenGL is passed as true, so the image comes from the OpenGL engine path.
            var image3Dbytes = PIReportPage2PDFGetImageDraw3dWallsPrintView3D(pDoc, level, true, rect3Dadjusted, view, clearColor);
            if (image3Dbytes == null)
                return;

            if (!(directContentUnder is iTextSharp.text.pdf.PdfContentByte PDFContext))
                return;

            try
            {
                //this offset is in pixels!


                double xoffset = 25;
                // xoffset and yoffset are fixed PDF placement coordinates. They do not depend on
                // clipRect or rect3D.
                double yoffset = 105;

                var image = iTextSharp.text.Image.GetInstance(image3Dbytes);
                image.SetAbsolutePosition((float)xoffset, (float)yoffset);
                // ScaleToFit keeps the image's aspect ratio within rect3D's width and height. The
                // 4x bitmap is therefore shown at about a quarter of its pixel size.
                image.ScaleToFit((float)rect3D.Width, (float)rect3D.Height);
                PDFContext.AddImage(image);

            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Returns encoded image bytes, or null when the document or view is missing, the view is
        /// not a camera view, or no 3D engine could be created. The graphics and bitmap are
        /// disposed on every path after CreateGraphics. The engine is disposed only after its image
        /// buffer has been read.
        /// </summary>
        static byte[] PIReportPage2PDFGetImageDraw3dWallsPrintView3D(
            Document pDoc,
            Level level,
            bool useOpenGL,
            Rect clipRect,
            View pView,
            int clearColor)
        {
            if (pDoc == null || pView == null || pView.Type != View.ViewType.Camera)
                return null;

            RenderBase3d engine3d = null;
            // The bitmap and graphics are sized from clipRect, which is the 4x-scaled rectangle
            // from PIReportPage2PDFSetupCamera.
            ImageHelper.CreateGraphics(clipRect, out var bitmap, out var graphics);

            byte[] bytes;
            DisplayParams dp;
            if (useOpenGL)
            {
                // The device context is held by the OpenGL engine until ReleaseHdc near the end.
                // That call must come after the buffer has been read and FlushCurrent has run.
                var hDc = graphics.GetHdc();
                engine3d = GetOpenGlEngine(pDoc.Host, hDc);
            }
            else
            {
                Rend2dWin engine2d = new Rend2dWin();
                engine2d.SetGraphics(graphics);

                // The non-OpenGL path wraps a GDI 2D renderer in Render3dTo2d, so the same 3D
                // display calls draw straight into the bitmap's graphics.
                Render3dTo2d render3dTo2d = new Render3dTo2d();
                render3dTo2d.SetRender2d(engine2d);
                engine3d = render3dTo2d;
            }

            if (engine3d == null)
            {
                graphics.Dispose();
                bitmap.Dispose();

                return null;
            }

            bytes = null;

            dp = new DisplayParams(0u, pView, engine3d);

            pView.SetDisplayFlag(128u, false);
            // The calls from here to Finish run in a fixed order: make current, configure from the
            // view, set up memory display, start, clear, draw, finish. Configuration happens
            // before drawing so the camera and viewport are in place.
            engine3d.MakeCurrent(false);

            pView.ConfigureRenderEngine(engine3d);
            engine3d.SetupMemoryDisplay();

            engine3d.Start();
            engine3d.Clear(clearColor);

            //no temp objects are drawn here
            level.CameraDisplay(dp);
            engine3d.Finish();

            if (useOpenGL)
            {
       
                // In OpenGL mode the image comes from the engine's buffer rather than the bitmap,
                // using clipRect's width and height as the image size.
                ImageHelper.SetBitmapBits((uint)clipRect.Width, (uint)clipRect.Height, engine3d.GetImageBuffer(), out bytes, true);
                engine3d.FlushCurrent();
                graphics.ReleaseHdc();
            }
            else
            {
                // In GDI mode the drawing already sits in the bitmap, so its bytes are read
                // directly.
                bytes = ImageHelper.GetBytes(bitmap);
            }

            engine3d.Dispose();

            graphics.Dispose();
            bitmap.Dispose();

            return bytes;
        }

        /// <summary>
        /// Builds a temporary perspective camera aimed at the centre of the level's bounding cube.
        /// It looks from a point offset by (0.1, -1, 0.9), with Z as up. It then zooms so that the
        /// walls and roof fit the 4x-scaled viewport.
        /// </summary>
        static View PIReportPage2PDFSetupCamera(Level level, DisplayParams dp, Rect rect3D, out Rect rect3Dadjusted)
        {

            //Keeping rect3Dadjusted scaled in any way does not seem to affect wall size, only make the 3d render blurry if its scaled.
            //possibly because we aren't using opengl for the backend.
            var scalingRect = 4.0;
            rect3Dadjusted = new Rect(0, 0, rect3D.Width * scalingRect, rect3D.Height * scalingRect);

            List<PointD> modelPoints = null;
            // Model points are gathered only for the exterior level: every unfolded surface page
            // point plus every roof wire-face vertex. For any other level modelPoints stays null,
            // and the bounding-cube zoom is used.
            if (level.IsExteriorLevel)
            {
                GraphExteriorSurface exteriorSurface = level.GetExteriorSurfaceReport();
                modelPoints = exteriorSurface.GetModelPointsOfAllPages();
                modelPoints.AddRange(GetRoofWireFrameVerts(level));
            }

            PointD hi = PointD.Max;
            PointD lo = PointD.Min;
            level.GetBoundingCube(ref hi, ref lo, dp);

            // Example: lo (0,0,0) and hi (40,20,10) give target (20,10,5) and camera (20.1,9,5.9).
            // Only the direction counts, since the zoom below sets the framing.
            PointD target = (lo + hi) * 0.5f;
            PointD direction = new PointD(0.1, -1.0, 0.9);
            View view = dp.view.Manager.CreateTempObject<View>();
            view.Type = View.ViewType.Camera;
            view.SetDisplayFlag(SK_DRAW_PERSP, true);


            PointD camera = target + direction;
            PointD up = new PointD(0.0, 0.0, 1.0);
            view.SetCamera(camera, target, up);

            view.SetViewPort(rect3Dadjusted, false);    // must be called before ZoomTo3d

            // Perspective zoom is tried first. If there are no model points, or it returns false,
            // the view falls back to fitting the bounding cube.
            if (modelPoints == null || view.ZoomTo3dPerspective(modelPoints, new BoundingCube(hi, lo)) == false)
                view.ZoomTo3d(new BoundingCube(hi, lo));  // hi and lo reused in ZoomTo3dPerspective to calculate the bouding cube

            return view;
        }

        /// <summary>
        /// Splits clipRect into sixths of its height. The top two sixths become rect3D, and the
        /// remaining four sixths below become rectOverhead, each at full width.
        /// </summary>
        static void PIReportPage2PDFGetViewRects(Rect clipRect, out Rect rectOverhead, out Rect rect3D)
        {
            var xLeft = clipRect.Left;
            var yTop = clipRect.Top;
            var xWidth = clipRect.Width;
            var yHeight = clipRect.Height / 6.0;

            var yTop3D = yTop + (yHeight * 2.0);
            rectOverhead = new Rect(xLeft, yTop3D, xWidth, yHeight * 4.0);
            rect3D = new Rect(xLeft, yTop, xWidth, yHeight * 2.0);
        }

        /// <summary>
        /// Takes the level's XY bounds, widens one axis to match myRect's aspect ratio, then
        /// applies ScaleYSpanOfBounds with 1.5 and MoveYSpanFractionOfBounds with one sixth.
        /// mainRect is not used.
        /// </summary>
        static void PIReportPage2PDFGetModelBoundsOverhead(Rect mainRect, Rect myRect, Level level, DisplayParams dp, out Tuple<PointD, PointD> answer)
        {

            GetBounds(level, dp, out var minModelXY, out var maxModelXY);
            PIWallAdjustBoundsToMatchAspectRatio(myRect.Width, myRect.Height, minModelXY, maxModelXY, out minModelXY, out maxModelXY);



            ScaleYSpanOfBounds(ref minModelXY, ref maxModelXY, 1.5d);
            MoveYSpanFractionOfBounds(ref minModelXY, ref maxModelXY, 1.0 / 6.0);
            answer = new Tuple<PointD, PointD>(minModelXY, maxModelXY);
        }

        /// <summary>
        /// Returns an empty list for a null level. Otherwise it collects every vertex of every 3D
        /// face polygon of every roof wire frame on the level. Vertices shared by neighbouring
        /// faces appear once per face.
        /// </summary>
        static List<PointD> GetRoofWireFrameVerts(Level level)
        {
            var points = new List<PointD>();

            if (level == null)
                return points;

            var wireframes = new List<RoofWireFrame2>();
            level.GetObjsByType(SK_ROOF_WIRE2, wireframes);

            Polygon poly = null;
            foreach (var wireframe in wireframes)
            {
                var faces = new List<RoofWireFace>();
                wireframe.GetObjsByType(SK_ROOF_WIRE_FACE, faces);
                foreach (var face in faces)
                {
                    poly = face.Polygon3D();
                    for (int i = 0; i < poly.Count; i++)
                        points.Add(poly[i]);
                }
            }

            return points;
        }

        /// <summary>
        /// Grows a bounding cube over the level's objects, skipping sectors. Roofs use the Roof2
        /// overload with its extra true argument.
        /// </summary>
        static void GetBounds(Level level, DisplayParams dp, out PointD loa, out PointD hia)
        {

            PointD hi = PointD.Max;
            PointD lo = PointD.Min;


            Bases children = new Bases();
            level.GetObjsByType(SK_VIRTUAL_ROOM, children);

            foreach (var child in children)
            {
                if (child.SketchType == SK_SECTOR)
                    continue;

                if (child.IsA(SK_ROOF2))
                    ((Roof2)child).GetBoundingCube(ref hi, ref lo, dp, true);
                else
                    child.GetBoundingCube(ref hi, ref lo, dp);
            }

            // The value gathered in hi is returned through loa, and lo through hia. Callers
            // receive loa as the minimum corner and hia as the maximum.
            loa = hi;
            hia = lo;

        }

        /// <summary>
        /// Returns without drawing when both roof lists are null or empty, or when dp has no roof
        /// report parameters. Lines are drawn at once, with the pen colour set before each group.
        /// Each label records the pen colour at the moment it is stored, so a label matches its
        /// line.
        /// </summary>
        public static void RoofReportDisplay(DisplayParams dp, Level level, StdRoof2s roofs,
            List<RoofWireFrame2> wireroofs)
        {
            if ((roofs == null || roofs.Count == 0) && (wireroofs == null || wireroofs.Count == 0))
                return;

            RoofReportParams rrp = dp.roofReportParams;
            if (rrp == null)
                return;

            // The wall list is copied before iterating.
            var walls = new List<RoofWall>(level.GetRoofWalls());
            foreach (RoofWall wall in walls)
            {
                if (wall == null)
                    continue;

                RoofReportDisplayRoofWall(dp, wall);
            }


            var ridgesStd = StdRoof2.GetRidgeLinesOld(false, false, roofs, null);
            var hipsStd = StdRoof2.GetRidgeLinesOld(true, false, roofs, null);

            var valleyStd = StdRoof2.GetValleyLinesOld(roofs, false, null);

            //true: PERIMETER / PERIMETER_EAVE lines on roofs are identified in the report
            var perimeterStd = StdRoof2.GetEdgeLines(false, roofs, true, null);

            var ridgesWF = new List<Roof2.EdgeInfo>();
            var hipsWF = new List<Roof2.EdgeInfo>();
            var perimeterWF = new List<Roof2.EdgeInfo>();
            // Fills the three wire-frame lists from the wire roofs, using the standard ridge, hip,
            // valley and perimeter lists as input.
            RoofWireFrame2.GetLines(wireroofs, ridgesStd, hipsStd, valleyStd, perimeterStd, ridgesWF, hipsWF, perimeterWF);
            var MediumGray = Color.GetColorFromArgb(255, 63, 63, 63);
            var LightGray = Color.GetColorFromArgb(255, 192, 192, 192);
            var LightGray3 = LightGray; //ceiling gray lines to keep their style consistent
            var Blue = Color.GetColorFromArgb(255, 0, 0, 255);
            var Purple = Color.GetColorFromArgb(255, 127, 0, 127);
            var Red = Color.GetColorFromArgb(255, 255, 0, 0);

            // Only sectors that ShouldDrawSector accepts are filled: uncertain areas overlapping a
            // roof.
            foreach (Sector closedSector in level.GetSectors())
            {
                if (!ShouldDrawSector(closedSector, level, roofs, wireroofs))
                    continue;

                //must display sectors separately from roofs
                //as roof sectors are underneath light gray wire frame
                //which is platform code in Roof2::WireFramePlanDisplay

                int c = closedSector.GetRefAreaColor();	// "AREA_COLOR"
                dp.engine.SetPenColor(c); dp.engine.SetFillColor(c);
                dp.engine.Polygon(closedSector.InteriorPolygon, RenderFillType.RFT_BOTH);
            }

            // Wire-frame perimeter edges are always light gray and never labelled, whatever the
            // report options.
            dp.engine.SetPenColor(LightGray);
            foreach (var perimeter in perimeterWF)
            {
                dp.engine.Line(perimeter.Edge);
            }



            var rrs = new RoofReportStore();


            // Each line kind is labelled in its own colour only when its option is on and terse is
            // off. Otherwise it is drawn unlabelled, in light gray when terse and medium gray when
            // not. The hip and valley blocks below follow the same rule.
            if (rrp._ridge && !rrp._terse)
            {
                dp.engine.SetPenColor(Blue);
                foreach (var ridge in ridgesStd)
                {
                    if (ridge == null)
                        continue;
                    RoofReportDisplayLine(dp, ridge);
                    RoofReportDisplayLineLabel(dp, ridge, rrs);
                }

            }
            else
            {
                dp.engine.SetPenColor((rrp._terse) ? LightGray3 : MediumGray);
                foreach (var ridge in ridgesStd)
                {
                    if (ridge == null)
                        continue;
                    RoofReportDisplayLine(dp, ridge);
                }
            }
            if (rrp._hip && !rrp._terse)
            {
                dp.engine.SetPenColor(Purple);
                foreach (var hip in hipsStd)
                {
                    if (hip == null)
                        continue;
                    RoofReportDisplayLine(dp, hip);
                    RoofReportDisplayLineLabel(dp, hip, rrs);
                }
            }
            else
            {
                dp.engine.SetPenColor(rrp._terse ? LightGray3 : MediumGray);
                foreach (var hip in hipsStd)
                {
                    if (hip == null)
                        continue;
                    RoofReportDisplayLine(dp, hip);
                }
            }
            if (rrp._valley && !rrp._terse)
            {
                dp.engine.SetPenColor(Red);
                foreach (var valley in valleyStd)
                {
                    if (valley == null)
                        continue;
                    RoofReportDisplayLine(dp, valley);
                    RoofReportDisplayLineLabel(dp, valley, rrs);
                }
            }
            else
            {
                dp.engine.SetPenColor(rrp._terse ? LightGray3 : MediumGray);
                foreach (var valley in valleyStd)
                {
                    if (valley == null)
                        continue;
                    RoofReportDisplayLine(dp, valley);
                }
            }


            // With perimeter on, wire-frame ridges are labelled unless terse. Wire-frame hips are
            // labelled only when the PI-imported flag is set and terse is off. Standard perimeter
            // edges are drawn in perimcolor and always labelled, even in terse mode.
            if (rrp._perimeter)
            {
                dp.engine.SetPenColor(rrp._terse ? LightGray3 : WrapPrintModule.flashcolor);
                foreach (var perimeter in ridgesWF)
                {
                    if (perimeter == null)
                        continue;
                    RoofReportDisplayLine(dp, perimeter);
                    if (!rrp._terse)
                        RoofReportDisplayLineLabel(dp, perimeter, rrs);
                }


                foreach (var perimeter in hipsWF)
                {
                    if (perimeter == null)
                        continue;
                    RoofReportDisplayLine(dp, perimeter);
                    if (rrp._PIImported && !rrp._terse)
                        RoofReportDisplayLineLabel(dp, perimeter, rrs);
                }

                dp.engine.SetPenColor(WrapPrintModule.perimcolor);
                foreach (var perimeter in perimeterStd)
                {
                    if (perimeter == null)
                        continue;
                    RoofReportDisplayLine(dp, perimeter);
                    RoofReportDisplayLineLabel(dp, perimeter, rrs);
                }
            }
            else
            {
                dp.engine.SetPenColor(MediumGray);
                foreach (var perimeter in ridgesWF)
                {
                    if (perimeter == null)
                        continue;
                    RoofReportDisplayLine(dp, perimeter);
                }

                foreach (var perimeter in hipsWF)
                {
                    if (perimeter == null)
                        continue;
                    RoofReportDisplayLine(dp, perimeter);
                }

                foreach (var perimeter in perimeterStd)
                {
                    if (perimeter == null)
                        continue;
                    RoofReportDisplayLine(dp, perimeter);
                }

            }

            //Print these after lines because info is currently depending on the route the lines take
            if (rrp._area || rrp._pitch || rrp._faceNames)
            {
                // Standard roofs get area and pitch labels. Wire roofs get either those or face
                // names, depending on the _faceNames flag.
                if (roofs != null)
                {
                    foreach (var roof in roofs)
                    {
                        if (roof == null)
                            continue;
                        RoofReportDisplayRoof(dp, roof, rrs);
                    }
                }
                if (wireroofs != null)
                {
                    foreach (var wireframe in wireroofs)
                    {
                        if (wireframe == null)
                            continue;
                        RoofReportDisplayRoof(dp, wireframe, rrs, rrp._faceNames);
                    }
                }
            }

            // Clustering, then filtering, then drawing: labels collected above are placed and
            // drawn only here.
            rrs.ClusterAndUpdate(dp);
            rrs.Filter(dp);

            if (rrs != null)
                rrs.RoofReportDisplay(dp);
        }
        /// <summary>
        /// Draws one surface line per wall polygon, using the wall's standard draw properties.
        /// Nothing is drawn when the wall has no roof, when the roof polygon self-intersects, when
        /// it is not inside the footprint polygon, or when the wall has a roof face but cannot take
        /// a roof wall face.
        /// </summary>
        static void RoofReportDisplayRoofWall(DisplayParams dp, RoofWall w)
        {
            var polys = w.GetPolys();
            int numPolys = polys.Count;

            Roof2 roof = w.GetRoof();
            if (roof == null)
                return;

            if (roof.USPolySelfIntersect ||
                !roof.USPolyInsideFPPoly ||
                (w.HasRoofFace && !w.CanHaveRoofWallFace())
                )
                return;


            RenderFillType olderFill = new RenderFillType();
            // The previous fill type returned here is not restored within this method.
            w.StandardSetDrawProps(dp, (int)TypeID.RoofWall, out olderFill);
            for (var polyIndex = 0; polyIndex < numPolys; polyIndex++)
            {
                var rrvFacePts = w.GetSurfaceLinePerPoly(polys[polyIndex]);
                if (rrvFacePts != null)
                    dp.engine.Line(rrvFacePts);
            }
        }


        static void RoofReportDisplayLine(DisplayParams dp, Roof2.EdgeInfo line)
        {
            var p0 = line.Edge.P0;
            var p1 = line.Edge.P1;

            dp.engine.Line(p0, p1);
        }


        /// <summary>
        /// Draws nothing itself. It queues a centred Tahoma label record for the edge in rrs, using
        /// the engine's current pen colour, and leaves the engine font size at 0.0 on return.
        /// </summary>
        static void RoofReportDisplayLineLabel(DisplayParams dp, Roof2.EdgeInfo line, RoofReportStore rrs)
        {
            dp.engine.SetFont("Tahoma");
            dp.engine.SetFont(RenderFontStyle.REGULAR);
            dp.engine.SetFont(LOW_RES_FONT_SIZE);


            // The edge length is multiplied by a fixed factor and stored as scaleCompare, which
            // the store uses when it processes the label.
            var lengthCheck = line.Edge.GetLength() * 0.0006561679790026247;

            var lineStore = new RoofReportStore.LineStore();
            lineStore.seg = line.Edge;
            lineStore.scaleCompare = lengthCheck;

            lineStore.label.faceName = "Tahoma";
            lineStore.label.sizePts = LOW_RES_FONT_SIZE;
            lineStore.label.style = RenderFontStyle.REGULAR;
            lineStore.label.color = dp.engine.GetPenColor();
            lineStore.label.justify = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;

            rrs.lines.Add(lineStore);




            dp.engine.SetFont(0.0);
        }


        /// <summary>
        /// Adds an area and pitch label record for each non-null face. Faces whose shared ID is
        /// already in rrs are skipped. rrs is shared across every roof in one report, so a face
        /// shared by two roofs is labelled only once.
        /// </summary>
        static void RoofReportDisplayRoof(DisplayParams dp, StdRoof2 roof, RoofReportStore rrs)
        {
            dp.engine.SetZOrder(8);

            var faces = roof.GetFaces();

            for (var j = 0; j < faces.Count; j++)
            {
                var f = faces[j];
                if (f == null)
                    continue;

                var sharedId = f.GetFaceSharedID();
                if (rrs.SharedFaceIDs.Contains(sharedId))
                    continue;

                var rrsf = new RoofReportStore.FaceStore();
                RoofReportArea(dp, f, rrsf);
                RoofReportPitch(dp, f, rrsf);
                rrs.faces.Add(rrsf);
                rrs.SharedFaceIDs.Add(sharedId);

            }

        }


        /// <summary>
        /// Wire-frame faces are not deduplicated. Each non-null face adds one record holding a copy
        /// of its 3D polygon. With faceName set, the pitch label is cleared and the area label
        /// carries the face name; otherwise area and pitch are filled.
        /// </summary>
        static void RoofReportDisplayRoof(DisplayParams dp, RoofWireFrame2 wireframe, RoofReportStore rrs, bool faceName)
        {
            dp.engine.SetZOrder(8);

            var faces = new RoofWireFaces(wireframe.GetFaces());
            if (faces == null)
                return;

            for (var j = 0; j < faces.Count; j++)
            {
                var f = faces[j];
                if (f == null)
                    continue;

                var rrsf = new RoofReportStore.FaceStore();
                rrsf.facePoly = new Polygon(f.Polygon3D());

                if (faceName)
                {
                    rrsf.pitchLabel = null;
                    RoofReportFaceName(dp, f, rrsf);
                }
                else
                {
                    RoofReportArea(dp, f, rrsf);
                    RoofReportPitch(dp, f, rrsf);
                }
                rrs.faces.Add(rrsf);

            }

        }

        /// <summary>
        /// The face area is divided by a fixed constant, giving the value stored in scaleCompare.
        /// The area label is placed at the face's labelPos.
        /// </summary>
        static void RoofReportArea(DisplayParams dp, Roof2.Face f, RoofReportStore.FaceStore rrsf)
        {
            var area = f.GetArea() / 2322576.0;
            rrsf.scaleCompare = area;
            rrsf.areaLabel.pos = f.labelPos;
            rrsf.areaLabel.faceName = "Arial";
            rrsf.areaLabel.sizePts = LOW_RES_FONT_SIZE;
            rrsf.areaLabel.style = RenderFontStyle.BOLD;
            rrsf.areaLabel.angle = 0.0;
            rrsf.areaLabel.color = Color.GetColorFromArgb(255, 0, 0, 0);
            rrsf.areaLabel.justify = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;
        }

        static void RoofReportPitch(DisplayParams dp, Roof2.Face f, RoofReportStore.FaceStore rrsf)
        {
            rrsf.pitchLabel.pos = f.labelPos;
            rrsf.pitchLabel.faceName = "Arial";
            rrsf.pitchLabel.sizePts = LOW_RES_FONT_SIZE;
            rrsf.pitchLabel.style = (RenderFontStyle.BOLD | RenderFontStyle.ITALIC);
            rrsf.pitchLabel.angle = 0.0;
            rrsf.pitchLabel.color = Color.GetColorFromArgb(255, 0, 0, 0);
            rrsf.pitchLabel.justify = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;
            // The arrow points along the negated XY part of the face plane's vector, and pitchval
            // holds that plane's slope value.
            rrsf.arrowdirection = f.eq.GetVectorXY().Negate();
            rrsf.pitchval = f.eq.GetSlopeInches();
        }

        static void RoofReportArea(DisplayParams dp, RoofWireFace f, RoofReportStore.FaceStore rrsf)
        {
            double area;
            // A precalculated area is used as it stands. Otherwise the 3D polygon area is divided
            // by the same constant used for standard faces.
            if (f.PrecalcArea.HasValue)
                area = f.PrecalcArea.Value;
            else
                area = f.Polygon3D().Area() / 2322576.0;

            rrsf.scaleCompare = area;
            rrsf.areaLabel.faceName = "Arial";
            rrsf.areaLabel.sizePts = LOW_RES_FONT_SIZE;
            rrsf.areaLabel.style = RenderFontStyle.BOLD;
            rrsf.areaLabel.angle = 0.0;
            rrsf.areaLabel.color = Color.GetColorFromArgb(255, 0, 0, 0);
            rrsf.areaLabel.justify = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;
        }
        static void RoofReportPitch(DisplayParams dp, RoofWireFace f, RoofReportStore.FaceStore rrsf)
        {
            rrsf.pitchLabel.faceName = "Arial";
            rrsf.pitchLabel.sizePts = LOW_RES_FONT_SIZE;
            rrsf.pitchLabel.style = (RenderFontStyle.BOLD | RenderFontStyle.ITALIC);
            rrsf.pitchLabel.angle = 0.0;
            rrsf.pitchLabel.color = Color.GetColorFromArgb(255, 0, 0, 0);
            rrsf.pitchLabel.justify = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;
            // Same arrow and pitch rule as for standard faces, taken from the wire face's plane
            // equation. No label position is set in this method.
            rrsf.arrowdirection = f.FacePlaneEq.GetVectorXY().Negate();
            rrsf.pitchval = f.FacePlaneEq.GetSlopeInches();
        }

        static void RoofReportFaceName(DisplayParams dp, RoofWireFace f, RoofReportStore.FaceStore rrsf)
        {
            rrsf.areaLabel.text = f.Name;
            rrsf.areaLabel.pos = f.LabelPos;
            rrsf.areaLabel.faceName = "Arial";
            rrsf.areaLabel.sizePts = LOW_RES_FONT_SIZE;
            rrsf.areaLabel.style = RenderFontStyle.BOLD;
            rrsf.areaLabel.angle = 0.0;
            rrsf.areaLabel.color = Color.GetColorFromArgb(255, 0, 0, 0);
            rrsf.areaLabel.justify = SK_TEXT_JUSTIFY.SK_TEXT_CENTER;
        }

        static string GetClampedString(double value)
        {
            // The threshold stops a one-decimal result from rounding up to a two-digit value. For
            // example, 9.94 gives "9.9", while 9.95 and 12.3 give "10" and "12".
            return value < 9.95 ? value.ToString("F1") : value.ToString("F0");
        }

        /// <summary>
        /// True only for a non-null sector whose PiType is "UNCERTAIN_AREA", whose interior polygon
        /// exists, and which overlaps at least one standard roof footprint or any wire-frame face
        /// polygon.
        /// </summary>
        static bool ShouldDrawSector(Sector sector, Level level, StdRoof2s roofs, List<RoofWireFrame2> wireroofs)
        {
            if (sector == null || sector.PiType != "UNCERTAIN_AREA")
                return false;

            Polygon sectorPolygon = sector.InteriorPolygon;
            if (sectorPolygon == null)
                return false;

            if (roofs != null)
            {
                foreach (var roof in roofs)
                {
                    if (DoPolygonsHit(sectorPolygon, roof.GetFPPoly()))
                        return true;
                }
            }

            if (wireroofs != null)
            {
                foreach (var wireframe in wireroofs)
                {
                    RoofWireFaces faces = new RoofWireFaces(wireframe.GetFaces());

                    if (faces == null)
                        continue;

                    foreach (var face in faces)
                    {
                        if (DoPolygonsHit(sectorPolygon, face.Polygon3D()))
                            return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Two polygons hit when a vertex of either lies inside the other, or when their edges
        /// cross in XY. The vertex checks also catch one polygon lying entirely inside the other,
        /// where no edges cross. A null polygon never hits.
        /// </summary>
        static bool DoPolygonsHit(Polygon A, Polygon B)
        {
            if (A != null && B != null)
            {

                PointD p;
                for (var i = 0; i < B.Count; i++)
                {
                    p = B[i];
                    if (A.IsPtInside(p))
                        return true;
                }
                for (var i = 0; i < A.Count; i++)
                {
                    p = A[i];
                    if (B.IsPtInside(p))
                        return true;
                }
                if (A.IntersectXY(B))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// pageCount is 0 when the document has no print view or exterior level. Otherwise it is
        /// set by PIWallReportDisplay. pageNum counts from 1.
        /// </summary>
        public void PIExtWallReportPDF(
            Document pDoc,
            RenderBase2d engine,
            Rect clipRect,
            out uint pageCount,
            uint pageNum, object directContent, object directContentUnder)
        {
            pageCount = 0;

            View pView = pDoc.GetDefaultLevelPrintView();
            if (pView == null)
                return;

            Level pLevel;
            pLevel = pDoc.GetExteriorLevel();
            if (pLevel == null)
                return;


            DisplayParams dp = new DisplayParams(SK_PICKPATH_NONE, pView, engine);

            PIWallReportDisplay(pDoc, dp, engine, clipRect, pLevel, pageNum, out pageCount, directContent, directContentUnder);
        }
        /// <summary>
        /// pageCount is set to the number of unfolded pages before the page check, so callers learn
        /// the total even for a page out of range. Example: with 3 pages, pageNum 4 gives index 3
        /// and returns with nothing drawn, and pageNum 0 gives index -1 and also returns.
        /// </summary>
        public void PIWallReportDisplay(
            Document pDoc, DisplayParams dp,
            RenderBase2d engine,
            Rect clipRect,
            Level level,
            uint pageNum,
            out uint pageCount,
            object directContent, object directContentUnder)
        {
            var exteriorSurface = level.GetExteriorSurfaceReport();
            pageCount = (uint)exteriorSurface.Pages.Count;

            int pageIndex = (int)pageNum - 1;   // convert to 0-based
            if (pageIndex >= exteriorSurface.Pages.Count || pageIndex < 0)
                return;


            var rrArrOverheadLines = new List<LineSeg>();
            var rcollFacePtsAll = new Polygons();
            var rcollFacePtsAllCoords = new Polygons();
            var unfoldPage = new GraphExteriorSurface.UnfoldElementPage();
            // Fills the face polygons, their coordinate polygons, the overhead lines and the
            // unfold page for one page. If the page cannot be found, nothing is drawn.
            var bFound = exteriorSurface.GetDumpPointsOfPage(pageIndex, rcollFacePtsAll, rcollFacePtsAllCoords, rrArrOverheadLines, unfoldPage);
            if (!bFound)
                return;

            PointD cameraDirectionForRender3d = new PointD(0.0, 0.0, 1.0);

            var colorWhite = SysCore.STDCOLOR_WHITE;
            var colorWhiteish = Color.GetColorFromArgb(255, 255, 255, 255);
            var colorBlack = Color.GetColorFromArgb(255, 0, 0, 0);
            var colorLightGray = Color.GetColorFromArgb(255, WrapPrintModule.LOW_RES_FONT_SIZE, WrapPrintModule.LOW_RES_FONT_SIZE, WrapPrintModule.LOW_RES_FONT_SIZE);
            var colorMediumGray = Color.GetColorFromArgb(255, 64, 64, 64);
            var colorLightGray208 = Color.GetColorFromArgb(255, 208, 208, 208);


            // The viewport spans the whole clipRect, and the projection is fitted to the page's
            // face points within rectOverhead's proportions.
            dp.view.SetViewPort(clipRect, false);

            PIWallGetViewRects(clipRect, out var rectOverhead, out var rect3D, out var rectWalls);
            PIWallGetModelBoundsUnfold(clipRect,  rectOverhead, rcollFacePtsAll, out var answer);
            


            dp.view.SetProj(
                answer.Item2.Y,
                answer.Item1.X,
                answer.Item1.Y,
                answer.Item2.X);
            dp.view.ConfigureRenderEngine(dp.engine);


            // Drawing order matters: walls first, then measurements and labels over them, then the
            // overhead view, then the 3D image on the PDF. A single Finish closes the 2D engine
            // after all of them.
            DrawWalls(dp, unfoldPage, rcollFacePtsAllCoords, cameraDirectionForRender3d, colorWhiteish, colorMediumGray, 95, 192);
            DrawMeasureAndLabels_v2(dp, unfoldPage, colorLightGray, colorBlack, colorBlack, LOW_RES_FONT_SIZE, 8);
            DrawOverhead(dp, exteriorSurface, rrArrOverheadLines, level, clipRect, rect3D, colorLightGray208, colorLightGray, cameraDirectionForRender3d);
            Draw3dWalls(pDoc, level, dp, exteriorSurface, unfoldPage, clipRect, rectWalls, colorWhite, directContent, directContentUnder);

            dp.engine.Finish();

        }

    }

}
