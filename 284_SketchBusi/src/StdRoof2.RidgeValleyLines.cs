/*
 * Computes ridge, hip and valley line lengths for a standard roof or a set of roofs, along with
 * roof area totals and the removal of hole area from a face. Each roof's RidgeLines or ValleyLines
 * are filtered to the given faces and screened by their NotUsedForSketchVars and transition flags.
 * Ridge lines are then split into level ridges and sloped hips by their rise, coalesced, and their
 * lengths summed. The Old and New variants differ only in how transition lines are screened. The
 * instance wrappers choose the group to measure: this roof alone, or this roof plus its StdRoof2
 * sub groups when the result code is BUSINESS_VARIABLE_NOT_FORMATTED.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static Sketch.Busi.Properties;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.Data.Res;
using Newtonsoft.Json.Linq;

namespace Sketch.Busi
{
    public partial class StdRoof2 : Roof2
    {
        /// <summary>
        /// Five fixed values: -1 first, then 0 to 0.75 in quarter steps.
        /// </summary>
        private static readonly double[] collarTiePositions = new double[] { -1, 0.0, 0.25, 0.50, 0.75 };

        /// <summary>
        /// Bundles the single-ridge measurements into one object, so a SavePropDelegate can read
        /// them and work out its case from them.
        /// </summary>
        private class SaveSingleRidgeParams
        {
            public Boolean sameSlopes;
            public Boolean isLeft;
            public double ridgeHeight;
            public double ridgeLeft;
            public double ridgeRight;
            public double span;
            public double slopeLeft;
            public double slopeRight;
            public double rafterLeft;
            public double rafterRight;
            public double eaveLeft;
            public double eaveRight;
            public double hipLength;
            public double radius;
            public int segmCount;
            public double edgeLength;
        }

        /// <summary>
        /// The trial flag, the ref case number and the out list of auto-adjusted property IDs pass
        /// between the caller and each save handler.
        /// </summary>
        private delegate Result SavePropDelegate(bool trial, ref int caseNum, SaveSingleRidgeParams p,
                                                    out PropID[] autoAdjProps);

        private class SaveGambrelParams
        {
            public double eaveHeight;
            public double upperRidgeHeight;
            public double lowerRidgeHeight;
            public double lowerRidgeDist;
            public double upperRafter;
            public double lowerRafter;
            public double upperSlope;
            public double lowerSlope;
            public double span;

            /// <summary>
            /// Takes a snapshot of the gambrel values from the roof when the object is built. Index
            /// 1 is read as the upper ridge and index 0 as the lower one, and rafter lengths and
            /// slopes are computed for the given span.
            /// </summary>
            public SaveGambrelParams(StdRoof2 roof, double spanPrm)
            {
                // The eave height is read from Side.B only.
                eaveHeight = roof.GetEaveHeight(Side.B);
                upperRidgeHeight = roof.GetRidgeHeight(1);
                lowerRidgeHeight = roof.GetRidgeHeight(0);
                lowerRidgeDist = roof.CalcDistToRidge(0);
                upperRafter = roof.CalcRafterLength(1, spanPrm);
                lowerRafter = roof.CalcRafterLength(0, spanPrm);
                upperSlope = roof.CalcSlope(1, spanPrm);
                lowerSlope = roof.CalcSlope(0, spanPrm);
                span = spanPrm;
            }
        }

        private delegate Result SaveGambrelPropDelegate(bool trial, ref int caseNum, SaveGambrelParams p,
                                                       out PropID[] autoAdjProps);

        /// <summary>
        /// Built once, when the type is initialized, by calling InitTypeIDs.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        /// <summary>
        /// Sub roof types in a fixed order: Standard first, then Porch.
        /// </summary>
        public static SubRoofType[] SUBROOF_ORDER = { SubRoofType.Standard, SubRoofType.Porch };

        private enum CmpMode
        {
            And,
            Or
        }

        /// <summary>
        /// Returns two totals for a transfer item: level ridge length and sloped hip length, each
        /// divided by the unit factor. It also adds or removes a waste tooltip for each filter face
        /// that a ridge line of another roof on the level touches. Contains is called on
        /// filterToFaces directly, so a collection must be passed. A null item returns zeros before
        /// any tooltip work is done.
        /// </summary>
        private void GetRidgeAndHipOnSharedFace(out double ridge, out double hip,
                                                ISketchTransferItemDoc item,
                                                Boolean roofImport,
                                                ICollection<SktFaceID> filterToFaces,
                                                SketchBuildNumberEnum buildNumber)
        {
            ridge = 0;
            hip = 0;

            if (item == null)
            {
                return;
            }

            var doc = Document;
            var metric = GetIsMetric();

            // currentGroup holds this roof followed by its StdRoof2 sub groups. subGroups is kept
            // separate so the tooltip loop can tell a sub group from an unrelated roof on the same
            // level.
            var currentGroup = new StdRoof2s();
            var subGroups = new StdRoof2s();
            currentGroup.Add(this);
            subGroups.AddRange(GetSubGroupsByType<StdRoof2>());
            currentGroup.AddRange(subGroups);

            // Every other StdRoof2 on the level is checked. For each filter face that one of its
            // ridge lines shares, the tip is removed when that roof is one of this roof's sub
            // groups, and added otherwise.
            foreach (var roof in GetLevel().ChildrenOfType<StdRoof2>())
            {
                if (roof.ID != ID)
                {
                    var roofFaces = roof.GetFaceUniqueIDs();

                    foreach (var edgeInfo in FilterEdgeLines(roof.RidgeLines, roofFaces))
                    {
                        foreach (var shared in edgeInfo.SharedFaceIds)
                        {
                            if (filterToFaces.Contains(shared))
                            {
                                if (subGroups.Contains(roof))
                                {
                                    doc.RemoveTip(RS.AUTO_CALC_WASTE_TOOLTIP_RIDGE_HIP(shared.ToFaceName()), true);
                                }
                                else
                                {
                                    doc.AddTip(RS.AUTO_CALC_WASTE_TOOLTIP_RIDGE_HIP(shared.ToFaceName()), true);
                                }
                            }
                        }
                    }
                }

            }

            // The item's Calc expression is expanded with the group's variable rules. The
            // identifiers found in it are collected so that faces the expression names directly
            // can be told apart from faces it does not name.
            var exprEval = new ExpressionEvaluator();
            GetGroup().GetVariableRules(exprEval);
            var s = exprEval.Expand(item.Calc);
            var usedFaceNames = new List<String>();
            var tokenizer = new Tokenizer(s);
            var token = tokenizer.GetNext();
            while (token != Tokenizer.TOKEN.TK_END)
            {
                if (token == Tokenizer.TOKEN.TK_IDENTIFIER)
                {
                    // Function tokens are upper-cased before they are stored. The lookups below
                    // compare against face name plus item.Unit, upper-cased the same way.
                    usedFaceNames.Add(tokenizer.TokenAsStr.ToUpper());
                }
                token = tokenizer.GetNext();
            }

            // The first argument, false, asks for level ridges only, and roofImport is passed as
            // the forTransition flag. A ridge line counts double when it shares a face that is
            // outside the filter, exists on this roof, and is not named with item.Unit in the
            // expression. The break stops a line from being doubled more than once.
            foreach (var p in GetRidgeLinesNew(false, roofImport, currentGroup, filterToFaces))
            {
                var facesOnRidge = p.SharedFaceIds;
                var ridgeLength = p.Edge.GetLength();
                foreach (var id in facesOnRidge)
                {
                    if (!filterToFaces.Contains(id))
                    {
                        var id0 = id;
                        if (GetFace(id0) != null && !usedFaceNames.Contains((id0.ToFaceName() + item.Unit).ToUpper()))
                        {
                            ridgeLength *= 2;
                            break;
                        }
                    }
                }
                ridge += ridgeLength;
            }

            // The summed length is divided by 5000 for metric and by 1524 otherwise. For example,
            // 3048 in non-metric gives 2.0.
            ridge = ridge / (metric ? 5000.0 : 1524.0);
            List<Roof2.EdgeInfo> ridgelines;
            // Build numbers below 800 take the New ridge line list and later builds take the Old
            // one. The two lists differ in whether non-transition lines survive when roofImport is
            // true.
            if ((Int32)buildNumber < 800)
            {
                ridgelines = GetRidgeLinesNew(true, roofImport, currentGroup, filterToFaces);
            }
            else
            {
                ridgelines = GetRidgeLinesOld(true, roofImport, currentGroup, filterToFaces);
            }
            // The same doubling rule as the ridge loop is applied to the sloped lines. Each line's
            // length is doubled at most once.
            foreach (var p in ridgelines)
            {
                var facesOnHip = p.SharedFaceIds;
                var l = p.Edge.GetLength();
                foreach (var id in facesOnHip)
                {
                    if (!filterToFaces.Contains(id))
                    {
                        var id0 = id;
                        if (GetFace(id0) != null && !usedFaceNames.Contains((id0.ToFaceName() + item.Unit).ToUpper()))
                        {
                            l *= 2;
                            break;
                        }
                    }
                }
                hip += l;
            }
            hip = hip / (metric ? 5000.0 : 1524.0);
        }


        /// <summary>
        /// The polygons of the hole areas (sectors marked as holes) that sit on the face.
        /// </summary>
        private void GetHolePolys(SktFaceID faceID, Polygons holePolys)
        {
            // Only sectors flagged as holes add their interior polygon. Other attached sectors are
            // ignored.
            var sectors = new Sectors();
            GetAttachedSectors(faceID, sectors);
            foreach (Sector sector in sectors)
            {
                if (sector.Hole)
                    holePolys.Add(sector.InteriorPolygon);
            }
        }

        /// <summary>
        /// Reduces value by the area of each hole on the face. The area is measured after the hole
        /// polygon is projected onto the face plane, so it is taken on the sloped face rather than
        /// on its plan outline.
        /// </summary>
        private void SubtractHoleArea(Face pFace, ref Double value)
        {
            Polygons holePolys = new Polygons();
            GetHolePolys(pFace.GetFaceSharedID(), holePolys);
            Polygons unionPolys = holePolys;
            // When there are two or more holes, they are moved into a flat XY frame, built from
            // the first hole's normal and their bounding cube, and merged with GetUnionPolys. A
            // single hole is used as it is.
            if (holePolys.Count > 1)
            {
                PointD polyNormal = holePolys[0].GetSurfaceNormal();
                BoundingCube polyCube = new BoundingCube(holePolys);
                Sketch.Sys.Transform xf = default(Sketch.Sys.Transform), xfInv = default(Sketch.Sys.Transform);
                Sketch.Sys.Transform.DeprecatedGetXYTransforms(polyNormal, ref polyCube, out xf, out xfInv);

                unionPolys = GetUnionPolys(holePolys, xf, xfInv);
            }

            foreach (Polygon anInnerPolygon in unionPolys)
            {
                // Projecting each polygon's Z onto pFace.eq before calling Area ties the
                // subtracted area to the face's own plane.
                anInnerPolygon.ProjectZToPlane(pFace.eq);
                value = value - anInnerPolygon.Area();
            }
        }
        #region Supplimental Support Methods
        /// <summary>
        /// Uses only this roof, unless the result code is BUSINESS_VARIABLE_NOT_FORMATTED, in which
        /// case its StdRoof2 sub groups are added before the static GetRidgeLengthOld is called.
        /// </summary>
        private double GetRidgeLengthOld(Result result, bool getHipRidge,
                                       bool forTransition, ICollection<SktFaceID> filterToFaces)
        {
            var currentGroup = new StdRoof2s();
            currentGroup.Add(this);
            if (result.Code == ResultCodes.BUSINESS_VARIABLE_NOT_FORMATTED)
            {
                currentGroup.AddRange(GetSubGroupsByType<StdRoof2>());
            }
            return GetRidgeLengthOld(getHipRidge, forTransition, currentGroup, filterToFaces);
        }

        /// <summary>
        /// Used to return the valley variable lengths for the entire group of this roof.
        /// NOTE: This is a static method so that it can be used when aggregating values.
        /// </summary>
        /// <param name="filterToFaces">if not null, valley lines are not included which do not touch filter faces.</param>
        public static double GetValleyVariableOld(IEnumerable<StdRoof2> roofs, bool forTransition,
                                                    ICollection<SktFaceID> filterToFaces)
        {
            Double length = 0.0;
            // Without a face filter, fewer than two roofs yield 0. With a filter, even a single
            // roof is measured.
            if (filterToFaces == null)
            {
                if (!roofs.Any())
                {
                    return length;
                }
                // must index beyond the first in order to be deemed valleyed
                if (!roofs.Skip(1).Any())
                {
                    return length;
                }
            }

            foreach (var p in GetValleyLinesOld(roofs, forTransition, filterToFaces))
            {
                length = length + p.Edge.GetLength();
            }
            return length;
        }

        public static List<EdgeInfo> GetValleyLinesOld(IEnumerable<StdRoof2> roofs, bool forTransition,
                                                       ICollection<SktFaceID> filterToFaces)
        {
            // An empty roof set returns a new empty list before First() is reached.
            if (!roofs.Any())
            {
                return new List<EdgeInfo>();
            }

            // The RoofsExcludeUngroupedValleys setting is read from the first roof only, and that
            // value applies to the whole set.
            Boolean must_join_all_faces = roofs.First().IsOn(Spec.RoofsExcludeUngroupedValleys);

            ICollection<SktFaceID> allGroupFaces = GetFaceIDs(roofs, true);

            var edges = new List<EdgeInfo>();
            foreach (var roof in roofs)
            {
                foreach (var p in FilterEdgeLines(roof.ValleyLines, filterToFaces))
                {
                    if (p.NotUsedForSketchVars)
                    {
                        continue;
                    }
                    // Old rule: transition valleys are dropped only when forTransition is true.
                    // When it is false, both kinds are kept.
                    if (forTransition && p.IsTransition)
                    {
                        continue;
                    }

                    // With the setting off, every remaining valley is kept. With it on, a valley
                    // is kept only when both FaceIds[0] and FaceIds[1] are in allGroupFaces, which
                    // requires FaceIds to hold at least two entries.
                    if (!must_join_all_faces)
                    {
                        edges.Add(new EdgeInfo(p.Edge, p.Eq, false, false,
                                               p.FaceIds, p.SharedFaceIds));
                    }
                    else if (!must_join_all_faces || allGroupFaces.Contains(p.FaceIds[0])
                                && allGroupFaces.Contains(p.FaceIds[1]))
                    {
                        edges.Add(new EdgeInfo(p.Edge, p.Eq, false, false,
                                               p.FaceIds, p.SharedFaceIds));
                    }
                }
            }

            // Merges the collected edges in place, so the returned list holds the coalesced lines
            // that the length totals are summed from.
            CoalesceEdgeLines(edges);

            return edges;
        }

        /// <summary>
        /// Sums each roof's "M2" variable in metric or its "SF" variable otherwise. The value comes
        /// from the out amount of GetVariable, which is called with a null filter.
        /// </summary>
        public static double GetRoofArea(IEnumerable<StdRoof2> roofs, bool isMetric)
        {
            var vName = isMetric ? "M2" : "SF";
            double result = 0.0D;

            foreach (var item in roofs)
            {
                double amount;
                item.GetVariable(vName, out amount, null, false);
                result += amount;
            }

            return result;
        }

        /// <summary>
        /// Returns 0 early only when there is no filter and no roofs. In every other case the roofs
        /// are passed on to GetValleyLinesNew.
        /// </summary>
        public static double GetValleyVariableNew(IEnumerable<StdRoof2> roofs, bool forTransition,
                                                    ICollection<SktFaceID> filterToFaces)
        {
            Double length = 0.0;
            if (filterToFaces == null && !roofs.Any())
            {
                return length;
            }
            var valleyLines = GetValleyLinesNew(roofs, forTransition, filterToFaces);
            foreach (var p in valleyLines)
            {
                length = length + p.Edge.GetLength();
            }
            return length;
        }

        private static List<EdgeInfo> GetValleyLinesNew(IEnumerable<StdRoof2> roofs, bool forTransition,
                                                        ICollection<SktFaceID> filterToFaces)
        {
            // The sequence is turned into an array once, so that First, GetFaceIDs and the loop do
            // not enumerate it three times. First() throws InvalidOperationException on an empty
            // set.
            var roof2s = roofs as StdRoof2[] ?? roofs.ToArray();
            Boolean must_join_all_faces = roof2s.First().IsOn(Spec.RoofsExcludeUngroupedValleys);

            ICollection<SktFaceID> allGroupFaces = GetFaceIDs(roof2s, true);

            var edges = new List<EdgeInfo>();
            foreach (var roof in roof2s)
            {
                foreach (var p in FilterEdgeLines(roof.ValleyLines, filterToFaces))
                {
                    if (p.NotUsedForSketchVars)
                    {
                        continue;
                    }
                    // New rule: only lines whose IsTransition matches forTransition are kept. For
                    // example, forTransition false with IsTransition true gives XOR true, and the
                    // line is skipped.
                    if (forTransition ^ p.IsTransition)
                    {
                        continue;
                    }

                    // Applies the same face-join rule as GetValleyLinesOld.
                    if (!must_join_all_faces)
                    {
                        edges.Add(new EdgeInfo(p.Edge, p.Eq, false, false,
                                               p.FaceIds, p.SharedFaceIds));
                    }
                    else if (!must_join_all_faces || allGroupFaces.Contains(p.FaceIds[0])
                                && allGroupFaces.Contains(p.FaceIds[1]))
                    {
                        edges.Add(new EdgeInfo(p.Edge, p.Eq, false, false,
                                               p.FaceIds, p.SharedFaceIds));
                    }
                }
            }
            CoalesceEdgeLines(edges);

            return edges;
        }

        /// <summary>
        /// Sums the coalesced lengths returned by GetRidgeLinesOld. No lines gives 0.
        /// </summary>
        public static double GetRidgeLengthOld(bool getHipRidge, bool forTransition,
                                                IEnumerable<StdRoof2> objs, ICollection<SktFaceID> filterToFaces)
        {
            var length = 0.0;
            foreach (var p in GetRidgeLinesOld(getHipRidge, forTransition, objs, filterToFaces))
            {
                length = length + p.Edge.GetLength();
            }
            return length;
        }

        /// <summary>
        /// ValleyTile roofs are skipped entirely. getHipRidge false keeps level ridges, and true
        /// keeps sloped hip lines instead.
        /// </summary>
        public static List<EdgeInfo> GetRidgeLinesOld(bool getHipRidge, bool forTransition,
                                                      IEnumerable<StdRoof2> objs,
                                                      ICollection<SktFaceID> filterToFaces)
        {
            var edges = new List<EdgeInfo>();
            foreach (var roof in objs)
            {
                var type = roof.RoofType;
                if (type != RoofType.ValleyTile)
                {
                    var ridgelines = FilterEdgeLines(roof.RidgeLines, filterToFaces);
                    foreach (var p in ridgelines)
                    {
                        var p0 = p.Edge.P0;
                        var vector = p.Edge.P1 - p0;
                        // z is the rise divided by the edge length. The Z == 0 check returns 0
                        // directly, which avoids 0 divided by 0 for a zero-length edge. For
                        // example, an edge from (0,0,0) to (3,0,4) has length 5, so z = 0.8, which
                        // is far from level.
                        var z = vector.Z == 0.0 ? 0.0 : vector.Z / vector.Magnitude;
                        // The line counts as a level ridge when EQ0 accepts z with tolerance
                        // 0.0078125. Otherwise it is a hip.
                        var ridge = z.EQ0(0.0078125);
                        if (p.NotUsedForSketchVars)
                        {
                            continue;
                        }
                        // As with the Old valleys, a transition ridge is dropped only when
                        // forTransition is true.
                        if (forTransition && p.IsTransition)
                        {
                            continue;
                        }
                        if (ridge)
                        {
                            if (!getHipRidge)
                            {
                                edges.Add(new EdgeInfo(p.Edge, p.Eq, false, false,
                                                       p.FaceIds, p.SharedFaceIds));
                            }
                        }
                        else if (getHipRidge)
                        {
                            edges.Add(new EdgeInfo(p.Edge, p.Eq, false, false,
                                                   p.FaceIds, p.SharedFaceIds));
                        }
                    }
                }
            }
            // Edges are coalesced in place before the list is returned, so callers get merged
            // lines.
            CoalesceEdgeLines(edges);

            return edges;
        }

        /// <summary>
        /// Builds the same group as GetRidgeLengthOld(Result, ...) but sums the lines from
        /// GetRidgeLinesNew.
        /// </summary>
        private double GetRidgeLengthNew(Result result, bool getHipRidge,
                                       bool forTransition, ICollection<SktFaceID> filterToFaces)
        {
            var currentGroup = new StdRoof2s();
            currentGroup.Add(this);
            if (result.Code == ResultCodes.BUSINESS_VARIABLE_NOT_FORMATTED)
            {
                currentGroup.AddRange(GetSubGroupsByType<StdRoof2>());
            }
            return GetRidgeLengthNew(getHipRidge, forTransition, currentGroup, filterToFaces);
        }

        /// <summary>
        /// Adds up the Edge lengths of the coalesced New ridge lines.
        /// </summary>
        public static double GetRidgeLengthNew(bool getHipRidge, bool forTransition,
                                                IEnumerable<StdRoof2> roofs,
                                                ICollection<SktFaceID> filterToFaces)
        {
            var length = 0.0;
            foreach (var p in GetRidgeLinesNew(getHipRidge, forTransition, roofs, filterToFaces))
            {
                length = length + p.Edge.GetLength();
            }
            return length;
        }

        private static List<EdgeInfo> GetRidgeLinesNew(bool getHipRidge, bool forTransition,
                                                      IEnumerable<StdRoof2> objs,
                                                      ICollection<SktFaceID> filterToFaces)
        {
            var edges = new List<EdgeInfo>();
            foreach (var roof in objs)
            {
                var type = roof.RoofType;
                if (type != RoofType.ValleyTile)
                {
                    var ridgelines = FilterEdgeLines(roof.RidgeLines, filterToFaces);
                    foreach (var p in ridgelines)
                    {
                        var p0 = p.Edge.P0;
                        var vector = p.Edge.P1 - p0;
                        // Uses the same rise-over-length test as GetRidgeLinesOld.
                        var z = vector.Z == 0.0 ? 0.0 : vector.Z / vector.Magnitude;
                        var ridge = z.EQ0(0.0078125);
                        if (p.NotUsedForSketchVars)
                        {
                            continue;
                        }
                        // Unlike the Old version, lines whose IsTransition does not equal
                        // forTransition are skipped in both directions.
                        if (forTransition ^ p.IsTransition)
                        {
                            continue;
                        }
                        if (ridge)
                        {
                            if (!getHipRidge)
                            {
                                edges.Add(new EdgeInfo(p.Edge, p.Eq, false, false,
                                                       p.FaceIds, p.SharedFaceIds));
                            }
                        }
                        else if (getHipRidge)
                        {
                            edges.Add(new EdgeInfo(p.Edge, p.Eq, false, false,
                                                   p.FaceIds, p.SharedFaceIds));
                        }
                    }
                }
            }
            // Coalescing happens after level ridges and hips are separated, so a ridge is never
            // merged with a hip.
            CoalesceEdgeLines(edges);

            return edges;
        }


        /// <summary>
        /// Forwards to the fuller overload with getStepFlash set to false.
        /// </summary>
        private double GetEdgeLength(Result result, bool getFlash, bool includeEave, bool includeRake,
                                   ICollection<SktFaceID> filterToFaces)
        {
            return GetEdgeLength(result, getFlash, false, includeEave, includeRake, filterToFaces);
        }

        /// <summary>
        /// Builds the roof group the same way as the ridge wrappers, then passes all flags to the
        /// group-level GetEdgeLength.
        /// </summary>
        private double GetEdgeLength(Result result, bool getFlash, bool getStepFlash,
                                    bool includeEave, bool includeRake, ICollection<SktFaceID> filterToFaces)
        {
            StdRoof2s currentGroup = new StdRoof2s();
            currentGroup.Add(this);
            if (result.Code == ResultCodes.BUSINESS_VARIABLE_NOT_FORMATTED)
            {
                currentGroup.AddRange(GetSubGroupsByType<StdRoof2>());
            }
            return GetEdgeLength(getFlash, getStepFlash, includeEave, includeRake, currentGroup, filterToFaces);
        }
        #endregion
    }
}
