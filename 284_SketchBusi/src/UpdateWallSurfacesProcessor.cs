/*
 * Updates wall surfaces on one level when a valid level ID is given, and on every level otherwise.
 * The flags pass straight through to Level.UpdateSurfaces, whose first argument is always true.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class UpdateWallSurfacesProcessor
    {
        private bool _all;
        private bool _endDrag;
        private bool _updateFraming;
        private SktID _levelID;

        /// <summary>
        /// The shorter constructors fill in default(SktID) for the level, false for endDrag and
        /// true for updateFraming.
        /// </summary>
        public UpdateWallSurfacesProcessor(bool all)
            : this(all, default(SktID), false, true)
        {
        }

        public UpdateWallSurfacesProcessor(bool all, SktID levelID)
            : this(all, levelID, false, true)
        {
        }

        public UpdateWallSurfacesProcessor(bool all, SktID levelID, bool endDrag)
            : this(all, levelID, endDrag, true)
        {
        }

        public UpdateWallSurfacesProcessor(bool all, SktID levelID, bool endDrag, bool updateFraming)
        {
            _all = all;
            _endDrag = endDrag;
            _updateFraming = updateFraming;
            _levelID = levelID;
        }

        public ResultCodes Process(Document doc)
        {
            if (IDMethods.IsValid(_levelID))
            {
                Level level = doc.GetByID<Level>(_levelID);
                // A valid ID that names no level does nothing here and does not fall back to all
                // levels, and the result is still RC_OK.
                if (level != null)
                {
                    level.UpdateSurfaces(true, _all, _endDrag, _updateFraming);
                }
            }
            else
            {
                foreach (Level level in doc.GetAllLevels())
                {
                    level.UpdateSurfaces(true, _all, _endDrag, _updateFraming);
                }
            }
            return ResultCodes.RC_OK;
        }
    }
}
