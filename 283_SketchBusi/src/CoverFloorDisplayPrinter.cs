/*
 * Draws one carpet or vinyl material group as it lies on its roll. The drawing includes a width
 * label at the left, the roll's scrap outline, its hole cuts, and its fill and roll cuts with
 * their labels. When printed for a report in the manufacturing-layout view, it also adds cut
 * measurements and edge measurements. Callers size the printout with PrintCarpetGetNumMaterials
 * and PrintCarpetGetNumPagesForMaterial, then call PrintCarpet for each material index. Both page
 * counting and drawing turn the index into a group through GetMaterialGroupSketchObject. Each kind
 * of geometry is drawn on its own z-order layer, set with dp.engine.SetZOrder before that geometry
 * is emitted.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class CoverFloorDisplayPrinter
    {
        #region Fields

        public const int PAGE_SIZE_DIVISOR_FOR_SHOW_MMT = 3;

        #region Layers

        /// <summary>
        /// Z-order values handed to SetZOrder, one per category of roll geometry: scrap outline,
        /// cuts, holes, cuts lying inside a hole, and cut labels.
        /// </summary>
        private const int SCRAP_LAYER = 2;
        private const int CUT_LAYER = 3;
        private const int HOLE_LAYER = 4;
        private const int CUT_IN_HOLE_LAYER = 5;
        private const int CUT_LABEL_LAYER = 6;

        #endregion Layers

        private readonly CoverFloorDisplay _floorDisplay = new CoverFloorDisplay();

        #endregion Fields

        #region Methods

        /// <summary>
        /// Scales the fixed per-page length 1524.0 by the given count, so feet = 2 gives 3048.0;
        /// PrintCarpetGetNumPagesForMaterial divides the roll length by this value.
        /// </summary>
        public double FeetPerPage(int feet)
        {
            const double HIGHT_OF_THE_PAGE = 1524.0;

            return HIGHT_OF_THE_PAGE * feet;
        }

        /// <summary>
        /// Returns the constant product 12 * 12 * 254 = 36576.0; nothing in this class calls it.
        /// </summary>
        public double MaxRollHeight()
        {
            return 12.0 * 12.0 * 254.0;
        }

        /// <summary>
        /// Counts groups whose item definition is flooring and whose DisplayCut is true; a group
        /// with a null ItemDef is skipped because the null-conditional yields null, which does not
        /// equal true.
        /// </summary>
        public int PrintCarpetGetNumMaterials(Document pDoc)
        {
            MaterialGroups pMatGroups = ((CoverFloor)pDoc.GetFlooringEstimator()).MaterialGroups();
            int ret = 0;
            foreach (MaterialGroup pMatGroup in pMatGroups)
            {
                if (pMatGroup.MaterialItem.ItemDef?.IsFlooring == true &&
                    pMatGroup.DisplayCut == true)
                    ret++;
            }
            return ret;
        }

        /// <summary>
        /// Pages needed = ceiling of the roll's X extent over FeetPerPage(feetPerPage); e.g.
        /// GetRollX 10000 with feetPerPage 2 gives 10000 / 3048 = 3.28, so 4 pages. An index that
        /// resolves to no group gives 0.
        /// </summary>
        public int PrintCarpetGetNumPagesForMaterial(Document pDoc, int materialIndex, int feetPerPage, bool forReport)
        {
            MaterialGroupSketchObject pMGCO = GetMaterialGroupSketchObject(pDoc, materialIndex);
            MaterialGroup pMatGroup = pMGCO?.Group;

            double ret = 0;
            if (pMatGroup != null)
            {
                ret = Math.Ceiling(pMatGroup.GetRollX() / FeetPerPage(feetPerPage));
            }
            return (int)ret;
        }

        /// <summary>
        /// void PrintCarpet pDoc - pointer to document
        ///                            dp - display parameters to draw with
        ///					materialIndex - index of material
        ///						  forReport - true if being printed has a report
        ///									  false otherwise
        /// </summary>
        public void PrintCarpet(Document pDoc, DisplayParams dp, int materialIndex, bool forReport)
        {
            // With no display parameters nothing is drawn, not even the width label.
            if (dp == null)
                return;

            MaterialGroupSketchObject pMGCO = GetMaterialGroupSketchObject(pDoc, materialIndex);
            MaterialGroup pMatGroup = pMGCO?.Group;
            if (pMatGroup == null)
                return;

            double rollWidth = pMatGroup.GetMaterialWidth();
            // The roll width label and its guide lines are drawn before any roll geometry, using
            // the document's metric setting.
            DisplayMeasurement(dp, rollWidth, pDoc.GetIsMetric());

            // Full view needs all three conditions; it gates both the per-cut edge measurements
            // inside PrintCuts and the measurement block at the end.
            bool isInFullView = forReport && dp.view != null && dp.view.IsExtDisplayFlagOn(SKU.VIEW_MFG_LAYOUT);

            int SCRAP_COLOR = SysCore.STDCOLOR_GREEN;
            const RenderFillType SCRAP_STYLE = RenderFillType.RFT_BOTH;

            dp.engine.SetPenColor(SCRAP_COLOR);
            dp.engine.SetFillColor(SysCore.STDCOLOR_LIGHTGRAY);
            dp.engine.SetFillStyle(RenderFillStyle.RFS_NONE);

            // Turn off the layer alpha.  It makes carpet seam tape into column divit lines appear.
            int origFillAlpha = dp.engine.GetFillAlpha();
            dp.engine.SetFillAlpha(255);

            // The scrap outline is drawn green with both outline and fill, and only when the
            // generated roll polygon has points.
            dp.engine.SetZOrder((SCRAP_LAYER));
            Polygon polyOnRoll = pMatGroup.GenerateRollPoly();
            if (!Polygon.NullOrEmpty(polyOnRoll))
                dp.engine.Polygon(polyOnRoll, SCRAP_STYLE);

            // Every hole cut is drawn on the hole layer before any fill or roll cut, each from a
            // fresh copy of its on-roll polygon.
            dp.engine.SetZOrder((HOLE_LAYER));
            int numCuts = pMatGroup.GetNumCuts(CoveringCut.CutType.Hole);
            for (int i = 0; i < numCuts; i++)
            {
                CoveringCut pOuterHoleCut = pMatGroup.GetCut(i, CoveringCut.CutType.Hole);
                Polygon holePoly = new Polygon(pOuterHoleCut.PolyOnRoll());
                dp.engine.Polygon(holePoly, RenderFillType.RFT_BOTH);
            }

            // Fill cuts are drawn before roll cuts; PrintCuts sets its own layer, fill colour and
            // pen, and leaves the z-order at CUT_LAYER.
            PrintCuts(pDoc, dp, CoveringCut.CutType.Fill, pMatGroup, isInFullView);
            PrintCuts(pDoc, dp, CoveringCut.CutType.Roll, pMatGroup, isInFullView);

            // Restores the alpha saved above, so the measurements drawn below and later callers
            // use the engine's original fill alpha.
            dp.engine.SetFillAlpha(origFillAlpha);

            if (isInFullView)
            {
                Measurements measurements = new Measurements();
                // Every non-hole cut is put into roll-polygon editing mode before its measurements
                // are gathered into the shared collection; the loop below clears the flag on all
                // cut children, so none stays set after printing.
                foreach (CoveringCutSketchObject pCCSO in pMGCO.ChildrenOfType<CoveringCutSketchObject>())
                {
                    if (pCCSO.Cut.Type != CoveringCut.CutType.Hole)
                    {
                        pCCSO.IsEditingRollCutPolygon = true;
                        pCCSO.GetMeasurements(measurements, uint.MaxValue, false);
                    }
                }
                measurements.StandardInit();

                // Unit suffixes are hidden on every collected measurement label before the whole
                // set is displayed.
                for (int i = 0; i < measurements.Count; i++)
                    measurements[i].SetHideUnits(true);

                measurements.Display(dp);

                foreach (CoveringCutSketchObject pCCSO in pMGCO.ChildrenOfType<CoveringCutSketchObject>())
                {
                    pCCSO.IsEditingRollCutPolygon = false;
                }

                // The final edge measurement is placed at the far end of the roll (X = GetRollX)
                // on the top edge.
                var rightPoint = new PointD(pMatGroup.GetRollX(), 0, 0);
                PrintEdgeMmt(pDoc, rightPoint, dp, true, rollWidth);
            }
        }

        /// <summary>
        /// Formats the width, rounding to hundredths when metric and to whole inches otherwise, and
        /// writes it in bold at x = -1700 (metric) or -2000, centred on y = -width / 2. Vertical
        /// lines run from y = 0 down to the text and from below the text to y = -width, with a gap
        /// of 2/3 text height each side of the centre. Horizontal ticks 1000 wide mark y = 0 and y
        /// = -width. Example: width 3000 and text height 120 put the text at y = -1440, the upper
        /// line ending at -1420 and the lower line starting at -1580.
        /// </summary>
        public void DisplayMeasurement(DisplayParams dp, double width, bool isMetric)
        {
            if (dp == null)
                return;

            SktUnitConvert convert = new SktUnitConvert(isMetric);

            if (isMetric)
                convert.MetricRounding = SktMetricRounding.Hundredths;
            else
                convert.Rounding = SktInchRoundingEnum.Whole;

            string pStr = convert.MakeString(width, isMetric ? SktConvertFormat.None : SktConvertFormat.Inches);

            double h, v;
            string pFaceName = "Arial";

            dp.engine.SetFont(pFaceName, dp.view.BaseFontPoints, RenderFontStyle.BOLD, 0);

            dp.engine.GetTextSize(pStr, out h, out v);
            double startX = isMetric ? -1700 : -2000;
            PointD pt = new PointD(startX, (int)(-width / 2) + v / 2, 0);
            dp.engine.Text(pStr, pt, h, SK_TEXT_JUSTIFY.SK_TEXT_LEFT);

            // Lines connecting display to room.
            pt = new PointD(startX, 0, 0);
            PointD pt2 = new PointD(startX, (int)(-((width / 2) - (v * 2.0 / 3))), 0);
            dp.engine.Line(pt, pt2);
            pt = new PointD(pt.X, (int)(-((width / 2) + (v * 2.0 / 3))), pt.Z);
            pt2 = new PointD(pt2.X, -width, pt2.Z);
            dp.engine.Line(pt, pt2);

            // Edges of the sheet
            pt = new PointD(startX - 500, 0, pt.Z);
            pt2 = new PointD(startX + 500, 0, pt2.Z);
            dp.engine.Line(pt, pt2);
            pt = new PointD(pt.X, -width, pt.Z);
            pt2 = new PointD(pt2.X, -width, pt2.Z);
            dp.engine.Line(pt, pt2);
        }

        /// <summary>
        /// Collects the document's material group objects whose item type is carpet or vinyl, in
        /// the order ChildrenOfType yields them, and returns the one at materialIndex. It returns
        /// null when the index is past the end. Groups without an item definition are skipped.
        /// </summary>
        public MaterialGroupSketchObject GetMaterialGroupSketchObject(Document pDoc, int materialIndex)
        {
            MaterialGroupSketchObjects materials = new MaterialGroupSketchObjects();
            foreach (MaterialGroupSketchObject childMat in pDoc.ChildrenOfType<MaterialGroupSketchObject>())
            {
                IItemDef2 itemDef = childMat.Group.MaterialItem?.ItemDef;
                if (itemDef != null)
                {
                    if (itemDef.FlooringType == FlooringType.Carpet ||
                        itemDef.FlooringType == FlooringType.Vinyl)
                    {
                        materials.Add(childMat);
                    }
                }
            }

            if (materialIndex >= materials.Count)
                return null;
            return materials[materialIndex];
        }

        /// <summary>
        /// Labels edgePt.X in light blue italic and draws a short leader from the roll edge toward
        /// the text; the caller's pen colour is restored at the end. On top, text sits at y = 2h,
        /// or at 0.1h below the projection top when that is lower. On the bottom, text sits at
        /// -rollWidth - 1.1h and is raised when its lower extent would fall under the projection
        /// bottom.
        /// </summary>
        private void PrintEdgeMmt(Document pDoc, PointD edgePt, DisplayParams dp, bool top, double rollWidth)
        {
            int oldColor = dp.engine.GetPenColor();
            dp.engine.SetPenColor(SysCore.STDCOLOR_LIGHTBLUE);

            bool isMetric = pDoc.GetIsMetric();
            string pStr;
            SktUnitConvert pConvert = new SktUnitConvert(isMetric);

            // Rounding follows the view's measurement rounding, unlike DisplayMeasurement, which
            // fixes its own rounding.
            pConvert.Rounding = SktUnitConvert.GetRoundingFromSKU(dp.view.MsrRounding);
            if (isMetric)
                pStr = pConvert.MakeMetricString(edgePt.X, SktConvertFormat.None);
            else
                pStr = pConvert.MakeEnglishString(edgePt.X, SktConvertFormat.Inches);

            double w, h;
            string pFaceName = "Arial";

            SKT_FONT_SIZE FONT_SIZE = SKT_FONT_SIZE.SKT_LARGE_FONT;
            dp.engine.SetFont(pFaceName, dp.view.GetMsrFontPoints(FONT_SIZE, false), RenderFontStyle.ITALIC, 0);
            dp.engine.GetTextSize(pStr, out w, out h);

            PointD textPoint, linePoint;
            if (top)
            {
                // top
                double textMaxY = dp.view.GetProjTop();
                double textPosY = 2 * h;
                if (textPosY > textMaxY)
                    textPosY = textMaxY - (0.1 * h);

                textPoint = new PointD(edgePt.X, textPosY, 0);
                edgePt = new PointD(edgePt.X, 0, 0);
            }
            else
            {
                // bottom
                double textMinY = dp.view.GetProjBottom();
                double textPosY = -rollWidth - (1.1 * h);
                if (textPosY - h < textMinY)
                    textPosY = textMinY + h + 0.1 * h;

                textPoint = new PointD(edgePt.X, textPosY, 0);
                edgePt = new PointD(edgePt.X, -rollWidth, 0);
            }

            dp.engine.Text(pStr, textPoint, w, SK_TEXT_JUSTIFY.SK_TEXT_LEFT);

            if (top)
            {
                PointD delta = textPoint - edgePt;
                // The leader covers 80% of the gap between the edge and the text's lower extent;
                // e.g. h = 100 with text at y = 200 gives a line from y = 0 to y = 80.
                linePoint = new PointD(edgePt.X, edgePt.Y + (delta.Y - h) * 0.8, 0);
            }
            else
            {
                PointD delta = edgePt - textPoint;
                // delta.Y is the distance from the edge down to the text point, e.g. 1.1h when
                // unclamped, so the line runs from -rollWidth down by 0.88h.
                linePoint = new PointD(edgePt.X, edgePt.Y - delta.Y * 0.8, 0);
            }

            dp.engine.Line(edgePt, linePoint);

            dp.engine.SetPenColor(oldColor);
        }

        /// <summary>
        /// Returns true when the cut's on-roll polygon lies within any hole's on-roll polygon. A
        /// cheap XY bounding-box test is done first, and the full polygon containment test only
        /// when it passes, both with a 1e-6 tolerance. It returns false for null arguments or a
        /// roll without holes.
        /// </summary>
        private bool IsCutInsideHole(MaterialGroup roll, CoveringCut cut)
        {
            if (roll == null || cut == null)
                return false;

            Polygon cutPolyOnRoll = cut.PolyOnRoll();
            BoundingCube cutPolyCube = cutPolyOnRoll.GetBoundingCube();

            int numCuts = roll.GetNumCuts(CoveringCut.CutType.Hole);
            for (int i = 0; i < numCuts; i++)
            {
                CoveringCut holeCut = roll.GetCut(i, CoveringCut.CutType.Hole);

                Polygon holePolyOnRoll = holeCut.PolyOnRoll();
                BoundingCube holePolyCube = holePolyOnRoll.GetBoundingCube();

                if (BoundingCube.IsAInsideBXY(cutPolyCube, holePolyCube, /*dEps*/ 1.0e-6) &&
                    holePolyOnRoll.IsPolyInsidePoly(cutPolyOnRoll,  /*dEps*/   1.0e-6, false, true))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Draws every cut of the given type, and only Fill or Roll types are accepted. Each cut
        /// goes on CUT_LAYER, or CUT_IN_HOLE_LAYER when it lies inside a hole. Stair pieces also
        /// get their in-room polygon in red, then the on-roll polygon is drawn in blue with its
        /// label on CUT_LABEL_LAYER.
        /// </summary>
        private void PrintCuts(Document pDoc, DisplayParams dp, CoveringCut.CutType type,
                               MaterialGroup pMatGroup, bool showEdgeMmts)
        {
            if (dp == null || pMatGroup == null ||
                ((type != CoveringCut.CutType.Fill) && (type != CoveringCut.CutType.Roll)))
                return;

            dp.engine.SetZOrder(CUT_LAYER);

            // Fill colour is set once here and is not changed inside the loop.
            dp.engine.SetFillColor(SysCore.STDCOLOR_WHITE);

            int numCuts = pMatGroup.GetNumCuts(type);
            for (int j = 0; j < numCuts; j++)
            {
                CoveringCut cut = pMatGroup.GetCut(j, type);

                if (IsCutInsideHole(pMatGroup, cut))
                {
                    dp.engine.SetZOrder(CUT_IN_HOLE_LAYER);
                }

                if (cut.IsStairPiece())
                {
                    dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
                    Polygon polyInRoom = new Polygon(cut.PolyInRoom());
                    dp.engine.Polygon(polyInRoom, RenderFillType.RFT_BOTH);
                }

                Polygon polyOnRoll = new Polygon(cut.PolyOnRoll());

                dp.engine.SetPenColor(SysCore.STDCOLOR_BLUE);
                dp.engine.Polygon(polyOnRoll, RenderFillType.RFT_BOTH);

                dp.engine.SetZOrder(CUT_LABEL_LAYER);
                var offsetPt = PointD.Origin;
                CoverFloorDisplay.PlaceCarpetLabelCenteredInPoly(pDoc, polyOnRoll, cut.GetRollCenterPoint(), dp,
                                                                 cut.GetLabelID(), offsetPt, false);

                // Resetting to CUT_LAYER after each label is what returns the next cut to the
                // normal layer when this one was switched to the in-hole layer.
                dp.engine.SetZOrder(CUT_LAYER);

                if (showEdgeMmts)
                {
                    BoundingCube cube = polyOnRoll.GetBoundingCube();
                    // Edge measurements go only on cuts wider than 7620 along X. A cut whose top
                    // lies within 127 of y = 0 gets a top label, otherwise one whose bottom lies
                    // within 127 of -width gets a bottom label. Both use cube.Hi, so the printed X
                    // is the cut's right end.
                    if (cube.DeltaX > 7620.0)
                    {
                        double width = pMatGroup.GetMaterialWidth();
                        if (SktMathExt.EQ(cube.Hi.Y, 0, 127.0))
                        {
                            PrintEdgeMmt(pDoc, cube.Hi, dp, /*top*/ true, width);
                        }
                        else if (SktMathExt.EQ(cube.Lo.Y, -width, 127.0))
                        {
                            PrintEdgeMmt(pDoc, cube.Hi, dp, /*top*/ false, width);
                        }
                    }
                }
            }
        }

        #endregion Methods
    }
}
