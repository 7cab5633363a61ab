/*
 * Provides the shared behavior for doodads whose control points are a polygon supplied by a
 * subclass through GetControlPoints, which every control-point method here calls. Two flags,
 * Invalid and ShowCut, are persisted. The doodad can also hold a list of hole cuts and the
 * tessellated solid pieces that remain after those holes are cut out of the parent's on-roll
 * polygon. SetHoles builds both, CopyFrom and Transform keep them in step with a source object,
 * and PlanDisplay fills the solids instead of outlining the cut. Drawing, bounding extents and
 * proxy selection all depend on ShowCut, and CanSelect always refuses.
 */
using System;

using Sketch.Sys;
using Sketch.Interface.Extras;
using static Sketch.Interface.Extras.SktMath;
using static Sketch.Interface.Extras.SktMathExt;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    /// <summary>
    /// A doodad that is owned by a CoveringCutSketchObject that keeps its definition under material constraints
    /// </summary>
    public abstract class CoveringCutDoodad : EditableDoodad
    {
        /// <summary>
        /// Adds the parent types' IDs first and then this type's, so a subclass that chains through
        /// here ends up with the whole ancestry in one set.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            EditableDoodad.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.CoveringCutDoodad);
        }

        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs ids = new TypeIDs();
            AddToTypeIDs(ids);
            return ids;
        }

        protected CoveringCutDoodad(ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs)
            : base(container, objType, objID, typeIDs)
        {
            Construct();
        }
        /// <summary>
        /// Starts with no holes; _solids is not set here and keeps its default of null until
        /// SetHoles, CopyFrom or Transform assigns it.
        /// </summary>
        void Construct()
        {
            _invalid = false;
            _showCut = false;
            _holes = null;
        }

        #region Class Properties
        /// <summary>
        /// Set by validation in subclasses and persisted; when true, PlanDisplay draws with a red
        /// pen instead of blue.
        /// </summary>
        public bool Invalid
        {
            get { return _invalid; }
            set { _invalid = value; }
        }
        /// <summary>
        /// Controls drawing, bounding-cube extents and proxy selection, and is persisted together
        /// with Invalid.
        /// </summary>
        public bool ShowCut
        {
            get { return _showCut; }
            set { _showCut = value; }
        }
        /// <summary>
        /// Null rather than empty when no hole qualifies; PlanDisplay uses that null test to choose
        /// between filling the solids and drawing only an outline.
        /// </summary>
        public CoveringCutSketchObjects Holes
        {
            get { return _holes; }
        }
        #endregion

        #region Control Point Methods
        /// <summary>
        /// Uses an as-cast, so the result is null if GetControlPoints returns a GeomD that is not a
        /// Polygon.
        /// </summary>
        public override Polygon GetControlPointsAsPoly()
        {
            return GetControlPoints() as Polygon;
        }
        public override int GetNumControlPoints()
        {
            return GetControlPoints().Count;
        }
        /// <summary>
        /// The mutating control-point methods edit whatever GetControlPoints returns and report
        /// true without checking anything. Whether the edit lasts depends on the subclass: one that
        /// returns a freshly made polygon loses the change.
        /// </summary>
        public override bool AddControlPoint(PointD newPoint)
        {
            GetControlPoints().AddPoint(newPoint);
            return true;
        }
        public override PointD GetControlPoint(int index)
        {
            return GetControlPoints().GetPoint(index);
        }
        public override bool SetControlPoint(int index, PointD newPoint)
        {
            GetControlPoints().SetPoint(index, newPoint);
            return true;
        }
        public override bool InsertControlPoint(int index, PointD newPoint)
        {
            GetControlPoints().InsertPoint(index, newPoint);
            return true;
        }
        public override bool RemoveControlPoint(int index)
        {
            GetControlPoints().RemovePoint(index);
            return true;
        }
        public override void ClearControlPoints()
        {
            GetControlPoints().Clear();
        }
        public override LineSeg GetEdge(int index)
        {
            return GetControlPoints().GetSide(index);
        }
        /// <summary>
        /// The unsigned index is cast to int before it is passed to the polygon.
        /// </summary>
        public override PointD GetEdgeVector(uint index)
        {
            return GetControlPoints().GetSideNonNormalizedVector((int)index);
        }
        public override int CircIndex(int index)
        {
            return GetControlPoints().CircIndex(index);
        }
        public override PointD CircGetControlPoint(int index)
        {
            return GetControlPoints().CircGetPoint(index);
        }
        public override bool CircSetControlPoint(int index, PointD newPoint)
        {
            GetControlPoints().CircSetPoint(index, newPoint);
            return true;
        }
        public override void Reverse()
        {
            GetControlPoints().Reverse();
        }
        #endregion

        public override void SetZs(double zVal)
        {
        }
        public override void ProjectZToPlane(PlaneEq eq)
        {
        }
        /// <summary>
        /// Copies the control points into the caller's polygon and reports success even when there
        /// are none.
        /// </summary>
        public override bool GetBoundaryPolygon(Polygon poly)
        {
            GeomD pts = GetControlPoints();
            poly.Set(pts);
            return true;
        }

        /// <summary>
        /// Clears the Dirty flag and reports OK without recomputing any geometry.
        /// </summary>
        public override Result ShapeChanged()
        {
            Dirty = false;
            return new Result(ResultCodes.RC_OK, "");
        }
        public override Result BoundaryChanged()
        {
            return new Result(ResultCodes.RC_OK, "");
        }
        /// <summary>
        /// Fails if the base copy fails or the source is not a covering-cut doodad. Holes are
        /// cloned with their IDs kept, so the ID matching in Transform still pairs them with the
        /// source's holes. Solids are deep-copied only when the source has at least one hole;
        /// otherwise both lists end up null.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, pFixup, pPath)) return false;
            if (!srcObj.IsA(TypeID.CoveringCutDoodad)) return false;

            CoveringCutDoodad ccdSrc = (CoveringCutDoodad)srcObj;
            _invalid = ccdSrc._invalid;
            _showCut = ccdSrc._showCut;

            _holes = null;
            _solids = null;
            if (ccdSrc._holes != null && ccdSrc._holes.Count > 0)
            {
                _holes = new CoveringCutSketchObjects(ccdSrc._holes.Count);
                foreach (CoveringCutSketchObject cut in ccdSrc._holes)
                {
                    CoveringCutSketchObject copiedCut = cut.CloneKeepIDs<CoveringCutSketchObject>();
                    _holes.Add(copiedCut);
                }

                if (ccdSrc._solids != null)
                {
                    _solids = new Polygons();
                    ccdSrc._solids.ForEach(solid => _solids.Add(new Polygon(solid)));
                }
            }

            return true;
        }
        /// <summary>
        /// Only the two flags are stored, so the hole and solid data are not read here. Each flag
        /// is set to false before reading, so it stays false if the stream does not assign it.
        /// </summary>
        public override bool Read(InStream stream)
        {
            if (!base.Read(stream)) return false;

            _invalid = false;
            stream.ReadBool(SketchTag.ATTR_SKT_FN_COVERING_CUT_DOODAD_INVALID, ref _invalid);

            _showCut = false;
            stream.ReadBool(SketchTag.ATTR_SKT_FN_COVERING_CUT_DOODAD_SHOW_CUT, ref _showCut);

            return true;
        }
        /// <summary>
        /// Mirrors Read: the two flags follow the base data.
        /// </summary>
        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_COVERING_CUT_DOODAD_INVALID, _invalid);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_COVERING_CUT_DOODAD_SHOW_CUT, _showCut);
        }
        /// <summary>
        /// A hidden cut reports an empty cube, so it adds nothing to the extents.
        /// </summary>
        public override BoundingCube GetBoundingCube(DisplayParams dp)
        {
            if (_showCut)
                return GetControlPoints().GetBoundingCube();
            else
                return BoundingCube.Empty;
        }
        /// <summary>
        /// The proxy methods below provide the hit tests instead.
        /// </summary>
        public override bool CanSelect(DisplayParams dp)
        {
            return false;
        }
        /// <summary>
        /// When the source is another covering-cut doodad, the holes and solids are first refreshed
        /// from it, and only then is the transform applied before the base transform runs. Each
        /// local hole whose ID matches a source hole receives copies of that hole's on-roll and
        /// in-room polygons, and the solids are replaced with copies. Example: a source with holes
        /// 5 and 9 and a local list holding only hole 5 updates hole 5; hole 9 is not added.
        /// </summary>
        public override void Transform(Transform transform, Base pSource)
        {
            if (pSource != null && pSource.IsA(TypeID.CoveringCutDoodad))
            {
                CoveringCutDoodad ccdSrc = (CoveringCutDoodad)pSource;

                // the source is newer (has the updated hole definitions), copy the hole data from the source object
                if (ccdSrc._holes != null)
                {
                    if (_holes != null)
                    {
                        foreach (CoveringCutSketchObject srcHole in ccdSrc._holes)
                        {
                            foreach (CoveringCutSketchObject dstHole in _holes)
                            {
                                if (dstHole.ID == srcHole.ID)
                                {
                                    dstHole.Cut._polyOnRoll = new Polygon(srcHole.Cut._polyOnRoll);
                                    dstHole.Cut._polyInRoom = new Polygon(srcHole.Cut._polyInRoom);
                                }
                            }
                        }
                    }

                    if (ccdSrc._solids != null)
                    {
                        _solids = new Polygons();
                        ccdSrc._solids.ForEach(solid =>  _solids.Add(new Polygon(solid)));
                    }
                }
                else
                {
                    // A source with no holes clears the local list, which also skips the transform
                    // of holes and solids below.
                    _holes = null;
                }
            }
            if (_holes != null)
            {
                foreach (CoveringCutSketchObject hole in _holes)
                {
                    // Only the on-roll polygon of each hole is transformed; the in-room polygons
                    // keep their coordinates.
                    hole.Cut._polyOnRoll.Transform(transform);
                }
                if (_solids != null)
                {
                    _solids.Transform(transform);
                }
            }

            base.Transform(transform, pSource);
        }

        /// <summary>
        /// Does nothing unless ShowCut is set. With holes, the full cut polygon is filled at Z
        /// order 3 and each solid piece is filled at Z order 2; without holes the cut is only
        /// outlined. A label built from the parent cut's label ID is then drawn near the centroid.
        /// The caller's fill alpha and line width are restored at the end, but the pen, fill color,
        /// font and Z order set here are not.
        /// </summary>
        public override void PlanDisplay(DisplayParams dp)
        {
            if (_showCut)
            {
                int prevFillAlpha = dp.engine.GetFillAlpha();
                double prevLineWidth = dp.engine.GetLineWidth();

                dp.engine.SetZOrder(2);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                dp.engine.SetPenColor(Invalid ? SysCore.STDCOLOR_RED : SysCore.STDCOLOR_BLUE);
                bool highlightCut = SktMath.IsFlagOn(dp.dispFlags, 32u);
                dp.engine.SetLineWidth(highlightCut ? 2 : 1);

                // With no parent, the cut counts as unselected and is filled white.
                bool isSelected = Parent != null && dp.view.IsObjSelected(Parent.ID);
                dp.engine.SetFillColor(isSelected ? SysCore.STDCOLOR_LIGHTBLUE : SysCore.STDCOLOR_WHITE);
                dp.engine.SetFillStyle(RenderFillStyle.RFS_SOLID);
                dp.engine.SetFillAlpha(255);

                Polygon p = GetControlPointsAsPoly();
                PointD normal;
                if (Holes != null)
                {
                    dp.engine.SetZOrder(3);
                    normal = p.GetSurfaceNormal();
                    dp.engine.Polygon(p, normal, RenderFillType.RFT_FILL);

                    dp.engine.SetZOrder(2);
                    if (_solids != null)
                    {
                        foreach (Polygon sp in _solids)
                        {
                            normal = sp.GetSurfaceNormal();
                            dp.engine.Polygon(sp, normal, RenderFillType.RFT_FILL);
                        }
                    }
                }
                else
                {
                    normal = p.GetSurfaceNormal();
                    dp.engine.Polygon(p, normal, RenderFillType.RFT_OUTLINE);
                }

                RenderFillType curDrawingProps;
                // Setting red after StandardSetDrawProps means any pen color that call chose is
                // overridden for invalid cuts.
                StandardSetDrawProps(dp, DrawingProps.SELECTED, out curDrawingProps);
                if (Invalid)
                    dp.engine.SetPenColor(SysCore.STDCOLOR_RED);

                CoveringCutSketchObject ccso = Parent as CoveringCutSketchObject;
                if (ccso != null && ccso.Cut != null)
                {
                    // The label has to fit within half the polygon's bounding width and half its
                    // height.
                    BoundingCube bc = p.GetBoundingCube();
                    double cutHeight = bc.DeltaY * 0.5;
                    double cutWidth = bc.DeltaX * 0.5;

                    // Tries 12, 10, 8 and then 6 points, and keeps the first size whose text is
                    // strictly smaller than both limits. If none fits, the 6-point font and its
                    // measured size are used anyway. Example: a box 100 wide and 40 tall gives
                    // limits of 50 and 20; if 12-point text measures 60 by 18, it is too wide, and
                    // 10-point text measuring 48 by 15 is chosen.
                    int[] cutTextPoints = { 12, 10, 8, 6 };
                    double width = 0;
                    double height = 0;
                        
                    string cutText = Base26.ConvertFrom(ccso.Cut.GetLabelID());
                    for (int i = 0; i < cutTextPoints.Length; i++)
                    {
                        dp.engine.SetFont("Arial", cutTextPoints[i], RenderFontStyle.BOLD, 0);
                        dp.engine.GetTextSize(cutText, out width, out height);

                        if (SktMathExt.LT(height, cutHeight) && SktMathExt.LT(width, cutWidth))
                            break;
                    }

                    // Raises the anchor above the centroid by half the text height measured for
                    // the chosen font size.
                    PointD cut = p.GetCentroidXY();
                    cut = new PointD(cut.X, cut.Y + height * 0.5, cut.Z);
                    dp.engine.Text(cutText, cut, width, SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
                }

                dp.engine.SetFillAlpha(prevFillAlpha);
                dp.engine.SetLineWidth(prevLineWidth);
            }
        }

        protected override void PointRemoved(int a)
        {
        }
        protected override void PointInserted(int a)
        {
        }
        /// <summary>
        /// Proxy selection is offered only while the cut is shown.
        /// </summary>
        public bool CanSelectProxy(DisplayParams dp)
        {
            return _showCut;
        }
        /// <summary>
        /// Hit test of a point against the control polygon: 0 for a miss, 2 for a hit.
        /// </summary>
        public int PlanSelectProxy(DisplayParams dp, PointD pt)
        {
            if (!GetControlPointsAsPoly().IsPtInside(pt))
                return 0;
            return 2;
        }
        /// <summary>
        /// Rectangle variant: an empty polygon or no overlap gives 0, and any overlap gives 2.
        /// </summary>
        public int PlanSelectProxy(DisplayParams dp, Rect rect)
        {
            Polygon poly = GetControlPointsAsPoly();
            if (poly.Count == 0) return 0;
            if (!rect.Overlap(poly)) return 0;
            return 2;
        }

        /// <summary>
        /// Draws only the short label converted from count, at centerPoint plus offset. It returns
        /// a longer form with the polygon's bounding height and width appended, in meters for a
        /// metric document or feet and inches rounded to sixteenths otherwise. The dimensions are
        /// appended only when both strings are non-empty.
        /// </summary>
        public string PlaceCarpetLabelCenteredInPoly(Document pDoc, Polygon polyToDrawLabelOn, PointD centerPoint, DisplayParams dp, int count, PointD offset, bool roomCut)
        {
            PointD ptLabel = centerPoint + offset;

            string carpetLabel = Base26.ConvertFrom(count);
            string labelOut = carpetLabel;
            BoundingCube bc = polyToDrawLabelOn.GetBoundingCube();
            double width = bc.DeltaX;
            double height = bc.DeltaY;

            bool metric = pDoc.GetIsMetric();
            SktUnitConvert unitConvert = new SktUnitConvert(metric) { Rounding = SktInchRoundingEnum.Sixteenth };
            SktConvertFormat convertFormat = metric ? SktConvertFormat.Meters : SktConvertFormat.FtInch;

            string strWidth = unitConvert.MakeEnglishString(width, convertFormat);
            string strHeight = unitConvert.MakeEnglishString(height, convertFormat);
            if (strWidth.Length > 0 && strHeight.Length > 0)
            {
                carpetLabel = carpetLabel + " = " + strHeight + " X " + strWidth;
            }

            int fontHeight;
            string fontFace = "Arial";
            SKT_FONT_SIZE fontSize = SKT_FONT_SIZE.SKT_NORMAL_FONT;
            // The box height is truncated to an integer before the comparison, and a value below
            // 1524 switches to the tiny font.
            if ((int)height < 1524)
                fontSize = SKT_FONT_SIZE.SKT_TINY_FONT;
            fontHeight = dp.view.GetFontPoints(fontSize, false);
            dp.engine.SetFont(fontFace, fontHeight, RenderFontStyle.BOLD, 0.0);
            double widthOfText, heightOfText;
            dp.engine.GetTextSize(labelOut, out widthOfText, out heightOfText);
            // The text is anchored half its height above the target point, with left
            // justification.
            ptLabel = new PointD(ptLabel.X, ptLabel.Y + heightOfText * 0.5, ptLabel.Z);
            dp.engine.Text(labelOut, ptLabel, widthOfText, SK_TEXT_JUSTIFY.SK_TEXT_LEFT);

            return carpetLabel;
        }
        /// <summary>
        /// Rebuilds the hole list and the solids from scratch. Both stay null when holeCuts is
        /// null, when the parent is not a CoveringCutSketchObject, or when no candidate qualifies.
        /// A candidate qualifies when MaterialGroup.IsHoleOverlappingButNotCoveringCut accepts it
        /// against the parent's cut and it is not the parent itself. The cut objects are kept as
        /// they are, whereas CopyFrom stores clones.
        /// </summary>
        public void SetHoles(CoveringCutSketchObjects holeCuts)
        {
            _holes = null;
            _solids = null;
            if (holeCuts == null) return;

            CoveringCutSketchObject ccso = Parent as CoveringCutSketchObject;
            if (ccso == null) return;
            CoveringCut cc = ccso.Cut;

            Polygon outer = cc._polyOnRoll;
            BoundingCube outerBC = outer.GetBoundingCube();

            Polygons holes = null;

            foreach (CoveringCutSketchObject cutHole in holeCuts)
            {
                CoveringCut ch = cutHole.Cut;
                if (MaterialGroup.IsHoleOverlappingButNotCoveringCut(cc, ch))
                {
                    if (ccso.ID != cutHole.ID)
                    {
                        if (_holes == null)
                            _holes = new CoveringCutSketchObjects();

                        if (holes == null)
                            holes = new Polygons();

                        _holes.Add(cutHole);
                        // The hole's polygon is copied before being flattened to Z = 0, so the
                        // hole cut's own polygon is not changed.
                        Polygon holePoly = new Polygon(cutHole.Cut._polyOnRoll);
                        holePoly.SetZs(0);
                        holes.Add(holePoly);
                    }
                }
            }

            if (holes != null)
            {
                // The outer polygon is copied and flattened only when its box has a nonzero Z, so
                // the parent cut's polygon is not modified here.
                if (!SktMathExt.EQ0(outerBC.Hi.Z) || !SktMathExt.EQ0(outerBC.Lo.Z))
                {
                    outer = new Polygon(outer);
                    outer.SetZs(0);
                }

                // use the polyUnion logic to let any holes that overlap become one hole instead of being disjoint
                for (int i = 0; i < holes.Count; i++)
                {
                    Polygon poly1 = holes[i];
                    for (int j = i + 1; j < holes.Count; j++)
                    {
                        Polygon poly2 = holes[j];
                        Polygon unionPolygon = new Polygon();
                        if (poly1.UnionXY(poly2, unionPolygon))
                        {
                            // poly1 into poly2 happen, remove both and add the union poly1
                            holes.RemoveAt(j);
                            // Index j is removed before i because j is greater than i, so removing
                            // j first leaves i pointing at the same polygon. Setting i to -1
                            // restarts the scan at 0 after the loop increment. Each union shrinks
                            // the list by one, so the loop ends. Example: holes [A, B, C] with A
                            // and B overlapping become [C, AB], and the scan then repeats over
                            // those two.
                            holes.RemoveAt(i);
                            holes.Add(unionPolygon);
                            i = -1;
                            break; // j loop now with a trashed poly2 (we deleted it), so break it
                        }
                    }
                }

                // Tessellates the outer polygon minus the merged holes with a tolerance of 0.001;
                // PlanDisplay fills the resulting pieces and IsPolyInHole tests against them.
                _solids = PolygonTriangulator.TesselatePolyWithHoles(outer, holes, 0.001);
            }
        }

        /// <summary>
        /// Returns true only when poly lies inside the parent cut's on-roll polygon and IntersectXY
        /// reports no intersection with any solid piece. Containment is checked with a bounding-box
        /// test first, then the full polygon test. A missing hole list, solids, argument or parent
        /// gives false. The loop variable is named hole, but it iterates _solids.
        /// </summary>
        public bool IsPolyInHole(Polygon poly)
        {
            if (_holes == null || _solids == null || poly == null || Parent == null) return false;

            // make sure the points are all inside the covering cut
            CoveringCutSketchObject ccso = Parent as CoveringCutSketchObject;
            if (ccso == null) return false;

            Polygon outer = ccso.Cut._polyOnRoll;
            BoundingCube outerBC = outer.GetBoundingCube();
            BoundingCube polyBC = poly.GetBoundingCube();
            if (!BoundingCube.IsAInsideBXY(ref polyBC, ref outerBC, SktMath.DBL_EPSILON))
                return false;

            if (!outer.IsPolyInsidePoly(poly, SktMath.DBL_EPSILON, true, true))
                return false;

            // now make sure it is not inside of any hole
            foreach (Polygon hole in _solids)
            {
                if (hole.IntersectXY(poly))
                    return false;
            }

            return true;
        }

        #region Data Members
        protected bool _invalid;
        protected bool _showCut;
        /// <summary>
        /// Hole cuts accepted by SetHoles, or clones made by CopyFrom.
        /// </summary>
        protected CoveringCutSketchObjects _holes;
        /// <summary>
        /// Pieces of the parent's on-roll polygon minus the merged holes; assigned only while holes
        /// exist, except that Transform copies them from a source that has holes.
        /// </summary>
        protected Polygons _solids;
        #endregion
    }
}
