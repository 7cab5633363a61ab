/*
 * Backstage item that stands as a separator and holds its own list of entries.
 */
namespace Core.Sys.Windows
{
    public class TabStripBackstageDynamicList : TabStripBackstageItem
    {
        /// <summary>
        /// Each change to Entries goes through a method here that raises a change notification for
        /// "Entries".
        /// </summary>
        public TabStripBackstageDynamicList()
            : base(System.String.Empty)
        {
            Type = TabStripBackstageItemType.Separator;
            Entries = new BatchObservableCollection<TabStripBackstageItem>();
        }
        
        public BatchObservableCollection<TabStripBackstageItem> Entries
        {
            get;
            private set;
        }

        public void AddEntry(TabStripBackstageItem item)
        {
            Entries.Add(item);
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
        /// Removes only the first entry whose CommandParameter, as a string, matches id by ordinal
        /// comparison. Entries with a null parameter are skipped. The notification is raised even
        /// when nothing matched.
        /// </summary>
        public void RemoveEntry(string id)
        {
            for (int i = 0; i < Entries.Count; ++i)
            {
                if(Entries[i].CommandParameter != null && System.String.CompareOrdinal(Entries[i].CommandParameter.ToString(), id) == 0) 
                {
                    Entries.RemoveAt(i);
                    break;
                }
            }
            OnChange("Entries");
        }
    }
}
