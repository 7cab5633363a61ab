/*
 * Collects one tag's components per item ID and totals them. AddOrUpdate fills a private
 * dictionary keyed by item ID; AccumulateTotals moves those entries into the public list, empties
 * the dictionary, totals each entry and sorts the list. Additions made after an accumulation land
 * in the emptied dictionary and are appended to the existing list on the next AccumulateTotals
 * call.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.Accumulation
{
    public class TagItems : ItemComponentTotalAmts
    {
        /// <summary>
        /// Filled only between accumulations; one entry per item ID.
        /// </summary>
        Dictionary<int, ItemComponentInfo> _tagCmpsBuildList = new Dictionary<int, ItemComponentInfo>();

        public List<ItemComponentInfo> ItemComponentInfos { get; private set; }

        // The Tag
        public string Tag { get; set; }

        public TagItems(string tag, int itemID, bool isFee, ComponentInfo cmpInfo, System.DateTime dateTagValue)
        {
            this.ItemComponentInfos = new List<ItemComponentInfo>();
            this.Tag = tag;
            AddOrUpdate(itemID, isFee, cmpInfo, dateTagValue);
        }

        public void AddOrUpdate(int itemID, bool isFee, ComponentInfo cmpInfo, System.DateTime dateTagValue)
        {
            ItemComponentInfo itemComponentInfo;
            // For an existing item ID only the component is appended; the isFee and date arguments
            // of later calls are ignored, so the first call for an ID fixes them.
            if (_tagCmpsBuildList.TryGetValue(itemID, out itemComponentInfo) && itemComponentInfo != null)
            {
                Update(itemComponentInfo, cmpInfo);
            }
            else
            {
                // Create new
                var ti = new Jalterel.Core.Project.Accumulation.ItemComponentInfo(itemID, isFee, cmpInfo, dateTagValue);
                _tagCmpsBuildList.Add(itemID, ti);
            }
        }

        static void Update(ItemComponentInfo t, ComponentInfo cmpInfo)
        {
            // Add the new component
            t.ComponentInfos.Add(cmpInfo);
        }

        // Summary:
        //     Accumulate all the totals for all the items
        public void AccumulateTotals()
        {
            Initialize();

            foreach (ItemComponentInfo item in _tagCmpsBuildList.Values)
            {
                // Entries are appended, not replacing earlier ones, so items from previous
                // accumulations remain in the list and are totalled again.
                ItemComponentInfos.Add(item);
            }

            _tagCmpsBuildList.Clear();

            foreach (ItemComponentInfo pic in ItemComponentInfos)
            {

                pic.AccumulateTotals();

                // A fee item contributes only its FeeTotal; any other item contributes the four
                // non-fee totals and never FeeTotal. Example: fee item with FeeTotal 50 adds 50 to
                // FeeTotal and nothing to MaterialTotal.
                if (pic.IsFee)
                {

                    this.FeeTotal += pic.FeeTotal;

                }
                else
                {
                    this.RetLaborTotal += pic.RetLaborTotal;
                    this.HOLaborTotal += pic.HOLaborTotal;
                    this.MaterialTotal += pic.MaterialTotal;
                    this.EquipmentTotal += pic.EquipmentTotal;
                }

            }

            // Uses ItemComponentInfo's default ordering, applied after totals so any total-based
            // comparison sees computed values.
            this.ItemComponentInfos.Sort();

        }
    }
}
