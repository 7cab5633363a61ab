/*
 * Where a grouping comes from; List is zero and so is the default.
 */
namespace Jalterel.Core.Project
{
    public enum GroupingSource
    {
        List,
        Sketch,
        SketchNoDim,
    }
}
