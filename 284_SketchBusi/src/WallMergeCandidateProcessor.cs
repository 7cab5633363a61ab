/*
 * Searches a level's walls outside sectors for merge candidates, letting the level update the
 * merge info and merge vector. It reports RC_OBJ_NOT_FOUND when no wall qualifies.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class WallMergeCandidateProcessor
    {
        private MergeInfo _mergeInfo;
        /// <summary>
        /// Starts at PointD.Origin and is passed by ref to the search, so MergeVector exposes the
        /// vector the level computed.
        /// </summary>
        private PointD _mergeVector;
        private SktIDs _srchIDs;
        private bool _allowSnapping;

        public PointD MergeVector
        {
            get { return _mergeVector; }
        }

        public WallMergeCandidateProcessor(MergeInfo mergeInfo, SktIDs srchIDs, bool allowSnapping)
        {
            _mergeInfo = mergeInfo;
            _srchIDs = srchIDs;
            _allowSnapping = allowSnapping;
            _mergeVector = PointD.Origin;
        }

        public ResultCodes Process(Level level)
        {
            IEnumerable<Wall> ws = level.GetWallsExceptSector();
            bool wallFound = level.GetWallMergeCandidates(ws, _mergeInfo, ref _mergeVector, _srchIDs, _allowSnapping);
            if (!wallFound)
                return ResultCodes.RC_OBJ_NOT_FOUND;
            return ResultCodes.RC_OK;
        }
    }
}
