using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Sys;
using static Sketch.Sys.RenderBase3d;

namespace Sketch.Busi
{
    public static partial class RoofImport
    {
        /// <summary>
        /// Copies the roof wire frame with new ids and adds its faces, lines and points to roof wire frame groups
        /// on the frame's level, giving them unique face ids, line ids and names.
        /// False if there is no frame or the frame has no faces.
        /// </summary>
        public static bool ConvertToNewRoofWireFrame(RoofWireFrame origRwf)
        {
            if (origRwf == null)
            {
                return false;

            }
            // The rest of the method works on this clone, not on origRwf. The level is still read
            // from the original frame.
            RoofWireFrame rwf = origRwf.CloneWithNewIDs<RoofWireFrame>(null);

            IEnumerable<RoofWireFace> faces = rwf.GetFaces();
            if (!faces.Any())
            {
                return false;
            }

            // Face ids and line ids already on the level are gathered once, up front. The counters
            // below are then advanced past them, so new ids do not clash with roof faces or wire
            // lines already on this level.
            Level level = origRwf.GetLevel();
            ICollection<SktFaceID> existingFaceIds = GetExistingFaceIds(level);
            ICollection<int> existingRoofLineIds = GetExistingRoofLineIds(level);
            SktFaceID newFaceId = (SktFaceID)1;
            int newRoofLineId = 1;

            List<RIRoofGroup> rIRoofGroups = new List<RIRoofGroup>();
            int rCount = 0;
            // Each face starts as its own one-face group. Groups that share a line name are merged
            // as faces are added, so at the end each group is one connected roof.
            foreach (RoofWireFace face in faces)
            {
                // FaceIDs must be unique
                face.FaceID = GetUniqueFaceID(existingFaceIds, ref newFaceId);
                face.Name = face.FaceID.ToFaceName();
                RIRoofGroup riRoof = new RIRoofGroup();
                riRoof.ID = rCount++;
                riRoof.Faces.Add(face.Name);
                RoofWireLines wl = rwf.FindFaceEdges(face);// All the lines around a face, if there are any
                List<string> lNames = new List<string>();
                if (wl != null)
                {
                    foreach (RoofWireLine wireLine in wl)
                    {
                        // Roof line ids must be unique
                        if (!wireLine.Name.StartsWith("L"))
                        {
                            wireLine.LineID = GetUniqueLineID(existingRoofLineIds, ref newRoofLineId);
                            wireLine.Name = "L" + wireLine.LineID;
                        }

                        // These names must match the names stored in other groups exactly. Merging
                        // compares on them, not on ids.
                        lNames.Add(wireLine.Name);
                    }
                }
                riRoof.Lines.AddRange(lNames);

                rIRoofGroups.Add(riRoof);
                // The group is added to the list before the overlap check, because the check looks
                // for other groups that hold any of these line names. Any match pulls all matching
                // groups into one, so the list can shrink here.
                CheckRiRoofGroupsOverlapByLines(rIRoofGroups, riRoof, lNames);
            }

            if (rIRoofGroups.Count > 0)
            {
                // Only the translation part of the transform is read for the plane shift. It is
                // the fourth column, entries [0,3], [1,3] and [2,3]. With no transform, the shift
                // is the origin and the planes stay unchanged.
                Transform positioningTransform = GetPositioningTransform(level, null, faces);
                PointD v = positioningTransform == null
                    ? PointD.Origin
                    : new PointD(positioningTransform.Matrix[0, 3], positioningTransform.Matrix[1, 3],
                        positioningTransform.Matrix[2, 3]);
                Namespace nameSp = new Namespace();
                // Validation is turned off on the name space, so the existing names on the level
                // can be loaded into it without being checked.
                nameSp.SetValidation(false);
                Namespace codeSp = new Namespace();
                level.GetDimensionedNamesAndCodes(nameSp, codeSp, null);
                Document userDoc = level.Document;
                // store the structure grouping attributes
                foreach (RIRoofGroup r in rIRoofGroups)
                {
                    RoofWireFrameGroup group = level.AddChildObject<RoofWireFrameGroup>();
                    group.InitializeFromUserPrefs(userDoc);
                    level.MakeNamesUnique(nameSp, codeSp, group);
                    HashSet<int> roofLinePresenceTest = new HashSet<int>();
                    List<SktID> pointSktIds = new List<SktID>();
                    foreach (string face in r.Faces)
                    {
                        // Faces are looked up by the unique names given above, so this lookup
                        // cannot match a face from another group.
                        RoofWireFace f = faces.FirstOrDefault(wf => wf.Name.Equals(face));
                        if (f != null)
                        {
                            PlaneEq farPlaneEq = f.FacePlaneEq;
                            // The plane equation is shifted by the same translation that
                            // group.Transform applies to the points later. This keeps the plane in
                            // line with the moved geometry.
                            farPlaneEq = farPlaneEq.Translate2(v);
                            f.FacePlaneEq = farPlaneEq;
                            level.MakeNamesUnique(nameSp, codeSp, f);
                            group.AddWireFace(f);
                            foreach (RoofWireLine line in rwf.FindFaceEdges(f))
                            {
                                // A line shared by two faces of the same group is added only once.
                                // It is tracked by LineID, which the loop above made unique for
                                // lines that were renamed.
                                if (!roofLinePresenceTest.Contains(line.LineID))
                                {
                                    level.MakeNamesUnique(nameSp, codeSp, line);
                                    group.AddWireLine(line);
                                    roofLinePresenceTest.Add(line.LineID);
                                    RoofWirePoint wp0 = rwf.GetPoint(line.Pt0Id);
                                    RoofWirePoint wp1 = rwf.GetPoint(line.Pt1Id);
                                    // Points are added once per group even when several lines end
                                    // at them. The points are read before this check, but only
                                    // added when they are new.
                                    if (!pointSktIds.Contains(line.Pt0Id))
                                    {
                                        group.AddWirePoint(wp0);
                                        pointSktIds.Add(line.Pt0Id);
                                    }

                                    if (!pointSktIds.Contains(line.Pt1Id))
                                    {
                                        group.AddWirePoint(wp1);
                                        pointSktIds.Add(line.Pt1Id);
                                    }
                                }
                            }
                        }
                    }

                    // The transform is applied after every point, line and face has been added, so
                    // the whole group moves together.
                    if (positioningTransform != null)
                    {
                        group.Transform(positioningTransform);
                    }

                    group.UpdateLabelPosition(); // refresh LabelPos
                    group.Dirty = true;
                    level.InsertGroupingElement(group);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true at the first pair of face sketches, one from each group, that overlap or
        /// touch within 762. The faces are looked up by name, and names with no entry in
        /// facesbyname are skipped.
        /// </summary>
        private static bool CheckRiRoofGroupsOverlapBy2DPolygon(RIRoofGroup a, RIRoofGroup b, Dictionary<string, List<RIFace>> facesbyname)
        {
            foreach (string aface in a.Faces)
            {
                if (facesbyname.TryGetValue(aface, out List<RIFace> listA))
                {
                    foreach (string bface in b.Faces)
                    {
                        if (facesbyname.TryGetValue(bface, out List<RIFace> listB))
                        {
                            foreach (RIFace sketchA in listA)
                            {
                                foreach (RIFace sketchB in listB)
                                {
                                    if (DoesOverlapOrTouch(sketchA, sketchB, 762))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        static bool DoesOverlapOrTouch(RIFace faceA, RIFace faceB, double epsilon)
        {
            if (faceA == null || faceB == null)
            {
                return false;
            }

            // A null result means the polygons do not intersect. In that case, the faces may still
            // touch along edges, so the segment distance check decides.
            bool? b = IntersectionCheck(faceA, faceB, epsilon);
            if (b != null)
            {
                return (bool)b;
            }

            return SegDistanceCheck(faceA, faceB, epsilon);
        }

        static bool? IntersectionCheck(RIFace faceA, RIFace faceB, double epsilon)
        {
            if (faceA == null || faceB == null)
            {
                return false;
            }

            RIPolygon rIA = faceA.Poly;
            Polygon polB = faceB.Poly;

            // When the polygons intersect, the border lines decide the result. Any purlin roof
            // line on either border means overlap. Other roof lines mean the faces are split by a
            // roof line, so there is no overlap. Borders with no roof lines at all count as
            // overlap.
            if (PolygonsEpsilon.IntersectAllPolysXY(rIA, polB, epsilon).Count > 0)
            {
                List<string> borderAKeys = faceA.GetLines();
                int lineCount = 0;
                foreach (string k in borderAKeys)
                {
                    if (faceA.AllLines.TryGetValue(k, out RILineSeg borderA) && borderA.LineType == RILineType.ROOF_LINE)
                    {
                        lineCount++;
                        if (borderA.LineSubType == RILineSubType.OUTSIDE_PURLIN ||
                            borderA.LineSubType == RILineSubType.INSIDE_PURLIN)
                        {
                            return true;
                        }
                    }
                }

                foreach (string k in faceB.GetLines())
                {
                    if (faceB.AllLines.TryGetValue(k, out RILineSeg borderB) && borderB.LineType == RILineType.ROOF_LINE)
                    {
                        lineCount++;
                        if (borderB.LineSubType == RILineSubType.OUTSIDE_PURLIN ||
                            borderB.LineSubType == RILineSubType.INSIDE_PURLIN)
                        {
                            return true;
                        }
                    }
                }

                return lineCount == 0;
            }

            return null;
        }

        static bool SegDistanceCheck(RIFace faceA, RIFace faceB, double epsilon)
        {
            if (faceA == null || faceB == null)
            {
                return false;
            }

            // count lines to account for touch case
            RIPolygon rIA = faceA.Poly;
            Polygon polB = faceB.Poly;

            // The cheap bounds test comes first. Faces whose XY bounds, widened by epsilon, do not
            // meet can never touch.
            if (!rIA.OverlapsBoundsXY(polB, false, epsilon))
            {
                return false;
            }
            
            List<string> borderAKeys = faceA.GetLines();
            List<RILineSeg> segs1 = new List<RILineSeg>();
            foreach (string k in borderAKeys)
            {
                if (faceA.AllLines.TryGetValue(k, out RILineSeg border))
                {
                    segs1.Add(border);
                }
            }

            List<string> borderBKeys = faceB.GetLines();
            List<RILineSeg> segs2 = new List<RILineSeg>();
            foreach (string k in borderBKeys)
            {
                if (faceB.AllLines.TryGetValue(k, out RILineSeg border))
                {
                    segs2.Add(border);
                }
            }

            int lineCount = 0;
            int mayTouchCount = 0;
            for (int i = 0; i < segs1.Count; i++)
            {
                RILineSeg a = segs1[i];
                PointD aP0 = a.P0;
                PointD aP1 = a.P1;
                for (int j = 0; j < segs2.Count; j++)
                {
                    RILineSeg b = segs2[j];
                    PointD bP0 = b.P0;
                    PointD bP1 = b.P1;
                        
                    // Two segments count as possibly touching when any endpoint of one lies within
                    // epsilon of the other segment in plan.
                    if (DistanceXY(a, bP0) <= epsilon || DistanceXY(a, bP1) <= epsilon
                        || DistanceXY(b, aP0) <= epsilon || DistanceXY(b, aP1) <= epsilon)
                    {
                        // Every pair of touching segments is counted. Only roof lines are counted
                        // in lineCount, and a touching purlin returns true at once.
                        mayTouchCount++;
                        if (a.LineType == RILineType.ROOF_LINE)
                        {
                            lineCount++;
                            if (a.LineSubType == RILineSubType.OUTSIDE_PURLIN ||
                                a.LineSubType == RILineSubType.INSIDE_PURLIN)
                            {
                                return true;
                            }
                        }

                        if (b.LineType == RILineType.ROOF_LINE)
                        {
                            lineCount++;
                            if (b.LineSubType == RILineSubType.OUTSIDE_PURLIN ||
                                b.LineSubType == RILineSubType.INSIDE_PURLIN)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            if (mayTouchCount == 0)
            {
                return false; // simple no touch
            }

            // The faces touch, but no roof line lies between them, so they are treated as one
            // continuous roof.
            return lineCount == 0; // when may touch, but no line between => roof overlap
        }

        /// <summary>
        /// Gives the plan distance from p3 to the segment, with the projection clamped to the
        /// segment ends. For example, with the segment (0,0)-(10,0) and p3=(4,3), c1=4 and c2=0.4,
        /// so Pb=(4,0) and the distance is 3. With p3=(-2,1), c1 is at most 0, so the distance is
        /// |w| = √5.
        /// </summary>
        private static double DistanceXY(LineSeg seg, PointD p3)// close enough to Poly.Distance(LineSeg lineSeg), but skip high slope check
        {
            PointD p1 = seg.P0;
            PointD p2 = seg.P1;
            PointD P1 = p1.NoZ();
            PointD p = p2.NoZ();
            PointD p3noZ = p3.NoZ();
            
            PointD v = p - P1;
            PointD w =  p3noZ- P1;

            double c1 = PointD.ProjectAontoBMagnitude(w, v);
            if (c1 <= 0)
            {
                return w.MagnitudeXY;
            }
            
            // c1 is the length of the projection along v, so dividing by |v| gives the fraction of
            // the segment. The value 1 or more means p3 lies past P1. A zero-length segment makes
            // this divide by zero.
            double c2 = c1 / v.MagnitudeXY;
            if (c2 >= 1)
            {
                return (p - p3noZ).MagnitudeXY;
            }
            
            PointD Pb = P1 + (v * c2);
            return (Pb - p3noZ).MagnitudeXY;
        }

        /// <summary>
        /// When we know a two Roof/RIRoofGroup is on the same roofline, merge them
        /// </summary>
        private static void CheckRiRoofGroupsOverlapByLines(List<RIRoofGroup> roofs, RIRoofGroup riRoof, List<string> lNames)
        {
            // mergeRoofs ends up holding riRoof plus every other group that shares at least one of
            // lNames. Nothing is merged unless at least one other group matched.
            List<RIRoofGroup> mergeRoofs = new List<RIRoofGroup>();
            foreach (string lName in lNames)
            {
                foreach (RIRoofGroup bIRoof in roofs)
                {
                    if (bIRoof.ID == riRoof.ID)
                    {
                        continue;
                    }

                    if (bIRoof.Lines.Contains(lName))
                    {
                        // The Contains checks keep each group in the list once, even when it
                        // shares several lines.
                        if (!mergeRoofs.Contains(riRoof))
                        {
                            mergeRoofs.Add(riRoof);
                        }

                        if (!mergeRoofs.Contains(bIRoof))
                        {
                            mergeRoofs.Add(bIRoof);
                        }
                    }
                }
            }

            if (mergeRoofs.Count > 1)
            {
                MergeRoofs(roofs, mergeRoofs);
            }
        }

        /// <summary>
        /// When we know a two Roof/RIRoofGroup share a point, merge them
        /// </summary>
        private static void CheckRiRoofGroupsOverlapByPoints(List<RIRoofGroup> roofs, RIRoofGroup riRoofGroup, List<string> pNames)
        {
            // This works the same way as the line check, but groups are matched by point names.
            List<RIRoofGroup> mergeRoofs = new List<RIRoofGroup>();
            foreach (string pName in pNames)
            {
                foreach (RIRoofGroup bRoof in roofs)
                {
                    if (bRoof.ID == riRoofGroup.ID)
                    {
                        continue;
                    }

                    if (bRoof.Points.Contains(pName))
                    {
                        if (!mergeRoofs.Contains(riRoofGroup))
                        {
                            mergeRoofs.Add(riRoofGroup);
                        }
                        if (!mergeRoofs.Contains(bRoof))
                        {
                            mergeRoofs.Add(bRoof);
                        }
                    }
                }
            }

            if (mergeRoofs.Count > 1)
            {
                MergeRoofs(roofs, mergeRoofs);
            }
        }

        private static void GetFaceLines(ISketchXMLElement roofElem, List<RIFaceGroup> riFaces)
        {
            if (roofElem == null)
            {
                return;
            }

            // With no faces element, riFaces is left unchanged.
            ISketchXMLElement facesContainerElem = roofElem.GetFirstChildByName(TAG_FACES);
            if (facesContainerElem == null)
            {
                return;
            }

            Dictionary<string, List<string>> linePoints =
                GetLinePointsWithinRoof(roofElem);

            for (var faceElem = facesContainerElem.GetFirstChildByName(TAG_FACE);
                 faceElem != null;
                 faceElem = faceElem.NextSibling)
            {
                List<string> lines = new List<string>();
                List<string> points = new List<string>();
                GetPolyLines(faceElem, linePoints, lines, points);
                string structureOwnerId = faceElem.GetAttributeValue(ATTR_STRUCTID_TRANSFER);
                // Points of adjacent lines repeat along a polygon, so they are deduplicated per
                // face. The order after deduplication is not relied on.
                points = new HashSet<string>(points).ToList();
                string d = faceElem.GetAttributeValue(ATTR_DESIGNATOR);
                // The designator is the preferred face name. The id is the fallback when it is
                // missing or empty.
                if (string.IsNullOrEmpty(d))
                {
                    d = faceElem.GetAttributeValue(ATTR_ID);
                }

                string name = d;
                // Lines keep their duplicates and their order, including the lines of holes.
                riFaces.Add(new RIFaceGroup(name, lines, points, structureOwnerId));
            }
        }

        private static void GetPolyLines(ISketchXMLElement polyElemContainer, Dictionary<string, List<string>> linePoints, List<string> lines, List<string> facePoints)
        {
            for (ISketchXMLElement polyElem = polyElemContainer.GetFirstChildByName(TAG_POLYGON);
                polyElem != null;
                polyElem = polyElem.NextSibling)
            {
                // Siblings with other tags are skipped, because NextSibling walks every child
                // element.
                if (polyElem.LocalName != TAG_POLYGON)
                {
                    continue;
                }

                // If a polygon has no path attribute, Split is called on null.
                string[] l = polyElem.GetAttributeValue(ATTR_PATH)
                    .Split(new[]
                    {
                            ','
                    });
                lines.AddRange(l);
                foreach (string ll in l)
                {
                    if (linePoints.TryGetValue(ll, out List<string> ps))
                    {
                        facePoints.AddRange(ps);
                    }
                }
                
                ISketchXMLElement polyHolesElem = polyElem.GetFirstChildByName(TAG_HOLES);
                if (polyHolesElem != null)
                {
                    // Hole polygons are read the same way, and their lines and points go into the
                    // same face lists.
                    GetPolyLines(polyHolesElem, linePoints, lines, facePoints);
                }
            }
        }

        private static Dictionary<string, List<string>> GetLinePointsWithinRoof(ISketchXMLElement roofElem)
        {
            Dictionary<string, List<string>> linePoints = new Dictionary<string, List<string>>();
            ISketchXMLElement linesContainerElem = roofElem.GetFirstChildByName(TAG_LINES);
            if (linesContainerElem != null)
            {
                for (ISketchXMLElement lineElem = linesContainerElem.GetFirstChildByName(TAG_LINE);
                     lineElem != null;
                     lineElem = lineElem.NextSibling)
                {
                    string k = lineElem.GetAttributeValue(ATTR_ID);
                    string[] l = lineElem.GetAttributeValue(ATTR_PATH)
                        .Split(new[]
                        {
                            ','
                        });
                    
                    // Dictionary.Add throws when two lines have the same id.
                    linePoints.Add(k, l.ToList());
                }
            }

            return linePoints;
        }

        /// <summary>
        /// Removes the groups in mergeRoofs from roofs, merges them into the first of them
        /// and adds that merged group back to roofs.
        /// </summary>
        private static void MergeRoofs(List<RIRoofGroup> roofs, List<RIRoofGroup> mergeRoofs)
        {
            if (mergeRoofs.Count <= 1)
            {
                return;
            }

            // All the merging groups are removed first. The first one then absorbs the others and
            // is added back, so roofs never holds both the merged group and one of its parts.
            foreach (RIRoofGroup iRRoof in mergeRoofs)
            {
                roofs.Remove(iRRoof);
            }
            RIRoofGroup mRRoof = mergeRoofs[0];
            for (int i = 1; i < mergeRoofs.Count; i++)
            {
                mRRoof.structureOwnerIds.AddRange(mergeRoofs[i].structureOwnerIds);
                mRRoof.Faces.AddRange(mergeRoofs[i].Faces);
                mRRoof.Lines.AddRange(mergeRoofs[i].Lines);
                mRRoof.Points.AddRange(mergeRoofs[i].Points);
            }

            // Concatenation can repeat names that were shared between the groups. RemoveDuplicate
            // is called on the merged group to clean them up.
            mRRoof.RemoveDuplicate();
            roofs.Add(mRRoof);
        }
        
        #region console fun

        /// <summary>
        /// Creates the roof wire points, lines and faces of the roof element and adds them to roof wire frame groups on the level.
        /// </summary>
        /// <param name="pNewLev">New Level on which to place the imported parts</param>
        /// <param name="faceIdMap">old face ID to new FaceID</param>
        private static void TransferWireFrame(Level pNewLev, ISketchXMLElement roofElem, List<RIRoofGroup> roofs, 
            Transform positionShift, out Dictionary<string, SktFaceID> faceIdMap, bool treatAsRifLine)
        {
            Document doc = pNewLev.Document;
            double floorZ = pNewLev.FloorElev;
            // create points first so that line point linking works
            Dictionary<string, RIPoint> pointsold = GetPoints(roofElem);
            if (positionShift != null)
            {
                Dictionary<string, RIPoint> points = new Dictionary<string, RIPoint>();
                foreach (KeyValuePair<string, RIPoint> ptPair in pointsold)
                {
                    RIPoint pt = ptPair.Value;
                    // The shifted points replace pointsold. Texture mapping further down reads
                    // these shifted points, before the floor elevation is added.
                    PointD ptNew = positionShift.Matrix.Transform(pt.Point);
                    points.Add(ptPair.Key, new RIPoint(pt.Name, ptNew, pt.CorniceEnds));
                }

                pointsold = points;
            }
            
            ObjectsContainer temp = pNewLev.Manager.CreateTempContainer();
            Dictionary<string, RIPoint> pointsnew = new Dictionary<string, RIPoint>();
            Dictionary<string, RoofWirePoint> roofPoints = new Dictionary<string, RoofWirePoint>();
            foreach (KeyValuePair<string, RIPoint> ptPair in pointsold)
            {
                RIPoint pt = ptPair.Value;
                PointD ptd = pt.Point;
                // The floor elevation is added to Z here. pointsnew, which is used to build the
                // lines, holds the raised points, while pointsold does not.
                PointD pNew = ptd.AddZ(floorZ);
                pointsnew.Add(ptPair.Key, new RIPoint(pt.Name, pNew, pt.CorniceEnds));
                RoofWirePoint wPt = temp.CreateObject<RoofWirePoint>();
                wPt.InitializeFromUserPrefs(doc);
                wPt.SetCorniceEnds(pt.CorniceEnds);
                wPt.SetPointXY(pNew);

                roofPoints.Add(ptPair.Key, wPt);
            }
            
            Dictionary<string, RILineSeg> linesnew = GetLines(doc, roofElem, pointsnew);
           
            Dictionary<string, RoofWireLine> roofLines = new Dictionary<string, RoofWireLine>();
            Namespace nameSp = new Namespace();
            Namespace codeSp = new Namespace();
            nameSp.SetValidation(false);
            pNewLev.GetDimensionedNamesAndCodes(nameSp, codeSp, null);
           
            bool isDetail = pNewLev.IsOn(Spec.Detail);
            foreach (KeyValuePair<string, RILineSeg> ln in linesnew)
            {
                RoofWireLine wLn = temp.CreateObject<RoofWireLine>();
                wLn.InitializeFromUserPrefs(doc);
                // The indexer throws if a line names a point that is not in the points element.
                wLn.Pt0Id = roofPoints[ln.Value.P0Name].ID;
                wLn.Pt1Id = roofPoints[ln.Value.P1Name].ID;
                ln.Value.AssignTypeV1(wLn, treatAsRifLine);
                // AssignTypeV1 sets the line type. The reassignment below reads a line model (ROOF_LINE,
                // FRAMING_LINE and USER_LINE lines, purlins, framing types) that no version of RILineType,
                // RILineSubType or RoofWireLineType holds.
#if false
                RoofWireLineType lt;
                switch (ln.Value.LineType)
                {
                    case RILineType.ROOF_LINE:
                        if (ln.Value.LineSubType == RILineSubType.OUTSIDE_PURLIN)
                        {
                            lt = RoofWireLineType.OUTSIDE_PURLINE;
                        }
                        else if (ln.Value.LineSubType == RILineSubType.INSIDE_PURLIN)
                        {
                            lt = RoofWireLineType.INSIDE_PURLINE;
                        }
                        else
                        {
                            lt = RoofWireLineType.ROOFLINE;
                        }

                        break;
                    case RILineType.FRAMING_LINE:
                        // The detail-only vector overhang type is chosen only on a level with
                        // Spec.Detail. Otherwise vector overhangs are mapped like plain overhangs,
                        // to GTRUSS_FRAMING.
                        lt = isDetail && ln.Value.LineSubType == RILineSubType.VECTOR_OVERHANG
                                 ? RoofWireLineType.OVERHANG_VECTOR_FRAMING
                                 : ln.Value.LineSubType == RILineSubType.OVERHANG ||
                                   ln.Value.LineSubType == RILineSubType.VECTOR_OVERHANG
                                     ? RoofWireLineType.GTRUSS_FRAMING
                                     : RoofWireLineType.SIMPLE_FRAMING;
                        break;
                    case RILineType.USER_LINE:
                        lt = isDetail && ln.Value.LineSubType == RILineSubType.VECTOR_OVERHANG ? RoofWireLineType.OVERHANG_VECTOR : RoofWireLineType.USER_LINE;
                        break;
                    default:
                        lt = RoofWireLineType.SIMPLE_LINE;
                        break;
                }
                wLn.LineType = lt;
#endif

                // ImportName keeps the original key from the XML, while Name may be changed by
                // Uniquify.
                wLn.ImportName = ln.Key;
                string euniqueName = ln.Key;
                nameSp.Uniquify(ref euniqueName);
                wLn.Name = euniqueName;
                // Each new name and code is added right away, so the next line cannot take the
                // same one.
                nameSp.Add(wLn.Name);
                wLn.Code = euniqueName;
                wLn.ResetCodes(codeSp);
                codeSp.Add(wLn.Code);
                wLn.SetLineID();
                // Only the first offset value is used as the overhang. If there are no offsets,
                // the overhang is left as set by the user preferences.
                foreach (double off in ln.Value.Offset.Values)
                {
                    wLn.Overhang = off;
                    break;
                }

                roofLines.Add(ln.Key, wLn);
            }

            Dictionary<string, List<RIFace>> facesbyname = new Dictionary<string, List<RIFace>>();
            List<RIFace> riFaces = GetFaces(doc, roofElem, linesnew, out bool necessaryUEFlags, facesbyname);
            List<RIPrimData> bridging = GetPrimitiveData(roofElem);
            Dictionary<string, RoofWireFace> roofWireFaces = new Dictionary<string, RoofWireFace>();
            ICollection<SktFaceID> existingFaceIds = GetExistingFaceIds(pNewLev);
            SktFaceID newFaceId = (SktFaceID)1;
            faceIdMap = new Dictionary<string, SktFaceID>();
            foreach (RIFace riFace in riFaces)
            {
                SktIDs pointsIds = GetIDPointListOfFace(riFace, roofPoints);
                // Faces whose points cannot be resolved to ids are skipped. They get no entry in
                // roofWireFaces or faceIdMap.
                if (pointsIds == null)
                {
                    continue;
                }

                RoofWireFace pFace = temp.CreateObject<RoofWireFace>();
                pFace.InitializeFromUserPrefs(doc);
                pFace.SetPoints(pointsIds);
                pFace.FacePlaneEq = riFace.PlaneEq;
                if (riFace.PlaneEq.IsFlat)
                {
                    // A flat face has no slope direction, so the orientation comes from the
                    // polygon. For example, ReportedOrient 0 gives the angle 3π/2 and the vector
                    // (0,-1,0), and ReportedOrient π/2 gives (-1,0,0).
                    const double offset270 = 3.0 * Math.PI / 2.0; //270 degrees
                    double vecOrient = offset270 - riFace.Poly.ReportedOrient;
                    double x = Math.Cos(vecOrient);
                    double y = Math.Sin(vecOrient);
                    pFace.Orientation = new PointD(x, y, 0.0);
                }
                else
                {
                    pFace.Orientation = riFace.PlaneEq.GetVectorXY();
                }

                // The texture map is built from pointsold, with the floor elevation added inside.
                // The vertices therefore match the face points, which include floorZ.
                LoadFaceTextureMapData(riFace, pFace, pointsold, floorZ);
                if (riFace.PrecalcArea.HasValue)
                {
                    pFace.PrecalcArea = riFace.PrecalcArea;
                }

                pFace.PIMaterial = riFace.PIMaterial;
                pFace.PIItemCode = riFace.PIItemCode;
                pFace.PIAdditionalData = riFace.PIAdditionalData;
                foreach (RIPolygon poly in riFace.Poly.holes)
                {
                    SktIDs hpointsIds = GetIDPointListOfPolygon(poly, roofPoints);
                    if (hpointsIds == null)
                    {
                        continue;
                    }

                    RoofWireHole pHole = pFace.AddChildObject<RoofWireHole>();
                    pHole.InitializeFromUserPrefs(doc);
                    pHole.SetPoints(hpointsIds);
                    pHole.PrecalcArea = poly.ReportedArea;
                }

                string borderKey = riFace.FaceId;
                foreach (RIPrimData prim in bridging)
                {
                    // Once the face has the CB_BCB or CB_GB type, later prims do not override it.
                    // Otherwise the last matching prim wins.
                    if (prim.Faces.Contains(borderKey) && pFace.PrimitiveType != PrimTypeEnum.CorniceStrip &&
                        pFace.PrimitiveType != PrimTypeEnum.CorniceEnd)
                    {
                        pFace.PrimitiveType = prim.PrimType;
                    }
                }

                pFace.Name = riFace.Name;
                pFace.Code = riFace.Name;
                
                pFace.ResetCodes(codeSp);
                codeSp.Add(pFace.Code);
                // The face id is drawn from the same counter for every face of this import, so it
                // is unique among the new faces and among the faces already on the level.
                pFace.FaceID = GetUniqueFaceID(existingFaceIds, ref newFaceId);
                roofWireFaces.Add(riFace.Name, pFace);

                // The map is keyed by the face id from the XML, while roofWireFaces is keyed by
                // name.
                faceIdMap[riFace.FaceId] = pFace.FaceID;
            }
            
            // Create RoofWireFrameGroup
            GetConnectedRoofs(roofs, facesbyname);
            foreach (RIRoofGroup roof in roofs)
            {
                RoofWireFrameGroup group = pNewLev.AddChildObject<RoofWireFrameGroup>();
                group.InitializeFromUserPrefs(doc);
                group.structureOwnerIds = roof.structureOwnerIds;
                pNewLev.MakeNamesUnique(nameSp, codeSp, group);
                // Each group picks its own points, lines and faces by XML key. An item listed in
                // two groups is added to both.
                foreach (KeyValuePair<string, RoofWirePoint> pt in roofPoints)
                {
                    if (pt.Value == null)
                    {
                        continue;
                    }

                    if (roof.Points.Contains(pt.Key))
                    {
                        group.AddWirePoint(pt.Value);
                    }
                }
                foreach (KeyValuePair<string, RoofWireLine> ln in roofLines)
                {
                    if (ln.Value == null)
                    {
                        continue;
                    }

                    if (roof.Lines.Contains(ln.Key))
                    {
                        group.AddWireLine(ln.Value);
                    }
                }
                foreach (KeyValuePair<string, RoofWireFace> face in roofWireFaces)
                {
                    if (face.Value == null)
                    {
                        continue;
                    }

                    if (roof.Faces.Contains(face.Key))
                    {
                        group.AddWireFace(face.Value);
                    }
                }

                group.UpdateLabelPosition();
                pNewLev.InsertGroupingElement(group);
                // The user preferences are applied a second time after the group is inserted into
                // the level.
                group.InitializeFromUserPrefs(doc);
            }
        }
        
        private static void LoadFaceTextureMapData(RIFace from, RoofWireFace to, Dictionary<string, RIPoint> pointsold, double elev)
        {
            RIPolygon rip0 = from.Poly;
            to.CustomTexStuff = ConvertTextureMapData(rip0.MainTextureMap, pointsold, elev);
            to.InitImageInspectionFlags();
        }

        static CustomTexStuff ConvertTextureMapData(RIPolygon.TextureMap test, Dictionary<string, RIPoint> pointsold, double elev)
        {
            // Returns null when the image, the UV list or the vertex names are missing. The face
            // then has no custom texture.
            if (string.IsNullOrEmpty(test.TextureImageId) || test.TextureCoordUV == null || test.TextureCoordVertNames == null)
            {
                return null;
            }

            List<PointD> vertLocsForPaintedImage = new List<PointD>();
            for (int k = 0; k < test.TextureCoordVertNames.Count; k++)
            {
                string p = test.TextureCoordVertNames[k];
                if (pointsold.TryGetValue(p, out RIPoint pp))
                {
                    PointD vertMidCorFormatOrig = pp.Point;
                    vertLocsForPaintedImage.Add(vertMidCorFormatOrig.AddZ(elev));
                }
                else
                {
                    // A vertex name with no matching point still adds an entry, at the origin.
                    // This keeps the vertex list index-aligned with the UV list.
                    vertLocsForPaintedImage.Add(PointD.Origin);
                }
            }

            return new CustomTexStuff(test.TextureImageId, vertLocsForPaintedImage, new List<PointD>(test.TextureCoordUV));
        }

        static bool TryGetCompassDirection(ISketchXMLElement import,  out double northVec)
        {
            ISketchXMLElement att = import.GetFirstChildByName(TAG_ATTRIBUTES);
            if (att == null)
            {
                northVec = 0;
                return false;
            }

            ISketchXMLElement attrElem = att.GetFirstChildByName(TAG_ATTRIBUTE);
            while (attrElem != null)
            {
                if (attrElem.GetAttributeValue(ATTR_NAME) == NORTH_VEC)
                {
                    // Only the first attribute named NORTH_VEC is used, and the result is whether
                    // its value parses as a double.
                    return SysCore.TryParseToDouble(attrElem.GetAttributeValue(ATTR_VALUE), out northVec);
                }

                attrElem = attrElem.GetNextSibByTag(TAG_ATTRIBUTE);
            }

            northVec = 0;
            return false;
        }
        #endregion

        /// <summary>
        /// some FaceIDs may be already used by other types of stuff. So, best guess at a
        /// non-conflicting value.
        /// </summary>
        static SktFaceID GetUniqueFaceID(ICollection<SktFaceID> faceIds, ref SktFaceID newId)
        {
            // Skips every id already on the level, returns the first free one and then advances
            // the counter. For example, with the existing ids {5,6} and newId=5, this returns 7
            // and leaves newId at 8. faceIds is not updated, so uniqueness between calls depends
            // on passing the same counter by ref.
            if (faceIds.Contains(newId))
            {
                while (faceIds.Contains(newId))
                {
                    newId++;
                }
            }

            return newId++;
        }
        /// <summary>
        /// some line ids may be already used by other types of stuff. So, best guess at a
        /// non-conflicting value.
        /// </summary>
        static int GetUniqueLineID(ICollection<int> lineIDs, ref int newId)
        {
            // This works the same way as GetUniqueFaceID. For example, with the existing ids {1,2}
            // and newId=1, it returns 3 and leaves newId at 4.
            if (lineIDs.Contains(newId))
            {
                while (lineIDs.Contains(newId))
                {
                    newId++;
                }
            }

            return newId++;
        }

        private static ICollection<SktFaceID> GetExistingFaceIds(Level level)
        {
            HashSet<SktFaceID> ids = new HashSet<SktFaceID>();
            // Both the standard roof faces and the roof wire faces count as taken ids.
            foreach (StdRoof2 roof2 in level.GetStdRoof2s())
            {
                foreach (SktFaceID id in roof2.GetFaceUniqueIDs())
                {
                    ids.Add(id);
                }
            }

            foreach (RoofWireFace face in level.GetAllRoofWireFaces())
            {
                ids.Add(face.FaceID);
            }

            return ids;
        }

        private static ICollection<int> GetExistingRoofLineIds(Level level)
        {
            HashSet<int> ids = new HashSet<int>();
            foreach (RoofWireLine line in level.GetAllWireLines())
            {
                ids.Add(line.LineID);
            }

            return ids;
        }

        /// <summary>
        /// Gathers the ids of the roof wire points that make up the face polygon.
        /// </summary>
        private static SktIDs GetIDPointListOfFace(RIFace f, Dictionary<string, RoofWirePoint> masterRoofWirePoints)
        {
            return GetIDPointListOfPolygon(f.Poly, masterRoofWirePoints);
        }

             
    }
}
