using Sketch.CoreEnumerations;
namespace Sketch.Interface
{
    /// <summary>
    /// A price list item interface.
    /// </summary>
    public interface IPLItem
    {
        /// <summary>
        /// Read-only view of one price list entry.
        /// </summary>
        string Description { get; }
        int SketchClass { get; }
        int SketchGroup { get; }
        string Unit { get; }
        string Tags { get; }
        string SketchProperties { get; }
    }
}
