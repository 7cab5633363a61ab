/*
 * Five validation contracts, each answering with a bool: distance, reference point, sector on
 * wall, temporary sector in room, and wall intersection. The reference-point and sector-on-wall
 * checks pair container objects, walls and surfaces with the objects they contain, and the
 * reference-point check also takes a view. The wall-intersection check works from two
 * bounding-cube caches keyed by ID, one temporary and one destination, against a validation
 * document.
 */
using System.Collections.Generic;
using Sketch.Data;
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public interface IValidateDistance
    {
        bool Validate();
    }

    public interface IValidateRefPoint
    {
        bool Validate(
            SktIDs containerObjects,
            SktIDs containedObjectObjs,
            SktIDs containerWalls,
            SktIDs containedWObjs,
            List<int> containerSurfaces,
            SktIDs containedSObjs,
            View view,
            SktID wallID);
    }

    public interface IValidateSectorOnWall
    {
        bool Validate(
            SktIDs containerObjects,
            SktIDs containedObjectObjs,
            SktIDs containerWalls,
            SktIDs containedWObjs,
            List<int> containerSurfaces,
            SktIDs containedSObjs,
            SktID wallID);
    }

    public interface IValidateTempSectorInRoom
    {
        /// <summary>
        /// Container roof faces come as face IDs, together with the isRoomUnder flag.
        /// </summary>
        bool Validate (
            SktIDs containerObjects,
            SktIDs containedObjectObjs,
            ICollection<SktFaceID> containerRoofFaces,
            bool isRoomUnder);
    }

    public interface IValidateWallIntersection
    {
        bool Validate(
            Dictionary<SktID,BoundingCube> tempCachedBoundingCubes,
            Dictionary<SktID, BoundingCube> destCachedBoundingCubes,
            Document validationDoc);

        bool ValidateSelf(
            Dictionary<SktID, BoundingCube> tempCachedBoundingCubes,
            Dictionary<SktID, BoundingCube> destCachedBoundingCubes,
            Document validationDoc);
    }
}
