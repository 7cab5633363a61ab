/*
 * Builds a list of outlines for one level (room, staircase and deck interiors, optional
 * wall-surface quads, standard roof footprints and grouped roof wire faces), each paired by index
 * with the ID of the object that owns it, then answers which owner contains a point or polygon.
 * GetPolys must run before PointInPoly, PolyInPoly or GetCommonRoomIDs. Those methods scan the
 * list in insertion order, so earlier entries win where outlines overlap, and the temp level's ID
 * is the answer when nothing matches. The static methods need none of that state: they test every
 * vertex of a shape against a level's rooms, roofs or roof wire frames and grade the result as
 * all, some or none inside.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// Point in polygon calculator
    /// </summary>
    public class PtInPoly
    {
        protected ValidateInfo _valInfo;
        protected Level _pTempLevel;
        protected Level _pDestLevel;
        /// <summary>
        /// When true, rooms whose IDs are in _ignoreRoomIDs are left out by GetPolys; when false
        /// the ignore set is not consulted.
        /// </summary>
        protected bool _sharedIDs;
        protected SktIDs _ignoreRoomIDs;
        /// <summary>
        /// _polys and _containIDs are parallel: the polygon at index i belongs to the object whose
        /// ID is at index i, and every look-up method relies on that pairing.
        /// </summary>
        protected Polygons _polys;
        protected Polygons _surfacePolys;  // polygons housing inside wall faces
        protected SktIDs _containIDs;
        protected bool _checkSurfaceOverlap;  // TRUE if we consider overlaps with the surface polygons during _Validate

        /// <summary>
        /// Only stores settings and creates empty lists; no polygon exists until GetPolys is
        /// called.
        /// </summary>
        public PtInPoly( ValidateInfo valInfo, Level tempLevel, Level destLevel,
            bool sharedIDs, SktIDs ignoreRoomIDs, bool surfaceOverlap)
        {
            _valInfo = valInfo;
            _pTempLevel = tempLevel;
            _pDestLevel = destLevel;
            _sharedIDs = sharedIDs;
            _ignoreRoomIDs = ignoreRoomIDs;
            _checkSurfaceOverlap = surfaceOverlap;
            _polys = new Polygons();
            _surfacePolys = new Polygons();
            _containIDs = new SktIDs();
        }

        /// <summary>
        /// Uses the stored room interiors, collects no staircase IDs and passes wall ID 0 to the
        /// last overload.
        /// </summary>
        public void GetPolys()
        {
            GetPolys(false, null);
        }

        public void GetPolys(bool tempRooms)
        {
            GetPolys(tempRooms, null);
        }

        public void GetPolys( bool tempRooms, SktIDs pStrCaseIDs)
        { 
            GetPolys(tempRooms, pStrCaseIDs, 0);
        }

        /// <summary>
        /// Refills _polys. With a valid wallID the list holds just that wall's flopped viewed
        /// surface, tagged with the wall's ID. Otherwise it is built from rooms, then roofs, then
        /// roof wire faces, and that order also sets their priority in PointInPoly.
        /// </summary>
        public void GetPolys( bool tempRooms, SktIDs pStrCaseIDs, SktID wallID)
        {
            _polys.Clear();

            if (wallID.IsValid())  // mapping call?
            {
                var pWall = _pDestLevel.GetByID<Wall>(wallID);
                var poly = pWall.GetFloppedSurfacePoly(pWall.ViewedSurface);
                _polys.Add(poly);
                _containIDs.Add(wallID);
                return;
            }

            var rm1 = TypeID.Room;
            var r3 = TypeID.Staircase;
            var r4 = TypeID.Deck;

            TypeIDs rm_rm3_rm4 = new TypeIDs( new TypeID[] {rm1, r3, r4});

            foreach (Room pRoom in _pDestLevel.ChildrenOfExactTypes<Room>(rm_rm3_rm4))
            {
                if (_sharedIDs && _ignoreRoomIDs.Contains(pRoom.ID))
                    continue; // don't consider self during the move

                Polygon poly;

                // With tempRooms the polygon comes from the temp level's version of the room,
                // computed against the destination level; otherwise the room's stored interior
                // polygon is used.
                if (tempRooms)
                    _pTempLevel.GetRoomInteriorPolygon(out poly, pRoom.ID, _pDestLevel, true);
                else
                    poly = pRoom.InteriorPolygon;

                _polys.Add(poly);
                _containIDs.Add(pRoom.ID);

                // Staircase IDs are reported only when the caller passed a list to receive them.
                if (pRoom.IsA(TypeID.Staircase) && pStrCaseIDs != null)
                {
                    pStrCaseIDs.Add(pRoom.ID);
                }

                // This room's wall quads are appended right after its interior, each tagged with
                // ID 0.
                if (_checkSurfaceOverlap)
                    GetSurfaceOverlapPolys(pRoom);        
            }

            // Roof footprints come after all rooms, so a point inside both a room and a roof
            // resolves to the room in PointInPoly.
            foreach (StdRoof2 pRoof in _pDestLevel.ChildrenOfType<StdRoof2>())
            {
                var poly = pRoof.GetFPPoly();
                _polys.Add(poly);
                _containIDs.Add(pRoof.ID);
            }

            // Wire faces without a group are skipped; kept ones are tagged with the group's ID, so
            // several faces can map to the same ID.
            foreach (RoofWireFace pFace in _pDestLevel.GetAllRoofWireFaces())
            {
                var pGroup = pFace.GetGroup();
                if (pGroup == null)
                    continue;

                var poly = pFace.GetPoly();
                _polys.Add(poly);
                _containIDs.Add(pGroup.ID);
            }
        }

        /// <summary>
        /// Returns the ID paired with the first polygon that holds pt on the non-strict test, or
        /// the temp level's ID when none does; a hit on a wall quad returns 0.
        /// </summary>
        public SktID PointInPoly( PointD pt)
        {
            // iterate building polygons and see if the pt falls within

            for (int i = 0; i < _polys.Count; i++)
            {
                var pPoly = _polys[i];

                if (pPoly.IsPtInside(pt, false))
                {
                    return _containIDs[i];
                }
            }

            return _pTempLevel.ID;
        }

        /// <summary>
        /// With roomInPoly true, asks whether every vertex of some stored polygon lies inside poly;
        /// with false, whether every vertex of poly lies inside some stored polygon. The first
        /// stored polygon that passes returns true. A polygon with no vertices to test passes at
        /// once, while an empty _polys gives false.
        /// </summary>
        public bool PolyInPoly( Polygon poly, bool roomInPoly)
        {
            int nLen = _polys.Count;

            for (int i = 0; i < nLen; i++)
            {
                var pPoly = _polys[i];

                var count = roomInPoly ? pPoly.Count : poly.Count;
                bool isInside = true;

                for (int j = 0; j < count; j++)
                {
                    var pt = (roomInPoly ? pPoly : poly)[j];
                  
                    if (roomInPoly)
                        isInside = poly.IsPtInside(pt, false);
                    else
                        isInside = pPoly.IsPtInside(pt, false);

                    if (!isInside)
                        break;                   
                }

                if (isInside)
                    return true;
            }
            return false;
        }

        public void GetCommonRoomIDs( PointD pt, SktIDs ids, bool strictlyInside)
        {
            GetCommonRoomIDs(pt, ids, strictlyInside, 0.001);
        }
        /// <summary>
        /// Narrows ids to the owners that also contain pt. Example: ids holds A and B and pt lies
        /// in polygons owned by B and C, so ids ends as just B; had ids been empty it would end as
        /// B and C. When no polygon holds pt, the hit list becomes the temp level's ID, so ids ends
        /// as that ID or empty.
        /// </summary>
        public void GetCommonRoomIDs(PointD pt, SktIDs ids, bool strictlyInside, double epsilon, bool is3D = false)
        {
            Polygon poly;
            SktIDs iddls = new SktIDs();
            SktIDs pIDs = new SktIDs();

            for (int i = 0; i < _polys.Count; i++)
            {
                poly = _polys[i];

                if (poly.IsPtInside(pt, strictlyInside, out _, epsilon))
                {
                    // In 3D a hit only counts when pt also lies within epsilon of the polygon's
                    // plane, so a point inside the outline but off its plane is skipped.
                    if (is3D && Math.Abs(poly.CalcPlaneEquation().Eval(pt)) > epsilon)
                        continue;

                    iddls.Add(_containIDs[i]);
                }
            }

            if (iddls.IsEmpty())
                iddls.Add(_pTempLevel.ID);

            if (ids.IsEmpty())
                ids.AddRange(iddls);

            // The caller's list is copied before clearing, so the result can follow hit order
            // while still testing membership against the old contents.
            pIDs.AddRange(ids);
            ids.Clear();

            for (int i = 0; i < iddls.Count; i++)
            {
                var id = iddls[i];
                if (pIDs.Contains(id))
                    ids.Add(id);
            }


        }

        /// <summary>
        /// Returns the first room (or staircase when isStaircase) whose room polygon holds every
        /// vertex of geom on the strict test; roomID is 0 when none does. An empty geom passes the
        /// first room checked.
        /// </summary>
        public static bool AllPointsInRoom( Level pLevel, GeomD geom, out SktID roomID, bool isStaircase)
        {
            var rooms = !isStaircase ? pLevel.GetRooms(true) : pLevel.ChildrenOfType<Staircase>();

            foreach (Room pRoom in rooms)
            {
                Polygon poly = pRoom.GetRoomPolygon(false, false);

                bool allPtsInside = true;

                foreach (var pt in geom)
                {
                    if (!poly.IsPtInside(pt, true))
                    {
                        allPtsInside = false;
                    }
                }

                if (allPtsInside)
                {
                    roomID = pRoom.ID;
                    return true;
                }
            }

            roomID = 0;
            return false;
        }

        /// <summary>
        /// Collects one grade per Roof2 followed by one per roof wire frame group, in that order;
        /// the face IDs found are not returned.
        /// </summary>
        public static List<PointsInPoly> AllPointsInRoofOrWireFrameFace( Level pLevel, GeomD geom)
        {
            var roofs = pLevel.ChildrenOfType<Roof2>();

            var list = new List<PointsInPoly>();
            SktFaceID faceID;

            foreach (Roof2 roof in roofs)
            {
                var result = AllPointsInRoofFace(roof, geom, out faceID, false);
                list.Add(result);
            }

            var wireFaces = pLevel.GetRoofWireFrameGroups();

            foreach (RoofWireFrameGroup group in wireFaces)
            {
                var result = AllPointsInRoofWireFace(group.RWF2, geom, out faceID);
                list.Add(result);
            }

            return list;
        }

        /// <summary>
        /// Fills roofIDs and faceIDs in step with the returned list: one entry per roof, holding
        /// the roof and face ID when any point is inside it, or 0 and 0 otherwise.
        /// </summary>
        public static List<PointsInPoly> AllPointsInRoofFace(Level pLevel, GeomD geom, SktIDs roofIDs, ICollection<SktFaceID> faceIDs, bool is3D = false)
        {
            var roofs = pLevel.ChildrenOfType<Roof2>();

            var list = new List<PointsInPoly>();
            SktFaceID faceID;
            foreach (Roof2 roof in roofs)
            {
                var result = AllPointsInRoofFace(roof, geom, out faceID, is3D);
                list.Add(result);

                if (result != PointsInPoly.NONE_IN_POLY)
                {
                    roofIDs.Add(roof.ID);
                    faceIDs.Add(faceID);
                }
                else
                {
                    roofIDs.Add(0);
                    faceIDs.Add(0);
                }
            }

            return list;

        }

        /// <summary>
        /// Grades geom once per wire frame group, using the face that holds the most points. In
        /// wire-face group mode the recorded ID is the group owning that face, and a face without a
        /// group adds no ID entries for that frame group; otherwise the frame group's own ID is
        /// recorded.
        /// </summary>
        public static List<PointsInPoly> AllPointsInRoofWireFace( Level pLevel, GeomD geom, SktIDs roofIDs, List<SktFaceID> faceIDs, bool is3d = false)
        {
            var rwfGroups = pLevel.GetRoofWireFrameGroups();
            SktFaceID faceID = 0;

            var list = new List<PointsInPoly>();
            foreach (RoofWireFrameGroup group in rwfGroups)
            {
                RoofWireFrame rwf = group.RWF2;
                var result = AllPointsInRoofWireFaceByFace(rwf, geom, ref faceID, is3d);
                list.Add(result);
                   
                if (result != PointsInPoly.NONE_IN_POLY)
                {
                    SktID id;

                    if (pLevel.IsWireFaceGroupMode)
                    {
                        var rwf2Face = rwf.GetFaceByFaceID(faceID);

                        if (rwf2Face == null || rwf2Face.GetGroup() == null)
                            continue;

                        id = rwf2Face.GetGroup().ID;
                    }
                    else
                    {
                        id = group.ID;
                    }

                    roofIDs.Add(id);
                    faceIDs.Add(faceID);
                }
                else
                {
                    roofIDs.Add(0);
                    faceIDs.Add(0);
                }       
            }

            return list;            
        }

        /// <summary>
        /// Counts points that fall in a roof face, stopping at the first point found in a different
        /// face from the earlier ones; points in no face are passed over. Example with four points:
        /// two in face 7, one in none and one in face 7 gives 3 of 4, so SOME_IN_POLY; a third
        /// point in face 9 instead stops the count at 2, also SOME. faceID is set only for
        /// ALL_IN_POLY, and an empty geom counts as all.
        /// </summary>
        public static PointsInPoly AllPointsInRoofWireFace( RoofWireFrame rwf, GeomD geom, out SktFaceID faceID)
        {
            faceID = 0;

            int counter = 0;
            SktFaceID face = 0;

            foreach (var pt in geom)
            {
                if (rwf.IsPtInsideRoofFace(pt, out SktFaceID f))
                {
                    if (face.IsValid() && face != f)
                        break;

                    face = f;
                    counter++;
                }
            }

            if (counter > 0 && counter < geom.Count)
                return PointsInPoly.SOME_IN_POLY;
            else if (counter == geom.Count)
            {
                faceID = face;
                return PointsInPoly.ALL_IN_POLY;
            }
            else
                return PointsInPoly.NONE_IN_POLY;
        }

        /// <summary>
        /// Tests each face separately and returns ALL_IN_POLY for the first face holding every
        /// point. Otherwise face ends as the face with the highest count, the earlier one winning
        /// ties. Example: four points, face A holds 2 and face B holds 3, so face is B and the
        /// result is SOME_IN_POLY. face is left untouched when no point is in any face.
        /// </summary>
        public static PointsInPoly AllPointsInRoofWireFaceByFace( RoofWireFrame rwf, GeomD geom, ref SktFaceID face, bool is3d = false)
        {
            int ptsCount = geom.Count;

            int bestFaceCount = 0;

            foreach (RoofWireFace rwp in rwf.GetFaces())
            {
                int totalCounter = 0;
                Polygon poly = rwp.GetPoly();

                for (int i = 0; i < ptsCount; i++)
                {
                    var pt = geom[i];

                    if (poly.IsPtInside(pt))
                    {                
                        // In 3D a point inside the outline must also lie within
                        // SysCore.epsilonVOVS of the face's plane to be counted.
                        if (is3d && Math.Abs(poly.CalcPlaneEquation().Eval(pt)) > SysCore.epsilonVOVS)
                            continue; // point not ON plane, do not count

                        totalCounter++;
                    }
                }

                if (totalCounter == ptsCount)
                {
                    face = rwp.FaceID;
                    return PointsInPoly.ALL_IN_POLY;
                }
                else if (totalCounter > bestFaceCount)
                {
                    face = rwp.FaceID;
                    bestFaceCount = totalCounter;
                }
            }

            if (bestFaceCount != 0)
                return PointsInPoly.SOME_IN_POLY;
            else
                return PointsInPoly.NONE_IN_POLY;
        }

        /// <summary>
        /// Grades geom against one roof the same way as the wire-frame version, but an all-inside
        /// result is only confirmed after each side of geom is crossed against the roof's exterior
        /// edges.
        /// </summary>
        public static PointsInPoly AllPointsInRoofFace( Roof2 pRoof, GeomD geom, out SktFaceID faceID, bool is3D = false)
        {
            faceID = 0;

            int counter = 0;
            SktFaceID face = 0;

            foreach (var pt in geom)
            {
                if (pRoof.IsPtInsideRoofFace(pt, out SktFaceID f, is3D))
                {
                    if (face.IsValid() && face != f)
                        break;

                    face = f;
                    counter++;
                }
            }

            if (counter > 0 && counter < geom.Count)
                return PointsInPoly.SOME_IN_POLY;
            else if (counter == geom.Count)
            {
                // need to do an additional check to see if any polygon side lies OUTSIDE the roof (end point INSIDE, but roof is L-shaped)
                LineSegs lines = new LineSegs();
                pRoof.GetExteriorEdges(lines);

                for (int i = 0; i < geom.Count; i++)
                {
                    LineSeg seg = geom.GetSide(i);

                    for (int j = 0; j < lines.Count; j++)
                    {
                        // Only an intersection that is not a single point and reports segNo 0
                        // downgrades the result to SOME_IN_POLY.
                        if (lines[j].IntersectsXY(seg, out uint segNo, out bool isPoint, out PointD _) && segNo == 0 && !isPoint)
                            return PointsInPoly.SOME_IN_POLY;
                    }
                }

                faceID = face;
                return PointsInPoly.ALL_IN_POLY;
            }
            else
                return PointsInPoly.NONE_IN_POLY;
        }

        //
        // because walls get removed in moves
        // we must map point locations to all interior wall polygons
        // and then the poly with the highest count wins
        //
        private void GetSurfaceOverlapPolys( Room pRoom)
        {
            // Each wall yields a quad from its two surface lines, the first walked forward and the
            // second backward, so the corners go round the wall without crossing when both lines
            // run the same way. The 0 ID makes PointInPoly return 0 for a point inside a wall.
            foreach (Wall pWall in pRoom.GetWalls())
            {
                var seg0 = pWall.GetSurfaceLine(0);
                var seg1 = pWall.GetSurfaceLine(1);

                var poly = new Polygon(seg0.P0, seg0.P1, seg1.P1, seg1.P0);

                _polys.Add(poly);
                _containIDs.Add(0);
            }
        }
    }
}
