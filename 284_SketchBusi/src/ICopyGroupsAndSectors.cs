/*
 * Deletes objects by ID; the second overload adds a cut flag beside the move flag.
 */
using Sketch.Sys;
using Sketch.Data;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public interface ICopyGroupsAndSectors
    {
        bool Delete(SktIDs objIds, bool isMove);
        bool Delete(SktIDs objIds, bool isMove, bool isCut);
    }
}
