/*
 * Asks the level named by the paste's destination ID to find wall merge candidates for a room
 * paste in the active view. A missing level is skipped, and the result is always RC_OK.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class WallMergeCandidateRoomPasteProcessor
    {
        private Paste _pastePrim;
        private View _activeView;

        public WallMergeCandidateRoomPasteProcessor(Paste pastePrim, View activeView)
        {
            _pastePrim = pastePrim;
            _activeView = activeView;
        }

        public ResultCodes Process(Document doc)
        {
            SktID paste_id = _pastePrim.GetDestObjectID();
            Level level = doc.GetByID<Level>(paste_id);
            level?.GetWallMergeCandidatesRmPaste(_pastePrim, _activeView);

            return ResultCodes.RC_OK;
        }
    }
}
