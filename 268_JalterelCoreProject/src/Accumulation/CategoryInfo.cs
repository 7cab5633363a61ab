/*
 * Accumulates the totals of one category. CatTotals receives every added breakdown, and
 * CatTotalsNoLabMins receives the same except for items flagged as labor minimum. ComponentList
 * holds components, and a private count per coverage id counts items. Constructors seed these from
 * a first item or copy a peer. The Add overloads then fold in further items or a whole other
 * CategoryInfo. The T&M info is created on first access and is left out of Assign.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Project.Accumulation
{
    public class CategoryInfo
    {
        private BreakdownByIdIntVal _itemCountByCov;
        private CategoryTandMInfo _catTandMInfo;

        /// <summary>
        /// Sets CatTotals and CatCode before calling Assign, which replaces them with instances
        /// built from peer. Peer must not be null because Assign reads its members.
        /// </summary>
        public CategoryInfo(CategoryInfo peer)
        {
            CatTotals = new ActivityBreakdown();
            CatCode = "";
            Assign(peer);
        }

        public CategoryInfo(string catCode, ActivityBreakdown itemTotals, bool isLaborMinimum, int covId)
        {
            CatCode = catCode;
            CatTotals = new ActivityBreakdown(itemTotals);
            // A labor-minimum item counts toward CatTotals only. For example, a first
            // labor-minimum item worth 50 leaves CatTotals at 50 and CatTotalsNoLabMins empty.
            CatTotalsNoLabMins = isLaborMinimum ? new ActivityBreakdown() : new ActivityBreakdown(itemTotals);
            ComponentList = new ComponentList();
            //Bookkeep number of items
            ItemCountByCov.Add(covId, 1);
        }

        public CategoryInfo(string catCode, string actCode, RepairedByBreakdown totals, bool isLaborMinimum, int covId)
        {
            CatCode = catCode;
            CatTotals = new ActivityBreakdown(actCode, totals);
            CatTotalsNoLabMins = isLaborMinimum ? new ActivityBreakdown() : new ActivityBreakdown(actCode, totals);
            ComponentList = new ComponentList();
            //Bookkeep number of items
            ItemCountByCov.Add(covId, 1);
        }

        /// <summary>
        /// Builds new totals, a new component list and new counts from peer, so later Adds here
        /// don't write into peer's objects. _catTandMInfo is not touched.
        /// </summary>
        public void Assign(CategoryInfo peer)
        {
            CatCode = peer.CatCode;
            CatTotals = new ActivityBreakdown(peer.CatTotals);
            CatTotalsNoLabMins = new ActivityBreakdown(peer.CatTotalsNoLabMins);
            ComponentList = new ComponentList(peer.ComponentList);
            ItemCountByCov = new BreakdownByIdIntVal(peer.ItemCountByCov);
        }

        /// <summary>
        /// Each call adds 1 to the item count for covId, and the same labor-minimum rule applies as
        /// in the constructors.
        /// </summary>
        public void Add(ActivityBreakdown actBD, bool isLaborMinimum, int covId)
        {
            CatTotals.Add(actBD);
            if (!isLaborMinimum)
            {
                CatTotalsNoLabMins.Add(actBD);
            }
            ItemCountByCov.Add(covId, 1);
        }

        /// <summary>
        /// Unlike the breakdown overload, this one leaves the item count per coverage unchanged.
        /// Components and T&amp;M info are left to the caller, as CategoryList.AddPart does.
        /// </summary>
        public void Add(string actCode, RepairedByBreakdown totals, bool isLaborMinimum)
        {
            CatTotals.Add(actCode, totals);
            if (!isLaborMinimum)
            {
                CatTotalsNoLabMins.Add(actCode, totals);
            }
        }

        /// <summary>
        /// A null peer is ignored. Otherwise all four accumulators are merged, including peer's
        /// item counts.
        /// </summary>
        public void Add(CategoryInfo peer)
        {
            if (peer == null)
            {
                return;
            }
            CatTotals.Add(peer.CatTotals);
            CatTotalsNoLabMins.Add(peer.CatTotalsNoLabMins);
            ComponentList.Add(peer.ComponentList);
            ItemCountByCov.Add(peer.ItemCountByCov);
        }

        public string CatCode { get; set; }

        public ActivityBreakdown CatTotals { get; private set; }

        public ActivityBreakdown CatTotalsNoLabMins { get; private set; }

        public ComponentList ComponentList { get; private set; }

        /// <summary>
        /// Built on first access with the CatCode current at that moment.
        /// </summary>
        public CategoryTandMInfo CategoryTandMInfo => _catTandMInfo ?? (_catTandMInfo = new CategoryTandMInfo(CatCode));

        /// <summary>
        /// The lazy getter lets constructors that never assign this field still call Add on it.
        /// Assign uses the setter to replace it.
        /// </summary>
        private BreakdownByIdIntVal ItemCountByCov
        {
            get { return _itemCountByCov ?? (_itemCountByCov = new BreakdownByIdIntVal()); }
            set { _itemCountByCov = value; }
        }
    }
}
