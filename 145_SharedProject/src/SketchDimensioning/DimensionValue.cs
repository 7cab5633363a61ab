/*
 * One editable dimension: its label, image symbol, default number, whether it is a length, and the
 * AutoAddValue slot it fills.
 */
using Sketch.Busi;

namespace Shared.Project.SketchDimensioning
{
    public class DimensionValue
    {
        public string Name { get; set; }
        public string VariableId { get; set; }
        public double Value { get; set; }
        public bool IsLength { get; set; }
        public AutoAddValue Type { get; set; }

        public DimensionValue()
        { }
    }
}
