/*
 * Raises a room's wall surfaces to meet its attic ceiling. GrowWalls finds the ceiling and a base
 * height (the room's floor offset plus the level's floor elevation). It then calls GrowWall for
 * the room's side of each wall that has surfaces, and in some cases for the opposite side too.
 * GrowWall moves each surface vertex from index 2 on to a ceiling face, chosen by which side of
 * the two extended ridge lines the vertex lies on. It then inserts a vertex wherever a polygon
 * side crosses a ridge, so the top edge bends where the ceiling faces meet, and writes the
 * polygons back to that wall side.
 */
using Sketch.Sys;
using Sketch.Interface.Extras;

// ReSharper disable InheritdocConsiderUsage

namespace Sketch.Busi
{
    #region AtticCeilingWallGrowAlgo

    public static class AtticCeilingWallGrowAlgo
    {
        public static void GrowWalls(Room modRoom)
        {
            AtticCeiling atticCeil = modRoom.GetAtticCeiling();
            // Rooms without an attic ceiling are left unchanged.
            if(atticCeil == null)
                return;
            Level level = modRoom.GetLevel();
            double atticCeilBottomHeight = modRoom.FloorLevelOffset + level.FloorElev;
            SktID roomID = modRoom.ID;
            foreach(Wall wall in modRoom.GetWalls())
            {
                if(wall.HasSurfaces())
                {
                    int side = wall.GetSide(roomID);
                    GrowWall(wall, side, atticCeil, atticCeilBottomHeight);
                    wall.IsPartOfDeck(out bool fromMod, out bool toMod);
                    SktID otherRoomID = wall.GetRoomID(side.Other());
                    // The opposite side is also grown when it has no room, when both sides carry
                    // the same room ID, or when IsPartOfDeck sets both of its flags.
                    if(otherRoomID.IsNone() || otherRoomID == wall.GetRoomID(side) || (fromMod && toMod))
                        GrowWall(wall, side.Other(), atticCeil, atticCeilBottomHeight);
                }
            }
        }

        static void GrowWall(Wall pWall, int side, AtticCeiling pCeil, double baseHeight)
        {
            LineSeg nearRidgeLineExtended = pCeil.NearRidge.Extend(152400.0);
            LineSeg farRidgeLineExtended = pCeil.FarRidge.Extend(152400.0);
            PlaneEq farSidePlnEq = pCeil.GetFacePlaneEq((uint)AtticCeiling.DropDownSides.FAR);
            PlaneEq nearSidePlnEq = pCeil.GetFacePlaneEq((uint)AtticCeiling.DropDownSides.NEAR);
            PlaneEq mainSidePlnEq = pCeil.GetFacePlaneEq((uint)AtticCeiling.DropDownSides.MAIN);
            LineSeg[] ridgeLns = { nearRidgeLineExtended, farRidgeLineExtended };
            // Index j pairs each ridge with a face: the near ridge with the main face and the far
            // ridge with the near face.
            PlaneEq[] eqs = { mainSidePlnEq, nearSidePlnEq };

            Polygons wallSurfs = pWall.GetSurfacePolys(side);
            foreach(Polygon poly in wallSurfs)
            {
                for(int i = 2; i < poly.Count; i++)
                {
                    PointD vert = poly[i];
                    bool inFarSide = nearRidgeLineExtended.PointOnSideXY(vert) > 0;
                    bool inNearSide = farRidgeLineExtended.PointOnSideXY(vert) > 0; // far ridge so we can grow both walls.
                    // The near-ridge test runs first, so a vertex on the positive side of both
                    // lines goes to the far face.
                    if(inFarSide)
                        vert = vert.ProjectZToPlaneMinZ(ref farSidePlnEq, baseHeight);
                    else if(inNearSide)
                        vert = vert.ProjectZToPlaneMinZ(ref nearSidePlnEq, baseHeight);
                    else
                        vert = vert.ProjectZToPlaneMinZ(ref mainSidePlnEq, baseHeight);
                    poly.SetPoint(i, vert);
                }

                for(int i = 2; i < poly.Count; i++)
                {
                    LineSeg ln = poly.GetSide(i);
                    double z = poly[i].Z;
                    for(int j = 0; j < 2; j++)
                    {
                        // A point is inserted only when the crossing reports edges equal to zero;
                        // it takes vertex i's Z before it is projected onto face j.
                        if(ln.IntersectsXY(ridgeLns[j], out uint edges, out bool _, out PointD pt) && edges == 0)
                            // ignore the case where an edge is co-linear
                        {
                            pt = pt.SetZ(z);
                            pt = pt.ProjectZToPlaneMinZ(ref eqs[j], baseHeight);
                            // Inserting at i + 1 grows Count, so the loop visits the new point as
                            // the next i and tests its side against both ridges again.
                            poly.InsertPoint(i + 1, pt);
                            ln = poly.GetSide(i); // need to update to the new poly side.
                        }
                    }
                }
            }
            // The polygons were changed in place, and this call stores them back on the wall side.
            pWall.SetSurfacePolys(side, wallSurfs);
        }
    }

    #endregion
}
