/*
 * Groups components by tag string and totals them for a report. AddOrUpdate routes each component
 * to the group whose tag matches, or appends a new group. AccumulateTotals then has every group
 * total itself, adds the five group totals into this list's inherited totals, and finally reorders
 * the groups by tag name and value. Calls to AddOrUpdate are expected before AccumulateTotals,
 * since the sort and totals only reflect groups present at that moment.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Accumulation
{
    // Summary:
    //     All the TagItems that are to be displayed on a particular report.
    public class TagItemComponentList : ItemComponentTotalAmts
    {
        public List<TagItems> TagItems { get; private set; }

        // Summary:
        //     Constructor
        public TagItemComponentList()
        {
            this.TagItems = new List<TagItems>();
        }

        // Summary:
        //     Either adds a tag item for a projectitemcomponent or updates the component
        //     if it exists.
        public void AddOrUpdate(string tag, int itemID, bool isFee, ComponentInfo cmpInfo, DateTime dateTagValue)
        {
            bool exists = false;

            // Linear search using ordinal string equality; the first group with an equal tag
            // receives the component, and differing case makes a separate group.
            foreach (TagItems t in this.TagItems)
            {

                if (t.Tag == tag)
                {

                    t.AddOrUpdate(itemID, isFee, cmpInfo, dateTagValue);
                    exists = true;
                    break;
                }
            }

            // New entry
            if (exists == false)
            {

                // Create new
                var ti = new Jalterel.Core.Project.Accumulation.TagItems(tag, itemID, isFee, cmpInfo, dateTagValue);

                this.TagItems.Add(ti);
            }
        }

        // Summary:
        //     Accumulates amounts for all TagItems.
        public void AccumulateTotals()
        {
            // Initialize runs before any group total is added, so the sums below start from
            // whatever state it sets.
            this.Initialize();

            foreach (TagItems t in this.TagItems)
            {

                // Each group must total itself first, because its totals are read immediately
                // afterwards.
                t.AccumulateTotals();

                this.RetLaborTotal += t.RetLaborTotal;
                this.HOLaborTotal += t.HOLaborTotal;
                this.MaterialTotal += t.MaterialTotal;
                this.EquipmentTotal += t.EquipmentTotal;
                this.FeeTotal += t.FeeTotal;

            }

            this.Sort();

        }

        // Summary:
        //     Sorts by Tags and their values
        private void Sort()
        {
            Tag[] tags = new Tag[this.TagItems.Count];

            for (int i = 0; i < this.TagItems.Count; i++)
            {

                var ti = this.TagItems[i];
                // A null group or null tag is treated as an empty string so DeserializeTag always
                // receives a non-null string.
                string str = ti == null ? string.Empty : ti.Tag;

                if (str is null)
                {
                    str = string.Empty;
                }

                Tag tag = TagCollection.DeserializeTag(str);
                // tags stays parallel to TagItems; every swap below moves both so tags[i] always
                // describes TagItems[i].
                tags[i] = tag;
            }


            int j;
            int k;


            // Bubble sort algorithm - set up
            j = -1;
            // j counts swaps in a pass and the loop ends after a pass with none; k limits how far
            // each pass compares. An empty list gives k = -1, one pass with no comparisons, and an
            // immediate stop.
            k = this.TagItems.Count - 1; // stop size

            while (j != 0)
            {
                j = 0;
                int stopAtOrAfter = 0;

                for (int i = 0; i < k; i++)
                {
                    bool doSwap = false;

                    // Same name orders by TagStringValue, different names order by name, both via
                    // culture-sensitive string.Compare. Example: (Room,B) before (Room,A) swaps;
                    // (Zone,1) before (Area,9) swaps on name alone.
                    if (tags[i].Name == tags[i + 1].Name && string.Compare(tags[i].TagStringValue, tags[i + 1].TagStringValue) > 0)
                    {

                        doSwap = true;

                    }
                    else if (tags[i].Name != tags[i + 1].Name && string.Compare(tags[i].Name, tags[i + 1].Name) > 0)
                    {

                        doSwap = true;

                    }

                    if (doSwap)
                    {

                        // Swap
                        TagItems holdPIComp = this.TagItems[i];
                        this.TagItems[i] = this.TagItems[i + 1];
                        this.TagItems[i + 1] = holdPIComp;

                        Tag holdtag = tags[i];
                        tags[i] = tags[i + 1];
                        tags[i + 1] = holdtag;

                        j = j + 1;
                        stopAtOrAfter = i;
                    }
                }

                // Everything after the last swapped pair is already in order, so the next pass
                // stops there. Example: a last swap at i = 3 means the next pass compares only
                // pairs (0,1), (1,2) and (2,3).
                k = stopAtOrAfter;
            }
        }
    }
}
