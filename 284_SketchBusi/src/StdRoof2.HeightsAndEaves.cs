using System;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    public partial class StdRoof2 : Roof2
    {
        #region Heights
        /// <summary>
        /// Calc the lowest or highest height of this roof. If toBaseElev==false then collect the
        /// answer as a delta height above the eave. Otherwise the answer is collected as
        /// an absolute height above the base level.
        /// </summary>
        /// <param name="highestEave">Collect highest or lowest</param>
        /// <param name="toBaseElev">Collect as absolute above the base level or delta above eave</param>
        /// <returns></returns>
        public double GetHeightToEave(bool highestEave, bool toBaseElev)
        {
            // Equals 1/1524. Since 15240 is ten feet below, 1524 is one foot, so slope *
            // SLOPE_FACTOR * run gives the rise over that run. For example, a run of 1524 returns
            // exactly the slope value.
            const double SLOPE_FACTOR = 0.0006561679790026247;
            double height;

            // A rectilinear turret uses a single turret slope and side A's overhang and eave. Side
            // B and the hip ends are never consulted for it.
            if (RoofType == RoofType.TurretRectilinear)
            {
                height = CalcTurretSlope() * SLOPE_FACTOR * GetOverhangForSide(Roof2.Side.A);
                if (toBaseElev)
                    height += GetEaveHeight(Roof2.Side.A);
            }
            else
            {
                double overhangA = GetOverhangForSide(Roof2.Side.A);
                double overhangB = GetOverhangForSide(Roof2.Side.B);
                // With matching slopes only the longer or shorter overhang matters. Otherwise each
                // side's rise is computed on its own, and the sides are then compared.
                if (GetSameSlopes())
                {
                    // Check how the slopes line up with the overhang
                    double overhang = (highestEave) ? Math.Max(overhangA, overhangB) : Math.Min(overhangA, overhangB);
                    double slope = CalcSlope(0);
                    // Only a gable may have its overhang run past the first slope, so other types
                    // take a single slope over the whole overhang.
                    if (_roofType != RoofType.Gable)
                    {
                        height = slope * SLOPE_FACTOR * overhang;
                    }
                    else
                    {
                        // The overhang may reach past the first slope up to the ridge
                        double distToRidge = CalcDistToRidge(0);
                        // When the overhang stays within the first slope, one slope covers it all.
                        // Otherwise the run splits at the ridge. For example, an overhang of 3048
                        // with 1524 to the ridge uses slope 0 for 1524 and slope 1 for the other
                        // 1524.
                        if (distToRidge >= overhang)
                        {
                            height = slope * SLOPE_FACTOR * overhang;
                        }
                        else
                        {
                            // Yes there are two slopes used
                            double height1 = slope * SLOPE_FACTOR * distToRidge;
                            slope = CalcSlope(1);
                            double height2 = slope * SLOPE_FACTOR * (overhang - distToRidge);
                            height = height1 + height2;
                        }
                    }
                    // The slopes match but the two eaves may not, so the lower eave is the base
                    // for both highest and lowest.
                    if (toBaseElev)
                        height = height + Math.Min(GetEaveHeight(Roof2.Side.A), GetEaveHeight(Roof2.Side.B));
                }
                else
                {
                    double slopeA = CalcSlope(0);
                    // Side B's slope is the one after the last ridge, at index _ridgeCount, not
                    // slope 1.
                    double slopeB = CalcSlope(_ridgeCount);
                    double haA = slopeA * SLOPE_FACTOR * overhangA; // Height added to eaveA along its slope
                    double haB = slopeB * SLOPE_FACTOR * overhangB; // Height added to eaveB along its slope
                    // The base heights are added before comparing, so an absolute result can pick
                    // the other side than a delta result would.
                    if (toBaseElev)
                    {
                        haA = haA + GetEaveHeight(Roof2.Side.A);
                        haB = haB + GetEaveHeight(Roof2.Side.B);
                    }
                    // This picks the larger or smaller of haA and haB according to highestEave. On
                    // a tie either value is the same.
                    height = (haA > haB) ?
                            ((highestEave) ? haA : haB) :
                            ((highestEave) ? haB : haA);
                }

                // Note that for hips the hip end eaves are high or low points as needed
                if (((int)RoofType > (int)RoofType.HipNZTurret &&
                        (int)RoofType < (int)RoofType.Gable) ||
                        (RoofType == RoofType.Custom && (!IsNewCustomType())))
                {
                    // Only indexes 0 and 1 exist, mapping to HipC and HipD. A hip end can only
                    // move the result further in the requested direction.
                    for (int i = 0; i < 2; i++)
                    {
                        if (IsHipEnd(i))
                        {
                            double slope = GetHipSlope(i);
                            Roof2.Side side = (i == 0) ? Roof2.Side.HipC : Roof2.Side.HipD;
                            double overhang = GetOverhangForSide(side);
                            double haH = slope * overhang * SLOPE_FACTOR;
                            if (toBaseElev)
                            {
                                haH = haH + GetHipBaseHeight(i);
                            }
                            if ((highestEave && (haH > height)) || (!highestEave && (haH < height)))
                            {
                                height = haH;
                            }
                        }
                    }
                }
                else if (RoofType == RoofType.N_Sided)
                {
                    // Each wall that has a roof face acts as its own eave. Walls without a face
                    // are skipped, so with no faced walls the result of the branch above stands.
                    foreach (RoofWall wall in GetWalls())
                    {
                        if (wall.HasRoofFace)
                        {
                            double slope = wall.RoofFaceSlope;
                            double ovh = wall.OverhangOffset;
                            double haW = slope * ovh * SLOPE_FACTOR;
                            if (toBaseElev)
                            {
                                haW = haW + wall.RoofFaceEaveHeight;
                            }
                            if ((highestEave && haW.GT(height)) || (!highestEave && haW.LT(height)))
                            {
                                height = haW;
                            }
                        }
                    }
                }
            }
            return height;
        }

        /// <summary>
        /// Returns the highest of the eave heights and the ridge heights of this roof.
        /// </summary>
        /// <returns></returns>
        public double GetMaxHeight()
        {
            // The eave part is Side A and Side B only. For n-sided roofs it is replaced below
            // because those sides do not cover every wall.
            double eh = Math.Max(GetEaveHeight(Roof2.Side.A), GetEaveHeight(Roof2.Side.B));
            // If it is an n-sided roof, we need to check all the eaves
            if (RoofType == RoofType.N_Sided)
            {
                eh = GetNSidedEaveHeight(false);
            }
            return Math.Max(eh, GetMaxRidgeHeight());
        }

        public double GetMinRidgeHeight()
        {
            if (_roofType == RoofType.Bullet)
            {
                // A bullet roof reads only ridge 0, whatever _ridgeCount holds.
                return _ridges[0].height;
            }
            // When _ridgeCount is 0 this returns Int32.MaxValue, so callers must handle that
            // sentinel.
            double min = Int32.MaxValue;
            for (int i = 0; i < _ridgeCount; i++)
            {
                min = Math.Min(min, _ridges[i].height);
            }
            return min;
        }

        public double GetMaxRidgeHeight()
        {
            if (_roofType == RoofType.Bullet)
            {
                return _ridges[0].height;
            }
            if (_roofType == RoofType.N_Sided)
            {
                // Fixed maximum height for n-sided roofs (10 ft)
                return 15240d;
            }
            // This is a very low starting value (-1000 ft). With no ridges it is what gets
            // returned.
            double max = -1524000d;
            for (int i = 0; i < _ridgeCount; i++)
            {
                max = Math.Max(max, _ridges[i].height);
            }
            return max;
        }

        #endregion

        #region Transforms
        public override void Transform(Transform transform, Base pSource)
        {
            // The width is captured before the base transform so that a real change can be
            // detected afterwards.
            bool doesscale = transform.DoesScale();
            double old_width = 0.0;
            if (doesscale)
            {
                old_width = CalcWidth();
            }
            base.Transform(transform, pSource);

            // Width-dependent properties are rebuilt only when a scaling transform actually
            // changed the width, within EQ tolerance.
            if (doesscale && !old_width.EQ(CalcWidth()))
            {
                SetPropsForNewWidth(old_width, 0, false);
            }
            SetDirty();
        }

        /// <summary>
        /// Special scaling transform method for roofs. This does not change the XY width of the roof,
        /// but just all of the height related factors such as the eave heights and overhang, top plate offset,
        /// start heights, intw plates, roof heights and so forth
        /// </summary>
        /// <param name="transform">Can only have a scaling component to it</param>
        public void ScaleRoof(Transform transform)
        {
            // The base transform is applied first. Every height value is then scaled by the Z
            // entry of the matrix.
            base.Transform(transform, null);

            // Only the Z scale factor is used here, so any X or Y scaling in the transform has no
            // effect on these values.
            double f = transform.Matrix[2, 2];
            ScaleRoofHeights(f);

            for (int i = 0; i < _ridgeCount; i++)
            {
                _ridges[i].height = _ridges[i].height * f;
            }

            // A _hipWidth of -1 marks it unset. Scaling it would destroy that marker.
            if (RoofType == RoofType.Hip_Gable && _hipWidth != -1)
            {
                _hipWidth = _hipWidth * f;
            }

            SetDirty();
            // The cached upper-surface polygon depends on the heights, so it is dropped here.
            ClearUSPoly();
        }
        #endregion

        #region New Eave Calc Overhang Intersection Code
        /// <summary>
        /// This routine figures out if eaves are needed for this roof given that it intersects pOtherRoof in XY or Z.
        /// </summary>
        /// <param name="pOtherRoof">Roof to check for possible eave</param>
        /// <param name="customPoly">Polygon defining custom eave overhang coords if result is true</param>
        /// <param name="roofGeometry">ClipperOffsets required for FP and US polygons of this roof</param>
        /// <param name="otherRoofGeometry">ClipperOffsets required for FP and US polygons of pOtherRoof</param>
        /// <returns></returns>
        public bool EavesNeeded(StdRoof2 pOtherRoof, out Polygon customPoly, INTERSECT_POLYGONS roofGeometry, INTERSECT_POLYGONS otherRoofGeometry)
        {
            Document doc = Document;
            customPoly = null;

            bool result = false;
            // Documents created before version 111 never get eaves from this routine. It returns
            // false at the end.
            if (doc.CreatedVersion >= 111)
            {
                RoofType rt1 = RoofType;
                RoofType rt2 = pOtherRoof.RoofType;

                // Just do a simple eave lower test:
                if (rt1 != RoofType.N_Sided && rt2 != RoofType.N_Sided && AllEavesLower(this, pOtherRoof))
                {
                    return true;
                }

                Polygon otherFPPoly = pOtherRoof.GetFPPoly();
                Polygon otherUSPoly = pOtherRoof.GetUSPoly();
                int otherFPCnt = otherFPPoly.Count;
                int otherUSCnt = otherUSPoly.Count;

                Polygon thisFPPoly = GetFPPoly();

                // If this roof's footprint lies wholly inside the other roof's footprint, eaves
                // are kept without checking edges.
                if (thisFPPoly.IsPolyInsidePoly(otherFPPoly))
                {
                    return true;
                }

                // For each edge of the other roof make an overlap polygon to determine if that edge is truly overlapped
                uint[] edgeType = pOtherRoof.GetEdgeType(otherFPPoly);

                bool[] edgeUsed = new bool[otherFPCnt];

                for (int i = 0; i < otherFPCnt; i++)
                {
                    // This is a strip beside each edge of the other roof. It starts just off the
                    // edge and is one foot deep, so overlap is tested on one side of the edge
                    // only.
                    Polygon fpPoly = GetRoofEdgeOverlapPolygon(otherFPPoly.GetSide(i));

                    Polygons roops = new Polygons();
                    bool fpOverlap = fpPoly.IntersectXY(thisFPPoly, roops);

                    double area = 0;
                    // If the polygons do not intersect, the strip may still lie fully inside this
                    // footprint. Containment yields no intersection pieces, so a fixed area (1524
                    // * 3048) is assumed. That is well above the threshold below.
                    if (!fpOverlap)
                    {
                        fpOverlap = thisFPPoly.IsPolyInsidePoly(fpPoly);
                        area = 4645152.0;
                    }

                    foreach (Polygon rp in roops)
                    {
                        area += rp.AreaXY();
                    }

                    // Ignore overlaps smaller than 6 square inches
                    if (fpOverlap && area.LT(6.0 * 127 * 127))
                    {
                        edgeUsed[i] = false;
                        continue;
                    }

                    if (fpOverlap)
                    {
                        edgeUsed[i] = true;

                        if (edgeType[i] == 2u) // 2u: eave, 4u: rake (Roof2.GetEdgeType)
                            result = true; // we need at least one eave
                    }
                }

                // If no overlapped edge is an eave, the full eaves are kept.
                if (!result)
                {
                    // Need at least one eave
                    return true;
                }

                double[] edgeOffsets = pOtherRoof.GetEdgeOffsets(otherFPPoly, edgeType, null);
                double[] otherEavesOffsets = new double[edgeOffsets.Length];

                // True when the footprints meet in XY but this footprint does not reach the other
                // roof's upper-surface polygon.
                bool ptIntersects = thisFPPoly.IntersectXY(otherFPPoly) && !thisFPPoly.IntersectXY(otherUSPoly);

                for (int i = 0; i < otherFPCnt; i++)
                {
                    // Neighbour indexes wrap around, so edge 0's previous edge is the last one.
                    int nextEdgeIndex = (i + 1 >= otherFPCnt) ? 0 : i + 1;
                    int prevEdgeIndex = (i - 1 < 0) ? otherFPCnt - 1 : i - 1;

                    // If both adjoining edges are overlapped the entire offset is used,
                    // otherwise the eave restraints due to heights are tested.
                    if (edgeUsed[nextEdgeIndex] && edgeUsed[prevEdgeIndex])
                    {
                        otherEavesOffsets[i] = edgeOffsets[i]; // use the entire offset
                    }
                    else
                    {
                        if (edgeUsed[i] && edgeType[i] == 4u)
                        {
                            otherEavesOffsets[i] = edgeOffsets[i]; // Keep entire offset
                        }
                        else
                        {
                            LineSeg fpEdge = otherFPPoly.GetSide(i);
                            // The upper-surface polygon can have fewer sides than the footprint.
                            // Missing edges then use LineSeg.Empty.
                            LineSeg usEdge = i < otherUSCnt ? otherUSPoly.GetSide(i) : LineSeg.Empty;

                            // The offset starts at zero. It is restored to the full offset only if
                            // one of the tests below keeps it.
                            otherEavesOffsets[i] = 0.0; // adjust to min
                            bool isRake;

                            if (EavesNeededByEaveHeight(edgeUsed[i], this, thisFPPoly, roofGeometry, fpEdge, usEdge, pOtherRoof, otherRoofGeometry, out isRake))
                            {
                                otherEavesOffsets[i] = edgeOffsets[i]; //undo the limit and retain entire eave offset
                                continue;
                            }
                            // The rake needs to be present if it intersects and is not already overlapped
                            if ((!edgeUsed[i]) && ptIntersects)
                            {
                                otherEavesOffsets[i] = edgeOffsets[i]; //undo the limit and retain entire eave offset
                                continue;
                            }
                        }
                    }
                }

                // If every offset ended at zero, all edges act as rakes and no eaves are produced.
                bool allRakes = true;
                for (int i = 0; i < otherEavesOffsets.Length; i++)
                {
                    if (allRakes && !otherEavesOffsets[i].EQ0())
                    {
                        allRakes = false;
                        break;
                    }
                }

                if (allRakes)
                {
                    // We don't need eaves
                    return false;
                }

                // If every offset stayed full, the default eave shape applies and customPoly stays
                // null.
                bool allFullOffsets = true;
                for (int i = 0; i < otherEavesOffsets.Length; i++)
                    if (allFullOffsets && !otherEavesOffsets[i].EQ(edgeOffsets[i]))
                    {
                        allFullOffsets = false;
                        break;
                    }

                if (allFullOffsets)
                {
                    return true;
                }
                // Mixed offsets are the only case that builds a custom eave polygon from the
                // per-edge offsets.
                customPoly = Polygon.CalcOffsetPoly(otherFPPoly, otherEavesOffsets, out bool atLeastOnePointCleaned);
                return true; 
            }
            return false;
        }

        private static Polygon GetRoofEdgeOverlapPolygon(LineSeg fpEdge)
        {
            PointD P1 = fpEdge.P0;
            PointD P2 = fpEdge.P1;
            PointD v1 = fpEdge.GetVectorXY();

            // Rotating by 90 degrees decides which side of the edge the strip lies on, so it
            // depends on the edge's direction.
            v1 = v1.RotateXY90();

            // The strip starts 7.9375 units off the edge (one sixteenth of an inch), so edges that
            // merely touch do not count.
            PointD P1a = P1.Translate(v1, 7.9375);
            PointD P2a = P2.Translate(v1, 7.9375);
            PointD P2b = P2.Translate(v1, 1524d);
            PointD P1b = P1.Translate(v1, 1524d);
            return new Polygon(P1a, P2a, P2b, P1b);
        }

        private static bool AllEavesLower(StdRoof2 pRoof, StdRoof2 pOtherRoof)
        {
            double thisLevel = pRoof.GetLevel().FloorElev;
            double otherLevel = pOtherRoof.GetLevel().FloorElev;
            double thisEave1 = thisLevel + pRoof.GetEaveHeight(Roof2.Side.A);
            double thisEave2 = thisLevel + pRoof.GetEaveHeight(Roof2.Side.B);
            // A missing hip end on this roof uses double.MinValue. It then passes every "lower"
            // test and cannot block the result.
            double thisEave3 = pRoof.IsHipEnd(0) ? thisLevel + pRoof.GetEaveHeight(Roof2.Side.HipC) : double.MinValue;
            double thisEave4 = pRoof.IsHipEnd(1) ? thisLevel + pRoof.GetEaveHeight(Roof2.Side.HipD) : double.MinValue;

            double otherEave1 = otherLevel + pOtherRoof.GetEaveHeight(Roof2.Side.A);
            double otherEave2 = otherLevel + pOtherRoof.GetEaveHeight(Roof2.Side.B);
            // A missing hip end on the other roof uses double.MaxValue, so nothing has to be lower
            // than it.
            double otherEave3 = pOtherRoof.IsHipEnd(0) ? otherLevel + pOtherRoof.GetEaveHeight(Roof2.Side.HipC) : double.MaxValue;
            double otherEave4 = pOtherRoof.IsHipEnd(1) ? otherLevel + pOtherRoof.GetEaveHeight(Roof2.Side.HipD) : double.MaxValue;

            // Every eave of this roof, levelled by floor elevation, must be strictly lower than
            // every eave of the other roof.
            if (thisEave1.LT(otherEave1) && thisEave1.LT(otherEave2) && thisEave1.LT(otherEave3) && thisEave1.LT(otherEave4) &&
                thisEave2.LT(otherEave1) && thisEave2.LT(otherEave2) && thisEave2.LT(otherEave3) && thisEave2.LT(otherEave4) &&
                thisEave3.LT(otherEave1) && thisEave3.LT(otherEave2) && thisEave3.LT(otherEave3) && thisEave3.LT(otherEave4) &&
                thisEave4.LT(otherEave1) && thisEave4.LT(otherEave2) && thisEave4.LT(otherEave3) && thisEave4.LT(otherEave4))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks to see if an eave should be kept because this roof is lower than the other roof along the edge
        /// </summary>
        /// <param name="intersects"></param>
        /// <param name="pRoof"></param>
        /// <param name="fp"></param>
        /// <param name="roofGeometry"></param>
        /// <param name="fpEdge"></param>
        /// <param name="usEdge"></param>
        /// <param name="pOtherRoof"></param>
        /// <param name="otherRoofGeometry"></param>
        /// <param name="isRake"></param>
        /// <returns></returns>
        private static bool EavesNeededByEaveHeight(bool intersects, 
                                                    StdRoof2 pRoof, 
                                                    Polygon fp, 
                                                    INTERSECT_POLYGONS roofGeometry,
                                                    LineSeg fpEdge, 
                                                    LineSeg usEdge, 
                                                    StdRoof2 pOtherRoof,
                                                    INTERSECT_POLYGONS otherRoofGeometry,
                                                    out bool isRake)
        {
            isRake = false;
            double otherHeight;
            bool isRakeH;
            PlaneEq eq;
            // If the other roof gives no eave height for this edge, or the edge is a rake there,
            // the edge is kept only when it was overlapped.
            if (CSG.GetEaveHeight(pOtherRoof.GetFaces(), fpEdge, otherRoofGeometry, out otherHeight, out eq, out isRakeH, true))
            {
                if (isRakeH)
                {
                    isRake = true;
                    return intersects;
                }

                PointD p1 = fpEdge.P0;
                PointD p2 = fpEdge.P1;

                // When both edge ends lie inside this footprint, the eave is always kept.
                if (fp.IsPtInside(p1, true) && fp.IsPtInside(p2, true))
                    return true;

                bool doesIntersect = false;
                // The other roof's edges are extended a long way so that crossings at odd angles
                // are still found.
                LineSeg lsOver = fpEdge.ExtendLarge();
                LineSeg lsUSOver = usEdge.ExtendLarge();

                // Extend each edge to catch odd angles
                for (int iNext = 0; iNext < fp.Count; iNext++)
                {
                    LineSeg thisFPEdge = fp.GetSide(iNext);
                    LineSeg overLap = thisFPEdge;
                    // This footprint's edges are stretched by one inch at both ends for the same
                    // purpose.
                    overLap = overLap.Extend(127d, LineSeg.ExtendDirection.Both);

                    if (overLap.IntersectsXY(lsOver) || overLap.IsSegOnSegXY(lsOver) || overLap.IntersectsXY(lsUSOver) || overLap.IsSegOnSegXY(lsUSOver))
                    {
                        double thisHeight;
                        PlaneEq thiseq;
                        if (CSG.GetEaveHeight(pRoof.GetFaces(), thisFPEdge, roofGeometry, out thisHeight, out thiseq, out isRakeH, true))
                        {
                            doesIntersect = true;
                            // A matching edge of this roof with a lower eave keeps the eave. The
                            // first lower one wins.
                            if (thisHeight.LT(otherHeight))
                            {
                                return true;
                            }
                        }
                    }
                }
                // If no edge of this roof meets the extended edges, the eave is kept.
                if (!doesIntersect)
                {
                    return true;
                }
            }
            else
            {
                isRake = true;
                return intersects;
            }
            return false;
        }

        #endregion New Eave Calc Overhang Intersection Code

        #region Screening 
        /// <summary>
        /// For every edge in the list, we will modify the first encountered one that has the exact same vector,
        /// and then remove it from the list. This is done until 1 iteration when we do not have a match is completed
        /// </summary>
        /// <param name="lines"></param>
        public static void CoalesceEdgeLines(List<Roof2.EdgeInfo> lines)
        {
            CoalesceEdgeLines(lines, false, false);
        }


        /// <summary>
        /// For every edge in the list, we will modify the first encountered one that has the exact same vector,
        /// and then remove it from the list. This is done until 1 iteration when we do not have a match is completed
        /// </summary>
        /// <param name="lines"></param>
        public static void CoalesceEdgeLines(List<Roof2.EdgeInfo> lines, Boolean outsideVec, Boolean faceIDCheck)
        {
            List<PointD> lineVectors = new List<PointD>();
            // Direction vectors are cached in parallel with lines. Both lists must always be
            // removed from together to stay aligned.
            lines.ForEach(l => { lineVectors.Add(l.Edge.GetVector()); });

            for (int i = 0; i < lines.Count - 1; i++)
            {
                EdgeInfo l1 = lines[i];
                if (l1.Edge != null)
                {
                    PointD P0_1 = l1.Edge.P0;
                    PointD P1_1 = l1.Edge.P1;

                    // Very short edges, under 12 units, are never used as the base of a merge.
                    // They can still be absorbed as the second edge.
                    if (l1.Edge.GetLength() < 12d)
                        continue;
                    PointD v1 = lineVectors[i];

                    for (int j = i + 1; j < lines.Count; j++)
                    {
                        EdgeInfo l2 = lines[j];
                        if (l2.Edge == null)
                            continue;

                        // With faceIDCheck, edges that both have shared face IDs merge only if
                        // they share at least one of them.
                        if (faceIDCheck && l1.SharedFaceIds.Count > 0 && l2.SharedFaceIds.Count > 0)
                        {
                            bool foundShared = false;
                            foreach (SktFaceID id in l1.SharedFaceIds)
                            {
                                if (l2.SharedFaceIds.Contains(id))
                                {
                                    foundShared = true;
                                    break;
                                }
                            }

                            if (!foundShared)
                                continue;
                        }
                        PointD v2 = lineVectors[j];

                        if (v1.IsParallelXY(v2, Angle.Turn.Deg1_0))
                        {
                            PointD P0_2 = l2.Edge.P0;
                            PointD P1_2 = l2.Edge.P1;
                            // Both ends of the second edge must lie on the first edge's plane
                            // within one inch in Z.
                            PointD p0P = P0_2.ProjectZToPlane(ref l1.Eq);
                            PointD p1P = P1_2.ProjectZToPlane(ref l1.Eq);

                            if (p0P.Z.EQ(P0_2.Z, 127d) && p1P.Z.EQ(P1_2.Z, 127d))
                            {
                                // A merge needs either edge to have an endpoint on the other
                                // within one inch in XY.
                                if (l1.Edge.IsPtOnSegXY(P0_2, 127d) ||
                                    l1.Edge.IsPtOnSegXY(P1_2, 127d) ||
                                    l2.Edge.IsPtOnSegXY(P0_1, 127d) ||
                                    l2.Edge.IsPtOnSegXY(P1_1, 127d)) // overlap using sorting trick found in clip lines
                                {
                                    lines.RemoveAt(j);
                                    lineVectors.RemoveAt(j);

                                    GeomD geom = new GeomD();
                                    geom.AddPoint(P0_1);
                                    geom.AddPoint(P1_1);
                                    geom.AddPoint(P0_2);
                                    geom.AddPoint(P1_2);
                                    // Sorting the four points along the dominant axis, in the
                                    // first edge's direction, makes the extreme points span both
                                    // edges while keeping l1's direction.
                                    Boolean sortByX = Math.Abs(P0_1.X - P1_1.X) > Math.Abs(P0_1.Y - P1_1.Y);

                                    Boolean descending = sortByX ? P0_1.X > P1_1.X : P0_1.Y > P1_1.Y;

                                    geom.Sort(sortByX ? PointDIndex.X : PointDIndex.Y, descending);
                                    PointD p0New = geom.P0;

                                    PointD p1New = geom.LastPoint;
                                    LineSeg newEdge = new LineSeg(p0New, p1New);
                                    // If the merged edge's XY length is near zero, slot i keeps
                                    // the old l1. Edge j is still removed.
                                    if (!newEdge.GetLengthXY().EQ0(3d))
                                    {
                                        // The merged edge takes l1's plane, overhang and face IDs.
                                        // Its flags are set when either edge's flag is set.
                                        lines[i] = new EdgeInfo(newEdge, l1.Eq, l1.NotUsedForSketchVars || l2.NotUsedForSketchVars, l1.IsTransition || l2.IsTransition, l1.Overhang, l1.FaceIds, l1.SharedFaceIds);
                                        if (outsideVec)
                                        {
                                            lines[i].outside = l1.outside;
                                        }
                                    }

                                    // undo the i++ in the parent loop to remove the edge_i and stretch it into the other edge space
                                    i = -1;
                                    break;
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every line in the list, will remove it and modify any other lines that overlap the exact same
        /// vector. Done until an iteration of the loop is completed without a match
        /// </summary>
        /// <param name="lines"></param>
        public static void CoalesceLines(LineSegs lines)
        {
            List<PointD> lineVectors = new List<PointD>();
            lines.ForEach(l => 
                {
                    lineVectors.Add(l.GetVector());
                });

            for (int i = 0; i < lines.Count - 1; i++)
            {
                LineSeg l1 = lines[i];
                if (l1.GetLength() < 12d)
                    continue;

                PointD P0_1 = l1.P0;
                PointD P1_1 = l1.P1;
                PointD v1 = lineVectors[i];

                for (int j = i + 1; j < lines.Count; j++)
                {
                    PointD v2 = lineVectors[j];
                    // Edges are merged whether they point the same way or opposite ways. Unlike
                    // CoalesceEdgeLines, there is no plane or Z check.
                    if (v1.IsEqualOrOpposite(v2))
                    {
                        LineSeg l2 = lines[j];
                        PointD P0_2 = l2.P0;
                        PointD P1_2 = l2.P1;
                        if (l1.IsPtOnSegXY(P0_2, 127d) ||
                           l1.IsPtOnSegXY(P1_2, 127d) ||
                           l2.IsPtOnSegXY(P0_1, 127d) ||
                           l2.IsPtOnSegXY(P1_1, 127d)) // overlap using sorting trick found in clip lines
                        {
                            lines.RemoveAt(j);
                            lineVectors.RemoveAt(j);
                            // This decrement is undone by the restart below, so it has no lasting
                            // effect.
                            j--;

                            GeomD geom = new GeomD(4);
                            geom.AddPoint(P0_1);
                            geom.AddPoint(P1_1);
                            geom.AddPoint(P0_2);
                            geom.AddPoint(P1_2);
                            bool sortByX = Math.Abs(P0_1.X - P1_1.X) > Math.Abs(P0_1.Y - P1_1.Y);

                            bool descending = sortByX ? P0_1.X > P1_1.X : P0_1.Y > P1_1.Y;

                            geom.Sort(sortByX ? PointDIndex.X : PointDIndex.Y, descending);
                            PointD p0New = geom.P0;

                            PointD p1New = geom.LastPoint;

                            lines[i] = new LineSeg(p0New, p1New);
                            // The cached vector must follow the stretched line, or later
                            // comparisons would use the old direction.
                            lineVectors[i] = lines[i].GetVector();

                            // undo the i++ in the parent loop to remove the edge_i and stretch it into the other edge space
                            i = -1;
                            break;
                        }
                    }
                }
            }
        }
        #endregion Screening
        
        #region Type methods
        /// <summary>
        /// Tests whether the point snaps onto the segment in XY within the given tolerances and puts the
        /// snapped point in snapPt. This method is used to determine overhang values for flashing. 
        /// </summary>
        /// <param name="seg"></param>
        /// <param name="pt"></param>
        /// <param name="snapPt"></param>
        /// <param name="tValEps"></param>
        /// <param name="ptEqEps"></param>
        /// <returns></returns>
        public bool FlashIsPtOnSegXY(LineSeg seg, PointD pt, out PointD snapPt, double tValEps, double ptEqEps)
        {
            // The snap parameter must fall in 0..1 within tValEps, and the point must also lie
            // within ptEqEps of its snap point.
            return (seg.SnapPointXY(pt, out snapPt, 0.001).Range0_1(tValEps) && pt.IsEqual(snapPt, ptEqEps));
        }

        /// <summary>
        /// Returns the type of roof edge the given line is
        /// </summary>
        public int GetLineType(LineSeg line, PlaneEq eq)
        {
            double overhang;
            return GetLineType(line, eq, out overhang);
        }

        /// <summary>
        /// Returns the type of roof edge the given line is, overhang is also put in the
        /// overhang variable if the type was flashing or edge. This code tests all lines to the exactness of
        /// plane and end points. 
        /// </summary>
        public int GetLineType(LineSeg line, PlaneEq eq, out double overhang)
        {
            PointD pt0 = line.P0;
            PointD pt1 = line.P1;

            double epsilon = 127d;

            PointD lineVec = line.GetVectorXY();

            overhang = -1.0;

            // The order of these checks sets priority: ridge, then valley, then flashing, then
            // edge. The first match wins, and 0 means no match.
            foreach (EdgeInfo ridge in RidgeLines)
            {
                PointD ridgeVec = ridge.Edge.GetVectorXY();
                if (lineVec.IsParallelXY(ridgeVec, Angle.Turn.Deg1_0))
                {
                    PointD rp0 = ridge.Edge.P0;
                    PointD rp1 = ridge.Edge.P1;
                    // A ridge match ignores the plane. Either segment containing the other, within
                    // one inch, is enough.
                    if (ridge.Edge.IsPtOnSegXY(pt0, epsilon) && ridge.Edge.IsPtOnSegXY(pt1, epsilon) ||
                        line.IsPtOnSegXY(rp0, epsilon) && line.IsPtOnSegXY(rp1, epsilon))
                    {
                        return 1; // ridge
                    }
                }
            }

            foreach (EdgeInfo valley in ValleyLines)
            {
                PointD valleyVec = valley.Edge.GetVectorXY();
                if (lineVec.IsParallelXY(valleyVec, Angle.Turn.Deg1_0))
                {
                    PointD rp0 = valley.Edge.P0;
                    PointD rp1 = valley.Edge.P1;
                    // && binds tighter than ||, so the coplanar test only guards the first
                    // containment case. The reverse containment needs no plane match.
                    if (PlaneEq.CoplanarRatioD(valley.Eq, eq, RIDGE_VALLEY_VEC_EPS) &&
                        valley.Edge.IsPtOnSegXY(pt0, epsilon) && valley.Edge.IsPtOnSegXY(pt1, epsilon) ||
                        line.IsPtOnSegXY(rp0, epsilon) && line.IsPtOnSegXY(rp1, epsilon))
                    {
                        return 2; // valley
                    }
                }
            }

            foreach (EdgeInfo flash in FlashingLines)
            {
                PointD flashingVec = flash.Edge.GetVectorXY();
                if (lineVec.IsParallelXY(flashingVec, Angle.Turn.Deg1_0))
                {
                    // Flashing uses a two-inch point tolerance and a 0.1 snap range, both looser
                    // than the other checks.
                    const double SOME_TOLERANCE = 254.0;

                    PointD testpt;
                    if (PlaneEq.CoplanarRatioD(flash.Eq, eq, RIDGE_VALLEY_VEC_EPS) &&
                        this.FlashIsPtOnSegXY(flash.Edge, pt0, out testpt, 0.1, SOME_TOLERANCE) &&
                        this.FlashIsPtOnSegXY(flash.Edge, pt1, out testpt, 0.1, SOME_TOLERANCE))
                    {
                        overhang = flash.Overhang;
                        return 3; // flashing
                    }
                }
            }

            foreach (EdgeInfo edge in EdgeLines)
            {
                PointD edgeVec = edge.Edge.GetVectorXY();
                if (lineVec.IsParallelXY(edgeVec, Angle.Turn.Deg1_0))
                {
                    PointD rp0 = edge.Edge.P0;
                    PointD rp1 = edge.Edge.P1;
                    if (PlaneEq.CoplanarRatioD(edge.Eq, eq, RIDGE_VALLEY_VEC_EPS) &&
                        edge.Edge.IsPtOnSegXY(pt0, epsilon) && edge.Edge.IsPtOnSegXY(pt1, epsilon) ||
                        line.IsPtOnSegXY(rp0, epsilon) && line.IsPtOnSegXY(rp1, epsilon))
                    {
                        overhang = edge.Overhang;
                        return 4; // edge
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// This method tests the plan view to see if the roof wall associated with the given FPPolygon index has
        /// a concave corner.
        /// </summary>
        /// <param name="FPIndex"></param>
        /// <param name="fpPoly"></param>
        /// <returns></returns>
        public static bool DoesRoofWallHaveConcaveCorner(int FPIndex, Polygon fpPoly)
        {
            LineSeg l = fpPoly.GetSide(FPIndex);

            PointD I = l.P0;
            PointD J = l.P1;

            // H comes before edge FPIndex and K after it, with wraparound. The turn at each end is
            // compared to the winding of the polygon.
            PointD H = fpPoly.CircGetPoint(FPIndex - 1);
            PointD K = fpPoly.CircGetPoint(FPIndex + 2);

            LineSeg HI = new LineSeg(H, I);

            bool fpCCW = fpPoly.IsCCWXY();
            bool kCCW = l.CCW(K);
            bool firstSign = HI.CCW(J);
            // If a turn goes against the polygon's winding, one of the edge's corners is concave.
            return firstSign != fpCCW || kCCW != fpCCW;
        }

        /// <summary>
        /// Checks a face in the 2d polygon to see if its in a valid position
        /// </summary>
        public override bool HasInvalidRoofWallFace()
        {
            // This whole check is bypassed when the host allows roof import for debugging.
            if (!HostSettings.Debug_AllowRoofImport)
            {
                Polygon fpPoly = GetFPPoly();
                foreach (RoofWall rs in GetWalls())
                {
                    if (rs.HasRoofFace)
                    {
                        // Check if the wall is concave or not
                        if (DoesRoofWallHaveConcaveCorner(rs.FPIndex, fpPoly))
                        {
                            return true;
                        }

                        // Check if there is a face for some other wall with the identical normalized direction
                        // vector
                        if (rs.HasRoofFace)
                        {
                            PointD v = fpPoly.GetSideVectorXY(rs.FPIndex);
                            // This turns the side direction toward a face normal. Any other wall's
                            // face with the same XY direction makes the roof invalid.
                            v = v.RotateXYMinus90();
                            for (int j = 0; j < _faces.Count; j++)
                            {
                                if (_faces[j].RoofWallID != rs.ID)
                                {
                                    if ((_faces[j].eq.GetVectorXY()).SubtractAngle(v).EQ0())
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        public int GetRidgeSide(PointD pt)
        {
            // Only roofs with exactly one ridge are classified. All others return 0.
            if (RidgeCount != 1)
                return 0;
            Polygon fpPoly = GetFPPoly();
            PointD vIn = CalcOuterRect(fpPoly).P0;
            LineSeg ridge;
            GetRidgeLine(out ridge, 0, false);
            // A corner of the outer rectangle acts as the reference side. The result is 1 when pt
            // lies on the other side of the ridge, including exactly on it.
            int side1 = Math.Sign(ridge.PointOnSideXY(vIn));
            int side2 = Math.Sign(ridge.PointOnSideXY(pt));
            if (side1 != side2)
                return 1;
            return 0;
        }
        #endregion

        #region Sketch

        private PointD FindObjArrowBasePt(Polygon pFace)
        {

            // Starting at 0 means only sides facing along the outward direction can win. If none
            // do, Origin is returned.
            double maxDot = 0.0;
            int maxDotSide = -1;
            PointD outside = _orientation;

            outside = outside.RotateXY(pFace.IsCCWXY() ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0);

            // Metric drawings flip the arrow direction, the same as in CalcArrowHead.
            if (GetIsMetric())
                outside = -outside;

            for (int j = 0; j < pFace.Count; j++)
            {
                PointD normv1 = pFace.GetSideVectorXY(j);

                // The side normal is rotated the opposite way for CW faces, so it always points
                // out of the face.
                normv1 = normv1.RotateXY(pFace.IsCWXY() ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0);

                double newDot = normv1.DotProduct(outside);
                if (SktMath.DoubleGT(newDot, maxDot))
                {
                    maxDot = newDot;
                    maxDotSide = j;
                }
            }
            if (maxDotSide != -1)
                return pFace.GetSideMidPoint(maxDotSide);
            else
                return PointD.Origin;
        }

        /// <summary>
        /// Calc the three points of the arrow head at the end of the arrow shaft starting at basePt
        /// </summary>
        /// <returns></returns>
        private void CalcArrowHead(Polygon arrowHead, PointD basePt)
        {
            PointD v = _orientation.RotateXY90();
            if (GetIsMetric())
                v = -v;

            PointD v2 = v * ARROW_LENGTH;
            // The tip sits ARROW_LENGTH beyond basePt. The three points are its two barbs and the
            // point, with Z dropped.
            basePt = basePt + v2;

            v2 = v.RotateXYMinus90() * ARROW_SIZE;
            PointD pt = basePt.NoZ() + v2;
            arrowHead.AddPoint(pt);

            v2 = v * ARROW_SIZE;
            pt = basePt.NoZ() + v2;
            arrowHead.AddPoint(pt);

            v2 = v.RotateXY90() * ARROW_SIZE;
            pt = basePt.NoZ() + v2;
            arrowHead.AddPoint(pt);
        }

        public override void SkyNetDisplay(DisplayParams dp)
        {
            // Nothing is drawn, plan or base, while external display flag 8 is on.
            if (!dp.view.IsExtDisplayFlagOn(8u))
            {
                PlanDisplay(dp);
                base.SkyNetDisplay(dp);
            }
        }
        #endregion  //SKETCH

        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            hide = SelectiveViewFlags.ROOFS_HIDE;
            outline = SelectiveViewFlags.ROOFS_OUTLINE;
            return true;
        }
    }
}
