/*
 * Holds one group's header, its item rows, an optional subfolder row, an optional subtotal row and
 * its subgroups. The header's expand flags are turned into row counts for a flattened list, and a
 * collapsed section contributes no rows.
 */
using System.Collections.Generic;

using Shared.Data;

using Jalterel.Core.Project.Busi.Transfer;

using Ixrerio.Busi.Transfer;

namespace EldeRex.Items.Inventory
{
	public class InventorySection
    {
        public InventoryGroupHeader Header { get; private set; }

        public List<TransferItemListItem> Items { get; private set; }

        public InventorySubFolderItem Subfolder { get; private set; }

        public InventorySubtotal Subtotal { get; private set; }

        public List<ItemsGroup> SubGroups { get; private set; }

        public InventorySection(InventoryGroupHeader header, List<TransferItemListItem> itemDocs, List<ItemsGroup> subgroups, InventorySubFolderItem subfolder, InventorySubtotal subtotal)
        {
            Header = header;
            Items = itemDocs;
            SubGroups = subgroups;
            Subfolder = subfolder;
            Subtotal = subtotal;
        }

        public int GroupId => Header.GroupId;
        public int LevelId => Header.LevelId;

        /// <summary>
        /// The header row needs only the parent to be expanded. Items, subfolder and subtotal also
        /// need this group to be expanded.
        /// </summary>
        public int HeaderCount => Header.IsParentExpanded ? 1 : 0;
        public int ItemCount => Header.Expanded && Header.IsParentExpanded ? Items.Count : 0;
        public int SubfolderCount => Header.Expanded && Header.IsParentExpanded ? (Subfolder == null ? 0 : 1) : 0;
        /// <summary>
        /// The subtotal also needs at least one visible item, so an expanded group with no items
        /// shows no subtotal even when Subtotal is set.
        /// </summary>
        public int SubtotalCount => Header.Expanded && ItemCount > 0 && Header.IsParentExpanded ? (Subtotal == null ? 0 : 1) : 0;
    }
}
