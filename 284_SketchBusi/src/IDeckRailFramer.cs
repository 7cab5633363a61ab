/*
 * Railing framer: walls are added one at a time, each call returning an int; items are generated
 * per group; and each part kind is read back separately.
 */
using Sketch.CoreInterface;
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IDeckRailFramer : IFramer, IAlgorithm
    {
        void GenerateItems(int grpID);
        int AddWall(RailingWall wall);
        FramingItems GetBalusters();
        FramingItems GetPosts();
        FramingItems GetCaps();
        FramingItems GetShoes();
        FramingItems GetRails();
    }
}
