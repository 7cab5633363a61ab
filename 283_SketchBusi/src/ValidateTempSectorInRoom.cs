/*
 * Finds, for each sector of the temporary level, the destination room or roof face that holds all
 * of its vertices. A sector's points come from the vertices of the sector walls that bound it,
 * looked up in the temporary level first and the destination level second. In room mode the
 * inherited room polygons, built once in the constructor, are queried point by point. In roof mode
 * the points are tested against roof faces and then roof wire faces. The containers found are
 * written to index-aligned output lists.
 */
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System.Linq;
using System.Collections.Generic;
namespace Sketch.Busi {
	public class ValidateTempSectorInRoom : PtInPoly, IValidateTempSectorInRoom
	{
		private SktIDs _staircaseIDs;

		// Constructor
		public ValidateTempSectorInRoom(ValidateInfo valInfo, Level tempLevel, Level destLevel, bool sharedIDs, SktIDs ignoreRoomIDs)
			: base(valInfo, tempLevel, destLevel, sharedIDs, ignoreRoomIDs, false)
		{
			_staircaseIDs = new SktIDs();
			// get polys for each valid room
			GetPolys(false, _staircaseIDs);

		}

		public bool Validate(SktIDs containerObjects, SktIDs containedObjectObjs, ICollection<SktFaceID> containerRoofFaces, bool isRoomUnder)
		{
			bool errorDetected = false;

			// Room mode starts the output lists empty; roof mode leaves them to
			// ValidateSectorOnRoofFace, which clears them when it finds a face.
			if (containerRoofFaces == null)
			{
				containerObjects.Clear();
				containedObjectObjs.Clear();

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
					sectorID = sectorWall.GetRoomID(sectorWall.GetRoomID(0) != 0 ? 0 : 1);
				}
				if (containerRoofFaces == null)
				{
					SktID roomID = ValidateSector(sectorID, isRoomUnder);

					if (!roomID.IsValid())
					{
						errorDetected = true;
						break;
					}
					else
					{
						containerObjects.Add(roomID);
						containedObjectObjs.Add(sectorID);
					}
				}
				else
				{
					// A None result means some but not all points fell in a face, which is an
					// error for either face kind. A full match in the second call replaces the
					// entries from the first.
					if (ValidateSectorOnRoofFace(containerObjects, containedObjectObjs, containerRoofFaces, sectorID, false, null).IsNone())
						return true;
					if (ValidateSectorOnRoofFace(containerObjects, containedObjectObjs, containerRoofFaces, sectorID, true, null).IsNone())
						return true;
				}
			} while (it.MoveNext());

			return errorDetected;
		}

		protected void GetVertexPoints(SktID sectorID, GeomD geom)
		{
			SktIDs vertexIDs = new SktIDs();      // we don't need repeats

			foreach (SectorWall sectorWall in _pTempLevel.ChildrenOfType<SectorWall>())
			{
				if(sectorWall.ContainsRoomID(sectorID))
				{
					vertexIDs.AppendUnique(sectorWall.V0);
					vertexIDs.AppendUnique(sectorWall.V1);
				}
			}

			foreach(SktID vertexID in vertexIDs)
			{
				var vertex = _pTempLevel.GetByID<LevelVertex>(vertexID);
				// An ID missing from the temporary level is read from the destination level, and
				// an ID found in neither adds no point.
				if (vertex == null)
					vertex = _pDestLevel.GetByID<LevelVertex>(vertexID);
				if (vertex != null)
				{
					PointD pos = vertex.Point;
					geom.AddPoint(pos);
				}
			}
		}

		protected SktID ValidateSector(SktID sectorID, bool isRoomUnder, PlaneEq? planeEq = null )
		{
			GeomD geom = new GeomD();
			GetVertexPoints(sectorID, geom);
			if (planeEq != null) {
				PlaneEq plane = planeEq.Value;
				geom.ProjectZToPlane(plane);
			}

			SktIDs commonRoomIDs = new SktIDs();

			foreach (PointD pt in geom)
			{
				GetCommonRoomIDs(pt, commonRoomIDs, false, SysCore.epsilonVOVS, planeEq != null);
				// The same list is passed for every point and checked after each one; once it is
				// empty, no common room remains and None is returned.
				if (commonRoomIDs.IsEmpty())
					return SktID.None;
			}

			// The list can only be empty here if the loop never ran, as with a sector that has no
			// walls and so no points.
			if (commonRoomIDs.Count == 0)
				return SktID.None;

			if (!isRoomUnder)
				return commonRoomIDs[0];

			// only allow sectors to be contained inside rooms if the room is a foor type
			SktID roomID = commonRoomIDs[0];
			// With isRoomUnder, the first common room must exist on the destination level and be
			// of type Room, or the sector is rejected.
			Room room = _pDestLevel.GetByID<Room>(roomID);

			if (room == null)
				return SktID.None;

			if (room.IsA(TypeID.Room))
				return roomID;
			else
				return SktID.None;
		}

		protected SktID ValidateSectorOnRoofFace(SktIDs containerObjects, SktIDs containedObjectObjs, ICollection<SktFaceID> containerRoofFaces, SktID sectorID, bool checkRWF, PlaneEq? planeEq )
		{
			GeomD geom = new GeomD();
			GetVertexPoints(sectorID, geom);
			if (planeEq != null ) {
				PlaneEq plane = planeEq.Value;
				geom.ProjectZToPlane(plane);
			}
			SktID roomID;
			SktIDs containIDs = new SktIDs();
			List<SktFaceID> destRoofFaces = new List<SktFaceID>();

			var v = checkRWF ? AllPointsInRoofWireFace(_pDestLevel, geom, containIDs, destRoofFaces, planeEq != null) : AllPointsInRoofFace(_pDestLevel, geom, containIDs, destRoofFaces, planeEq != null);

			bool fAllPtsInRoof = false;
			// allow ability to move to a rooms with different # of verts and shapes.
			bool all_none = true;
			int validIndex = 0;
			// The loop stops at the first face that holds all points. A face that holds only some
			// of them clears all_none, unless a full match is found.
			for (int i = 0; i < v.Count; i++)
			{
				if (v[i] == PointsInPoly.ALL_IN_POLY)
				{
					fAllPtsInRoof = true;
					all_none = false;
					validIndex = i;
					break;
				}
				else if (v[i] == PointsInPoly.SOME_IN_POLY)
				{
					all_none = false;
				}
			}

			if (fAllPtsInRoof)
			{
				containerObjects.Clear();
				containedObjectObjs.Clear();
				containerRoofFaces.Clear();

				containerObjects.Add(containIDs[validIndex]);
				containedObjectObjs.Add(sectorID);
				containerRoofFaces.Add(destRoofFaces[validIndex]);
				roomID = containIDs[validIndex];
			}
			else
			{
				// If no point lies in any face, the temporary level's ID is returned, which
				// Validate does not treat as an error; a partial overlap returns None.
				if (all_none)
					roomID = _pTempLevel.ID;
				else
					roomID = SktID.None;
			}

			return roomID;
		}
	}
}
