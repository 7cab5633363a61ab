/*
 * Finds the candidate container level named in the merge info beneath the given object and merges
 * walls there using the remove and replace ID lists, then returns RC_OK.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public class WallMergeProcessor
    {
        private MergeInfo _mergeInfo;
        private SktIDs _removeIDs;
        private SktIDs _replaceIDs;

        public WallMergeProcessor(MergeInfo mergeInfo, SktIDs removeIDs, SktIDs replaceIDs)
        {
            _mergeInfo = mergeInfo;
            _removeIDs = removeIDs;
            _replaceIDs = replaceIDs;
        }

        public ResultCodes Process(Base pObject)
        {
            Level level = pObject.GetByID<Level>(_mergeInfo.candContainerID);
            level.MergeWalls(_mergeInfo, _removeIDs, _replaceIDs, 0);

            return ResultCodes.RC_OK;
        }
    }
}
