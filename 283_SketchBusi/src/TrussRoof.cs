/*
 * Lays out roof trusses on a copy of a roof and turns them into framing items, linear-length
 * material totals and sheathing area for an estimate. GenerateTrusses does the work. RoofSetup
 * copies the roof and resets per-roof state. A line perpendicular to one outer-rectangle side is
 * then stepped across the roof at the framing centers, and each step's face crossings become one
 * truss's top chords. Hip roofs then get end, corner and side jacks, measured against the girder
 * and jack trusses already in _trusses; trusses are clipped by overbuild brushes and the
 * understructure polygon, given bottom chords and webbing, and summed by slope group into
 * _materialAndLabor. Execute turns those totals and SheathingArea into take-off items; the totals
 * keep adding up across GenerateTrusses calls until RemovedGeneratedItems sets them back to zero.
 */
using System;
using System.Collections.Generic;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    [Serializable]
    public class TrussRoof : FrameBase, ITrussFramer, IFramer, IAlgorithm
    {
        #region Public Constants

        /// <summary>
        /// Tolerance passed to the CSG intersection when DoOverbuild clips top chords against
        /// overbuild brushes.
        /// </summary>
        public const double OVERLAP_EPSILON = 0.5;

        /// <summary>
        /// Cap on the hip setback beyond the overhang: GetIntersectInfo clamps a longer computed
        /// setback to overhang + HIPSETBACK and marks that hip as non-terminal.
        /// </summary>
        public const double HIPSETBACK = 12192.0;
        /// <summary>
        /// Upper bound on a top-chord web panel: a 30000-long top-chord piece gets
        /// ceil(30000/13716) = 3 equal panels of 10000.
        /// </summary>
        public const double TOP_PANEL_LENGTH = 13716.0;
        /// <summary>
        /// Upper bound on a bottom-chord web panel: a 40000 gap between bottom points gets
        /// ceil(40000/18288) = 3 panels of about 13333.3.
        /// </summary>
        public const double BOTTOM_PANEL_LENGTH = 18288.0;

        #endregion Public Constants

        #region Private Constants

        /// <summary>
        /// Tolerance for t comparisons in GetClosestPointByT and for the slope margin when
        /// SetCodeAndDesc picks a price-list item.
        /// </summary>
        private const double SLOPE_EPSILON = 0.01;

        /// <summary>
        /// Slope value per US slope code; SetCodeAndDesc uses the entry for a material index as the
        /// least MaxTrussSlope an acceptable price-list item must reach.
        /// </summary>
        private const double SLOPE_3_12_US = 14.036;
        private const double SLOPE_4_12_US = 18.435;
        private const double SLOPE_6_12_US = 26.565;
        private const double SLOPE_8_12_US = 33.690;
        private const double SLOPE_10_12_US = 39.806;
        private const double SLOPE_12_12_US = 45.000;

        /// <summary>
        /// Metric counterparts for slope positions 0 to 3; positions 4 and 5 fall back to the US
        /// tables in SetCodeAndDesc.
        /// </summary>
        private const double SLOPE_22_DEG_UK = 22.0;
        private const double SLOPE_34_DEG_UK = 34.0;
        private const double SLOPE_40_DEG_UK = 40.0;
        private const double SLOPE_45_DEG_UK = 45.0;

        /// <summary>
        /// Each material group covers six consecutive TRUSS_FRAMING_MATERIAL_LABOR values, one per
        /// slope bucket, so index / 6 gives the group and index % 6 the slope position.
        /// </summary>
        private const int SLOPES_PER_GROUP = 6;

        #endregion Private Constants

        #region Public Methods

        /// <summary>
        /// Starts with zero centers, no roof and every material total at zero; the per-roof fields
        /// are filled in later by GenerateTrusses.
        /// </summary>
        public TrussRoof(IHost host, bool isMetric) : base(host, isMetric)
        {
            _centers = 0.0;
            _pRoof = null;
            _hipSetbackDistC = 0.0;
            _hipSetbackDistD = 0.0;
            _terminalHipC = false;
            _terminalHipD = false;
            _frameClipperTruss = new CSG();
            _outerRect = new Polygon();
            // Sized to the enum count, so any TRUSS_FRAMING_MATERIAL_LABOR value cast to int is a
            // valid index.
            _materialAndLabor = new double[(int) TRUSS_FRAMING_MATERIAL_LABOR.TFML_COUNT];
            SheathingArea = new Dictionary<String, double>();

            for (int i = 0; i < (int) TRUSS_FRAMING_MATERIAL_LABOR.TFML_COUNT; ++i)
            {
                _materialAndLabor[i] = 0.0;
            }
        }

        /// <summary>
        /// Reads the totals left by earlier GenerateTrusses calls; if there were none, no material
        /// items are produced. Items are added to the estimate only when generateItems is set,
        /// under the level's group.
        /// </summary>
        public override bool Execute(Level pLevel, bool generateItems)
        {
            _pLevel = pLevel;
            ProduceTakeOffItems(pLevel.ID);

            if (generateItems)
            {
                AddItemsToEstimate(AlgorithmType.RoofTrussFraming, _pLevel.GrpID);
            }

            return true;
        }

        public void ProduceTakeOffItems(SktID levelID)
        {
            // Rebuilt from scratch on each call, while _materialAndLabor itself is left as it is.
            _materials = new TakeOffItemCollection();

            for (var i = 0; i < (int) TRUSS_FRAMING_MATERIAL_LABOR.TFML_COUNT; i++)
            {
                // Only indices with a positive total become items, each measured in LF and tied to
                // levelID.
                if (_materialAndLabor[i].DoubleGT(0.0))
                {
                    SetCodeAndDesc((TRUSS_FRAMING_MATERIAL_LABOR) i, out string code, out string desc);

                    var item = new TakeOffItem(_isMetric)
                    {
                        Code = code,
                        Desc = desc,
                        Qty = _materialAndLabor[i],
                        Unit = TakeOffItemUnit.LF,
                        IsLabor = false,
                        LinIDs = "",
                        ObjectID = levelID
                    };

                    _materials.Add(item);
                }
            }

            // Sheathing items join the truss items before Collate runs on the whole collection.
            AddSheathingItems(SheathingArea);
            _materials.Collate();
        }

        /// <summary>
        /// Adds every generated framing item, whatever level its object belongs to.
        /// </summary>
        public void GetTrussFramingItems(FramingItems framingItems)
        {
            framingItems.AddRange(_trussItems);
        }

        public void GetTrussFramingItems(Level pLevel, FramingItems framingItems)
        {
            // Keeps only items whose ObjectID names an object on pLevel.
            foreach (FramingItem framingItem in _trussItems)
            {
                if (pLevel.ObjectWithIDExists(framingItem.ObjectID))
                {
                    framingItems.Add(framingItem);
                }
            }
        }

        public void RemovedGeneratedItems(Level pLevel)
        {
            // SktID.None is not valid, so this removes the items of every object on the level.
            RemovedGeneratedItems(pLevel, SktID.None);
        }

        /// <summary>
        /// Removes framing items whose object exists on pLevel, only those for objID when objID is
        /// valid. It then zeroes all material totals, the sheathing areas and the take-off list
        /// whatever objID is.
        /// </summary>
        public void RemovedGeneratedItems(Level pLevel, SktID objID)
        {
            for (var i = 0; i < _trussItems.Count; i++)
            {
                SktID itemID = _trussItems[i].ObjectID;

                if (!objID.IsValid() || itemID == objID)
                {
                    if (pLevel.ObjectWithIDExists(itemID))
                    {
                        _trussItems.RemoveAt(i);
                        // Stepping i back makes the loop look at the element that slid into the
                        // removed slot.
                        --i;
                    }
                }
            }

            for (var i = 0; i < (int) TRUSS_FRAMING_MATERIAL_LABOR.TFML_COUNT; ++i)
            {
                _materialAndLabor[i] = 0.0;
            }

            SheathingArea.Clear();
            _materials.Clear();
        }

        /// <summary>
        /// Saltbox and Shed roofs get no trusses. Otherwise the main sweep is built, hip jacks are
        /// added, each truss is filtered and completed, and the results are appended to _trussItems
        /// and _materialAndLabor without replacing what is already there.
        /// </summary>
        public void GenerateTrusses(StdRoof2 pRoof, StdRoof2s overlappingRoofs)
        {
            if (pRoof.RoofType == RoofType.Saltbox ||
                pRoof.RoofType == RoofType.Shed)
            {
                return;
            }

            // Must run first: it replaces _pRoof with the copied roof that the rest of this method
            // reads.
            RoofSetup(pRoof, overlappingRoofs);

            var roofType = _pRoof.RoofType;

            SetDefaultRoofSlope(pRoof);

            // Half hips sweep from the HipC side and other roofs from side B; the sweep line
            // starts perpendicular to that outer-rect side.
            int side = _pRoof.IsHalfHip ? (int) Roof2.Side.HipC : (int) Roof2.Side.B;
            bool setback = (roofType == RoofType.Hip ||
                            roofType == RoofType.HIP_WIDTH_EQUALS_LENGTH);
            // pivotEnd0 is false only on a setback roof whose end 1 is a hip and whose end 0 is
            // not, so the sweep then starts from end 1.
            bool pivotEnd0 = !(_pRoof.IsHipEnd(1) && !_pRoof.IsHipEnd(0)) ||
                             !setback;

            GetIntersectInfo(side, setback, out var pIntersectLine, out var trussOffset, pivotEnd0);

            double roofDimension;

            // With hip setbacks, the sweep covers the outer length (width for half hips) minus
            // both setbacks and the overhang at any non-hip end; a 20000 length with both ends
            // hipped and 5000 setbacks leaves 10000. Without setbacks the understructure extent is
            // used.
            if (_hipSetbackDistC != 0.0 || _hipSetbackDistD != 0.0)
            {
                roofDimension = _pRoof.IsHalfHip ? GetRoofWidth(false) : GetRoofLength(false);
                roofDimension -= (_hipSetbackDistC + _hipSetbackDistD);

                if (!_pRoof.IsHipEnd(0))
                {
                    roofDimension -= _pRoof.GetOverhangForSide(Roof2.Side.A);
                }

                if (!_pRoof.IsHipEnd(1))
                {
                    roofDimension -= _pRoof.GetOverhangForSide(Roof2.Side.HipC);
                }
            }
            else
            {
                roofDimension = _pRoof.IsHalfHip ? GetRoofWidth(true) : GetRoofLength(true);
            }

            // One line per center plus one: 10000 at 600 centers gives ceil(16.67) + 1 = 18 lines
            // and a leftover centersAdjust of |10000 - 16 * 600| = 400.
            int numLines = (int) Math.Ceiling(roofDimension / _centers) + 1;
            double centersAdjust = Math.Abs(roofDimension - ((int) (roofDimension / _centers) * _centers));
            var centersAdjusted = false;

            for (var i = 0; i < numLines; i++)
            {
                var intersectPoints = new List<INTERSECT_POINT>();
                
                // Each face gives at most its two extreme crossings (see GetIntersectPoints);
                // merged and sorted by t, they form the truss profile across the roof.
                int numFaces = _pRoof.GetFaces().Count;

                for (var j = 0; j < numFaces; ++j)
                {
                    var subtypesIntersectPoints = new List<INTERSECT_POINT>();
                    GetIntersectPoints(_pRoof.GetFaces()[j], pIntersectLine, subtypesIntersectPoints);
                    intersectPoints.AddRange(subtypesIntersectPoints);
                }

                intersectPoints.Sort(SortTrussIntersectPointsByT);

                if (intersectPoints.Count != 0)
                {
                    var pTruss = new ROOF_TRUSS();
                    GenerateTrussTopChords(pTruss, intersectPoints);

                    if (pTruss.topChords.Count != 0) // Can happen with overbuild
                    {
                        // On setback roofs the first and last lines become HIP_GIRDER trusses,
                        // which the hip jacks later measure their lengths to.
                        if (setback)
                        {
                            if (i == 0 || i == numLines - 1)
                            {
                                uint announce = (uint) pTruss.flags;
                                SktMath.SetFlag(ref announce, (uint) TrussFlags.HIP_GIRDER);
                                pTruss.flags = (TrussFlags) announce;
                            }
                        }

                        _trusses.Add(pTruss);
                    }

                    var newTrussOffset = trussOffset;

                    if (centersAdjust != 0.0 && !centersAdjusted && i >= numLines / 2)
                    {
                        newTrussOffset = newTrussOffset.ScaledVector(centersAdjust);
                        centersAdjusted = true;
                    }

                    pIntersectLine = pIntersectLine.Translate(newTrussOffset);
                }
            }

            // Runs after the main sweep because the jacks measure to the HIP_GIRDER trusses
            // flagged above.
            if (setback)
            {
                DoHipJacks();
            }

            bool hasOverbuild = _overbuildRoofs.Count > 0;            

            for (var i = 0; i < _trusses.Count; i++)
            {
                ROOF_TRUSS pTruss = _trusses[i];

                // && binds tighter than ||: a truss is dropped when overbuild clipping leaves it
                // no top chords, or when its overall top span misses the understructure polygon.
                // DoOverbuild also trims chords in place and may set OVERBUILD.
                if (hasOverbuild && !DoOverbuild(pTruss) || !TopChordIntersectUnderPoly(pTruss))
                {
                    _trusses.RemoveAt(i);
                    --i;
                    continue;
                }

                // Jack trusses are left out because CreateHipJack and DoCornerJacks already gave
                // them their bottom chords and webs.
                bool createBottomChord =

                    !((uint) pTruss.flags).IsFlagOn((uint) TrussFlags.HIP_END_JACK) &&
                    !((uint) pTruss.flags).IsFlagOn((uint) TrussFlags.HIP_SIDE_JACK) &&
                    !((uint) pTruss.flags).IsFlagOn((uint) TrussFlags.HIP_CORNER_STEP_DOWN_JACK) &&
                    !((uint) pTruss.flags).IsFlagOn((uint) TrussFlags.HIP_CORNER_TERMINAL_JACK);

                if (createBottomChord)
                {
                    DoBottomChords(pTruss);
                    DoTrussWebbing(pTruss);
                } else if (((uint) pTruss.flags).IsFlagOn((uint) TrussFlags.OVERBUILD))
                {
                // Reached only by jacks that carry OVERBUILD; their bottom chords are removed.
                pTruss.bottomChords.Clear();
                }
            }

            // Framing items and material totals read the finished chords; ProduceSheathing reads
            // the source roof pRoof, not the copy.
            CreateFramingItems();
            CreateMaterialLaborItems();
            ProduceSheathing(pRoof);
        }

        /// <summary>
        /// Only shear-assembly roofs produce sheathing. Every subface polygon of every face is
        /// summed under the sheathing name, divided by a divisor that depends on the measuring
        /// system; a metric area of 50000000 adds 2.0.
        /// </summary>
        void ProduceSheathing(StdRoof2 pRoof)
        {
            if (pRoof.RoofFramingType != RoofConstruction.SHEAR_ASSEMBLY)
            {
                return;
            }

            // An empty sheathing or the "NONE_OPTION" value clears every sheathing total,
            // including those from earlier roofs.
            if (pRoof.Sheathing == "NONE_OPTION" || String.IsNullOrEmpty(pRoof.Sheathing))
            {
                SheathingArea.Clear();
                return;
            }

            List<Roof2.Face> faces = pRoof.GetFaces();
            int faceCount = faces.Count;

            for (int j = 0; j < faceCount; j++)
            {
                List<Roof2.SubFace> subFaces = faces[j].GetSubfaces();

                for (int i = 0; i < subFaces.Count; i++)
                {
                    var area = new Polygon(subFaces[i].poly).Area() / (this._isMetric ? 25000000.0 : 2322576.0);

                    // Later roofs with the same sheathing name add into the same entry.
                    if (!SheathingArea.ContainsKey(pRoof.Sheathing))
                    {
                        SheathingArea.Add(pRoof.Sheathing, 0.0);
                    }

                    SheathingArea[pRoof.Sheathing] += area;
                }
            }
        }

        /// <summary>
        /// _slope becomes the bucket of the flattest of side B, side HipD on gable and hip roofs,
        /// and each hipped end (side A for end 0, HipC for end 1). CreateMaterialLaborItems never
        /// prices a truss below this bucket.
        /// </summary>
        void SetDefaultRoofSlope(StdRoof2 pRoof)
        {
            double slope = pRoof.CalcSlope((int) Roof2.Side.B);

            if (pRoof.RoofType == RoofType.Gable ||
                pRoof.RoofType == RoofType.Hip)
            {
                double west = pRoof.CalcSlope((int) Roof2.Side.HipD);

                if (west < slope)
                {
                    slope = west;
                }
            }

            for (var i = 0; i < 2; ++i)
            {
                if (pRoof.IsHipEnd(i))
                {
                    double endSlope =pRoof.GetHipEndSlope(i == 0 ? Roof2.Side.A : Roof2.Side.HipC);

                    if (endSlope < slope)
                    {
                        slope = endSlope;
                    }
                }
            }
            _slope = GetRoofSlope(slope);
        }

        void RoofSetup(StdRoof2 pRoof, StdRoof2s overlappingRoofs)
        {
            // Clears the setbacks and terminal flags of the previous roof, since GetIntersectInfo
            // sets them only for hipped ends.
            _hipSetbackDistC = 0;
            _hipSetbackDistD = 0;
            _terminalHipC = false;
            _terminalHipD = false;

            // Custom centers come from the roof; any other center ID is looked up for the current
            // measuring system.
            _centers = pRoof.FrameCenterID == FramingCenterID.FRMC_CUSTOM
                ? pRoof.FrameCustomCenters
                : FramingItem.FRMC_GetInSKU(pRoof.FrameCenterID, _isMetric);

            _trusses.Clear();
           
            // Overbuild brushes are built from the overlapping source roofs; CopyRoof must come
            // before GetFPPoly because it replaces _pRoof.
            OverbuildRoofSetup(overlappingRoofs);
            CopyRoof(pRoof);

            Polygon usPoly = _pRoof.GetFPPoly();
            _outerRect = _pRoof.CalcOuterRect(usPoly);
        }

        /// <summary>
        /// Works on a clone of the roof's document chain, so UpdateRoofSurfaces and every later
        /// geometry query act on the copy. Prefs are copied across and the roof is found again by
        /// its unchanged ID.
        /// </summary>
        void CopyRoof(StdRoof2 pCopy)
        {
            Document pDoc = pCopy.Document;
            Document pCopyDoc = pCopy.CloneUpParentChain<Document>(true);
            pCopyDoc.DocPrefs.Set(pDoc.DocPrefs);
            SktID roofId = pCopy.ID;
            _pRoof = pCopyDoc.GetByID<StdRoof2>(roofId);

            Roof2.UpdateRoofSurfaces(_pRoof.GetLevel(), false, false, false, false);
        }

        /// <summary>
        /// For each overlapping roof, builds a CSG brush from its solid geometry at its level's
        /// floor elevation plus its minimum height, and records its XY bounds and its "SF"
        /// variable.
        /// </summary>
        void OverbuildRoofSetup(StdRoof2s roofList)
        {
            _overbuildRoofs.Clear();
            int numOverlapRoofs = roofList.Count;

            for (int i = 0; i < numOverlapRoofs; ++i)
            {
                StdRoof2 pOverbuildRoof = roofList[i];
                OVERBUILD_ROOF overbuildRoof = new OVERBUILD_ROOF();
                BoundingCube boundingCube = pOverbuildRoof.GetFPPoly().GetBoundingCube();
                overbuildRoof.xyBounds = boundingCube.GetRectXY();

                var overlappingSolids = new INTERSECT_POLYGONS();

                CSG.GetRoofSolidGeometry(pOverbuildRoof,
                    pOverbuildRoof.GetLevel().FloorElev + pOverbuildRoof.GetMinHeight(), overlappingSolids,
                    false);

                overbuildRoof.pBrush = _frameClipperTruss.GetBrush(overlappingSolids, false);
                pOverbuildRoof.GetVariable("SF", out overbuildRoof.area, null, false);
                _overbuildRoofs.Add(overbuildRoof);
            }
        }

        /// <summary>
        /// Pivots the sweep line at end 0 of the side.
        /// </summary>
        void GetIntersectInfo(int side, bool setback, out LineSeg intersectLine, out PointD trussOffset)
        {
            GetIntersectInfo(side, setback, out intersectLine, out trussOffset, true);
        }

        /// <summary>
        /// Builds the first sweep line and the step between lines. The outer-rect side is flattened
        /// to Z 0, rotated -90 degrees about its pivot end, extended, then moved along the side by
        /// limit. trussOffset is the side direction times _centers, reversed when the pivot is end
        /// 1.
        /// </summary>
        void GetIntersectInfo(int side, bool setback, out LineSeg intersectLine, out PointD trussOffset, bool pivotEnd0)
        {
            RoofType roofType = _pRoof.RoofType;
            // Circ wraps side ±1 into the range 0 to 3, choosing the side next to the pivot end;
            // its overhang is the default limit.
            double overhang = _pRoof.GetOverhangForSide(
                SktMathExt.Circ(side + (pivotEnd0 ? -1 : 1), 4));
            double limit = overhang;

            // With setback this also fills _hipSetbackDistC/D and the terminal flags, which
            // DoHipJacks reads later.
            if (setback)
            {
                if (roofType == RoofType.Hip || roofType == RoofType.Shed_Hip)
                {
                    double ridgeHeight;

                    if (!_pRoof.IsHalfHip)
                    {
                        ridgeHeight = _pRoof.GetRidgeHeight(0);
                    }
                    else
                    {
                        ridgeHeight = _pRoof.GetEaveHeight(Roof2.Side.HipD);
                    }

                    for (int i = 0; i < 2; i++)
                    {
                        if (_pRoof.IsHipEnd(i))
                        {
                            var hipSlope = _pRoof.GetHipSlope(i);
                            double hipBaseHeight = _pRoof.GetHipBaseHeight(i);
                            // Plan run of the hip from rise over hip slope: a rise of 3000 at hip
                            // slope 500 gives 3000 / 500 * 1524 = 9144.
                            double setbackDist = (ridgeHeight - hipBaseHeight) / hipSlope * 1524.0;
                            double newSetback;
                            bool terminalHip = false;

                            // A run longer than overhang + HIPSETBACK is clamped and stays
                            // non-terminal; a shorter run is kept as it is and marked terminal.
                            if (setbackDist > overhang + HIPSETBACK)
                            {
                                newSetback = overhang + HIPSETBACK;
                            }
                            else
                            {
                                newSetback = setbackDist;
                                terminalHip = true;
                            }

                            if (i == 0)
                            {
                                _hipSetbackDistC = newSetback;
                                _terminalHipC = terminalHip;
                            }
                            else
                            {
                                _hipSetbackDistD = newSetback;
                                _terminalHipD = terminalHip;
                            }
                        }
                    }
                }
                else if (roofType == RoofType.HIP_WIDTH_EQUALS_LENGTH)
                {
                    // Here the setback of each hipped end is the rounded plan distance from that
                    // top-side corner to the hip stop from CalcHipStops; the terminal flags stay
                    // false.
                    var pHipStops = new double[2];
                    double[] hipStops = pHipStops;
                    _pRoof.CalcHipStops(_outerRect, hipStops);

                    LineSeg topSide = _outerRect.GetSide(0);

                    for (var i = 0; i < 2; i++)
                    {
                        if (_pRoof.IsHipEnd(i))
                        {
                            var hipStop = topSide.GetPointByT(hipStops[i]);
                            var point = topSide.GetPoint(i);
                            var dist = point.Distance2D(hipStop);
                            dist = SktMath.Round(dist, 0);

                            if (i == 0)
                            {
                                _hipSetbackDistC = dist;
                            }
                            else
                            {
                                _hipSetbackDistD = dist;
                            }
                        }
                    }
                }

                // The pivot end's setback replaces the overhang as the first line's offset.
                limit = pivotEnd0 ? _hipSetbackDistC : _hipSetbackDistD;
            }

            LineSeg tempSide = _outerRect.GetSide(side);
            tempSide = tempSide.SetZs(0.0);
            intersectLine = tempSide;

            var pivot = intersectLine.GetPoint(pivotEnd0 ? 0 : 1);
            PointD vpVector;

            intersectLine = intersectLine.RotateXYCosSin(Angle.COS_NEG_90_DEGREES, Angle.SIN_NEG_90_DEGREES, pivot);
            intersectLine = intersectLine.ExtendLarge();
            vpVector = tempSide.GetVector();

            if (!pivotEnd0)
            {
                // Reversed so that the steps run from end 1 back toward end 0.
                vpVector = -vpVector;
            }

            PointD limitVector = vpVector * limit;
            intersectLine = intersectLine.Translate(limitVector);
            trussOffset = vpVector * _centers;
        }

        /// <summary>
        /// Joins the crossings, in t order, pairwise into top chords. Pairs within 3.0 of each
        /// other in XY are skipped, so that coinciding crossings of adjacent faces make no tiny
        /// chord.
        /// </summary>
        static void GenerateTrussTopChords(ROOF_TRUSS pTruss, List<INTERSECT_POINT> intersectPoints)
        {
            intersectPoints.Sort(SortTrussIntersectPointsByT);

            int numPoints = intersectPoints.Count - 1;

            for (var i = 0; i < numPoints; ++i)
            {
                INTERSECT_POINT intersectPoint = intersectPoints[i];
                INTERSECT_POINT nextPoint = intersectPoints[i + 1];

                if (intersectPoint.pt.IsEqualByDistanceXY(nextPoint.pt, 3.0))
                {
                    continue;
                }

                var trussChord = new LineSeg(intersectPoint.pt, nextPoint.pt);
                AppendTrussChord(pTruss, trussChord, (int) ChordTypes.TOP_CHORD);
            }
        }

        /// <summary>
        /// Finds where the line crosses each edge of each shared subface, skipping edges marked in
        /// sharedFlags, and projects each crossing onto the face's plane. After sorting by t only
        /// the first and last are kept; returns true when two remain.
        /// </summary>
        static bool GetIntersectPoints(Roof2.Face pFace, LineSeg intersectLine, List<INTERSECT_POINT> intersectPoints)
        {
            List<Roof2.SubFace> sharedSubfaces = pFace.GetSharedSubfaces();
            int numShared = sharedSubfaces.Count;

            for (var i = 0; i < numShared; ++i)
            {
                Roof2.SubFace pShared = sharedSubfaces[i];
                var poly = new Polygon(pShared.poly);
                int numPoints = poly.Count;

                for (var j = 0; j < numPoints; ++j)
                {
                    if (pShared.sharedFlags != null && pShared.sharedFlags[j])
                    {
                        continue;
                    }

                    LineSeg usPolyLine = poly.GetSide(j);
                    PointD intersectPoint;

                    if (intersectLine.IntersectsXY(usPolyLine, out var maskBits, out bool isParallel,
                        out intersectPoint))
                    {
                        AppendIntersectPoint(intersectPoint, intersectPoints, intersectLine, pFace.eq);
                    }
                }
            }

            intersectPoints.Sort(SortTrussIntersectPointsByT);

            if (intersectPoints.Count > 2)
            {
                // Keeps index 0 and the last element: five points give RemoveRange(1, 3), which
                // leaves two.
                intersectPoints.RemoveRange(1, intersectPoints.Count - 2);
            }
            
            return intersectPoints.Count > 1;
        }

        static void AppendTrussChord(ROOF_TRUSS pTruss, LineSeg line, int type)
        {
            // upVec is world Z unless both ends share X and Y (a plumb chord, where Z would lie
            // along it), in which case X is used.
            var chord = new TRUSS_CHORD {line = line, upVec = new PointD(0.0, 0.0, 1.0)};
            double[] linePts = chord.line.GetPoints();

            if (linePts[0] == linePts[3] &&
                linePts[1] == linePts[4])
            {
                chord.upVec = new PointD(1.0, 0.0, 0.0);
            }

            // Any other type value adds no chord.
            switch (type)
            {
                case (int) ChordTypes.TOP_CHORD:
                    pTruss.topChords.Add(chord);
                    break;
                case (int) ChordTypes.BOTTOM_CHORD:
                    pTruss.bottomChords.Add(chord);
                    break;
                case (int) ChordTypes.WEBBING:
                    pTruss.webbing.Add(chord);
                    break;
            }
        }

        /// <summary>
        /// Builds web members in panels along the top chords and along the bottom line, then links
        /// them in CreateWebbing. Jacks other than terminal corner jacks, and trusses without
        /// bottom chords, get no webbing.
        /// </summary>
        void DoTrussWebbing(ROOF_TRUSS pTruss)
        {
            int numBottom = pTruss.bottomChords.Count;

            if ((pTruss.flags & TrussFlags.HIP_END_JACK) != 0 || 
                (pTruss.flags & TrussFlags.HIP_SIDE_JACK) != 0 ||
                (pTruss.flags & TrussFlags.HIP_CORNER_STEP_DOWN_JACK) != 0 || 
                numBottom == 0)
            {
                return;
            }

            LineSeg pseudoBC;

            // pseudoBC runs from the first bottom chord's start to the last one's end. t along it
            // orders every web point, and its larger X or Y component picks the axis to step
            // along.
            if (numBottom == 1)
            {
                pseudoBC = pTruss.bottomChords[0].line;
            }
            else
            {
                PointD pt0 = pTruss.bottomChords[0].line.P0;
                PointD pt1 = pTruss.bottomChords[numBottom - 1].line.P1;
                pseudoBC = new LineSeg(pt0, pt1);
            }

            PointD p0 = pseudoBC.P0;
            PointD p2 = pseudoBC.P1;
            PointD vec = PointD.VectorXY(p0, p2);
            bool isXDominant = Math.Abs(vec.X) > Math.Abs(vec.Y);
            var topPoints = new List<INTERSECT_POINT>();
            var bottomPoints = new List<INTERSECT_POINT>();
            var midPoints = new List<INTERSECT_POINT>();
            int numTop = pTruss.topChords.Count;

            for (var i = 0; i < numTop; ++i)
            {
                TRUSS_CHORD pTop = pTruss.topChords[i];
                var segs = new LineSegs();

                // Only the parts of a top chord inside the understructure polygon get panel
                // points.
                if (!pTop.line.IntersectsXY(_pRoof.GetUSPoly(), segs, true, false))
                {
                    continue;
                }

                foreach (LineSeg seg in segs)
                {
                    double segLength = seg.GetLength();
                    PointD segP0 = seg.P0;
                    PointD segP2 = seg.P1;
                    double projSegP0 = pseudoBC.SnapTXY(segP0);
                    double projSegP2 = pseudoBC.SnapTXY(segP2);
                    PointD seg0, segVec;

                    // Each piece is walked from the end that projects nearer pseudoBC's start.
                    if (projSegP0 < projSegP2)
                    {
                        seg0 = segP0;
                        segVec = PointD.Vector(segP0, segP2);
                    }
                    else
                    {
                        seg0 = segP2;
                        segVec = PointD.Vector(segP2, segP0);
                    }

                    double subLength = segLength / Math.Ceiling(segLength / TOP_PANEL_LENGTH);
                    segVec = segVec.ScaledVector(subLength);
                    PointD? closePt = null;

                    // When an end of the piece meets EQ0_1 and lies more than 508 above p0, a post
                    // is added: the point itself goes into topPoints and its drop to p0's height
                    // goes into midPoints.
                    if (projSegP0.EQ0_1())
                    {
                        closePt = segP0;
                    }
                    else if (projSegP2.EQ0_1())
                    {
                        closePt = segP2;
                    }

                    if (closePt != null && (closePt.Value.Z - p0.Z).GT(508.0))
                    {
                        var closePoint = closePt.Value;
                        AppendIntersectPoint(closePoint, topPoints, pseudoBC);
                        closePoint = closePoint.SetZ(p0.Z);
                        AppendIntersectPoint(closePoint, midPoints, pseudoBC);
                    }

                    // Each step places a panel point on the top chord, found by X or Y. Its drop
                    // to p0's height becomes a bottom point, except on two-chord trusses and at
                    // the final panel of the last chord.
                    while (segLength.DoubleGT(0.0))
                    {
                        seg0 += segVec;

                        PointD point;

                        if (isXDominant)
                        {
                            pTop.line.GetPointByX(seg0.X, out point);
                        }
                        else
                        {
                            pTop.line.GetPointByY(seg0.Y, out point);
                        }

                        AppendIntersectPoint(point, topPoints, pseudoBC);
                        segLength -= subLength;
                        bool stop = segLength.LE(subLength) && i == numTop - 1;

                        if (numTop != 2 && !stop)
                        {
                            AppendIntersectPoint(point.SetZ(p0.Z), bottomPoints, pseudoBC);
                        }

                        if (stop)
                        {
                            break;
                        }
                    }
                }
            }

            // Bottom-chord ends are bottom points as well: the first chord's start once, then
            // every chord's end.
            int count = pTruss.bottomChords.Count;

            for (var i = 0; i < count; i++)
            {
                LineSeg bc = pTruss.bottomChords[i].line;

                if (i == 0)
                {
                    AppendIntersectPoint(bc.P0, bottomPoints, pseudoBC);
                }

                AppendIntersectPoint(bc.P1, bottomPoints, pseudoBC);
            }

            bottomPoints.Sort(SortTrussIntersectPointsByT);

            var bottomWebPoints = new List<INTERSECT_POINT>();
            int numBottomPoints = bottomPoints.Count;

            // Each gap between sorted bottom points is split into equal panels no longer than
            // BOTTOM_PANEL_LENGTH; vec is rescaled to that gap's panel length each time.
            for (var i = 0; i < numBottomPoints - 1; ++i)
            {
                PointD pt0 = bottomPoints[i].pt;
                PointD pt1 = bottomPoints[i + 1].pt;
                var webLine = new LineSeg(pt0, pt1);
                double lineLength = webLine.GetLengthXY();

                if (lineLength.EQ0())
                {
                    continue;
                }

                double subLength = lineLength / Math.Ceiling(lineLength / BOTTOM_PANEL_LENGTH);
                PointD webPt = webLine.P0;
                vec = vec.ScaledVector(subLength);

                while (lineLength.GE(subLength))
                {
                    webPt += vec;

                    PointD ptByX;

                    if (isXDominant)
                    {
                        webLine.GetPointByX(webPt.X, out ptByX);
                    }
                    else
                    {
                        webLine.GetPointByY(webPt.Y, out ptByX);
                    }

                    // The far end p2 gets no web point unless the truss has a single top chord.
                    if (ptByX != p2 || numTop == 1)
                    {
                        AppendIntersectPoint(ptByX, bottomWebPoints, pseudoBC);
                    }

                    lineLength -= subLength;
                }
            }

            // Post feet from midPoints join the bottom web points so that they also get vertical
            // webs.
            bottomWebPoints.AddRange(midPoints);

            CreateWebbing(pTruss, numTop, topPoints, bottomWebPoints);
        }

        /// <summary>
        /// For each bottom point, adds a vertical web to a top point of equal t. Points at t ≤ 0.5
        /// also brace to the nearest top point at lower t, and points at t ≥ 0.5 to the nearest at
        /// higher t; two-chord trusses get both braces. A bottom point at 0.3 with top points at
        /// 0.1, 0.3 and 0.6 gets webs to 0.3 and 0.1.
        /// </summary>
        static void CreateWebbing(ROOF_TRUSS pTruss, int topChordCount, List<INTERSECT_POINT> topPoints,
            List<INTERSECT_POINT> bottomPoints)
        {
            topPoints.Sort(SortTrussIntersectPointsByT);
            bottomPoints.Sort(SortTrussIntersectPointsByT);

            int numPoints = bottomPoints.Count;

            for (var i = 0; i < numPoints; ++i)
            {
                INTERSECT_POINT bottomPoint = bottomPoints[i];

                if (GetClosestPointByT(bottomPoint.t, (int) CompareTypes.EQ, topPoints, out var closePoint))
                {
                    var webChord = new LineSeg(bottomPoint.pt, closePoint);
                    AppendTrussChord(pTruss, webChord, (int) ChordTypes.WEBBING);
                }

                if (topChordCount == 2 || bottomPoint.t.LE(0.5, 1e-6))
                {
                    if (GetClosestPointByT(bottomPoint.t, (int) CompareTypes.LT, topPoints, out closePoint))
                    {
                        var webChord = new LineSeg(bottomPoint.pt, closePoint);
                        AppendTrussChord(pTruss, webChord, (int) ChordTypes.WEBBING);
                    }
                }

                if (topChordCount == 2 || bottomPoint.t.GE(0.5, 1e-6))
                {
                    if (GetClosestPointByT(bottomPoint.t, (int) CompareTypes.GT, topPoints, out closePoint))
                    {
                        var webChord = new LineSeg(bottomPoint.pt, closePoint);
                        AppendTrussChord(pTruss, webChord, (int) ChordTypes.WEBBING);
                    }
                }
            }
        }

        /// <summary>
        /// EQ returns the first point whose t lies within SLOPE_EPSILON of t. LT returns the
        /// nearest point whose t is lower by more than the epsilon, and GT the nearest one higher
        /// by more. Finding none gives false and the origin.
        /// </summary>
        static bool GetClosestPointByT(double t, int type, List<INTERSECT_POINT> points, out PointD closestPt)
        {
            double closestDist = double.MaxValue;
            int closestIndex = -1;
            int count = points.Count;

            for (var i = 0; i < count; i++)
            {
                INTERSECT_POINT tPoint = points[i];
                double bias = t - tPoint.t;
                double diff = Math.Abs(bias);

                if ((type == (int) CompareTypes.LT && bias.GT0(SLOPE_EPSILON)) ||
                    (type == (int) CompareTypes.GT && bias.LT0(SLOPE_EPSILON)))
                {
                    if (diff < closestDist)
                    {
                        closestIndex = i;
                        closestDist = diff;
                    }

                    continue;
                }

                if (type == (int) CompareTypes.EQ && SktMath.DoubleEQ(t, tPoint.t, SLOPE_EPSILON))
                {
                    closestPt = tPoint.pt;
                    return true;
                }
            }

            if (closestIndex != -1)
            {
                closestPt = points[closestIndex].pt;
                return true;
            }

            closestPt = PointD.Origin;
            return false;
        }

        /// <summary>
        /// Pyramid roofs and step-down corner jacks get no bottom chord. Otherwise the chord spans
        /// the first top chord's start to the last one's end; on overbuild trusses and saltboxes it
        /// is used as it is.
        /// </summary>
        void DoBottomChords(ROOF_TRUSS pTruss)
        {
            var roofType = _pRoof.RoofType;

            if (roofType == RoofType.PYRAMID ||
                ((uint) pTruss.flags).IsFlagOn((uint) TrussFlags.HIP_CORNER_STEP_DOWN_JACK))
            {
                return;
            }

            Polygon usPoly = _pRoof.GetUSPoly();
            int numChords = pTruss.topChords.Count;
            TRUSS_CHORD pTop0 = pTruss.topChords[0];
            TRUSS_CHORD pTopN = pTruss.topChords[numChords - 1];
            PointD topPt0 = pTop0.line.P0;
            PointD topPtN = pTopN.line.P1;
            var bottomChord = new LineSeg(topPt0, topPtN);

            if (((uint) pTruss.flags).IsFlagOn((uint) TrussFlags.OVERBUILD) ||
                roofType == RoofType.Saltbox)
            {
                AppendBottomChord(pTruss, ref bottomChord);
                return;
            }
            
            // The plain case cuts the span to the understructure polygon and sets every piece to
            // the eave elevation, so gaps in the polygon split the bottom chord.
            double bottomChordElev = _pRoof.GetHeightToEave(false, true) + _pRoof.BaseElev;
            var results = new LineSegs();

            if (bottomChord.IntersectsXY(usPoly, results, false, false))
            {
                int segCnt = results.Count;

                for (var i = 0; i < segCnt; ++i)
                {
                    LineSeg intersectChord = results[i].SetZs(bottomChordElev);
                    AppendBottomChord(pTruss, ref intersectChord);
                }
            }
        }

        /// <summary>
        /// A chord whose ends differ in Z, on a non-pyramid roof, is split at the center ridge
        /// point and laid at the lower end's Z. If that point snaps before the start, the start is
        /// lowered and the chord is kept whole; if it snaps past the end, the chord is cut at the
        /// end, lowered.
        /// </summary>
        void AppendBottomChord(ROOF_TRUSS pTruss, ref LineSeg bottomChord)
        {
            PointD bc0 = bottomChord.P0;
            PointD bc0z = bottomChord.P1;

            if (!bc0.Z.EQ(bc0z.Z) && _pRoof.RoofType != RoofType.PYRAMID)
            {
                PointD centerPt0 = GetCenterRidgePt();
                double snapT = bottomChord.SnapPointXY(centerPt0, out var center, 1e-6);

                if (snapT > 1.0)
                {
                    center = bc0z.SetZ(bc0.Z < bc0z.Z ? bc0.Z : bc0z.Z);
                    bottomChord = new LineSeg(bc0, center);
                    AppendTrussChord(pTruss, bottomChord, (int) ChordTypes.BOTTOM_CHORD);
                }
                else if (snapT < 0.0)
                {
                    bc0 = bc0.SetZ(bc0.Z < bc0z.Z ? bc0.Z : bc0z.Z);
                    bottomChord = new LineSeg(bc0, bc0z);
                    AppendTrussChord(pTruss, bottomChord, (int) ChordTypes.BOTTOM_CHORD);
                }
                else
                {
                    // Ridge point inside the chord: two pieces, start-to-center and center-to-end,
                    // both at the lower Z.
                    center = center.SetZ(bc0.Z < bc0z.Z ? bc0.Z : bc0z.Z);
                    bc0 = bc0.SetZ(bc0.Z < bc0z.Z ? bc0.Z : bc0z.Z);
                    bottomChord = new LineSeg(bc0, center);
                    AppendTrussChord(pTruss, bottomChord, (int) ChordTypes.BOTTOM_CHORD);

                    bc0z = bc0z.SetZ(bc0.Z < bc0z.Z ? bc0.Z : bc0z.Z);
                    bottomChord = new LineSeg(center, bc0z);
                    AppendTrussChord(pTruss, bottomChord, (int) ChordTypes.BOTTOM_CHORD);
                }
            }
            else
            {
                AppendTrussChord(pTruss, bottomChord, (int) ChordTypes.BOTTOM_CHORD);
            }
        }

        /// <summary>
        /// True when the straight XY line from the first top chord's start to the last one's end
        /// intersects the understructure polygon, or is parallel to any of its sides; with no top
        /// chords the answer is false.
        /// </summary>
        bool TopChordIntersectUnderPoly(ROOF_TRUSS pTruss)
        {
            Polygon usPoly = _pRoof.GetUSPoly();
            int numSegs = usPoly.Count;
            var usPolySegs = new LineSegs(numSegs);

            for (int i = 0; i < numSegs; ++i)
            {
                LineSeg side = usPoly.GetSide(i);
                usPolySegs.Add(side);
            }

            if (pTruss.topChords.Count > 0)
            {
                int topChordCount = pTruss.topChords.Count;
                PointD top0 = pTruss.topChords[0].line.P0;
                PointD topN = pTruss.topChords[topChordCount - 1].line.P1;
                var topChord = LineSeg.CreateNoZ(top0, topN);
                var usResults = new Polygons();
                var subResults = new Polygons();
                bool contained = usPoly.LineIntersectXY(topChord, usResults, subResults);

                if (contained)
                {
                    return true;
                }

                for (var i = 0; i < numSegs; i++)
                {
                    topChord.IntersectsXY(usPolySegs[i], out var maskBit, out bool isParallel);

                    if (isParallel)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Clips each top chord, as a flat quad, against every overbuild brush. No piece left
        /// removes the chord; one piece replaces it; several pieces are sorted along the chord's
        /// main axis and merged, and the chord is replaced only if exactly two points remain,
        /// otherwise removed. Any replacement sets OVERBUILD. Returns whether any top chord is
        /// left.
        /// </summary>
        bool DoOverbuild(ROOF_TRUSS pTruss)
        {
            var change = false;

            for (var i = 0; i < pTruss.topChords.Count; i++)
            {
                TRUSS_CHORD pTopChord = pTruss.topChords[i];
                LineSeg topChrd = pTopChord.line;
                PointD p0, p1;
                PointD topChord0 = topChrd.P0;
                PointD topChord1 = topChrd.P1;
                var intrsLines = new INTERSECT_POLYGONS();
                var intrsLine = new INTERSECT_POLYGON();
                intrsLine.poly.SetAsQuad(topChord0, topChord1, topChord1, topChord0);
                intrsLines.Add(intrsLine);
                bool remove = false;
                int roofCount = _overbuildRoofs.Count;

                for (var j = 0; j < roofCount; ++j)
                {
                    // Each brush works on the pieces left by the previous one; the loop stops once
                    // nothing is left.
                    _frameClipperTruss.Intersect(_overbuildRoofs[j].pBrush, intrsLines, true, false, OVERLAP_EPSILON);

                    if (intrsLines.Count == 0)
                    {
                        break;
                    }
                }

                if (intrsLines.Count == 0)
                {
                    remove = true;
                } else if (intrsLines.Count == 1)
                {
                    p0 = intrsLines[0].poly.P0;
                    p1 = intrsLines[0].poly.P1;

                    // The chord is replaced only when the length changes; the comparison is exact,
                    // with no tolerance.
                    if (p0.Distance(p1) != pTopChord.line.GetLength())
                    {
                        pTopChord.line = new LineSeg(p0, p1);
                        change = true;
                    }
                }
                else
                {
                    var intrsPtsSide = new GeomD(intrsLines.Count * 2);
                    int c = intrsLines.Count;

                    for (var j = 0; j < c; j++)
                    {
                        p0 = intrsLines[j].poly.P0;
                        p1 = intrsLines[j].poly.P1;
                        intrsPtsSide.AddPoint(p0);
                        intrsPtsSide.AddPoint(p1);
                    }

                    // Sorts along X or Y, whichever the chord spans more, in the chord's own
                    // direction, so the merge sees the points in order.
                    var isX = Math.Abs(topChord0.X - topChord1.X) > Math.Abs(topChord0.Y - topChord1.Y);
                    var useGreaterThan = isX ? topChord0.X > topChord1.X : topChord0.Y > topChord1.Y;
                    intrsPtsSide.Sort(isX ? PointDIndex.X : PointDIndex.Y, useGreaterThan);
                    intrsPtsSide.CoalesceColinearSides(1);

                    if (intrsPtsSide.Count == 2)
                    {
                        p0 = intrsPtsSide.P0;
                        p1 = intrsPtsSide.P1;

                        if (p0.Distance(p1) != pTopChord.line.GetLength())
                        {
                            pTopChord.line = new LineSeg(p0, p1);
                            change = true;
                        }
                    }
                    else
                    {
                        remove = true;
                    }
                }

                if (remove)
                {
                    pTruss.topChords.RemoveAt(i);
                    --i;
                }
            }

            if (change)
            {
                uint announce = (uint) pTruss.flags;
                SktMath.SetFlag(ref announce, (uint) TrussFlags.OVERBUILD);
                pTruss.flags = (TrussFlags) announce;
            }

            return pTruss.topChords.Count > 0;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Orders intersection points by their parameter along the snap line.
        /// </summary>
        static int SortTrussIntersectPointsByT(INTERSECT_POINT p1, INTERSECT_POINT p2)
        {
            return p1.t.CompareTo(p2.t);
        }

        static void AppendIntersectPoint(PointD pt, List<INTERSECT_POINT> points, LineSeg pSnapLine)
        {
            AppendIntersectPoint(pt, points, pSnapLine, null);
        }

        /// <summary>
        /// t is the point snapped in XY onto pSnapLine, or 0 when there is none; with a plane, the
        /// point's Z is projected onto it so face crossings lie on the roof surface.
        /// </summary>
        static void AppendIntersectPoint(PointD pt, List<INTERSECT_POINT> points, LineSeg pSnapLine, PlaneEq? eq)
        {
            double t = 0.0;

            if (pSnapLine != null)
            {
                t = pSnapLine.SnapTXY(pt);
            }

            PointD p;

            if (eq != null)
            {
                PlaneEq plane = eq.Value;
                p = pt.ProjectZToPlane(ref plane);
            }
            else
            {
                p = pt;
            }

            var intPt = new INTERSECT_POINT(p, t);
            points.Add(intPt);
        }

        /// <summary>
        /// US slopes map by rise = slope / 127 up to the bucket limits 3, 4, 6, 8 and 10, with
        /// anything steeper going to RS_12_12: 508 gives 4.0 and RS_4_12_OR_RS_34d, and 600 gives
        /// 4.72 and RS_6_12_OR_RS_40d. The enum's integer value is later added to group base
        /// indices, so the bucket order matters.
        /// </summary>
        ROOF_SLOPE GetRoofSlope(double slope)
        {
            if (!_isMetric)
            {
                double rise = slope / 127.0;
                ROOF_SLOPE roofSlope;

                if (rise.LE(3.0))
                {
                    roofSlope = ROOF_SLOPE.RS_3_12_OR_22d;
                }
                else if (rise.LE(4.0))
                {
                    roofSlope = ROOF_SLOPE.RS_4_12_OR_RS_34d;
                }
                else if (rise.LE(6.0))
                {
                    roofSlope = ROOF_SLOPE.RS_6_12_OR_RS_40d;
                }
                else if (rise.LE(8.0))
                {
                    roofSlope = ROOF_SLOPE.RS_8_12_OR_RS_45d;
                }
                else if (rise.LE(10.0))
                {
                    roofSlope = ROOF_SLOPE.RS_10_12;
                }
                else
                {
                    roofSlope = ROOF_SLOPE.RS_12_12;
                }

                return roofSlope;
            }

            // Metric slopes go by degrees rounded to one place; the limits are below 23, 35 and
            // 41, and anything at 41 or above goes to the 45-degree bucket.
            double degrees = SktMath.Round(SysCore.SlopeToDegree(slope), 1);

            if (degrees < 23.0)
            {
                return ROOF_SLOPE.RS_3_12_OR_22d;
            }

            if (degrees < 35.0)
            {
                return ROOF_SLOPE.RS_4_12_OR_RS_34d;
            }

            if (degrees < 41.0)
            {
                return ROOF_SLOPE.RS_6_12_OR_RS_40d;
            }

            return ROOF_SLOPE.RS_8_12_OR_RS_45d;
        }

        /// <summary>
        /// Splits the material index into group and slope position; index 8 gives group 1 and
        /// position 2, so tag "SKDDTGS", default code "FRMTRG6" and maxSlope SLOPE_6_12_US. Metric
        /// positions 0 to 3 use "RFGTR" and the metric tables.
        /// </summary>
        void SetCodeAndDesc(TRUSS_FRAMING_MATERIAL_LABOR tfml, out string code, out string desc)
        {
            code = "";
            desc = "";
            string tag = "";
            string defaultCode = "";
            double maxSlope = -1.0;
            int index = (int) tfml;
            int group = index / SLOPES_PER_GROUP;
            int slopeIndex = index % SLOPES_PER_GROUP;

            if (index >= 0 && group < TrussItemTags.Length)
            {
                tag = TrussItemTags[group];

                if (_isMetric && slopeIndex < UKSlopeCodes.Length)
                {
                    defaultCode = "RFGTR" + TrussCodeSuffixes[group] + UKSlopeCodes[slopeIndex];
                    maxSlope = UKSlopeDegrees[slopeIndex];
                }
                else
                {
                    defaultCode = "FRMTR" + TrussCodeSuffixes[group] + USSlopeCodes[slopeIndex];
                    maxSlope = USSlopeDegrees[slopeIndex];
                }
            }

            IPriceList priceList = _iHost.GetIPriceList(false);

            if (priceList != null)
            {
                SKDDItems items = priceList.GetTranslatedTaggedPLItemList(tag, _iHost.ProfileCode, _iHost.Translator);
                SKDDItem bestItem = null;
                double bestDiff = double.MaxValue;

                // Picks the item with the smallest MaxTrussSlope at or above maxSlope within the
                // epsilon: for 26.565 and items rated 20, 30 and 45, the 30 item wins.
                foreach (SKDDItem item in items)
                {
                    double diff = item.MaxTrussSlope - maxSlope;

                    if (diff < bestDiff && diff.GE0(SLOPE_EPSILON))
                    {
                        bestDiff = diff;
                        bestItem = item;
                    }
                }

                if (bestItem != null)
                {
                    IPLItem plItem = priceList.GetPLItem(bestItem.ItemCode);
                    code = bestItem.ItemCode;
                    desc = plItem?.Description ?? string.Empty;
                    return;
                }

                // With no matching item the default code is used, with the description of its
                // price-list entry when there is one; with no price list, only the code is set and
                // desc stays empty.
                IPLItem defaultItem = priceList.GetPLItem(defaultCode);
                code = defaultCode;
                desc = defaultItem?.Description ?? string.Empty;
                return;
            }

            code = defaultCode;
        }

        void SetMaterialLaborItemLinearFeet(ROOF_TRUSS pRoofTruss, TRUSS_FRAMING_MATERIAL_LABOR trussFramingLabor)
        {
            SetMaterialLaborItemLinearFeet(pRoofTruss, trussFramingLabor, true);
        }

        /// <summary>
        /// Adds the length of each bottom chord (or top chord) to one material total, dividing by
        /// 1524 in US mode and 5000 in metric: a 7620 chord adds 5.0 in US mode.
        /// </summary>
        void SetMaterialLaborItemLinearFeet(ROOF_TRUSS pRoofTruss, TRUSS_FRAMING_MATERIAL_LABOR trussFramingLabor, bool useBottomChord)
        {
            int numChords;

            if (useBottomChord)
            {
                numChords = pRoofTruss.bottomChords.Count;
            }
            else
            {
                numChords = pRoofTruss.topChords.Count;
            }

            for (var i = 0; i < numChords; i++)
            {
                TRUSS_CHORD pChord;

                if (useBottomChord)
                {
                    pChord = pRoofTruss.bottomChords[i];
                }
                else
                {
                    pChord = pRoofTruss.topChords[i];
                }

                double lengthLF = 0;

                if (!_isMetric)
                { 
                    lengthLF = pChord.line.GetLength() / 1524.0;
                }
                else
                {
                    lengthLF = pChord.line.GetLength() / 5000.0;
                }

                // Plies multiply the length only with custom centers, matching AppendFramingItem.
                if (_pRoof.FrameCenterID == FramingCenterID.FRMC_CUSTOM  &&
                    _pRoof.FrameTrussPlies > 1)
                {
                    lengthLF *= _pRoof.FrameTrussPlies;
                }

                _materialAndLabor[(int) trussFramingLabor] += lengthLF;
            }
        }

        /// <summary>
        /// Chooses a material index for each truss from its flags and slope bucket and adds its
        /// chord lengths there. Plain trusses with two or more top chords use the base group with
        /// bottom chords, single-chord plain trusses use top chords, then OVERBUILD, HIP_GIRDER and
        /// any jack flag in that order of precedence.
        /// </summary>
        void CreateMaterialLaborItems()
        {
            int trussCount = _trusses.Count;

            for (var i = 0; i < trussCount; i++)
            {
                var roofTruss = _trusses[i];
                int chordCount = roofTruss.topChords.Count;
                double slopeMax = roofTruss.GetSlope();

                // Metric trusses under 254 take _slope directly; every bucket is then raised to at
                // least _slope.
                var roofSlope = _isMetric && slopeMax < 254.0 ? _slope : GetRoofSlope(slopeMax);

                if (roofSlope < _slope)
                {
                    roofSlope = _slope;
                }

                if (roofTruss.flags == TrussFlags.NONE && chordCount >= 2)
                {
                    SetMaterialLaborItemLinearFeet(roofTruss, (TRUSS_FRAMING_MATERIAL_LABOR)(int) roofSlope);
                } else if (roofTruss.flags == TrussFlags.NONE && chordCount == 1)
                {
                    SetMaterialLaborItemLinearFeet(roofTruss, (TRUSS_FRAMING_MATERIAL_LABOR)((int) TRUSS_FRAMING_MATERIAL_LABOR.TFML_TRUSS_3_12_OR_22d + (int)roofSlope), false);
                }
                else if (((uint) roofTruss.flags).IsFlagOn((uint) TrussFlags.OVERBUILD))
                {
                    SetMaterialLaborItemLinearFeet(roofTruss,
                        (TRUSS_FRAMING_MATERIAL_LABOR)((int) TRUSS_FRAMING_MATERIAL_LABOR.TFML_TRUSS_OVERBUILD_3_12_OR_22d + (int)roofSlope));
                }
                else if (((uint) roofTruss.flags).IsFlagOn((uint) TrussFlags.HIP_GIRDER))
                {
                    SetMaterialLaborItemLinearFeet(roofTruss,
                        (TRUSS_FRAMING_MATERIAL_LABOR)((int) TRUSS_FRAMING_MATERIAL_LABOR.TFML_TRUSS_GIRDER_3_12_OR_22d + (int)roofSlope));
                }
                else if (((uint) roofTruss.flags).IsFlagOn((uint) TrussFlags.HIP_END_JACK) ||
                         ((uint) roofTruss.flags).IsFlagOn((uint) TrussFlags.HIP_SIDE_JACK) ||
                         ((uint) roofTruss.flags).IsFlagOn((uint) TrussFlags.HIP_CORNER_STEP_DOWN_JACK) ||
                         ((uint) roofTruss.flags).IsFlagOn((uint) TrussFlags.HIP_CORNER_TERMINAL_JACK))
                {
                    SetMaterialLaborItemLinearFeet(roofTruss,
                        (TRUSS_FRAMING_MATERIAL_LABOR)((int) TRUSS_FRAMING_MATERIAL_LABOR.TFML_TRUSS_MONO_3_12_OR_22d + (int)roofSlope));
                }
            }
        }

        /// <summary>
        /// Turns every top chord, web and bottom chord of every truss into framing items.
        /// </summary>
        void CreateFramingItems()
        {
            int trussCount = _trusses.Count;

            for (var i = 0; i < trussCount; i++)
            {
                var roofTruss = _trusses[i];

                int chordCount = roofTruss.topChords.Count;
                for (var j = 0; j < chordCount; j++)
                {
                    TRUSS_CHORD roofChord = roofTruss.topChords[j];

                    AppendFramingItem(roofChord);
                    roofTruss.topChords[j] = roofChord;
                }

                chordCount = roofTruss.webbing.Count;
                for (var j = 0; j < chordCount; j++)
                {
                    var roofChord = roofTruss.webbing[j];
                    AppendFramingItem(roofChord);
                    roofTruss.webbing[j] = roofChord;
                }

                chordCount = roofTruss.bottomChords.Count;
                for (var j = 0; j < chordCount; j++)
                {
                    var roofChord = roofTruss.bottomChords[j];
                    AppendFramingItem(roofChord);
                    roofTruss.bottomChords[j] = roofChord;
                }
            }
        }

        /// <summary>
        /// Adds one framing item per ply, all with the same fixed material depth and width. For
        /// plies &gt; 1 the first line is shifted by -103.1875 * (plies - 1) along the
        /// perpendicular and each later ply by 206.375, so three plies sit at -206.375, 0 and
        /// +206.375 around the chord.
        /// </summary>
        void AppendFramingItem(TRUSS_CHORD pChord)
        {
            int plies = 1;

            if (_pRoof.FrameCenterID == FramingCenterID.FRMC_CUSTOM)
            {
                plies = _pRoof.FrameTrussPlies;
            }

            LineSeg line = pChord.line;
            var upVector = pChord.upVec;
            var ptTran = PointD.Origin;

            PointD vpVector = line.GetVectorXY().RotateXY90();

            if (plies > 1)
            {
                ptTran = -vpVector * (103.1875 * (plies - 1));
                line = line.Translate(ptTran);
                ptTran = vpVector * 206.375;
            }

            for (var i = 0; i < plies; i++)
            {
                var framingItem = new FramingItem();

                if (i > 0)
                {
                    line = line.Translate(ptTran);
                }

                framingItem.CenterLine = line;
                framingItem.UpVector = upVector;
                framingItem.ObjectID = _pRoof.ID;
                framingItem.Material = new SKDDItem(Translator);
                framingItem.Material.Depth = 190.5;
                framingItem.Material.Width = 444.5;
                _trussItems.Add(framingItem);
            }
        }

        /// <summary>
        /// Hip ends only: for full hips faces 2 and 3 when their end is hipped, for half hips face
        /// 0. For each such face, end jacks run across the hip face, corner jacks follow its hip
        /// lines, and side jacks fill the adjacent main faces inside the setback.
        /// </summary>
        void DoHipJacks()
        {
            RoofType roofType = _pRoof.RoofType;

            if (roofType != RoofType.Hip &&
                roofType != RoofType.HIP_WIDTH_EQUALS_LENGTH &&
                roofType != RoofType.Shed_Hip)
            {
                return;
            }

            bool isHalfHip = _pRoof.IsHalfHip;
            int validFaces = _pRoof.GetFaceCount();

            for (var i = 0; i < validFaces; i++)
            {
                if (i < 2 && !isHalfHip)
                {
                    continue; //( 0,1) on full hips
                }

                if (i > 0 && isHalfHip)
                {
                    continue; //(0) on half hips
                }

                bool side;
                bool cond = isHalfHip;

                // Full hips use face 2 for end 0 and face 3 for end 1; side marks a roof hipped at
                // end 1 only.
                if (!isHalfHip)
                {
                    side = i == 2 && _pRoof.IsHipEnd(1) && !_pRoof.IsHipEnd(0);
                    cond = side;
                    cond |= i == 2 && _pRoof.IsHipEnd(0);
                    cond |= i == 3 && _pRoof.IsHipEnd(1);
                }
                else
                {
                    side = _pRoof.IsHipEnd(1) && !_pRoof.IsHipEnd(0);
                }

                if (cond)
                {
                    // side0or1 is the outer-rect side the end jacks start from; half hips use side
                    // 2.
                    int side0or1 = 2;

                    if (!isHalfHip)
                    {
                        side0or1 = side ? 1 : i == 2 ? 3 : 1;
                    }

                    bool isC;

                    // isC chooses which end's setback and terminal flag apply: with both ends
                    // hipped by side0or1, otherwise by whether end 0 is the hip.
                    if (_pRoof.IsHipEnd(1) && _pRoof.IsHipEnd(0))
                    {
                        isC = side0or1 == 3;
                    }
                    else
                    {
                        isC = _pRoof.IsHipEnd(0);
                    }

                    GetIntersectInfo(side0or1, false, out var intersectLine, out var trussOffset);

                    // End jacks span the width (the length on half hips) minus two centers; the
                    // first line is moved one center in before the sweep.
                    double roofDimension = isHalfHip ? GetRoofLength(true) : GetRoofWidth(true);
                    roofDimension -= (_centers * 2.0);
                    int numLines = (int) Math.Ceiling(roofDimension / _centers) + 1;
                    double centersAdjust = Math.Abs(roofDimension - ((int) (roofDimension / _centers) * _centers));

                    intersectLine = intersectLine.Translate(trussOffset);

                    var hipSetBack = isC ? _hipSetbackDistC : _hipSetbackDistD;
                    var terminalHip = isC ? _terminalHipC : _terminalHipD;
                    Roof2.Face pFace = _pRoof.GetFaces()[i];

                    GenerateHipJack(numLines, pFace, hipSetBack, terminalHip, ref intersectLine, trussOffset,
                        (int) TrussFlags.HIP_END_JACK, centersAdjust);

                    // Corner jacks run after the end jacks; side jacks run after both, because
                    // they measure to the nearest HIP_END_JACK.
                    DoCornerJacks(pFace, terminalHip, intersectLine);
                    int faceLoop = validFaces >= 3 ? 2 : 1;

                    for (var j = 0; j < faceLoop; j++)
                    {
                        bool pivotEnd0 = j == 0;
                        var quadrant0or2 = 0;
                        var jackSide = 0;

                        if (j == 0)
                        {
                            jackSide = _outerRect.CircIndex(side0or1 + 1);

                            if (!isHalfHip)
                            {
                                quadrant0or2 = side ? 1 : i == 2 ? 0 : 1;
                            }
                            else
                            {
                                if (validFaces < 3)
                                {
                                    int adjacentFace = side ? side0or1 - 1 : side0or1 + 1;

                                    if (side)
                                    {
                                        pivotEnd0 = false;
                                    }

                                    jackSide = _outerRect.CircIndex(adjacentFace);
                                }

                                quadrant0or2 = 1;
                            }
                        }
                        else if (j == 1)
                        {
                            jackSide = _outerRect.CircIndex(side0or1 - 1);

                            if (!isHalfHip)
                            {
                                quadrant0or2 = side ? 0 : i == 2 ? 1 : 0;
                            }
                            else
                            {
                                quadrant0or2 = 2;
                            }
                        }

                        pFace = _pRoof.GetFaces()[quadrant0or2];

                        GetIntersectInfo(jackSide, false, out intersectLine, out trussOffset, pivotEnd0);
                        // Side jacks fill the setback beyond the overhang: with a 12792 setback,
                        // 600 overhang and 600 centers, ceil(12192 / 600) - 1 = 20 lines.
                        numLines = (int) Math.Ceiling((hipSetBack - _pRoof.GetOverhangForSide(side0or1))
                                                      / _centers) - 1;

                        intersectLine = intersectLine.Translate(trussOffset);

                        GenerateHipJack(numLines, pFace, hipSetBack, terminalHip, ref intersectLine,
                            trussOffset, (int) TrussFlags.HIP_SIDE_JACK);
                    }
                }
            }
        }

        void GenerateHipJack(int numLines, Roof2.Face pFace, double hipSetBack, bool termHip,
            ref LineSeg intersectLine, PointD trussOffset, int type)
        {
            GenerateHipJack(numLines, pFace, hipSetBack, termHip, ref intersectLine, trussOffset, type, 0.0);
        }

        /// <summary>
        /// Steps the line numLines times over a single face, making a jack truss of the given flag
        /// wherever the crossings give a top chord. Unlike the main sweep, the line moves on every
        /// step; one step from the halfway point uses the offset scaled to centersAdjust.
        /// </summary>
        void GenerateHipJack(int numLines, Roof2.Face pFace, double hipSetBack, bool termHip,
            ref LineSeg intersectLine, PointD trussOffset, int type, double centersAdjust)
        {
            PointD intersectVec = intersectLine.GetVector();
            var centersAdjusted = false;

            for (var j = 0; j < numLines; j++)
            {
                var intersectPoints = new List<INTERSECT_POINT>();
                GetIntersectPoints(pFace, intersectLine, intersectPoints);

                if (intersectPoints.Count != 0)
                {
                    var pTruss = new ROOF_TRUSS();
                    GenerateTrussTopChords(pTruss, intersectPoints);

                    if (pTruss.topChords.Count != 0)
                    {
                        uint temp = (uint)pTruss.flags;
                        SktMath.SetFlag(ref temp, (uint) type);
                        pTruss.flags = (TrussFlags)temp;
                        CreateHipJack(pTruss, hipSetBack, termHip, intersectVec);
                        _trusses.Add(pTruss);
                    }
                }

                if (centersAdjust != 0.0 && !centersAdjusted && j >= numLines / 2)
                {
                    var adjustPoint = trussOffset.ScaledVector(centersAdjust);
                    intersectLine = intersectLine.Translate(adjustPoint);
                    centersAdjusted = true;
                }
                else
                {
                    intersectLine = intersectLine.Translate(trussOffset);
                }
            }
        }

        /// <summary>
        /// Non-terminal jacks get a bottom chord from the top chord's start toward the nearest
        /// girder (end jacks) or end jack (side jacks); terminal jacks get one under the top chord
        /// at its start height. It is cut to the understructure at the eave elevation.
        /// </summary>
        void CreateHipJack(ROOF_TRUSS pTruss, double hipSetBack, bool termHip, PointD intersectVec)
        {
            TRUSS_CHORD pTop = pTruss.topChords[0];
            PointD topVec = pTop.line.GetVector();
            double dp = intersectVec.DotProduct(topVec);
            var top0 = pTop.line.P0;

            PointD bottomPt;

            if (!termHip)
            {
                double dist;

                if (((uint) pTruss.flags).IsFlagOn((uint) TrussFlags.HIP_END_JACK))
                {
                    dist = DistanceXYToClosestTruss(top0, TrussFlags.HIP_GIRDER);
                }
                else
                {
                    dist = DistanceXYToClosestTruss(top0, TrussFlags.HIP_END_JACK);
                }

                PointD vec = intersectVec * dist;
                bottomPt = top0 + vec;
            }
            else
            {
                bottomPt = pTop.line.P1;
                bottomPt = bottomPt.SetZ(top0.Z);
            }

            var bottomChord = new LineSeg(top0, bottomPt);
            double bottomChordElev = _pRoof.GetHeightToEave(false, true) + _pRoof.BaseElev;
            var results = new LineSegs();

            if (bottomChord.IntersectsXY(_pRoof.GetUSPoly(), results, false, false))
            {
                int segCnt = results.Count;

                for (var i = 0; i < segCnt; ++i)
                {
                    LineSeg intersectChord = results[i].SetZs(bottomChordElev);
                    AppendTrussChord(pTruss, intersectChord, (int) ChordTypes.BOTTOM_CHORD);
                }
            }

            top0 = pTop.line.P0;
            // End jacks long enough to reach limit / dp are cut to that length and get a web from
            // the bottom point to the new top end: limit 3000 and dp 0.8 give 3750, so a 4000
            // chord is trimmed.
            double limit = termHip ? hipSetBack : DistanceXYToClosestTruss(top0, TrussFlags.HIP_GIRDER);
            double hypLength = limit / dp;
            double lineLength = pTop.line.GetLength();

            if (((uint) pTruss.flags).IsFlagOn((uint) TrussFlags.HIP_END_JACK) &&
                lineLength.GE(hypLength)) //too short won't touch ridge inclusive case
            {
                topVec = topVec.ScaledVector(limit / dp);
                var topPt = top0 + topVec;
                pTop.line = new LineSeg(top0, topPt);

                var webChord = new LineSeg(bottomPt, topPt);
                AppendTrussChord(pTruss, webChord, (int) ChordTypes.WEBBING);
            }
        }

        /// <summary>
        /// Each sloped edge of the face that lies on a ridge line becomes a corner-jack truss,
        /// flagged terminal or step-down. Its top chord runs from the lower end upward and is
        /// shortened to the girder when the hip is not terminal; terminal ones also get bottom
        /// chords cut to the understructure at eave height.
        /// </summary>
        void DoCornerJacks(Roof2.Face pFace, bool termHip, LineSeg intersectLine)
        {
            LineSegs interiorLines = GetInteriorLines(pFace);
            PointD intersectVec = intersectLine.GetVector();
            int intSubCount = interiorLines.Count;

            for (var j = 0; j < intSubCount; j++)
            {
                var interiorLine = interiorLines[j];
                PointD intVec = interiorLine.GetVector();
                var intLineP0 = interiorLine.P0;
                var intLineP1 = interiorLine.P1;

                if (intLineP0.Z.EQ(intLineP1.Z))
                {
                    continue;
                }

                var pTruss = new ROOF_TRUSS();
                // Added before its chords are filled in; the list holds the same object, so later
                // changes still appear.
                _trusses.Add(pTruss);
                uint temp = (uint)pTruss.flags;
                SktMath.SetFlag(ref temp, (uint) (termHip ? TrussFlags.HIP_CORNER_TERMINAL_JACK : TrussFlags.HIP_CORNER_STEP_DOWN_JACK));
                pTruss.flags = (TrussFlags)temp;

                if (intLineP0.Z > intLineP1.Z)
                {
                    var swap = intLineP0;
                    intLineP0 = intLineP1;
                    intLineP1 = swap;
                    intVec = -intVec;
                }

                var topChord = new LineSeg(intLineP0, intLineP1);

                if (!termHip)
                {
                    ShortenCornerJack(intersectVec, intVec, ref topChord);
                }

                AppendTrussChord(pTruss, topChord, (int) ChordTypes.TOP_CHORD);

                if (termHip)
                {
                    var bottomChordUncut = new LineSeg(intLineP0, intLineP1);
                    double bottomChordElev = _pRoof.GetHeightToEave(false, true) + _pRoof.BaseElev;
                    var results = new LineSegs();

                    if (bottomChordUncut.IntersectsXY(_pRoof.GetUSPoly(), results, false, false))
                    {
                        int segCnt = results.Count;

                        for (var i = 0; i < segCnt; ++i)
                        {
                            LineSeg intersectChord = results[i].SetZs(bottomChordElev);
                            AppendTrussChord(pTruss, intersectChord, (int) ChordTypes.BOTTOM_CHORD);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shortens a corner jack so its plan reach matches the girder distance. dist1 is the
        /// distance to the girder divided by the sweep-direction component dp1, and the end moves
        /// along cornerVec by dist1 / dp2.
        /// </summary>
        void ShortenCornerJack(PointD intersectVec, PointD cornerVec, ref LineSeg cornerLine)
        {
            var pt0 = cornerLine.P0;
            var pt1 = cornerLine.P1;
            pt1 = pt1.SetZ(pt0.Z);
            var jckVec = PointD.NormalizedVector(pt0, pt1);

            double dp1 = intersectVec.DotProduct(jckVec);
            double dist1 = DistanceXYToClosestTruss(pt0, TrussFlags.HIP_GIRDER) / dp1;
            double dp2 = jckVec.DotProduct(cornerVec);

            double factor = dist1 / dp2;
            pt1 = pt0 + cornerVec * factor;
            cornerLine = new LineSeg(pt0, pt1);
        }

        /// <summary>
        /// Looks at trusses whose flags include all bits of trussType. A truss whose extents the
        /// point projects onto (t within 0 to 1) wins over closer ones it falls outside; before any
        /// such truss is found, any closer one counts. Returns 0 when none qualify.
        /// </summary>
        double DistanceXYToClosestTruss(PointD pt, TrussFlags trussType)
        {
            var trusses = new List<ROOF_TRUSS>();
            GetTrusses(trusses, trussType);

            if (trusses.Count == 0)
            {
                return 0.0;
            }

            double dist = double.MaxValue;
            var doneClosest = false;

            foreach (ROOF_TRUSS roofTruss in trusses)
            {
                LineSeg extents = roofTruss.GetExtents();

                if (extents == null)
                {
                    continue;
                }

                PointD closePt;
                double t = extents.SnapPointXY(pt, out closePt, 1e-6);
                double length = pt.Distance2D(closePt);
                var tValid = t.Range0_1();

                if (!doneClosest && tValid)
                {
                    dist = length;
                    doneClosest = true;
                }
                else if ((!doneClosest || tValid) && dist > length)
                {
                    dist = length;
                }
            }

            if (dist.EQ(double.MaxValue))
            {
                dist = 0.0;
            }

            return dist;
        }

        void GetTrusses(List<ROOF_TRUSS> trusses, TrussFlags trussType)
        {
            int trussCount = _trusses.Count;

            for (var i = 0; i < trussCount; i++)
            {
                ROOF_TRUSS roofTruss = _trusses[i];

                if ((roofTruss.flags & trussType) == trussType)
                {
                    trusses.Add(roofTruss);
                }
            }
        }

        /// <summary>
        /// Outer-rect side 1 length, or with toUnderstructure the understructure polygon's extent
        /// along that side's direction.
        /// </summary>
        double GetRoofWidth(bool toUnderstructure)
        {
            LineSeg widthSide = _outerRect.GetSide(1);

            if (toUnderstructure)
            {
                Polygon usPoly = _pRoof.GetUSPoly();
                PointD widthVec = widthSide.GetVectorXY();
                return usPoly.GetExtentAlongVector(widthVec);
            }

            return widthSide.GetLengthXY();
        }

        /// <summary>
        /// The same as GetRoofWidth, for side 0.
        /// </summary>
        double GetRoofLength(bool toUnderstructure)
        {
            LineSeg lengthSide = _outerRect.GetSide(0);

            if (toUnderstructure)
            {
                Polygon usPoly = _pRoof.GetUSPoly();
                PointD lengthVec = lengthSide.GetVectorXY();
                return usPoly.GetExtentAlongVector(lengthVec);
            }

            return lengthSide.GetLengthXY();
        }

        /// <summary>
        /// Collects the edges of the face's shared subfaces that lie on one of the roof's
        /// RidgeLines edges in XY.
        /// </summary>
        LineSegs GetInteriorLines(Roof2.Face pFace)
        {
            var interiorLines = new LineSegs();

            var shares = pFace.GetSharedSubfaces();
            int numShared = shares.Count;

            for (var i = 0; i < numShared; ++i)
            {
                var shared = shares[i];
                var poly = new Polygon(shared.poly);
                int numPoints = poly.Count;

                for (var j = 0; j < numPoints; ++j)
                {
                    LineSeg intLine = poly.GetSide(j);
                    var isInterior = false;

                    foreach (Roof2.EdgeInfo ridgeLine in _pRoof.RidgeLines)
                    {
                        if (ridgeLine.Edge.IsSegOnSegXY(intLine))
                        {
                            isInterior = true;
                            break;
                        }
                    }

                    if (isInterior)
                    {
                        interiorLines.Add(intLine);
                    }
                }
            }

            return interiorLines;
        }

        /// <summary>
        /// Returns the point on outer-rect side 1 at the ridge position's fraction of its length,
        /// choosing ridge index 0, 1 or 7 by roof type. A fraction of 0.5 on an 8000 side gives
        /// distFromP0 = 4000. Flat or ridgeless roofs give the origin.
        /// </summary>
        PointD GetCenterRidgePt()
        {
            int ridgeCount = _pRoof.RidgeCount;
            RoofType roofType = _pRoof.RoofType;

            if (ridgeCount == 0 || roofType == RoofType.Flat)
            {
                return PointD.Origin;
            }

            int ridgePos = 0;
            switch(roofType)
            {
                case RoofType.Gable:
                case RoofType.Hip:
                case RoofType.TRUSS_CUSTOM:
                case RoofType.HIP_WIDTH_EQUALS_LENGTH:
                    ridgePos = 0;
                    break;
                case RoofType.Shed:
                    ridgePos = 1;
                    break;
                case RoofType.Saltbox:
                    ridgePos = 7;
                    break;
            }

            PointD dir;
            var pLine = _outerRect.GetSide(1);

            double distFromP0 = pLine.GetLength() * _pRoof.GetRidgePosition(ridgePos);
            dir = pLine.GetVector() * distFromP0;
            return pLine.P0 + dir;
        }
        #endregion Private Methods


        #region Private Types

        /// <summary>
        /// A reference type, so DoOverbuild and CreateHipJack change a chord in place when they
        /// assign its line.
        /// </summary>
        [Serializable]
        public class TRUSS_CHORD
        {
            #region Public Constructors

            public TRUSS_CHORD()
            {
                line = LineSeg.Empty;
            }

            #endregion Public Constructors

            #region Public Fields

            public LineSeg line;
            public PointD upVec;

            #endregion Public Fields
        }

        /// <summary>
        /// A point together with its parameter t along the line it was snapped to; t is the key
        /// that every sort and nearest-point search here uses.
        /// </summary>
        [Serializable]
        public struct INTERSECT_POINT
        {
            #region Internal Constructors

            public INTERSECT_POINT(PointD p, double tVal)
            {
                pt = p;
                t = tVal;
            }

            #endregion Internal Constructors

            #region Public Fields

            public readonly PointD pt;
            public readonly double t;

            #endregion Public Fields
        }

        /// <summary>
        /// One truss: top chords in sweep order, web members, bottom chords and flags that choose
        /// its material group and decide which later steps apply.
        /// </summary>
        [Serializable]
        class ROOF_TRUSS
        {
            #region Public Constructors

            public ROOF_TRUSS()
            {
                flags =TrussFlags.NONE;
                topChords = new List<TRUSS_CHORD>();
                webbing = new List<TRUSS_CHORD>();
                bottomChords = new List<TRUSS_CHORD>();
            }

            #endregion Public Constructors

            #region Public Methods

            /// <summary>
            /// Sorts all top- and bottom-chord end points along the longest chord in XY and returns
            /// the line from the first to the last; null when fewer than two points exist.
            /// </summary>
            public LineSeg GetExtents()
            {
                var geom = new GeomD();
                LineSeg pBiggest = null;

                for (var j = 0; j < 2; j++)
                {
                    List<TRUSS_CHORD> chords = j == 0 ? topChords : bottomChords;

                    foreach (TRUSS_CHORD chordIt in chords)
                    {
                        geom.AddPoints(chordIt.line);

                        if (pBiggest == null || pBiggest.GetLengthXY() < chordIt.line.GetLengthXY())
                        {
                            pBiggest = chordIt.line;
                        }
                    }
                }

                if (geom.Count > 1)
                {
                    geom.SortByTXY(pBiggest);
                    var p0 = geom.P0;
                    var p1 = geom.LastPoint;
                    var ext = new LineSeg(p0, p1);
                    return ext;
                }

                return null;
            }

            /// <summary>
            /// Steepest top chord as 1524 * |dz| / XY length: a rise of 1000 over 3000 gives 508,
            /// which GetRoofSlope in US mode puts in the 4 bucket.
            /// </summary>
            public double GetSlope()
            {
                var maxSlope = 0.0;
                int chordCount = topChords.Count;

                if (chordCount > 0)
                {
                    foreach (TRUSS_CHORD it in topChords)
                    {
                        double slope = Math.Abs(1524.0 *
                                                ((it.line.P0.Z - it.line.P1.Z) / it.line.GetLengthXY()));

                        if (slope > maxSlope)
                        {
                            maxSlope = slope;
                        }
                    }
                }

                return maxSlope;
            }

            #endregion Public Methods

            #region Public Fields

            public List<TRUSS_CHORD> topChords;
            public List<TRUSS_CHORD> webbing;
            public List<TRUSS_CHORD> bottomChords;
            public TrussFlags flags;

            #endregion Public Fields
        }


        /// <summary>
        /// An overlapping roof as used for clipping: its CSG brush, its "SF" value and its XY
        /// bounds.
        /// </summary>
        [Serializable]
        class OVERBUILD_ROOF
        {
            #region Public Fields

            public BRUSH pBrush;
            public double area;
            public Rect xyBounds = new Rect(0, 0, 0, 0);

            #endregion Public Fields
        }

        enum ChordTypes
        {
            TOP_CHORD = 1,
            BOTTOM_CHORD = 2,
            WEBBING = 4
        };

        /// <summary>
        /// Selects the mode of GetClosestPointByT: nearest lower t, nearest higher t, or equal t.
        /// </summary>
        enum CompareTypes
        {
            LT = 1,
            GT = 2,
            EQ = 4
        };

        /// <summary>
        /// Bit flags, set through SktMath.SetFlag and tested bit by bit; GetTrusses requires every
        /// bit of the requested value.
        /// </summary>
        [Flags]
        enum TrussFlags
        {
            NONE = 0,
            OVERBUILD = 1,
            HIP_END_JACK = 2,
            HIP_SIDE_JACK = 4,
            HIP_CORNER_STEP_DOWN_JACK = 8,
            HIP_CORNER_TERMINAL_JACK = 16,
            HIP_GIRDER = 32
        }

        #endregion Private Types

        #region Public Static Methods

        public static int TRC_GetCount()
        {
            return gblTRC.Length;
        }

        public static FramingCenterID TRC_GetID(int idx)
        {
            return gblTRC[idx];
        }

        #endregion Public Static Methods

        #region Private Static Fields

        /// <summary>
        /// Framing center IDs, reached through TRC_GetCount and TRC_GetID.
        /// </summary>
        public static FramingCenterID[] gblTRC =
        {
            FramingCenterID.SINGLE_EOA_TRUSS_FACE_READY,
            FramingCenterID.SINGLE_TRUSS_FACE_READY,
            FramingCenterID.SINGLE_EOA_TRUSS,
            FramingCenterID.SINGLE_TRUSS,
            FramingCenterID.DOUBLE_TRUSS
        };

        /// <summary>
        /// Indexed by material group (index / 6): price-list tag and default-code suffix for the
        /// base, G, M and O groups.
        /// </summary>
        private static readonly string[] TrussItemTags = { "SKDDTS", "SKDDTGS", "SKDDTMS", "SKDDTOS" };
        private static readonly string[] TrussCodeSuffixes = { "", "G", "M", "O" };
        private static readonly string[] USSlopeCodes = { "3", "4", "6", "8", "10", "12" };
        private static readonly double[] USSlopeDegrees =
        {
            SLOPE_3_12_US, SLOPE_4_12_US, SLOPE_6_12_US, SLOPE_8_12_US, SLOPE_10_12_US, SLOPE_12_12_US
        };
        private static readonly string[] UKSlopeCodes = { "22", "34", "40", "45" };
        private static readonly double[] UKSlopeDegrees =
        {
            SLOPE_22_DEG_UK, SLOPE_34_DEG_UK, SLOPE_40_DEG_UK, SLOPE_45_DEG_UK
        };

        #endregion Private Static Fields

        #region Private Variables

        /// <summary>
        /// Sheathing area keyed by sheathing name, summed over every roof handled since the last
        /// clear.
        /// </summary>
        private Dictionary<String, double> SheathingArea { get; set; }

        /// <summary>
        /// Spacing between sweep lines, also the step length of every jack sweep.
        /// </summary>
        private double _centers;
        /// <summary>
        /// Trusses of the current roof; cleared by RoofSetup and searched by
        /// DistanceXYToClosestTruss while jacks are built.
        /// </summary>
        private readonly List<ROOF_TRUSS> _trusses = new List<ROOF_TRUSS>();
        /// <summary>
        /// The copied roof from CopyRoof, not the caller's object.
        /// </summary>
        private StdRoof2 _pRoof;
        private CSG _frameClipperTruss;
        private List<OVERBUILD_ROOF> _overbuildRoofs = new List<OVERBUILD_ROOF>();
        private Polygon _outerRect;
        /// <summary>
        /// Setbacks and terminal flags for end 0 (C) and end 1 (D), written by GetIntersectInfo and
        /// read by DoHipJacks.
        /// </summary>
        private double _hipSetbackDistC;
        private double _hipSetbackDistD;
        private bool _terminalHipC;
        private bool _terminalHipD;
        /// <summary>
        /// Linear-length totals per material index, added to by every GenerateTrusses call and
        /// zeroed only by RemovedGeneratedItems.
        /// </summary>
        private double[] _materialAndLabor;
        /// <summary>
        /// Framing items from every roof processed, filtered per level or object on output.
        /// </summary>
        private readonly FramingItems _trussItems = new FramingItems();

        /// <summary>
        /// The lowest slope bucket for the current roof, set by SetDefaultRoofSlope.
        /// </summary>
        private ROOF_SLOPE _slope;

        #endregion Private Variables


    }
}
