/*
 * Groups transfer items' activity totals into phases keyed by phase code. Add reads the item's
 * activity code. A "-" code routes the breakdown's "-" activity, "+" routes the "+" activity, "&"
 * routes both, and any other code routes its own activity. Each routed activity is looked up in
 * the item's activity docs to find its phase ID. AddPart then merges the totals into that phase,
 * creating it on first use.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    public class PhaseList : SysSortedList<int, PhaseInfo>
    {
        public PhaseList() { }

        public void Add(Settings settings, ITransferItemDoc trItem, ActivityBreakdown item)
        {
            ActivityInfo actInfo;
            bool add = false;
            bool remove = false;
            bool replace = false;
            string actCode = trItem.Act;
            if (actCode == "-")
            {
                remove = true;
            }
            else if (actCode == "+")
            {
                add = true;
            }
            else if (actCode == "&")
            {
                replace = true;
            }

            // A "&" item contributes both a removal part and an addition part, each to the phase
            // named by its own activity doc. A part is skipped when the breakdown lacks that
            // activity or the item has no matching doc.
            if ((remove || replace) && item.TryGetValue("-", out actInfo))
            {
                ITransferItemActivityDoc removeItemActivityDoc = trItem.ItemActivities.GetByActivity("-");
                if (removeItemActivityDoc != null)
                {
                    AddPart(removeItemActivityDoc.PhaseID, "-", actInfo.ActTotals);
                }
            }
            if ((add || replace) && item.TryGetValue("+", out actInfo))
            {
                ITransferItemActivityDoc addItemActivityDoc = trItem.ItemActivities.GetByActivity("+");
                if (addItemActivityDoc != null)
                {
                    AddPart(addItemActivityDoc.PhaseID, "+", actInfo.ActTotals);
                }
            }

            // Any code other than the three markers is looked up as an activity of its own.
            if (!(remove || add || replace) && item.TryGetValue(actCode, out actInfo))
            {
                ITransferItemActivityDoc itemActivityDoc = trItem.ItemActivities.GetByActivity(actCode);
                if (itemActivityDoc != null)
                {
                    AddPart(itemActivityDoc.PhaseID, actCode, actInfo.ActTotals);
                }
            }
        }

        private void AddPart(int phaseCode, string actCode, RepairedByBreakdown totals)
        {
            PhaseInfo info;
            // An existing phase absorbs the totals; otherwise a new PhaseInfo is created and
            // stored under the code.
            if (TryGetValue(phaseCode, out info))
            {
                info.Add(actCode, totals);
            }
            else
            {
                info = new PhaseInfo(phaseCode, actCode, totals);
                this[phaseCode] = info;
            }
        }
    }
}
