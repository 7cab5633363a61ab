/*
 * Builds one running activity breakdown and a list of item and group pairs. Each added item is
 * paired with its group, and so is the run of image, note or sound items that directly follows it
 * in that group. Only the given item's breakdown is summed, not those of the items that follow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;


namespace Jalterel.Core.Project.Accumulation
{
	public class ItemCollection 
	{
		readonly ActivityBreakdown _groupActBD = new ActivityBreakdown();
		readonly List<Tuple<IItemDoc, IGroupingDoc>> _itemGroupPairs = new List<Tuple<IItemDoc, IGroupingDoc>>();

        public void Add(IItemDoc item, IGroupingDoc group, ActivityBreakdown activityBreakdown)
        {
            if (item != null)
            {
                _groupActBD.Add(activityBreakdown);
                _itemGroupPairs.Add(Tuple.Create(item, group));

                // IndexOf gives -1 for an item not in the group, so the scan then starts at the
                // group's first item.
                int tmpIdx = group.Items.Items.IndexOf(item) + 1;
                foreach (IItemDoc tmpItem in group.Items.Items.Skip(tmpIdx))
                {
                    if (tmpItem == null)
                    {
                        // A null entry ends the scan, as the break below does.
                        return;
                    }
                    else if (tmpItem.Type != ItemDocType.Image
                          && tmpItem.Type != ItemDocType.Note
                          && tmpItem.Type != ItemDocType.Sound)
                    {
                        // The first item of any other type ends the run.
                        break;
                    }

                    _itemGroupPairs.Add(Tuple.Create(tmpItem, group));
                }
            }
        }
	}
}
