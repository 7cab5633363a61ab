/*
 * Checks that the wall and both of its end vertices exist in the document. It returns RC_OK when
 * all three are found and RC_OBJ_NOT_FOUND otherwise, and it changes nothing.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class CanWallMoveProcessor
    {
        private SktID _wallID;

        public CanWallMoveProcessor(SktID wallID)
        {
            _wallID = wallID;
        }

        public ResultCodes Process(Document doc)
        {
            bool ok;
            Wall wall = doc.GetByID<Wall>(_wallID);
            if (wall == null)
                ok = false;
            else
            {
                LevelVertex v0 = doc.GetByID<LevelVertex>(wall.V0);
                LevelVertex v1 = doc.GetByID<LevelVertex>(wall.V1);
                // A wall whose V0 or V1 points to a vertex that is not in the document counts as
                // not found, just as a missing wall does.
                if (v0 == null || v1 == null)
                    ok = false;
                else
                    ok = true;
            }

            if (ok)
                return ResultCodes.RC_OK;
            else
                return ResultCodes.RC_OBJ_NOT_FOUND;
        }
    }
}
