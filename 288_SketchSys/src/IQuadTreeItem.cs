/*
 * Lets an item report the SketchRect used as its quadtree rectangle.
 */
using Sketch.CoreInterface;

namespace Sketch.Sys
{
    public interface IQuadTreeItem
    {
        SketchRect QuadTreeRectangle { get; }
    }
}
