/*
 * Returns an object's local group and its contained group.
 */
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public interface IHasGroup
    {
        Group GetLocalGroup();
        Group GetContainedGroup();
    }
}
