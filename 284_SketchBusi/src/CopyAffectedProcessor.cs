/*
 * Stores a temporary document, a temporary ID, a vertex ID and a set of affected room IDs. It then
 * passes all four unchanged to the level's VMCopyAffected and always reports RC_OK.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class CopyAffectedProcessor
    {
        private Document _tempDoc;
        private SktID _tempID;
        private SktID _vertexId;
        private SktIDs _affectedRooms;

        public CopyAffectedProcessor(Document tempDoc, SktID tempID, SktID vertexID, SktIDs affectedRooms)
        {
            _tempDoc = tempDoc;
            _tempID = tempID;
            _vertexId = vertexID;
            _affectedRooms = affectedRooms;
        }

        public ResultCodes Process(Level level)
        {
            level.VMCopyAffected(_tempDoc, _tempID, _vertexId, _affectedRooms);
            return ResultCodes.RC_OK;
        }
    }
}
