/*
 * Checks that sectors lying inside rooms stay within those rooms, and records a validation error
 * for the first sector that does not. ValidateRooms walks the container rooms and builds each
 * valid room's center polygon on the other level. For every non-vertical sector contained in that
 * room, it hands the polygon to ValidateSector. ValidateSector probes just beyond each loose wall
 * end of the sector and tests whether that point still falls inside the room polygon.
 */
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Sys;
using System.Collections.Generic;

namespace Sketch.Busi
{
    public class SectorContainedAlgorithm : ISectorContainedAlgorithm
    {
        /// <summary>
        /// Returns true as soon as one sector fails, so at most one error is added per call; false
        /// means no room had a failing non-vertical sector, including when the room list or sector
        /// list is empty.
        /// </summary>
        public bool ValidateRooms(SktIDs cntnrRooms, Level tmpLevel, Level otherLevel, IEnumerable<Sector> sectors, Document validationDoc)
        {
            for (int ii = cntnrRooms.Count, i = 0; i < ii; i++)
            {
                var space = cntnrRooms[i];

                if (space.IsValid())
                {
                    var roomPoly = new Polygon();
                    tmpLevel.GetRoomCenterPolygon(space, otherLevel, roomPoly);

                    foreach (var sector in sectors)
                    {
                        // A sector is tied to a room by its ContainGroupID, so sectors whose ID
                        // matches no listed room are never checked.
                        if (sector.ContainGroupID == space)
                        {
                            if (!sector.IsVertical)
                            {
                                if (ValidateSector(roomPoly, sector, otherLevel, validationDoc))
                                    return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private static bool ValidateSector(Polygon roomPoly, Sector sector, Level sectorLevel, Document validationDoc)
        {
            var roomWallIds = new SktIDs();
            sector.GetWallIDs(roomWallIds);
            for (int i = 0; i < roomWallIds.Count; i++)
            {
                // The wall is looked up on the level passed in, so IDs missing there come back
                // null and are skipped.
                var wall = sectorLevel.GetByID<SectorWall>(roomWallIds[i]);
                if (wall != null && !wall.IsAttached())
                {
                    var index = 0;
                    PointD offsetVec;
                    // With both ends free or both ends attached, the probe steps sideways along
                    // the wall normal; with exactly one end attached, it steps along the wall's
                    // own direction instead.
                    if (!wall.IsEndAttached(0) && !wall.IsEndAttached(1) || (wall.IsEndAttached(0) && wall.IsEndAttached(1)))
                        offsetVec = wall.GetNormal();
                    else
                        offsetVec = wall.GetVector();

                    // The probe starts at end 1 only when that end alone is free, pointing back along
                    // the wall; otherwise it starts at end 0.
                    if (wall.IsEndAttached(0) && !wall.IsEndAttached(1))
                    {
                        index = 1;
                        offsetVec = -wall.GetVector();
                    }

                    // The offset vector is scaled by 508.0 before being added to the chosen
                    // baseline end point, giving the probe position tested against the room.
                    offsetVec *= 508.0;

                    var pt = wall.GetBaseLineEndPoint(index) + offsetVec;
                    if (!roomPoly.IsPtInside(pt))
                    {
                        // Both the sector interior and the room outline are attached to the error
                        // so the two shapes can be shown together.
                        var validationErrors = new Polygons() { sector.InteriorPolygon, roomPoly };

                        ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.SectorOverlapsRoom, validationErrors, RS.VALIDATION_ERROR_SECTOR_IS_OUTSIDE_ROOM);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
