using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Data;

namespace Sketch.Busi
{
    public static partial class RoofImport
    {
        /// <summary>
        /// Returns true when at least one ridge end is chosen as a split point. Both ridge points
        /// must end up as neighbouring vertices of facePoly, so the ridge is one polygon edge. If
        /// only one of them is a vertex, the T-ridge path may insert the other into facePoly, which
        /// changes the caller's polygon even when the method later returns false.
        /// </summary>
        public static bool FindSplitPoints(PointD orient, RIPrimGableHip conn, RIPrimitives connsForThisFace,
                                            RIPolygon facePoly, PointD ridgePt0, PointD ridgePt1,
                                            out PointD? splitPt0, out PointD? splitPt1)
        {
            splitPt0 = null;
            splitPt1 = null;

            // A result of -1 means the point is not a vertex of the polygon within DBL_EPSILON;
            // the checks below depend on that value.
            int idxRidge0 = facePoly.FindPointXY(ridgePt0, SktMath.DBL_EPSILON);
            int idxRidge1 = facePoly.FindPointXY(ridgePt1, SktMath.DBL_EPSILON);

            if (idxRidge0 == -1 || idxRidge1 == -1 || idxRidge0 == idxRidge1)
            {
                // && binds tighter than ||, so this gives up when both ends are missing or both
                // resolve to the same vertex. Only the case with exactly one missing end reaches
                // the T-ridge search.
                if (idxRidge0 == -1 && idxRidge1 == -1 || idxRidge0 == idxRidge1)
                    return false;

                if (!FindSplitPointsForTRidgeIntersection(conn, connsForThisFace, facePoly, ridgePt0, ridgePt1,
                                                            ref idxRidge0, ref idxRidge1))
                    return false;
            }

            // CircIndex wraps the index, so the first and last vertices also count as neighbours.
            // A ridge that is a diagonal rather than an edge is rejected here.
            if (facePoly.CircIndex(idxRidge0 + 1) != idxRidge1 && facePoly.CircIndex(idxRidge0 - 1) != idxRidge1)
                return false;

            // True when the ridge runs backward in vertex order. With n vertices: idx0=3, idx1=2
            // gives true; idx0=0, idx1=1 gives false; idx0=0, idx1=n-1 gives true; idx1=0, idx0=1
            // gives true; idx1=0, idx0=n-1 gives false.
            bool oppDirection = idxRidge0 == 0
                                    ? (idxRidge1 != 1)
                                    : (idxRidge1 == 0
                                            ? (idxRidge0 == 1)
                                            : idxRidge0 > idxRidge1);

            FindSplitPoints(orient, conn, connsForThisFace, facePoly, ridgePt0, ridgePt1,
                            idxRidge0, idxRidge1, oppDirection,
                            out splitPt0, out splitPt1);

            if (splitPt0 == null && splitPt1 == null)
                return false;

            return true;
        }

        /// <summary>
        /// Handles a ridge end that is not a polygon vertex by searching connections whose ridge is
        /// parallel (same or opposite XY vector) to conn's ridge. If such a ridge contains the
        /// missing end while the other end was already found in facePoly, the missing point is
        /// inserted into facePoly and both indices are updated. The first match decides the result;
        /// false means no parallel ridge qualified.
        /// </summary>
        public static bool FindSplitPointsForTRidgeIntersection(RIPrimGableHip conn, RIPrimitives connsForThisFace,
                                                                RIPolygon facePoly, PointD ridgePt0, PointD ridgePt1,
                                                                ref int foundPt0Idx, ref int foundPt1Idx)
        {
            foreach (RIPrimGableHip chkConn in connsForThisFace)
            {
                if (!conn.RidgeLine.GetVectorXY().IsEqualOrOpposite(chkConn.RidgeLine.GetVectorXY()))
                    continue;

                int idx0 = chkConn.RidgeLine.FindPointXY(ridgePt0, SktMath.DBL_EPSILON);
                int idx1 = chkConn.RidgeLine.FindPointXY(ridgePt1, SktMath.DBL_EPSILON);

                // ridgePt0 is the missing one here, so the found index is foundPt1Idx and the new
                // index is written to foundPt0Idx. The next test mirrors this for ridgePt1.
                if (idx0 >= 0 && idx1 == -1 && foundPt0Idx == -1 && foundPt1Idx >= 0)
                    return InsertMissingRidgePoint(facePoly, ridgePt0, ref foundPt1Idx, ref foundPt0Idx);

                if (idx1 >= 0 && idx0 == -1 && foundPt1Idx == -1 && foundPt0Idx >= 0)
                    return InsertMissingRidgePoint(facePoly, ridgePt1, ref foundPt0Idx, ref foundPt1Idx);
            }

            return false;
        }

        /// <summary>
        /// PointOnSide gives the index of the edge that ridgePt lies on, or -1. The point is
        /// inserted as the vertex after that edge's start. Any found index beyond the edge start
        /// moves up by one. Example: side=2 and foundPtIdx=4 give an insert at 3, foundPtIdx=5 and
        /// missingPtIdx=3. A foundPtIdx of 2 stays unchanged.
        /// </summary>
        public static bool InsertMissingRidgePoint(RIPolygon facePoly, PointD ridgePt, ref int foundPtIdx, ref int missingPtIdx)
        {
            int side = facePoly.PointOnSide(ridgePt);

            if (side != -1)
            {
                facePoly.InsertPoint(side + 1, ridgePt);

                if (foundPtIdx > side)
                    foundPtIdx++;

                missingPtIdx = side + 1;

                return true;
            }

            return false;
        }

        /// <summary>
        /// For each ridge end, takes the polygon vertex on the far side of that end from the ridge
        /// edge. For example, with oppDirection false, idx0=2 and idx1=3, ptConn0 is vertex 1 and
        /// ptConn1 is vertex 4. An end becomes a split point when the edge from it to that vertex
        /// makes an angle under 90 with orient. Ends still unset after this test are left to the
        /// polygon walk.
        /// </summary>
        public static void FindSplitPoints(PointD orient, RIPrimGableHip conn, RIPrimitives connsForThisFace,
                                            RIPolygon facePoly, PointD ridgePt0, PointD ridgePt1,
                                            int idxRidge0, int idxRidge1, bool oppDirection,
                                            out PointD? splitPt0, out PointD? splitPt1)
        {
            splitPt0 = null;
            splitPt1 = null;

            PointD ptConn0 = facePoly.CircGetPoint(idxRidge0 + (oppDirection ? 1 : -1));
            PointD ptConn1 = facePoly.CircGetPoint(idxRidge1 + (oppDirection ? -1 : 1));

            PointD vecRidgeCon0 = PointD.VectorXY(ridgePt0, ptConn0);
            PointD vecRidgeCon1 = PointD.VectorXY(ridgePt1, ptConn1);

            if (orient.SubtractAngle(vecRidgeCon0) < 90)
                splitPt0 = ridgePt0;

            if (orient.SubtractAngle(vecRidgeCon1) < 90)
                splitPt1 = ridgePt1;

            // Both ends are already decided, so the polygon walk is skipped.
            if (splitPt0 != null && splitPt1 != null)
                return;

            FindSplitPointWalkPoly(orient, conn, connsForThisFace, facePoly, ridgePt0, ridgePt1,
                                    idxRidge0, idxRidge1, oppDirection, ref splitPt0, ref splitPt1);
        }

        /// <summary>
        /// Tries the polygon walk only for the ends that are still null, and only ever sets them to
        /// their own ridge point. The extreme vertex lists along the ridge direction bound each
        /// walk. validSide records which side of the ridge line the point 1524 units from ridgePt1
        /// along -orient falls on. A vertex strictly on the other side counts as a reason to split.
        /// </summary>
        public static void FindSplitPointWalkPoly(PointD orient, RIPrimGableHip conn, RIPrimitives connsForThisFace,
                                                    RIPolygon facePoly, PointD ridgePt0, PointD ridgePt1,
                                                    int idxRidge0, int idxRidge1, bool oppDirection,
                                                    ref PointD? splitPt0, ref PointD? splitPt1)
        {
            var ridgeLine = new LineSeg(ridgePt0, ridgePt1);
            var ridgeVector = ridgeLine.GetVectorXY();
            List<int> minIdxs, maxIdxs;
            facePoly.GetMinMaxPointLists(ridgeVector, out minIdxs, out maxIdxs);

            PointD testPoint = ridgePt1.Translate(-orient, 1524d);
            int validSide = ridgeLine.PointOnSideXY(testPoint);

            if (splitPt0 == null)
            {
                // Walks away from ridgePt0, which is opposite to the ridge edge's own direction. A
                // t-value of 0 marks this end of the ridge line.
                if (FindSplitPointWalkPoly(conn, connsForThisFace, facePoly, ridgeLine, idxRidge0,
                                                        oppDirection ? 1 : -1, validSide, 0d, minIdxs, maxIdxs))
                    splitPt0 = ridgePt0;
            }

            if (splitPt1 == null)
            {
                if (FindSplitPointWalkPoly(conn, connsForThisFace, facePoly, ridgeLine, idxRidge1,
                                                        oppDirection ? -1 : 1, validSide, 1d, minIdxs, maxIdxs))
                    splitPt1 = ridgePt1;
            }
        }

        /// <summary>
        /// Steps from idxRidgePt by direction for at most Count vertices. The loop condition is
        /// tested first, so the walk stops without a result at the first vertex that is in minIdxs
        /// or maxIdxs; if the start vertex is itself extreme, nothing runs and the result is false.
        /// Returns true at a vertex strictly on the side opposite validSide, or at a vertex for
        /// which FindConnRidgeForPoint returns a connection. Returns false once a vertex projects
        /// back inside the ridge span.
        /// </summary>
        public static bool FindSplitPointWalkPoly(RIPrimGableHip conn, RIPrimitives connsForThisFace,
                                                    RIPolygon facePoly, LineSeg ridgeLine, int idxRidgePt,
                                                    int direction, int validSide, double ridgePtTval,
                                                    List<int> minIdxs, List<int> maxIdxs)
        {
            for (int ctPt = 0, idxPt = idxRidgePt;
                    ctPt < facePoly.Count && (!minIdxs.Contains(facePoly.CircIndex(idxPt)) && !maxIdxs.Contains(facePoly.CircIndex(idxPt)));
                    idxPt += direction, ctPt++)
            {
                PointD pt = facePoly.CircGetPoint(idxPt);
                int ptSide = ridgeLine.PointOnSideXY(pt);

                if (ptSide != 0 && ptSide != validSide)
                    return true;

                // t is the vertex's projection parameter on the ridge line, where 0 is ridgePt0
                // and 1 is ridgePt1. The start vertex is the ridge end itself, so it has t equal
                // to ridgePtTval and passes the test below.
                double t = ridgeLine.SnapTXY(pt);

                // For the ridgePt0 walk a vertex with t=0.3 ends the walk with false, because it
                // lies back within the ridge span. For the ridgePt1 walk, any t below 1 does the
                // same.
                if (ridgePtTval == 0d ? (t > ridgePtTval) : (t < ridgePtTval))
                    return false;

                bool reported;
                RIPrimGableHip otherconn = connsForThisFace.FindConnRidgeForPoint(pt, conn, out reported);

                if (otherconn != null)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps the half that contains both ridge points as keepPoly and adds the other half to
        /// otherPolys. If the cut fails, or both halves or neither half hold both points, keepPoly
        /// is null, otherPolys is unchanged and the result is false.
        /// </summary>
        public static bool SplitPoly(PointD orient, PointD splitPt, RIPolygon facePoly, 
                                        PointD ridgePt0, PointD ridgePt1,
                                        out RIPolygon keepPoly, RIPolygons otherPolys)
        {
            RIPolygon leftPoly, rightPoly;

            if (SplitPoly(orient, splitPt, facePoly, out leftPoly, out rightPoly))
            {
                int idxRidge0 = leftPoly.FindPointXY(ridgePt0, SktMath.DBL_EPSILON);
                int idxRidge1 = leftPoly.FindPointXY(ridgePt1, SktMath.DBL_EPSILON);

                int revIdxRidge0 = rightPoly.FindPointXY(ridgePt0, SktMath.DBL_EPSILON);
                int revIdxRidge1 = rightPoly.FindPointXY(ridgePt1, SktMath.DBL_EPSILON);

                bool revFoundBoth = revIdxRidge0 >= 0 && revIdxRidge1 >= 0;
                bool foundBoth = idxRidge0 >= 0 && idxRidge1 >= 0;

                if (revFoundBoth && !foundBoth)
                {
                    keepPoly = rightPoly;
                    otherPolys.Add(leftPoly);
                    return true;
                }

                if (foundBoth && !revFoundBoth)
                {
                    keepPoly = leftPoly;
                    otherPolys.Add(rightPoly);
                    return true;
                }
            }

            keepPoly = null;

            return false;
        }

        /// <summary>
        /// Cuts facePoly with a segment 1524 units long from splitPt along -orient. It succeeds
        /// only when the intersection produces exactly one polygon on each side. Each half receives
        /// a copy of facePoly's whole Lines list, not only the lines along its own boundary.
        /// </summary>
        public static bool SplitPoly(PointD orient, PointD splitPt, RIPolygon facePoly, out RIPolygon leftPoly, out RIPolygon rightPoly)
        {
            Polygons leftPolys = new Polygons();
            Polygons rightPolys = new Polygons();

            LineSeg l2 = new LineSeg(splitPt, -orient, 1524);

            if (!facePoly.LineSegIntersectXY(l2, rightPolys, leftPolys, false) || leftPolys.Count != 1 || rightPolys.Count != 1)
            {
                leftPoly = rightPoly = null;
                return false;
            }

            leftPoly = new RIPolygon(leftPolys[0]);
            rightPoly = new RIPolygon(rightPolys[0]);
            leftPoly.Lines.AddRange(facePoly.Lines);
            rightPoly.Lines.AddRange(facePoly.Lines);
            return true;
        }

        /// <summary>
        /// Checks every face against every connection. A face adjacent to either gable face whose
        /// XY plane vector is within 5 degrees of perpendicular to GableFaceA's is a hip candidate.
        /// Being adjacent to both gable faces makes it a hip end, added with the Dutch flag false;
        /// being adjacent to only one makes it a potential hip. The connections are changed in
        /// place.
        /// </summary>
        public static void FindHipConns(List<RIFace> faces, RIPrimitives conns, bool checkLineTypes)
        {
            for (int ct0 = 0; ct0 < faces.Count; ct0++)
            {
                RIFace face0 = faces[ct0];

                for (int idxconn = 0; idxconn < conns.Count; idxconn++)
                {
                    RIPrimGableHip conn = conns[idxconn];
                    bool a0 = face0.IsAdjacentFace(conn.GableFaceA);
                    bool b0 = face0.IsAdjacentFace(conn.GableFaceB);

                    if (a0 || b0)
                    {
                        PlaneEq peq = face0.PlaneEq;
                        PointD face0Vec = peq.GetVectorXY();
                        double dif = face0Vec.SubtractAngle(conn.GableFaceA.PlaneEq.GetVectorXY());

                        if (dif.EQ(90d, 5d))
                        {
                            if (a0 && b0)
                                conn.AddHipEnd(face0, false, checkLineTypes);
                            else
                                conn.AddPotentialHip(face0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a gable connection for each pair of adjacent faces whose XY plane vectors are 180
        /// degrees apart within 5. Faces with a slope within 8 of zero are skipped. A pair is
        /// examined only from its earlier face in the list; a neighbour not in faces has IndexOf -1
        /// and is also skipped.
        /// </summary>
        public static void FindGableConns(List<RIFace> faces, RIPrimitives conns, bool checkLineTypes)
        {
            for (int ct0 = 0; ct0 < faces.Count; ct0++)
            {
                RIFace face0 = faces[ct0];

                if (face0.AdjacentFaces != null)
                {
                    for (int ct1 = 0; ct1 < face0.AdjacentFaces.Count; ct1++)
                    {
                        RIFace face1 = face0.AdjacentFaces[ct1];

                        if (faces.IndexOf(face1) < ct0)
                            continue;

                        PointD face0Vec = face0.PlaneEq.GetVectorXY();
                        PointD face1Vec = face1.PlaneEq.GetVectorXY();
                        double dif = face0Vec.SubtractAngle(face1Vec);

                        if (dif.EQ(180d, 5d))
                        {
                            if (face0.PlaneEq.GetSlopeSKU().EQ0(8d) || face1.PlaneEq.GetSlopeSKU().EQ0(8d))
                                continue;

                            RIPrimGableHip conn = new RIPrimGableHip();

                            // SetGable decides whether the pair forms a usable gable; only then is
                            // the ridge line used below.
                            if (!conn.SetGable(face1, face0, checkLineTypes))
                                continue;

                            PointD ridgeMidPt = conn.RidgeLine.GetMidPoint();
                            // The ridge midpoint is moved 127 units along each face's own XY
                            // vector. If either probe lands inside its face's polygon, the pair is
                            // not added as a gable.
                            PointD ridgeMidPtNorth = ridgeMidPt.Translate(face0Vec, 127);
                            PointD ridgeMidPtSouth = ridgeMidPt.Translate(face1Vec, 127);

                            if (face0.Poly.IsPtInside(ridgeMidPtNorth) || face1.Poly.IsPtInside(ridgeMidPtSouth))
                                continue;

                            conns.Add(conn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds four-face groups with no ridge. face0 must have exactly two perpendicular
        /// neighbours that share one rigid line with it. Each of those two must have exactly one
        /// other such neighbour, and it must be the same face, opposite face0 within 5 degrees of
        /// 180. Each matching group adds one connection built by SetHipNoRidge.
        /// </summary>
        public static void FindHipsWithNoRidge(List<RIFace> faces, RIPrimitives conns, bool checkLineTypes)
        {
            List<RIFace> usedFaces = new List<RIFace>();

            for (int ct0 = 0; ct0 < faces.Count; ct0++)
            {
                RIFace face0 = faces[ct0];

                if (face0.AdjacentFaces != null)
                {
                    List<RIFace> listHipFacesA = FindAdjacentHips(face0, null);

                    if (listHipFacesA.Count == 2)
                    {
                        List<RIFace> lis0B = FindAdjacentHips(listHipFacesA[0], face0);
                        List<RIFace> lis1B = FindAdjacentHips(listHipFacesA[1], face0);

                        if (lis0B.Count == 1 && lis1B.Count == 1 && lis0B[0] == lis1B[0] && TestOrthogonality(face0, lis0B[0], 180))
                        {
                            usedFaces.AddRange(listHipFacesA);
                            usedFaces.Add(lis0B[0]);
                            usedFaces.Add(face0);

                            RIPrimGableHip conn = new RIPrimGableHip();
                            conn.SetHipNoRidge(face0, lis0B[0], listHipFacesA[0], listHipFacesA[1]);
                            conns.Add(conn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the neighbours of face, except skipFace, whose XY vector is within 5 degrees of
        /// perpendicular to face's. A neighbour is kept only when the two faces share exactly one
        /// RIGID common line. A null skipFace excludes nothing.
        /// </summary>
        private static List<RIFace> FindAdjacentHips(RIFace face, RIFace skipFace)
        {
            List<RIFace> rifaces = new List<RIFace>();

            for (int ctAdj = 0; ctAdj < face.AdjacentFaces.Count; ctAdj++)
            {
                RIFace adjFace = face.AdjacentFaces[ctAdj];

                if (adjFace != skipFace && TestOrthogonality(face, adjFace, 90))
                {
                    RILineSegs commonLines = face.FindCommonLines(adjFace, new RILineType[] { RILineType.RIGID });

                    if (commonLines != null && commonLines.Count == 1)
                        rifaces.Add(adjFace);
                }
            }

            return rifaces;
        }

        /// <summary>
        /// Despite its name, this tests any target angle: callers pass 90 for perpendicular faces
        /// and 180 for opposite faces. The tolerance is 5 either side.
        /// </summary>
        private static bool TestOrthogonality(RIFace face1, RIFace face2, double orthoAngle)
        {
            PointD face1Vec = face1.PlaneEq.GetVectorXY();
            PointD face2Vec = face2.PlaneEq.GetVectorXY();
            double dif = face1Vec.SubtractAngle(face2Vec);
            return dif.EQ(orthoAngle, 5);
        }

        /// <summary>
        /// For each prim data entry, scans the connections in order until one decides it. A match
        /// removes the entry, and ct0 is stepped back so the entry that moves into its slot is not
        /// skipped. A reversed, non-matching comparison on Dutch data attempts FindDutchHip on that
        /// connection and keeps the entry. Entries left in primDatas are the unmatched ones.
        /// </summary>
        private static void FindFromPrimData(List<RIFace> faces, List<RIPrimData> primDatas, RIPrimitives conns, bool checkLineTypes)
        {
            for (int ct0 = 0; ct0 < primDatas.Count; ct0++)
            {
                RIPrimData primData = primDatas[ct0];

                for (int ct1 = 0; ct1 < conns.Count; ct1++)
                {
                    RIPrimGableHip conn = conns[ct1];
                    bool reversed;

                    if (conn.CompareToData(primData, out reversed))
                    {
                        primDatas.RemoveAt(ct0);
                        ct0--;
                        break;
                    }
                    else if (reversed && primData.PrimType == PrimTypeEnum.Dutch)
                    {
                        FindDutchHip(faces, primData, conn, checkLineTypes);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the faces named in primData.Ends as Dutch hip ends of prim. It needs one or two
        /// names and at least one free hip end slot, and any end already set must be Dutch. Faces
        /// are found by the first exact name match. If the second AddHipEnd fails, the first end
        /// stays added.
        /// </summary>
        private static bool FindDutchHip(List<RIFace> faces, RIPrimData primData, RIPrimGableHip prim, bool checkLineTypes)
        {
            if (primData.Ends.Count < 1 || primData.Ends.Count > 2)
                return false;

            if (prim.HipEndC != null && prim.HipEndD != null)
                return false;

            // Parsed as (C set and not Dutch) or (D set and not Dutch).
            if (prim.HipEndC != null && !prim.DutchHipC || prim.HipEndD != null && !prim.DutchHipD)
                return false;

            RIFace newEndFaceA = null;

            foreach (RIFace face in faces)
            {
                if (face.Name == primData.Ends[0])
                {
                    newEndFaceA = face;
                    break;
                }
            }

            if (newEndFaceA == null)
                return false;

            RIFace newEndFaceB = null;

            if (primData.Ends.Count > 1)
            {
                foreach (RIFace face in faces)
                {
                    if (face.Name == primData.Ends[1])
                    {
                        newEndFaceB = face;
                        break;
                    }
                }

                if (newEndFaceB == null)
                    return false;
            }

            if (!prim.AddHipEnd(newEndFaceA, true, checkLineTypes))
                return false;

            if (newEndFaceB != null && !prim.AddHipEnd(newEndFaceB, true, checkLineTypes))
                return false;

            return true;
        }

        /// <summary>
        /// Returns false with a mostly empty roofDocument when the root is not a property element
        /// or one of the structures, elements, points or lines sections is missing. Face elements
        /// are changed on propertyDocument itself before they are copied, so the source document is
        /// modified too. With seperateRoofElements false, every structure's roof data goes into one
        /// roof element whose attributes come from the first roof.
        /// </summary>
        public static bool ConvertPIFToRIF(ISketchXMLDocument propertyDocument, out ISketchXMLDocument roofDocument,
                                            bool stripMatAttribs, bool makeRifLines, bool seperateRoofElements)
        {
            roofDocument = new SketchXMLDocument();

            if (propertyDocument.DocumentElement.LocalName != TAG_PROPERTY)
                return false;

            ISketchXMLElement sketchEle = roofDocument.CreateElement(TAG_SKETCH_IMPORT);
            roofDocument.AppendChild(sketchEle);

            ISketchXMLElement roofsEle = roofDocument.CreateElement(TAG_STRUCTURES);
            ISketchXMLElement structsEle = propertyDocument.DocumentElement.GetFirstChildByName(TAG_STRUCTURES);
            ISketchXMLElement elementsEle = propertyDocument.DocumentElement.GetFirstChildByName(TAG_ELEMENTS);
            ISketchXMLElement pointsEle = propertyDocument.DocumentElement.GetFirstChildByName(TAG_POINTS);
            ISketchXMLElement linesEle = propertyDocument.DocumentElement.GetFirstChildByName(TAG_LINES);

            if (structsEle == null || elementsEle == null || pointsEle == null || linesEle == null)
                return false;

            roofsEle.CloneAttributesFrom(structsEle);
            roofDocument.DocumentElement.AppendChild(roofsEle);

            string propReportType = propertyDocument.HeadElement.GetAttributeValue(ATTR_REPORT_TYPE);
            if (!string.IsNullOrEmpty(propReportType))
                roofDocument.HeadElement.SetAttributeValue(ATTR_REPORT_TYPE, propReportType);

            List<string> usedLineIDs = new List<string>();
            List<string> extraPointIDs = new List<string>();

            // In portal mode, only the centroid and north-vector attributes are carried over. The
            // centroid's point reference is kept so that its point survives the later removal of
            // unused points.
            if (SysCore.IsPortalMode)
            {
                ISketchXMLElement propAttribs = propertyDocument.HeadElement.GetFirstChildByName(TAG_ATTRIBUTES);
                if (propAttribs != null)
                {
                    ISketchXMLElement rifAttribs = roofDocument.CreateElement(TAG_ATTRIBUTES);
                    bool addedAttribs = false;

                    ISketchXMLElement attrib = propAttribs.GetFirstChildByName(TAG_ATTRIBUTE);
                    while (attrib != null)
                    {
                        if (attrib.GetAttributeValue(ATTR_NAME) == MAIN_BUILDING_CENTROID)
                        {
                            string pointRef = attrib.GetAttributeValue(ATTR_POINT_REF);
                            if (!string.IsNullOrWhiteSpace(pointRef))
                                extraPointIDs.Add(pointRef);

                            rifAttribs.AppendChildFromOtherDoc(attrib);
                            addedAttribs = true;
                        }
                        if (attrib.GetAttributeValue(ATTR_NAME) == NORTH_VEC)
                        {
                            rifAttribs.AppendChildFromOtherDoc(attrib);
                            addedAttribs = true;
                        }
                        attrib = attrib.GetNextSibByTag(TAG_ATTRIBUTE);
                    }

                    if (addedAttribs)
                        roofDocument.HeadElement.AppendChild(rifAttribs);
                }
            }

            // Structures without a roof child are skipped entirely and create no roof element.
            ISketchXMLElement structEle = structsEle.GetFirstChildByName(TAG_STRUCTURE);
            ISketchXMLElement roofEle = null;
            ISketchXMLElement facesEle = null;
            ISketchXMLElement primEle = null;
            bool firstTime = true;

            while (structEle != null)
            {
                ISketchXMLElement propRoofEle = structEle.GetFirstChildByName(TAG_ROOF);
                if (propRoofEle == null)
                {
                    structEle = structEle.GetNextSibByTag(TAG_STRUCTURE);
                    continue;
                }

                // roofEle, facesEle and primEle are reused across structures until a new roof
                // element is created here.
                if (firstTime || seperateRoofElements)
                {
                    roofEle = roofDocument.CreateElement(TAG_ROOF);
                    roofsEle.AppendChild(roofEle);

                    facesEle = roofDocument.CreateElement(TAG_FACES);
                    roofEle.AppendChild(facesEle);

                    primEle = roofDocument.CreateElement(TAG_PRIMITIVES);
                    roofEle.AppendChild(primEle);
                    firstTime = false;

                    roofEle.CloneAttributesFrom(propRoofEle);
                }

                // Walks all siblings from the first def-items child and copies only those with
                // that tag name.
                for (ISketchXMLElement defItem = propRoofEle.GetFirstChildByName(TAG_DEF_ITEMS); defItem != null; defItem = defItem.NextSibling)
                {
                    if (defItem.LocalName == TAG_DEF_ITEMS)
                        roofEle.AppendChildFromOtherDoc(defItem);
                }

                ISketchXMLElement propFacesEle = propRoofEle.GetFirstChildByName(TAG_FACES);
                if (propFacesEle != null)
                {
                    ISketchXMLElement propFaceEle = propFacesEle.GetFirstChildByName(TAG_FACE);
                    while (propFaceEle != null)
                    {
                        // Each face records the ID of its source structure, because faces from
                        // several structures can share one roof element.
                        propFaceEle.SetAttributeValue(ATTR_STRUCTID_TRANSFER, structEle.GetAttributeValue(ATTR_ID));

                        if (stripMatAttribs)
                        {
                            propFaceEle.RemoveAttribute(ATTR_MATERIAL);
                            propFaceEle.RemoveAttribute(ATTR_MATERIAL_CODE);
                            propFaceEle.RemoveAttribute(ATTR_ADD_DATA);
                        }
                        else if (string.IsNullOrWhiteSpace(propFaceEle.GetAttributeValue(ATTR_MATERIAL)))
                        {
                            // A face with no material of its own inherits the faces container's
                            // material values, with an empty string where the container has none.
                            propFaceEle.SetAttributeValue(ATTR_MATERIAL, propFacesEle.GetAttributeValue(ATTR_MATERIAL) ?? "");
                            propFaceEle.SetAttributeValue(ATTR_MATERIAL_CODE, propFacesEle.GetAttributeValue(ATTR_MATERIAL_CODE) ?? "");
                            propFaceEle.SetAttributeValue(ATTR_ADD_DATA, propFacesEle.GetAttributeValue(ATTR_ADD_DATA) ?? "");
                        }

                        ISketchXMLElement pathEle = propFaceEle.GetFirstChildByName(TAG_POLYGON);

                        while (pathEle != null)
                        {
                            string attValue = pathEle.GetAttributeValue(ATTR_PATH);
                            if (!string.IsNullOrWhiteSpace(attValue))
                                usedLineIDs.AddRange(attValue.Split(new char[] { ',' }));

                            ISketchXMLElement propHolesEle = pathEle.GetFirstChildByName(TAG_HOLES);
                            if (propHolesEle != null)
                            {
                                ISketchXMLElement propHoleEle = propHolesEle.GetFirstChildByName(TAG_POLYGON);
                                while (propHoleEle != null)
                                {
                                    attValue = propHoleEle.GetAttributeValue(ATTR_PATH);
                                    if (!string.IsNullOrWhiteSpace(attValue))
                                        usedLineIDs.AddRange(attValue.Split(new char[] { ',' }));

                                    propHoleEle = propHoleEle.GetNextSibByTag(TAG_POLYGON);
                                }
                            }

                            pathEle = pathEle.GetNextSibByTag(TAG_POLYGON);
                        }

                        facesEle.AppendChildFromOtherDoc(propFaceEle);

                        propFaceEle = propFaceEle.GetNextSibByTag(TAG_FACE);
                    }
                }

                // Clearing after the copy means each roof's lines and points include only the line
                // IDs gathered for that structure.
                if (seperateRoofElements) //create duplicate points and lines elements so the roof structure can be treated as stand alone when adding roofs
                {
                    PIFToRifCopyLinesAndPoints(roofDocument, makeRifLines, pointsEle, linesEle, roofEle, usedLineIDs, extraPointIDs);
                    usedLineIDs.Clear();
                }

                ISketchXMLElement propPrimEle = propRoofEle.GetFirstChildByName(TAG_PRIMITIVES);
                if (propPrimEle != null)
                {
                    for (ISketchXMLElement geo = propPrimEle.FirstChild; geo != null; geo = geo.NextSibling)
                        primEle.AppendChildFromOtherDoc(geo);
                }

                structEle = structEle.GetNextSibByTag(TAG_STRUCTURE);
            }

            // ConvertElements also appends the obstruction polygons' line IDs to usedLineIDs, so
            // it runs before the final copy of lines and points.
            ISketchXMLElement convertedEle = ConvertElements(elementsEle, usedLineIDs);
            if (convertedEle != null)
            {
                // roofEle stays null when no structure had a roof; the converted obstructions are
                // then dropped, and they go to the last roof element otherwise.
                if (roofEle != null) roofEle.AppendChildFromOtherDoc(convertedEle);
            }

            if (!seperateRoofElements)
                PIFToRifCopyLinesAndPoints(roofDocument, makeRifLines, pointsEle, linesEle, roofEle, usedLineIDs, extraPointIDs);

            return true;
        }

        /// <summary>
        /// Converts the lines named in lineIDs into a new lines element, then copies the whole
        /// points section and removes every point that no copied line references and that is not in
        /// extraPointsToInclude. When roof is null, the lines are converted but nothing is added to
        /// the document.
        /// </summary>
        private static void PIFToRifCopyLinesAndPoints(ISketchXMLDocument roofDocument, bool makeRifLines,
                                                        ISketchXMLElement propPoints, ISketchXMLElement propLines,
                                                        ISketchXMLElement roof, List<string> lineIDs, List<string> extraPointsToInclude)
        {
            ISketchXMLElement rifLines = roofDocument.CreateElement(TAG_LINES); // create line elements
            List<string> usedPointIDs = null;

            usedPointIDs = ConvertPIFLinesToRIFLines(propLines, rifLines, lineIDs, makeRifLines); // convert properties from PIF to RIF, find points used in all lines
            if (roof != null)
            {
                roof.AppendChild(rifLines);

                ISketchXMLElement rifPoints = roof.AppendChildFromOtherDoc(propPoints) as ISketchXMLElement; // copy pif point elements to rif doc
                ISketchXMLElement pt = rifPoints.GetFirstChildByName(TAG_POINT);

                while (pt != null) // remove all points not used in rifLines
                {
                    string id = pt.GetAttributeValue(ATTR_ID);
                    ISketchXMLElement remElement = pt;
                    // The next sibling is read before the current point may be removed, so
                    // removing it does not break the walk.
                    pt = pt.GetNextSibByTag(TAG_POINT);

                    if (!usedPointIDs.Contains(id) && !extraPointsToInclude.Contains(id))
                        rifPoints.RemoveChild(remElement);
                }
            }
        }

        /// <summary>
        /// Copies each line whose ID is in usedLineIDs and returns the trimmed point IDs from their
        /// paths, with repeats. Outside portal mode, types are always converted with
        /// ConvertPIFTypeToRIFType, whatever convertLines is. In portal mode they are converted
        /// only when convertLines is set, and otherwise kept as they are. Attributes are
        /// overwritten only for non-null results, and the subtypes only when the type itself is
        /// non-null.
        /// </summary>
        private static List<string> ConvertPIFLinesToRIFLines(ISketchXMLElement linesEle,
                                                                ISketchXMLElement copyTolinesEle,
                                                                List<string> usedLineIDs,
                                                                bool convertLines)
        {
            List<string> pointIDs = new List<string>();
            ISketchXMLElement lineEle = linesEle.GetFirstChildByName(TAG_LINE);

            while (lineEle != null)
            {
                string id = lineEle.GetAttributeValue(ATTR_ID);
                if (!usedLineIDs.Contains(id))
                {
                    lineEle = lineEle.GetNextSibByTag(TAG_LINE);
                    continue;
                }

                ISketchXMLElement rifLine = copyTolinesEle.AppendChildFromOtherDoc(lineEle) as ISketchXMLElement;

                string newType = null;
                string newSubtype = null;
                string newSubtype2 = null;
                string type = rifLine.GetAttributeValue(ATTR_TYPE);
                string subtype = rifLine.GetAttributeValue(ATTR_SUBTYPE);
                string[] paths = rifLine.GetAttributeValue(ATTR_PATH).Split(new char[] { ',' });

                foreach (string path in paths)
                    pointIDs.Add(path.Trim());

                if (SysCore.IsPortalMode)
                {
                    if (convertLines)
                        RILineSeg.ConvertPIFTypeToRIFTypePortalOldCompatible(type, subtype, out newType, out newSubtype, out newSubtype2);
                    else
                    {
                        newType = type;
                        newSubtype = subtype;
                    }
                }
                else
                {
                    RILineSeg.ConvertPIFTypeToRIFType(type, subtype, out newType, out newSubtype, out newSubtype2);
                }

                if (newType != null)
                {
                    rifLine.SetAttributeValue(ATTR_TYPE, newType);

                    if (newSubtype != null)
                        rifLine.SetAttributeValue(ATTR_SUBTYPE, newSubtype);

                    if (newSubtype2 != null)
                        rifLine.SetAttributeValue(ATTR_SUBTYPE2, newSubtype2);
                }

                lineEle = lineEle.GetNextSibByTag(TAG_LINE);
            }

            return pointIDs;
        }

        /// <summary>
        /// Returns null when propElements is not an elements node or holds no obstruction element.
        /// Otherwise it returns an elements node, created in a separate new document, holding
        /// copies of the obstruction elements. As a side effect, the line IDs of their polygons and
        /// holes are added to lineIDs.
        /// </summary>
        public static ISketchXMLElement ConvertElements(ISketchXMLElement propElements, List<string> lineIDs)
        {
            if (propElements.Name != TAG_ELEMENTS) // if element not correct return null
                return null;

            // The result belongs to this new document, so callers attach it with
            // AppendChildFromOtherDoc rather than AppendChild.
            SketchXMLDocument newDocument = new SketchXMLDocument();
            bool foundUncertArea = false; // flag

            ISketchXMLElement rifElement = newDocument.CreateElement(TAG_ELEMENTS); // create new empty element for below document

            ISketchXMLElement propEle = propElements.GetFirstChildByName(TAG_ELEMENT); // get 1st element under PIF.elements

            while (propEle != null)
            {
                string type = propEle.GetAttributeValue(ATTR_TYPE); // get type of element

                if (!string.IsNullOrWhiteSpace(type) && type == RoofImport.OBSTRUCTIONTYPE) // if obstruction copy element to new element
                {
                    rifElement.AppendChildFromOtherDoc(propEle);
                    foundUncertArea = true; // set flag

                    ISketchXMLElement pathEle = propEle.GetFirstChildByName(TAG_POLYGON);

                    while (pathEle != null) // search for all polygons to add path ids to our tally
                    {
                        string attValue = pathEle.GetAttributeValue(ATTR_PATH);
                        if (!string.IsNullOrWhiteSpace(attValue)) // if attribute valid fill lineIDs with it
                            lineIDs.AddRange(attValue.Split(new char[] { ',' }));

                        ISketchXMLElement propHolesEle = pathEle.GetFirstChildByName(RoofImport.TAG_HOLES); // get polygons under holes

                        if (propHolesEle != null)
                        {
                            ISketchXMLElement propHoleEle = propHolesEle.GetFirstChildByName(RoofImport.TAG_POLYGON);

                            while (propHoleEle != null)
                            {
                                attValue = propHoleEle.GetAttributeValue(ATTR_PATH);
                                if (!string.IsNullOrWhiteSpace(attValue)) // if attribute valid fill lineIDs with it
                                    lineIDs.AddRange(attValue.Split(new char[] { ',' }));

                                propHoleEle = propHoleEle.GetNextSibByTag(RoofImport.TAG_POLYGON); // next hole
                            }
                        }

                        pathEle = pathEle.GetNextSibByTag(TAG_POLYGON); // next polygon
                    }
                }

                propEle = propEle.GetNextSibByTag(TAG_ELEMENT); // next element
            }
            // With no obstruction found, the caller appends nothing, though lineIDs is unchanged
            // in that case too.
            if (!foundUncertArea)
                return null;

            return rifElement; // return new rif element
        }
    }
}
