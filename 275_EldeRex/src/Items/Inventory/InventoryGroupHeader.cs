/*
 * Holds display data for one group header, copied from an ItemsGroup when it is constructed:
 * title, id, total price, type flags and expand/select state. The five-argument constructor works
 * out expandable from whether the group has subgroups or items. The values are read once, so later
 * changes to the group show only in a newly built header.
 */
using System.Linq;
using Shared.Data;
using Jalterel.Core.Project.Busi.Transfer;
using EldeRex.Estimate;

namespace EldeRex.Items.Inventory
{
    public class InventoryGroupHeader
    {
        public string SectionTitle { get; set; }
        public int GroupId { get; private set; }
        public int LevelId { get; set; }
        public bool IsFolder { get; set; }
        public double Price { get; private set; }
        public bool Expanded { get; set; }
        public bool HasItems { get; set; }
        public bool IsSubSection { get; set; }
        public bool Selectable { get; set; }
        public bool Expandable { get; set; }
        public bool IsRoom { get; set; }
        public bool IsRoof { get; set; }
        public bool IsStairs { get; set; }
        public bool IsLevel { get; set; }

        public InventorySection Parent { get; set; }
        /// <summary>
        /// A header with no parent section counts as visible, so top-level headers always report an
        /// expanded parent.
        /// </summary>
        public bool IsParentExpanded => Parent?.Header.Expanded ?? true;

        public InventoryGroupHeader(ItemsGroup group, bool expanded, bool selectable, bool showFullGroupName,
            bool isSubSection) : this(group, expanded, selectable, showFullGroupName, isSubSection,
            GroupHasSubSection(group) || GroupHasItems(group))
        {
        }

        public InventoryGroupHeader(ItemsGroup group, bool expanded, bool selectable, bool showFullGroupName,
            bool isSubSection, bool expandable)
        {
            // With showFullGroupName the title includes the group's path; otherwise it is just the
            // group's own name.
            SectionTitle = showFullGroupName ? group.GroupNameWithPath : group.GroupName;
            GroupId = group.GroupId;
            // Computed once here, so the price does not follow later edits to the group.
            Price = group.GetTotalPriceForGroup();
            Expanded = expanded;
            Expandable = expandable;
            HasItems = GroupHasItems(group);
            Selectable = selectable;
            IsLevel = group.IsLevel || group.IsRootOfWorkingTree;
            IsSubSection = isSubSection;
            // Levels, including the root of the working tree, use their own id; every other group
            // uses its parent's id, so the parent must exist.
            LevelId = IsLevel ? group.GroupId : group.GetParent().GroupId;
            IsRoom = group.IsRoom;
            IsStairs = group.IsStairs;
            IsFolder = group.IsFolder;
        }

        private static bool GroupHasSubSection(ItemsGroup itemGroup)
        {
            return itemGroup.SubGroups.Count > 0;
        }

        private static bool GroupHasItems(ItemsGroup itemsGroup)
        {
            return itemsGroup.ItemsList.Any();
        }
    }
}
