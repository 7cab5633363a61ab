/*
 * Holds one named set of dimension values for a sketch shape, keyed by AutoAddValue so that each
 * kind of value appears at most once in a group.
 */
using System.Collections.Generic;
using Sketch.Busi;

namespace Shared.Project.SketchDimensioning
{
    public class DimensionGroup
    {
        public string GroupName { get; set; }
        public string VariableId { get; set; }
        public Dictionary<AutoAddValue, DimensionValue> DimensionValues { get; set; }

        public DimensionGroup()
        {
            this.DimensionValues = new Dictionary<AutoAddValue, DimensionValue>();
        }

        public void AddValue(DimensionValue val)
        {            
            // Adding a value whose Type is already present replaces the old entry, so the last
            // value added wins instead of Dictionary.Add throwing.
            if (!this.DimensionValues.TryGetValue(val.Type, out DimensionValue ret))
            {
                this.DimensionValues.Add(val.Type, val);
            }
            else
            {
                this.DimensionValues[val.Type] = val;
            }
        }
    }
}
