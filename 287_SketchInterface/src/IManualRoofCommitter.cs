/*
 * Applies a set of manual roof parameters to the roof with the given id.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public interface IManualRoofCommitter
    {
        void CommitManualRoofChanges(SktID roofId, IManualRoofParameters param);
    }
}
