/*
 * RecyclerView adapter for a navigation list grouped into sections that expand and collapse.
 * Sections holds all items, while ItemFlatList holds only the visible rows and is what
 * RecyclerView positions index into. GenerateItemFlatList rebuilds it after every structural
 * change, before the change is notified. A collapsed section shows only its first item, so flat
 * positions are mapped to sections through each section's Count. Selection lives in the items'
 * Selected flags, and view holders get a section index and a position within the section for click
 * routing.
 */
using Android.Support.V7.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EldeRex.Navigation
{
    public class ExpandableSectionRecyclerAdapter<T> : RecyclerView.Adapter where T : ProjectListNavigationItem
    {
        private List<Section<T>> Sections { get; set; }
        private List<T> ItemFlatList { get; set; }

        private IExpandableNavClickListener ItemClickListener { get; set; }

        /// <summary>
        /// The getter counts items in SectionData, collapsed ones included, before the first
        /// selected one; with nothing selected it equals the total item count. The setter clears
        /// every flag, then reads value as a flat position.
        /// </summary>
        public int Selected
        {
            get => Sections?.SelectMany(item => item.SectionData).TakeWhile(item => !item.Selected).Count() ?? -1;
            set
            {
                _ = Selected;
                Sections?.ForEach(section => section.SectionData.ForEach(item => item.Selected = false));
                // With section counts 1 and 3 (second expanded), value 2 gives section 1, start 1,
                // item index 1.
                var sectionIndex = SectionByFlatMapPosition(value);
                var itemIndex = value - StartingPositionOfSectionInFlatMap(sectionIndex);
                Sections[sectionIndex].SectionData[itemIndex].Selected = true;
                GenerateItemFlatList();
                NotifyDataSetChanged();
            }
        }

        public ExpandableSectionRecyclerAdapter(IExpandableNavClickListener itemClickListener)
        {
            Sections = new List<Section<T>>();
            ItemClickListener = itemClickListener;
            Sections = new List<Section<T>>();
            ItemFlatList = new List<T>();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The section is looked up so the icon is dimmed unless some item in that section is
            // selected.
            var section = SectionByFlatMapPosition(position);
            var sectionSelected = Sections[section].SectionData.Any(item => item.Selected);
            if (holder is ExpandableSectionViewHolder navItemHolder)
                navItemHolder.BindItem(ItemFlatList[position], sectionSelected);

            // Example: flat position 2 in a section starting at 1 gives section position 1.
            if (holder is ExpandableSectionViewHolder sectionHolder)
                sectionHolder.BindSectionData(Sections[section].IsExpanded, section, position - StartingPositionOfSectionInFlatMap(section));
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.navmenu_list_item_2, parent, false);

            return new ExpandableSectionViewHolder(view, ItemClickListener);
        }

        /// <summary>
        /// Reports the new state through the out parameter; the whole list is refreshed because
        /// every later position shifts.
        /// </summary>
        public void ToggleSection(int section, out bool expanded)
        {
            expanded = !Sections[section].IsExpanded;
            Sections[section].IsExpanded = expanded;
            GenerateItemFlatList();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Out-of-range positions give default(T), which is null for these reference types, instead
        /// of throwing.
        /// </summary>
        public T GetItem(int flatPosition)
        {
            if (flatPosition >= 0 && ItemFlatList.Count > flatPosition)
                return ItemFlatList[flatPosition];

            return default(T);
        }

        /// <summary>
        /// Searches visible rows only; SingleOrDefault throws if two visible rows share the name.
        /// </summary>
        public T GetItem(string listName)
        {
            return ItemFlatList.SingleOrDefault(item => item.ListName == listName);
        }

        public int IndexOf(string listName)
        {
            return ItemFlatList.FindIndex(item => item.ListName == listName);
        }

        public int IndexOfFragmentItem(string fragmentTag)
        {
            return ItemFlatList.FindIndex(item => (item as FragmentNavigationItem)?.FragmentTag == fragmentTag);
        }

        public Section<T> SectionOfFragmentItem(string fragmentTag)
        {
            return Sections.FirstOrDefault(section => section.SectionData.Any(item => (item as FragmentNavigationItem)?.FragmentTag == fragmentTag));
        }

        /// <summary>
        /// A section is found by its first item's name, so an empty section throws here.
        /// </summary>
        public int IndexOfSection(string sectionName)
        {
            return Sections.FindIndex(section => section.SectionData[0].ListName == sectionName);
        }

        /// <summary>
        /// A section with a single item is not expandable.
        /// </summary>
        public bool IsExpandable(int section)
        {
            return Sections[section]?.SectionData.Count > 1;
        }

        public bool IsExpanded(int section)
        {
            return Sections[section]?.IsExpanded ?? false;
        }

        public void AddAllSections(IEnumerable<Section<T>> sections)
        {
            // The inserted range is the difference between item counts before and after.
            var existingCount = ItemCount;
            Sections.AddRange(sections);
            GenerateItemFlatList();
            NotifyItemRangeInserted(existingCount, ItemCount - existingCount);
        }

        public void AddSection(Section<T> section)
        {
            var startPos = ItemCount;
            Sections.Add(section);
            GenerateItemFlatList();
            NotifyItemRangeInserted(startPos, ItemCount - startPos);
        }

        public void InsertSection(int sectionPosition, Section<T> section)
        {
            Sections.Insert(sectionPosition, section);
            GenerateItemFlatList();

            var startPos = StartingPositionOfSectionInFlatMap(sectionPosition);
            // section.Count is 1 for a collapsed section, so only its visible rows are announced.
            NotifyItemRangeInserted(startPos, section.Count);
        }

        public void RemoveSection(int section)
        {
            // Index 0 and out-of-range indexes are ignored.
            if (section > 0 && section < Sections.Count)
            {
                var startPos = StartingPositionOfSectionInFlatMap(section);
                var removedCount = Sections[section].Count;
                Sections.RemoveAt(section);
                GenerateItemFlatList();
                NotifyItemRangeRemoved(startPos, removedCount);
            }
        }

        public void Clear()
        {
            Sections.Clear();
            ItemFlatList.Clear();
            NotifyDataSetChanged();
        }

        public override int ItemCount => ItemFlatList?.Count ?? 0;

        protected Section<T> CreateSection(List<T> sectionData, bool expanded = false)
        {
            return new Section<T>
            {
                SectionData = new List<T>(sectionData),
                IsExpanded = expanded
            };
        }

        /// <summary>
        /// Sums the counts of the sections before this one; with counts 1, 3, 1, section 2 starts
        /// at 4.
        /// </summary>
        private int StartingPositionOfSectionInFlatMap(int section)
        {
            return Sections?.Select(item => item.Count).TakeWhile((item, index) => index < section).Sum() ?? -1;
        }

        /// <summary>
        /// Returns the first section whose running count passes the position; with counts 1 and 3,
        /// position 0 gives 0, positions 1 to 3 give 1, and anything beyond gives -1.
        /// </summary>
        private int SectionByFlatMapPosition(int position)
        {
            var size = 0;
            for (var i = 0; i < Sections.Count; i++)
            {
                size += Sections[i].Count;
                if (size > position)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// ItemFlatList is replaced by the newly built list.
        /// </summary>
        private void GenerateItemFlatList()
        {
            ItemFlatList.Clear();
            var list = Sections?.SelectMany(item => item.CurrentlyExpandedItems).ToList();
            ItemFlatList = list;
        }
    }
}
