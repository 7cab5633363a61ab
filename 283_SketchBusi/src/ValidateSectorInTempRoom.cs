using System;
using System.Collections.Generic;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using System.Linq;

namespace Sketch.Busi {
	public class ValidateSectorInTempRoom : PtInPoly
	{
		public ValidateSectorInTempRoom(ValidateInfo valInfo, Level tempLevel, Level destLevel, bool sharedIDs, SktIDs ignoreRoomIDs )
			: base(valInfo, tempLevel, destLevel, sharedIDs, ignoreRoomIDs, false)
		{
		}

		/// <summary>
		/// Returns true when an unattached sector wall has an end outside the room recorded as its
		/// sector's container.
		/// </summary>
		public bool Validate()
		{
			var sectorIDs = new SktIDs();
			var containIDs = new SktIDs();
			var areaIDs = new SktIDs();
			var checkedVertexIDs = new HashSet<SktID>();

			GetPolys(true, areaIDs);
			GetSectorAndRoomIDs(sectorIDs, containIDs);

			foreach (SectorWall srcSectorWall in _pDestLevel.ChildrenOfType<SectorWall>())
			{
				SktID srcSectorID = srcSectorWall.GetRoomID(srcSectorWall.Room0.IsValid() ? 0 : 1);
				int index = sectorIDs.IndexOf(srcSectorID);
				if (index >= 0 && !srcSectorWall.IsAttached())
				{
					bool oneEndSectorAttachedAndInValidRoom = false;
					SktID containID = containIDs[index];
					// True only when both ends report attached, despite the name; those walls have
					// both ends checked.
					bool bothEndsUnAttached = srcSectorWall.IsEndAttached(0) && srcSectorWall.IsEndAttached(1);
					for (int srcEnd = 0; srcEnd < 2; ++srcEnd)
					{
						SktID v = srcSectorWall.GetVertexID(srcEnd);
						// A vertex shared by two walls is checked only for the first wall that
						// reaches it.
						if (!checkedVertexIDs.Contains(v))	// don't check mutual end vertices more than once
						{
							checkedVertexIDs.Add(v);

							if (!srcSectorWall.IsEndAttached(srcEnd) || bothEndsUnAttached)
							{
								PointD p = _pDestLevel.GetByID<LevelVertex>(v).Point;
								SktID polyID = PointInPoly(p);
								// Landing in a polygon listed in areaIDs also fails, so a sector
								// there must be inside that area.
								if (polyID != containID ||	areaIDs.Contains(polyID))// if there is a SectorArea in the plain area, the sectors must also be in that SectorArea
								{
									// if any end point is in a valid polygon, then we will let it attach.
									if (bothEndsUnAttached && !oneEndSectorAttachedAndInValidRoom)
									{
										// With both ends flagged, one failing end is tolerated; a
										// second failure on the same wall rejects the move.
										oneEndSectorAttachedAndInValidRoom = true;
									}
									else return true;
								}
							}
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Fills the two lists in step, so index i of roomIDs is the container of sectorIDs[i].
		/// </summary>
		private void GetSectorAndRoomIDs(SktIDs sectorIDs, SktIDs roomIDs)
		{
			// ignore sectors that are in ignored rooms
			foreach (Sector srcSector in _pTempLevel.GetSectors())
			{
				if (!_ignoreRoomIDs.Contains(srcSector.ContainGroupID))
				{
					sectorIDs.Add(srcSector.ID);
					roomIDs.Add(srcSector.ContainGroupID);
				}
			}
		}
	}
}
