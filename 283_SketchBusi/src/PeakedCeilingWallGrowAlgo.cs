/*
 * Reshapes the wall surfaces of a room with a peaked ceiling so their upper edges follow the
 * ceiling's two sloped faces. GrowWalls walks the room's walls that have surfaces and calls
 * GrowWall for the room's side. It also calls it for the far side when that side has no room, has
 * the same room, or both sides are deck. GrowWall moves each surface point onto the face plane on
 * its side of the ridge.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	public static class PeakedCeilingWallGrowAlgo
	{
		public static void GrowWalls(Room modRoom)
		{
			var peakCeil = modRoom.GetPeakedCeiling();
			if (peakCeil == null)
			{
				return;
			}
			var roomID = modRoom.ID;
			foreach (Wall pModWall in modRoom.GetWalls())
			{
				if (!pModWall.HasSurfaces())
				{
					continue;
				}

				int sideMine = pModWall.GetSide(roomID);
				GrowWall(pModWall, sideMine, peakCeil);
				pModWall.IsPartOfDeck(out bool thisIsDeck, out bool otherIsDeck);
				SktID adjRoomID = pModWall.GetRoomID(sideMine.Other());
				if (adjRoomID.IsNone() || adjRoomID == pModWall.GetRoomID(sideMine) || (thisIsDeck && otherIsDeck))
				{
					GrowWall(pModWall, sideMine.Other(), peakCeil);
				}
			}
		}

		private static void GrowWall(Wall pWall, int side, PeakedCeiling pCeil)
		{
			// Points are classed against this lengthened ridge line, and face 0's winding relative
			// to it decides which side of the ridge uses the front plane.
			LineSeg ridgeLn = pCeil.Ridge.Extend(152400d);
			bool frontIsCCW = pCeil.IsFaceCCW(0, ridgeLn);
			PlaneEq frontPlaneEq = pCeil.GetFacePlaneEq(0),
				backPlaneEq = pCeil.GetFacePlaneEq(1);

			Polygons polys = pWall.GetSurfacePolys(side);
			foreach (Polygon p in polys)
			{
				// Points from index 2 on are raised. Where the edge at j crosses the ridge in XY,
				// a point at the crossing is inserted after j, so the loop visits and raises it
				// next and the top edge bends at the ridge.
				for (var j = 2; j < p.Count; j++)
				{
					PointD p0 = p[j];
					if (p.GetSide(j).IntersectsXY(ridgeLn, out _, out bool conn, out PointD intPt)
					    &&  conn)
					{
						intPt = intPt.SetZ(p0.Z);
						p.InsertPoint(j + 1, intPt);
					}

					PlaneEq peNear = ridgeLn.CCW(p0) == frontIsCCW ? frontPlaneEq : backPlaneEq;
					p0 = p0.ProjectZToPlane(ref peNear);
					p.SetPoint(j, p0);
				}
			}

			pWall.SetSurfacePolys(side, polys);
		}
	}
}
