/*
 * Checks that the sectors of the temporary level fit on the viewed surface of one destination
 * wall, and records each one as held by that wall. The wall's surface polygons, moved into
 * elevation space, replace the inherited polygon list, with the wall ID as the container of each,
 * so the inherited ValidateSector resolves sector vertices against the wall instead of rooms. A
 * sector it cannot place ends the loop with an error.
 */
using System.Collections.Generic;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System.Linq;

namespace Sketch.Busi {
	public class ValidateSectorOnWall : ValidateTempSectorInRoom, IValidateSectorOnWall
	{
		// Constructor
		public ValidateSectorOnWall(ValidateInfo valInfo, Level tempLevel, Level destLevel, bool sharedIDs, SktIDs ignoreRoomIDs)
			: base(valInfo, tempLevel, destLevel, sharedIDs, ignoreRoomIDs)
		{
		}
		
		public bool Validate(SktIDs containerObjects, SktIDs containedObjectObjs, SktIDs containerWalls, SktIDs containedWObjs, List<int> containerSurfaces, SktIDs containedSObjs, SktID wallID)
		{
			bool errorDetected = false;
			// create a list of polys and ID's for easy access
			WallBase wall = _pDestLevel.GetByID<WallBase>(wallID);

			// A wall ID not found on the destination level records nothing and reports no error.
			if (wall != null)
			{
				int surface = wall.ViewedSurface;
				Transform wallTMat = new Transform();
				Polygons wallSurfaces= wall.GetSurfacePolys(surface);
				wall.GetElevationTransforms(wallTMat, null, surface);

				_polys.Clear();
				_containIDs.Clear();
				for (int i = 0; i < wallSurfaces.Count; ++i)
				{
					Polygon p = new Polygon();
					p.Set(wallSurfaces[i]);
					p.Transform(wallTMat);
					_polys.Add(p);
					_containIDs.Add(wall.ID);
				}

				var it = _pTempLevel.GetSectors().GetEnumerator();
				it.MoveNext();
				do
				{
					Sector sector = it.Current;
					SktID sectorID;
					// bugTrack #78
					// since a sector can have its ID set to none, it can indicate a new sector
					if (sector != null)
						sectorID = sector.ID;
					else
					{
						SectorWall sectorWall = _pTempLevel.ChildrenOfExactType<SectorWall>().FirstOrDefault();
						if (sectorWall == null)
							break;
						// A null sector stands for a new one; its ID is taken from the first
						// sector wall, from side 0 unless that side's room ID is 0.
						sectorID = sectorWall.GetRoomID(sectorWall.GetRoomID(0) != 0 ? 0 : 1);
					}
					SktID roomID = ValidateSector(sectorID, false);

					// A result equal to the temporary level's ID counts as a failure, just like an
					// invalid one.
					if (!roomID.IsValid() || roomID == _pTempLevel.ID)
					{
						errorDetected = true;
						break;
					}
					else
					{
						if (sector != null)
							sector.SetOnWall(true);
						// Falls back to the wall's parent when the viewed surface faces no room.
						SktID parentID = wall.GetRoomID(surface);	// bug497
						if (!parentID.IsValid())
							parentID = wall.Parent.ID;
						containerObjects.Add(parentID);
						containedObjectObjs.Add(sectorID);
						containerWalls.Add(wall.ID);
						containedWObjs.Add(sectorID);
						containerSurfaces.Add(surface);
						containedSObjs.Add(sectorID);
					}
				} while (it.MoveNext());
			}
			return errorDetected;
		}
	};
}
