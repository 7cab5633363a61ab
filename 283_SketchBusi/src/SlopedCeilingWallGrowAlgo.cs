/*
 * Sets the ceiling contour of each surfaced wall of a sloped-ceiling room to the ceiling's plane
 * equation on the room's side. It does the same on the far side when that side has no room,
 * belongs to the same room, or both sides are deck. Rooms without a sloped ceiling are left as
 * they are.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	public static class SlopedCeilingWallGrowAlgo
	{
		public static void GrowWalls(Room modRoom)
		{
			var sC = modRoom.GetSlopedCeiling();
			if (sC == null)
			{
				return;
			}

			foreach (Wall pModWall in modRoom.GetWalls())
			{
				if (!pModWall.HasSurfaces())
				{
					continue;
				}

				int sideMain = pModWall.GetSide(modRoom.ID);
				pModWall.SetCeilingContour(sideMain, sC.Eq);
				int sideOther = sideMain.Other();
				pModWall.IsPartOfDeck(out bool thisIsDeck, out bool otherIsDeck);
				SktID roomID = pModWall.GetRoomID(sideOther);
				if (roomID.IsNone() || roomID == pModWall.GetRoomID(sideOther.Other())
				                    || (thisIsDeck && otherIsDeck))
				{
					pModWall.SetCeilingContour(sideOther, sC.Eq);
				}
			}
		}
	}
}
