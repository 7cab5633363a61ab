/*
 * Describes one shape offered for dimensioning: its shape kind, image key, display name and the
 * ordered groups of values shown for it.
 */
using System.Collections.Generic;
using Sketch.Busi;

namespace Shared.Project.SketchDimensioning
{
    public class DimensionPage
    {
        public AutoAddShape Shape { get; set; }
        public string DimensionImage { get; set; }
        public string DimensionName { get; set; }
        public List<DimensionGroup> DimensionGroups { get; set; }

        public DimensionPage()
        {
            this.DimensionGroups = new List<DimensionGroup>();
        }

        public void AddGroup(DimensionGroup group)
        {
            // DimensionGroup does not override equality, so Contains matches the same instance;
            // re-adding it keeps one entry in its place rather than appending a duplicate.
            if (!this.DimensionGroups.Contains(group))
            {
                this.DimensionGroups.Add(group);
            }
            else
            {
                int index = this.DimensionGroups.IndexOf(group);
                this.DimensionGroups[index] = group;
            }
        }
    }
}
