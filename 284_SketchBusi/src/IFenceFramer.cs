/*
 * Framer that takes fence sections one at a time, returning an int per add.
 */
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    public interface IFenceFramer : IFramer, IAlgorithm 
    {
        int AddFenceSection(Fence fence);
    }
}
