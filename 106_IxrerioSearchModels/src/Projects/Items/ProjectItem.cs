/*
 * One line item with its code parts, activity and quantity, plus optional depreciation and salvage
 * details.
 */
namespace Ixrerio.Search.Models.Projects.Items
{
    public class ProjectItem
    {
        public string Category { get; set; }
        public string Selector { get; set; }

        /// <summary>
        /// Joined on each read, e.g. "A" and "B" give "A_B"; a null part becomes empty, so null and
        /// "B" give "_B".
        /// </summary>
        public string CategorySelector { get { return Category + "_" + Selector; } }

        public ItemActivity.Type Activity { get; set; }

        public string Description { get; set; }
        public double Quantity { get; set; }

        public ItemDepreciation Depreciation { get; set; }
        public ItemSalvage Salvage { get; set; }
    }
}
