/*
 * Checks that the reference points of the temporary level fit on the destination level, and
 * records where each one lands. With a valid wall ID, the wall's viewed-surface polygons, moved
 * into elevation space, are the only allowed area, and a point outside them fails the check.
 * Otherwise each point is matched to a wall surface by plan hit testing and to a room through the
 * inherited PointInPoly. Results go into index-aligned pairs of lists: container and contained
 * object, wall and object, surface and object.
 */
using System.Collections.Generic;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi {
	public class ValidateRefPoint : PtInPoly, IValidateRefPoint
	{
		// Constructor
		public ValidateRefPoint(ValidateInfo valInfo, Level tempLevel, Level destLevel, bool sharedIDs, SktIDs ignoreRoomIDs)
			: base(valInfo, tempLevel, destLevel, sharedIDs, ignoreRoomIDs, false)
		{
		}
		
		public bool Validate(SktIDs containerObjects, SktIDs containedObjectObjs, SktIDs containerWalls, SktIDs containedWObjs, List<int> containerSurfaces, SktIDs containedSObjs, View view, SktID wallID)
		{
			// if this is a wall, validate that all reference points are in it.
			SktID validRoomID = SktID.None;
			int surface = 0;
			if (wallID.IsValid())
			{
				WallBase w = _pDestLevel.GetByID<WallBase>(wallID);
				surface = w.ViewedSurface;
				// If the viewed surface faces no room, the destination level becomes the
				// container, so every point in this mode shares one container.
				validRoomID = w.GetRoomID(surface);
				if (!validRoomID.IsValid())
					validRoomID = _pDestLevel.ID;
				_polys.Clear();
				_polys = w.GetSurfacePolys(surface);

				Transform tmat = new Transform();
				w.GetElevationTransforms(tmat, null, surface);

				// The surface polygons are moved by the elevation transform so that reference
				// point positions can be tested against them directly.
				_polys.Transform(tmat);

				_containIDs.Add(wallID);
			}
			else
			{
				GetPolys();
			}
			foreach (RefPoint refPoint in _pTempLevel.ChildrenOfType<RefPoint>())
			{
				PointD p = refPoint.Position;
				if (wallID.IsValid())
				{
					bool retVal1 = false;
					foreach (Polygon poly in _polys)
					{
						if (poly.IsPtInside(p, true))
						{
							retVal1 = true;
							break;
						}
					}
					if (!retVal1)
					{
						// Returning true reports the error at once; entries already added for
						// earlier points stay in the output lists.
						return true;
					}
					else
					{
						containerWalls.Add(wallID);
						containedWObjs.Add(refPoint.ID);
						containerSurfaces.Add(surface);
						containedSObjs.Add(refPoint.ID);
					}
				}
				else
				{
					var refPointDParams = new DisplayParams(0, view, new DummyRenderEngine());
					foreach (WallBase checkWall in _pDestLevel.GetAllWallBases())
					{
						if (!checkWall.IsA(TypeID.LinkWallBase))
						{
							p = refPoint.Position;
							var s = checkWall.GetSurface(0);
							// Surface 0 is tried first, and surface 1 only for walls that are not
							// door walls. The first hit stops the wall search, so a point is
							// recorded on at most one wall.
							if (s.PlanSelect(refPointDParams, p, null) == 1)
							{
								containerWalls.Add(checkWall.ID);
								containedWObjs.Add(refPoint.ID);
								containerSurfaces.Add(0);
								containedSObjs.Add(refPoint.ID);
								break;
							}
							else if (!checkWall.IsA(TypeID.DoorWall) && checkWall.GetSurface(1).PlanSelect(refPointDParams, p, null) == 1)
							{
								containerWalls.Add(checkWall.ID);
								containedWObjs.Add(refPoint.ID);
								containerSurfaces.Add(1);
								containedSObjs.Add(refPoint.ID);
								break;
							}
						}
					}
					// The room comes from the plan polygons built by GetPolys, whether or not a
					// wall surface was hit.
					validRoomID = PointInPoly(p);
				}
				containerObjects.Add(validRoomID);
				containedObjectObjs.Add(refPoint.ID);

			}
			return false;
		}
	}
}
