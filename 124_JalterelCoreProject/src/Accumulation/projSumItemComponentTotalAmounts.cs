using System;
using System.Collections.Generic;
using Pricelist = Jalterel.Core.Pricelist;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.Accumulation {
    #region classSummaryItemInfo
    /*=============================================
     *    CLASS: SummaryItemInfo
     *  This class keeps information about items which
     *  are associated with summaries.
    ===============================================*/
    /// <summary>
    /// Used by service items
    /// </summary>
    public class SummaryItemInfo {
        private ActivityBreakdown _sumTotals;

        /// <summary>
        /// The breakdown is copied, so later Add calls do not change the caller's object. The first
        /// item counts as one.
        /// </summary>
        public SummaryItemInfo(int sumID, ActivityBreakdown itemTotals, double qty) {
            this.SumID = sumID;
            this._sumTotals = new ActivityBreakdown(itemTotals);
            this.Qty = qty;
            this.ItemCount = 1;
        }

        public SummaryItemInfo(SummaryItemInfo peer) {
            this.Assign(peer);
        }

        #region public methods

        /// <summary>
        /// A null peer is ignored and leaves current values in place.
        /// </summary>
        public void Assign(SummaryItemInfo peer) {
            if(peer != null) {
                this.SumID = peer.SumID;
                this._sumTotals = new ActivityBreakdown(peer._sumTotals);
                this.Qty = peer.Qty;
                this.ItemCount = peer.ItemCount;
            }
        }

        /// <summary>
        /// Used to accumulate associated item amounts
        /// </summary>
        /// <param name="actBD">the activiy break down for this item</param>
        public void Add(ActivityBreakdown actBD) {
            this._sumTotals.Add(actBD);
            this.ItemCount++;
        }
        #endregion
        #region public properties
        public int SumID {get; private set;}

        public ActivityBreakdown SumTotals {
            get { return this._sumTotals; }
        }

        public double Qty {get; private set;}

        public int ItemCount {get; private set;}
        #endregion

        #region public methods
        public void AddQty(double qty) {
            this.Qty += qty;
        }
        #endregion
    }
    #endregion
    #region classSummaryItemList

    #region classSummaryItemList Constructors
    /// <summary>
    /// Class SummaryItemList represents a list of SummaryItemInfo Classes.
    /// This list is keyed by service item ID numbers, and items are added
    /// as needed.
    /// </summary>
    public class SummaryItemList: SysSortedList<int, SummaryItemInfo> {
        public SummaryItemList() {
        }

        public SummaryItemList(SummaryItemList peer) {
            this.Add(peer);
        }

        /// <summary>
        /// Assign replaces the contents. The private Add merges matching keys instead.
        /// </summary>
        public void Assign(SummaryItemList peer) {
            // We assume that assign is an explicit action by which you wish to override
            // preexisting values
            this.Clear();
            this.Add(peer);
        }
        private void Add(SummaryItemList peer) {
            for(int i = 0, upper = peer.Count; i < upper; i++) {
                int key = peer.Keys[i];
                SummaryItemInfo sourceValue = peer.Values[i];
                SummaryItemInfo targetValue;
                if(this.TryGetValue(key, out targetValue)) {
                    // as a function of design, we exclude keys that are equal, this means that we would exclude
                    // SummaryItemInfo(s) that contain differing values... We expect we will always need to add them.
                    targetValue.Add(sourceValue.SumTotals);
                } else {
                    targetValue = new SummaryItemInfo(sourceValue);
                    this[key] = targetValue; // key could be generic base also... be careful..
                }
            }
        }
        #endregion
        #region public methods

        public void Add(int sumID, ActivityBreakdown item, double qty) {
            SummaryItemInfo info;
            if(this.TryGetValue(sumID, out info)) {
                info.Add(item);
                info.AddQty(qty);
            } else {
                info = new SummaryItemInfo(sumID, item, qty);
                this[sumID] = info;
            }
        }

        #endregion
    }

    #endregion

    #region Class TagItemComponentList

    /// <summary>
    /// Objective of this class is to keep together and accumulate ItemComponentInfos on a per Tag level
    /// and then accumulating those ItemComponentInfos for Tag summary totals.
    /// </summary>
    public class TagItemComponentList : ItemComponentTotalAmts {
        /// <summary>
        /// These are the lists of ItemComponentInfos per Tag
        /// </summary>
        public List<TagItems> TagItems {get; private set;}


        #region constructor

        public TagItemComponentList() : base() {
            this.TagItems = new List<TagItems>();
        }

        #endregion

        #region AddOrUpdate

        /// <summary>
        /// Tags are matched by a linear search with ordinal string equality, so tags that differ
        /// only in case get separate groups.
        /// </summary>
        public void AddOrUpdate(string tag, int itemID, bool isFee, ComponentInfo cmpInfo, DateTime dateTagValue) {

            bool tagItemFound = false;
            //Loop through collection to look for an existing entry for this tag
            foreach(var item in this.TagItems) {
                if(item.Tag == tag) {
                    item.AddOrUpdate(itemID, isFee, cmpInfo, dateTagValue);
                    tagItemFound = true;
                    break;
                }
            }

            if(tagItemFound == false) {
                TagItems tagItem = new TagItems(tag, itemID, isFee, cmpInfo, dateTagValue);
                this.TagItems.Add(tagItem);
            }
        }

        #endregion

        #region AccumulateTotals

        public void AccumulateTotals() {
            // Initialize clears prior totals so repeated calls do not double-count. Each TagItems
            // call moves its pending items, so a second call adds only items added since the
            // first.
            this.Initialize();
            //ItemComponentInfo is sorted by comparer
            foreach(var item in this.TagItems) {
                item.AccumulateTotals();

                //Sort should hold for ItemComponentInfo list, so just accumulate
                this.RetLaborTotal += item.RetLaborTotal;
                this.HOLaborTotal += item.HOLaborTotal;
                this.MaterialTotal += item.MaterialTotal;
                this.EquipmentTotal += item.EquipmentTotal;
                this.FeeTotal += item.FeeTotal;
            }

            //Sort TagItems by tag/value
            this.Sort();
        }

        #endregion

        #region Sort

        /// <summary>
        /// A bubble sort by tag name, then by tag string value within the same name, with ordinal
        /// culture-sensitive comparison via string.Compare. The deserialized tags are swapped
        /// alongside the list so both stay aligned. Each pass stops at the last swap position.
        /// </summary>
        private void Sort() {
            Pricelist.Tag[] tag = new Pricelist.Tag[this.TagItems.Count];
            for(int i = 0; i < this.TagItems.Count; i++) {
                var p = this.TagItems[i];
                // Null entries and null tags sort as an empty string. DeserializeTag must accept
                // an empty string.
                string tagValueToSet = p != null ? p.Tag : String.Empty;
                if(tagValueToSet == null) {
                    tagValueToSet = String.Empty;
                }
                var tagItem = Pricelist.TagCollection.DeserializeTag(tagValueToSet);
                tag[i] = tagItem;
            }

            int cnt = -1;
            int n = this.TagItems.Count - 1;
            while(cnt != 0) {
                cnt = 0;
                int tmpN = 0;
                for(int x = 0; x < n; x++) {
                    bool bSwap = false;
                    if((tag[x].Name == tag[x + 1].Name) && (string.Compare(tag[x].TagStringValue, tag[x + 1].TagStringValue) > 0)) {
                        bSwap = true;
                    } else {
                        if((tag[x].Name != tag[x + 1].Name) && string.Compare(tag[x].Name, tag[x + 1].Name) > 0) {
                            bSwap = true;
                        }
                    }

                    if(bSwap) {
                        //swap on indexedlist<TagItems>
                        var tmp = this.TagItems[x];
                        this.TagItems[x] = this.TagItems[x + 1];
                        this.TagItems[x + 1] = tmp;

                        var tmpTag = tag[x];
                        tag[x] = tag[x + 1];
                        tag[x + 1] = tmpTag;

                        ++cnt;
                        tmpN = x;
                    }

                }
                n = tmpN;
            }



        }
        #endregion
    }

    #endregion

    #region Class TagItems

    /// <summary>
    /// Objective of this class is to keep together and accumulate ItemComponentInfos on a per Tag level
    /// </summary>
    public class TagItems : ItemComponentTotalAmts {
        #region Properties

        /// <summary>
        /// Component infos per tag value
        /// </summary>
        public List<ItemComponentInfo> ItemComponentInfos { get; private set; }

        public string Tag { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Items are gathered here, keyed by item ID, until AccumulateTotals moves them into
        /// ItemComponentInfos. Until then the list is empty.
        /// </summary>
        Dictionary<int, ItemComponentInfo> _tagCmpsBuildList = new Dictionary<int, ItemComponentInfo>();
        public TagItems(string tag, int itemID, bool isFee, ComponentInfo cmpInfo, DateTime dateTagValue) {
            this.ItemComponentInfos = new List<ItemComponentInfo>();
            this.Tag = tag;
            this.AddOrUpdate(itemID, isFee, cmpInfo, dateTagValue);
        }
        #endregion

        #region AddOrUpdate

        public void AddOrUpdate(int itemID, bool isFee, ComponentInfo cmpInfo, DateTime dateTagValue) {
            ItemComponentInfo i;

            //Item already created with itemID add cmpInfo to item.
            if(this._tagCmpsBuildList.TryGetValue(itemID, out i) && i != null) {
                Update(i, cmpInfo);
                return;
            }

            //Must be new itemID add to queue
            ItemComponentInfo newItemCmp = new ItemComponentInfo(itemID, isFee, cmpInfo,  dateTagValue);
            this._tagCmpsBuildList.Add(itemID, newItemCmp);
        }

        private static void Update(ItemComponentInfo t, ComponentInfo cmpInfo) {
            t.ComponentInfos.Add(cmpInfo);
        }

        #endregion

        #region AccumulateTotals

        public void AccumulateTotals() {
            this.Initialize();
            //Move the collected ItemComponentInfos into the list
            foreach(var item in this._tagCmpsBuildList.Values) {
                this.ItemComponentInfos.Add(item);
            }
            // The build list is cleared after the move, so each item is moved only once. A later
            // AddOrUpdate for the same ID creates a new entry.
            this._tagCmpsBuildList.Clear();

            foreach(var item in this.ItemComponentInfos) {
                item.AccumulateTotals();
                // Fee items contribute only to FeeTotal, and other items only to labor, material
                // and equipment. Any fee amount on a non-fee item is dropped from the tag totals.
                if(item.IsFee == true) {
                    this.FeeTotal += item.FeeTotal;
                } else {
                    this.RetLaborTotal += item.RetLaborTotal;
                    this.HOLaborTotal += item.HOLaborTotal;
                    this.MaterialTotal += item.MaterialTotal;
                    this.EquipmentTotal += item.EquipmentTotal;
                }
            }

            // The sort order comes from the comparison defined on ItemComponentInfo.
            this.ItemComponentInfos.Sort();
        }

        #endregion


    }
    #endregion

}
