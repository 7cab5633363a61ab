/*
 * Where a grouping came from: List, Sketch or SketchNoDim.
 */
namespace Jalterel.Core.Project
{
    public enum GroupingSource
    {
        List, Sketch, SketchNoDim
    }
}
