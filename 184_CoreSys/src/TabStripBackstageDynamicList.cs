namespace Core.Sys
{
    /// <summary>
    /// Holds a changing set of backstage entries. It passes an empty automation ID and reports
    /// itself as a separator.
    /// </summary>
    public class TabStripBackstageDynamicList : TabStripBackstageItem
    {
        public TabStripBackstageDynamicList()
            : base("")
        {
            Type = TabStripBackstageItemType.Separator;
            Entries = new BatchObservableCollection<TabStripBackstageItem>();
        }

        public BatchObservableCollection<TabStripBackstageItem> Entries { get; private set; }

        public void AddEntry(TabStripBackstageItem item)
        {
            Entries.Add(item);
            // One extra "Entries" notification follows each change, on top of whatever the
            // collection raises itself.
            OnChange("Entries");
        }

        public void RemoveEntryAt(int index)
        {
            Entries.RemoveAt(index);
            OnChange("Entries");
        }

        public void RemoveEntry(TabStripBackstageItem item)
        {
            Entries.Remove(item);
            OnChange("Entries");
        }

        /// <summary>
        /// Removes only the first entry whose command parameter text matches id exactly (ordinal).
        /// Entries without a CommandParameter are skipped. The notification is raised even
        /// when nothing matched.
        /// </summary>
        public void RemoveEntry(string id)
        {
            for (int iTemp = 0; iTemp < Entries.Count; iTemp++)
            {
                if (Entries[iTemp].CommandParameter != null && string.CompareOrdinal(Entries[iTemp].CommandParameter.ToString(), id) == 0)
                {
                    Entries.RemoveAt(iTemp);
                    break;
                }
            }
            OnChange("Entries");
        }
    }
}
