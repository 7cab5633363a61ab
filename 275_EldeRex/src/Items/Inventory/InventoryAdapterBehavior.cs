/*
 * Maps flat list positions onto a sequence of inventory sections, with an optional sketches row
 * first, and leaves per-section row counts, item lookup, flattening and view binding to
 * subclasses. Position arithmetic depends on GetCountForSection: the offset of a row is the
 * sketches offset plus the counts of all earlier sections. Flatten emits rows in the same order,
 * sketches first and then each section in turn.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Shared.Project.ItemEntry;

namespace EldeRex.Items.Inventory
{
    public abstract class InventoryAdapterBehavior
    {
        protected InventoryAdapterBehavior(ItemsEntryListModel itemsListModel,
            ItemsEntryGroupingModel itemsGroupingModel, List<InventorySection> sections)
        {
            ItemsGroupingModel = itemsGroupingModel;
            ItemsListModel = itemsListModel;
            Sections = sections;
        }

        public InventorySketchesItem SketchesItem { get; set; }

        public List<InventorySection> Sections { get; set; }
        public ItemsEntryGroupingModel ItemsGroupingModel { get; private set; }
        public ItemsEntryListModel ItemsListModel { get; private set; }

        /// <summary>
        /// Counts data items via each section's ItemCount, while NumberOfElements counts list rows
        /// via GetCountForSection plus the sketches row.
        /// </summary>
        public int NumberOfItems => Sections.Select(section => section.ItemCount).Sum();

        public int NumberOfElements
        {
            get
            {
                int size = Sections.Sum(section => GetCountForSection(section));
                size += GetStartingSectionPosition();
                return size;
            }
        }

        public int GetStartingSectionPosition()
        {
            // When a sketches row is present it takes list position 0, which moves every section
            // down by one.
            if (SketchesItem == null)
            {
                return 0;
            }
            return 1;
        }

        public InventoryGroupHeader GetHeader(int listPosition)
        {
            return GetSection(listPosition).Header;
        }

        public int GetHeaderPosition(InventoryGroupHeader header)
        {
            // Example: with a sketches row and section sizes 3 and 4, the second section's header
            // is at 1 + 3 = 4; a header whose GroupId matches no section gives -1.
            int position = GetStartingSectionPosition();
            foreach (var section in Sections)
            {
                if (section.Header.GroupId == header.GroupId)
                {
                    return position;
                }
                position += GetCountForSection(section);
            }
            return -1;
        }

        public abstract int GetCountForSection(InventorySection section);

        public InventorySubFolderItem GetSubfolderItem(int listPosition)
        {
            return GetSection(listPosition).Subfolder;
        }

        public InventorySection GetSection(int listPosition)
        {
            return GetSection(listPosition, out int _);
        }

        /// <summary>
        /// The out value is the flat list position where the found section begins.
        /// </summary>
        public InventorySection GetSection(int listPosition, out int sectionPosition)
        {
            sectionPosition = listPosition;
            var startingSection = GetStartingSectionPosition();
            if (listPosition >= startingSection)
            {
                // Positions before the starting offset are not shifted, so they are looked up as
                // if no sketches row existed.
                listPosition -= startingSection;
            }

            for (int i = 0; i < Sections.Count; i++)
            {
                int sectionSize = GetCountForSection(Sections[i]);
                if (listPosition >= sectionSize)
                {
                    listPosition -= sectionSize;
                }
                else
                {
                    // Example: with a sketches row and sizes 3 and 4, position 5 becomes 4, then 1
                    // after the first section, so the second section is returned and
                    // sectionPosition is 5 - 1 = 4.
                    sectionPosition -= listPosition;
                    return Sections[i];
                }
            }

            // Past the end, null is returned and sectionPosition holds how far the position runs
            // past the last section; for example, position 9 with the sizes above gives 1.
            sectionPosition = listPosition;
            return null;
        }

        public abstract TransferItemListItem GetItem(int listPosition);

        public List<object> Flatten()
        {
            List<object> flattened = new List<object>();
            if (SketchesItem != null)
            {
                flattened.Add(SketchesItem);
            }

            Sections.ForEach(section => { flattened.AddRange(FlattenSection(section)); });
            return flattened;
        }

        public abstract List<object> FlattenSection(InventorySection section);
        public abstract int GetItemViewType(int originalPosition);

        public abstract void OnBindHeaderViewHolder(InventoryHeaderViewHolder headerView, int position,
            bool showCalc, bool showCoverage, System.Action<InventoryHeaderViewHolder, View, int> onClick);

        public abstract void OnBindItemViewHolder(ItemViewHolder itemView, int position,
            bool showSelectionsWithHighLight, string currencySymbol, int singleSelectRefId, bool showCalc,
            bool showCoverage, ItemViewHolder.IOnItemClickListener listener,
            System.Action<ItemViewHolder, int> onSelectorClicked);

        public abstract void OnBindSubfolderViewHolder(SubFolderViewHolder subFolderView, int position);
        public abstract void OnBindSubtotalViewHolder(InventorySubtotalViewHolder subtotalViewHolder,
            string currencySymbol, int position);

        public abstract void OnBindNoteViewHolder(InventoryNoteViewHolder viewHolder, int position,
            bool showSelectionsWithHighLight, int singleSelectRefId, IInventoryNoteClickListener clickListener);

        public abstract void OnBindSketchesViewHolder(InventorySketchesViewHolder viewHolder,
            View.IOnClickListener clickListener);

        public abstract void UpdateSectionParents();
    }
}
