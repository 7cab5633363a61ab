/*
 * Represents one filter entry (a category, user or room) with the line items it covers, and
 * exposes totals and counts for data binding. ExcludeLineItems marks every line item against a
 * FilterCache and then raises change notifications so bound views re-read the computed figures.
 * The "IgnoringSelf" figures skip the exclusion flag that matches this entry's own type, showing
 * what the entry would hold if only the other filters applied.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Core.Sys;
using Core.Sys.Enumerations;

namespace Ixrerio.Busi.EstimateFilter
{
    public class FilterItem : INotifyPropertyChanged
    {
        public FilterItem([CanBeNull] string name, EstFilterSubType filterType, int id = -1)
        {
            // Null is stored as an empty string, so Name, ToString and IsIdenticalTo never see
            // null.
            _name = string.IsNullOrEmpty(name) ? string.Empty : name;
            Type = filterType;
            Id = id;
            LineItemData = new ObservableCollection<FilterItemCalculationData>();
        }

        #region Properties
        private readonly string _name;
        public string Name { get { return _name; } }

        /// <summary>
        /// Category and User entries are keyed by name and Room entries by Id; any other type
        /// yields null, so code using this as a key must handle null.
        /// </summary>
        public string UniqueId
        {
            get
            {
                switch (Type)
                {
                    case EstFilterSubType.Category:
                    case EstFilterSubType.User:
                        return Name;
                    case EstFilterSubType.Room:
                        return Id.ToString(); 
                    default:
                        return null;
                }                
            } 
        }

        public string LineItemTotalFormatted
        {
            // "C0" formats as currency in the current culture with no decimals, so 1234.56 shows
            // as $1,235 under en-US.
            get { return string.Format("{0:C0}", LineItemTotalIgnoringSelf); }
        }

        /// <summary>
        /// This shows FilteredLineItemsCountIgnoringSelf, not LineItemCount.
        /// </summary>
        public string LineItemCountFormatted
        {
            get { return string.Format("{0}", FilteredLineItemsCountIgnoringSelf); }
        }

        public double LineItemTotal
        {
            // Totals 100 and 50 with the second excluded by user give 100.
            get { return LineItemData.Where(i => !i.ExcludedByFilter).Sum(i => i.Total); }
        }

        public double LineItemTotalIgnoringSelf
        {
            // For a Category entry, an item excluded only by category still counts: items of 100
            // (excluded by category) and 50 (excluded by user) give 100.
            get { return LineItemData.Where(i => !i.ExcludedByFilterIgnoreType(Type)).Sum(i => i.Total); }
        }

        public int LineItemCount
        {
            // Counts every line item regardless of exclusion flags.
            get { return LineItemData.Count(); }
        }

        public int FilteredLineItemsCount
        {
            get { return LineItemData.Count(i => !i.ExcludedByFilter); }
        }

        public int FilteredLineItemsCountIgnoringSelf
        {
            get { return LineItemData.Count(i => !i.ExcludedByFilterIgnoreType(Type)); }
        }

        public bool ContainsLineItemData
        {
            get { return LineItemData.Count > 0; }
        }

        internal ObservableCollection<FilterItemCalculationData> LineItemData { get; private set; }    
        #endregion

        #region Public Methods
        /// <summary>
        /// The flags are overwritten, not accumulated, so removing a value from the cache and
        /// calling again clears that exclusion.
        /// </summary>
        public void ExcludeLineItems(FilterCache filtercache)
        {
            foreach (var c in LineItemData)
            {
                c.ExcludedByCat   = filtercache.Categories.Contains(c.Cat);
                c.ExcludedByUser  = filtercache.Users.Contains(c.User);
                c.ExcludedByGroup = filtercache.GroupIDs.Contains(c.GroupId);
            }

            RefreshLineItemData();
        }

        /// <summary>
        /// The figures are computed on each read and never stored, so these notifications are the
        /// only signal a bound view gets to refresh them.
        /// </summary>
        public void RefreshLineItemData()
        {
            OnChange("LineItemTotal");
            OnChange("LineItemTotalFormatted");
            OnChange("LineItemTotalIgnoringSelf");
            OnChange("LineItemCount");
            OnChange("LineItemCountFormatted");
            OnChange("FilteredLineItemsCount");
            OnChange("FilteredLineItemsCountIgnoringSelf");
        }

        public int Id { get; private set; }
        public EstFilterSubType Type { get; private set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares by value; item must not be null.
        /// </summary>
        public bool IsIdenticalTo(FilterItem item)
        {
            return Name == item.Name && Id == item.Id && Type == item.Type;
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnChange(string propertyName)
        {
            // Copying to a local keeps the null check and the call on the same delegate even if a
            // subscriber detaches in between.
            var handler = PropertyChanged;
            if(handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged
    }
}
