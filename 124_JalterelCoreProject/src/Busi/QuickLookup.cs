using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Meant to assist with looking up totals and allocations and rollups by line item, summary,
    /// group, or grouping.
    /// </summary>
    public class QuickLookup
    {
        private double _total;
        private QuickLookupGrps _qlGrps;
        private QuickLookupSums _qlSums;
        private QuickLookupLins _qlLins;
        private QuickLookupCmps _qlCmps;
        private QuickLookupSalv _qlSalv;
        private QuickLookupLbMins _qlLbMins;
        private SysSortedList<int, string> _qlScenario;
        private EstDataBase _estData;
        /// <summary>
        /// While true, total changes are not written to the audit trail, which keeps bulk loading
        /// from producing one entry per item.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// All sub-lookups share the same estimate data, so totals and quantities they compute
        /// lazily read from one source.
        /// </summary>
        public QuickLookup(EstDataBase estData) {
            _estData = estData;
            _total = 0.0;
            _qlGrps = new QuickLookupGrps();
            _qlSums = new QuickLookupSums(estData);
            _qlLins = new QuickLookupLins(estData);
            _qlCmps = new QuickLookupCmps(estData);
            _qlSalv = new QuickLookupSalv();
            _qlLbMins = new QuickLookupLbMins(estData);
            _qlScenario = new SysSortedList<int, string>();
        }

        /// <summary>
        /// Deep-copies each sub-lookup but shares _estData with the peer, so audit entries from
        /// either copy go to the same estimate. _initializing is not copied and starts false.
        /// </summary>
        public QuickLookup(QuickLookup peer)
        {
            _total = peer._total;
            _estData = peer._estData;
            _qlGrps = new QuickLookupGrps(peer._qlGrps);
            _qlSums = new QuickLookupSums(peer._qlSums);
            _qlLins = new QuickLookupLins(peer._qlLins);
            _qlCmps = new QuickLookupCmps(peer._qlCmps);
            _qlSalv = new QuickLookupSalv(peer._qlSalv);
            _qlLbMins = new QuickLookupLbMins(peer._qlLbMins);
            _qlScenario = new SysSortedList<int, string>(peer._qlScenario);
        }

        #region Get/Set
        internal bool Initializing
        {
            get
            {
                return _initializing;
            }
            set
            {
                _initializing = value;
            }
        }

        public int UnitPriceDecPlaces { get; set; }
        #endregion

        #region Run Group Refiners
        public void AddGroupingItem(int grpID)
        {
            _qlGrps.Add(grpID);
        }
        public void RemoveGroupingItem(int grpID)
        {
            _qlGrps.Remove(grpID);
        }
        public double GetGrpTotal(int grpID)
        {
            return _qlGrps.GetTotal(grpID);
        }
        public void SetGrpTotal(int grpID, double amt)
        {
            _qlGrps.SetTotal(grpID, amt);
        }
        public void SetGrpItemIndex(int grpID, int grpIndex)
        {
            _qlGrps.SetGroupingIndex(grpID, grpIndex);
        }
        public void IncreaseGrpTotal(int grpID, double increase)
        {
            _qlGrps.IncreaseTotal(grpID, increase);
        }
        #endregion

        #region Summary Item Refiners
        public void AddSummaryItem(int sumID)
        {
            _qlSums.Add(sumID);
        }
        public void RemoveSummaryItem(int sumID)
        {
            _qlSums.Remove(sumID);
        }
        public void GetSumItemTotalQtyAndAmt(int sumID, out double qty, out double amt)
        {
            _qlSums.GetTotalQtyAndAmt(sumID, out qty, out amt);
        }
        public void GetSumItemMarkedQtyAndAmt(GroupMarks groupMarks, int sumID, out double qty, out double amt)
        {
            _qlSums.GetMarkedQtyAndAmt(groupMarks, sumID, out qty, out amt);
        }
        public void SetSumItemMarkedQtyAndAmt(int sumID, double markedQty, double markedAmt)
        {
            _qlSums.SetMarkedQtyAndAmt(sumID, markedQty, markedAmt);
        }
        public void SetSumItemRefreshFlag(int sumID)
        {
            _qlSums.SetRefreshFlag(sumID);
        }
        public void IncreaseSumItemTotalQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
        {
            _qlSums.IncreaseTotalQtyAndAmt(sumID, increaseQty, increaseAmt);
        }
        public void IncreaseSumItemMarkedQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
        {
            _qlSums.IncreaseMarkedQtyAndAmt(sumID, increaseQty, increaseAmt);
        }
        public void SetAllSumItemRefreshFlags()
        {
            _qlSums.SetAllRefreshFlags();
        }
        #endregion

        #region Summary Item Link Refiners
        public QuickLookupSum GetQLSum(int sumID)
        {
            return _qlSums.GetQLSum(sumID);
        }
        public int GetSumNumLinLinks(int sumID)
        {
            return _qlSums.GetNumLinLinks(sumID);
        }
        public QLLinItem GetSumNthLinLink(int sumID, int n)
        {
            return _qlSums.GetNthLinLink(sumID, n);
        }
        public QLLinItem GetSumLinLink(int sumID, int linID)
        {
            return _qlSums.GetLinLink(sumID, linID);
        }
        public void AddSumLinLink(int sumID, int itemID, QLLinItem qlLinItem)
        {
            _qlSums.AddLinLink(sumID, itemID, qlLinItem);
        }
        public void RemoveSumLinLink(int sumID, int itemID)
        {
            _qlSums.RemoveLinLink(sumID, itemID);
            // Removing the link also drops the line item's replace/upgrade entry, so the two
            // tables stay in step; unlinking an item that is still used by another summary would
            // lose that entry.
            _qlLins.Remove(itemID);
        }
        #endregion

        #region Line Item Replace/Upgrade Relationship Refiners

        /// <summary>
        /// Stores line item - replaces index (QuickLookupLin) in QuickLookupGrp
        /// </summary>
        public void SetReplaces(int oldLinID, int linID, IReadOnlySet<int> replaces)
        {
            _qlLins.SetReplaces(oldLinID, linID, replaces);
        }
        public void SetReplaces(int linID, IReadOnlySet<int> replaces)
        {
            _qlLins.SetReplaces(linID, replaces);
        }
        public bool GetReplacedBy(int linID, out IReadOnlySet<int> replacedBy, out ItemReplacedByType replacedByType)
        {
            return _qlLins.GetReplacedBy(linID, out replacedBy, out replacedByType);
        }


        /// <summary>
        /// returns true if the item is an upgrade of general type repair or not
        /// </summary>
        /// <param name="linID"></param>
        /// <returns></returns>
        public bool IsUpgradedItem(int linID)
        {
            return _qlLins.IsUpgradedItem(linID);
        }

        /// <summary>
        /// returns true if the item is replaced by general type repair or not
        /// </summary>
        /// <param name="linID"></param>
        /// <returns></returns>
        public bool IsItemReplacedByAnother(int linID)
        {
            return _qlLins.IsItemReplacedByAnother(linID);
        }

        /// <summary>
        /// returns true if the item is replaced and removed permanently by scenario (and sub scenario) relationship of another item in general type repair
        /// return false is replacement of other is temporary (Initial Settlement is implemented so far) or does not belong to a scenario
        /// </summary>
        /// <param name="linID">replaced item</param>
        /// <returns>True: is replaced by another when scenario in active;
        ///         False:
        ///             otherwise or when the replacing item object is temporary and it is in effect to show it during initial settlement</returns>
        public bool IsItemPermanentlyReplacedByAnotherInScenario(int linID)
        {
            return _qlLins.IsItemPermanentlyReplacedByAnotherInScenario(linID);
        }
        #endregion


        #region Component Refiners
        public void AddComponent(int cmpID)
        {
            _qlCmps.Add(cmpID);
        }
        public void RemoveComponent(int cmpID)
        {
            _qlCmps.Remove(cmpID);
        }
        public int GetCmpNumSumLinks(int cmpID)
        {
            return _qlCmps.GetNumSumLinks(cmpID);
        }
        public int GetCmpNthSumLink(int cmpID, int n)
        {
            return _qlCmps.GetNthSumLink(cmpID, n);
        }
        public void AddCmpSumLink(int cmpID, int sumID)
        {
            _qlCmps.AddSumLink(cmpID, sumID);
        }
        public void RemoveCmpSumLink(int cmpID, int sumID)
        {
            _qlCmps.RemoveSumLink(cmpID, sumID);
        }
        public void ResetCmpQuantity(int cmpID)
        {
            _qlCmps.ResetQuantity(cmpID);
        }
        #endregion

        #region Total Refiners
        public double Total
        {
            /*Also includes labor allocated labor minimum adjusted amount*/
            get
            {
                // The stored total excludes labor minimum adjustments; they are added on read, so
                // callers of IncreaseTotal and DecreaseTotal must pass amounts without them.
                // Example: _total 1000 and labor minimum total 150 read as 1150.
                return _total + _qlLbMins.Total;
            }
            private set
            {
                // Every change goes through this setter so that, outside initialization, each
                // increase, decrease or reset logs one EstTotalChanged audit entry.
                _total = value;
                if (!_initializing)
                {
                    _estData.ProjectAuditTrail(AuditType.EstTotalChanged, "1", "", "", "");
                }
            }
        }
        public void SetTotalToZero()
        {
            Total = 0;
        }
        public void IncreaseTotal(double increase)
        {
            // Uses _total, not Total, so the labor minimum amount is not folded into the stored
            // value and counted twice on the next read.
            Total = _total + increase;
        }
        public void DecreaseTotal(double decrease)
        {
            Total = _total - decrease;
        }
        #endregion

        #region Refiner Classes
        public QuickLookupGrps QLGrps
        {
            get
            {
                return _qlGrps;
            }
        }
        public QuickLookupSums QLSums
        {
            get
            {
                return _qlSums;
            }
        }
        public QuickLookupLins QLLins
        {
            get
            {
                return _qlLins;
            }
        }
        public QuickLookupCmps QLCmps
        {
            get { return _qlCmps; }
        }
        public QuickLookupLbMins QLLbMins
        {
            get { return _qlLbMins; }
        }
        public SysSortedList<int, string> QlScenario
        {
            get { return _qlScenario; }
        }
        #endregion

        #region Salvage Refiners
        public double GetTotalSalvage()
        {
            return _qlSalv.Total;
        }
        /// <summary>
        /// A salvage of zero is never stored: zero removes an existing entry and is ignored for a
        /// new one, so the salvage table holds only nonzero amounts. SysMath.CompareDoubles is used
        /// so that tiny rounding residues count as zero.
        /// </summary>
        public void SetSalvage(int itemID, double salvage)
        {
            if (_qlSalv.Contains(itemID))
            {
                if (SysMath.CompareDoubles(salvage, 0) != 0)
                {
                    _qlSalv.SetSalvage(itemID, salvage);
                }
                else
                {
                    _qlSalv.RemoveSalvage(itemID);
                }
            }
            else
            {
                if (SysMath.CompareDoubles(salvage, 0) != 0)
                {
                    _qlSalv.AddSalvage(itemID, salvage);
                }
            }            
        } 
        #endregion

        #region Scenario Refiners
        /// <summary>
        /// Scenario values are kept per item, so many items can share a name; this returns each
        /// distinct name once in sorted order. Contains on a list makes it quadratic in the number
        /// of items.
        /// </summary>
        public string[] GetUsedScenarios()
        {
            IList<string>  scenarioValues = _qlScenario.Values;
            List<string> updateScenarios = new List<string>();

            //Eliminate redundant scenario
            foreach (var scenario in scenarioValues)
            {
                if (!updateScenarios.Contains(scenario))
                {
                    updateScenarios.Add(scenario);
                }
            }
            updateScenarios.Sort();
            return updateScenarios.ToArray();
        }

        public void SetScenario(int itemID, string scenario)
        {
            // An empty scenario name means "no scenario" and removes the item's entry; a null name
            // throws here.
            if (scenario.Length == 0)
            {
                _qlScenario.Remove(itemID);
            }
            else
            {
                // The indexer overwrites, so an item holds at most one scenario.
                _qlScenario[itemID] = scenario;
            }
        }

        public void RemoveScenario(int itemID)
        {
            _qlScenario.Remove(itemID);
        }
        #endregion

        #region Labor Minimum Related
        public void AddLaborMinimum(IMinimumDoc minDoc, int itemID, double itemLaborAmount, bool pwi, bool filterExcluded)
        {
            _qlLbMins.AddLaborMinimum(minDoc, itemID, itemLaborAmount, pwi, filterExcluded);
        }

        /// <summary>
        /// Overload keyed by the labor minimum itself, carrying its amount and Apply flag, unlike
        /// the overload above, which attaches one item's labor to a minimum.
        /// </summary>
        public void AddLaborMinimum(int refID, double laborMinimumAmount, bool apply)
        {
            _qlLbMins.AddLaborMinimum(refID, laborMinimumAmount, apply);
        }

        /// <summary>
        /// Returns items attached by the given labor minimum
        /// </summary>
        /// <param name="laborMinimumID"></param>
        /// <returns></returns>
        public bool GetLaborMinimumItems(int laborMinimumID, out Dictionary<int, QuickLookupLbMinItemInfo> items)
        {
            return _qlLbMins.GetLaborMinimumItems(laborMinimumID, out items);
        }

        /// <summary>
        /// Remove labor minimum attached to the given item and reduce the allocated labor minimum amount that was attached to it.
        /// </summary>
        /// <param name="refID"></param>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public bool RemoveLaborMinimum(int refID, int itemID, bool locked)
        {
            return _qlLbMins.RemoveLaborMinimum(refID, itemID, locked);
        }

        /// <summary>
        /// Removes labor minimum and attached item linkage and allocation with total amount as well.
        /// </summary>
        /// <param name="refID"></param>
        public void RemoveLaborMinimum(int refID)
        {
            _qlLbMins.RemoveLaborMinimum(refID);
        }
        /// <summary>
        /// Returns labor adjusted amount that will be allocated when the labor minimum applies. By default, having Apply flag true.
        /// This API is the wrapper method for <see cref="GetLaborMinAdjustedAmount(int,bool)"/>
        /// </summary>
        /// <param name="laborMinimumID"></param>
        /// <returns></returns>
        public double GetLaborMinAdjustedAmount(int laborMinimumID)
        {
            // Same as the two-argument overload with useApply true.
            return _qlLbMins.GetAdjustedAmount(laborMinimumID, true);
        }

        /// <summary>
        /// Returns labor adjusted amount that will be allocated when the labor minimum applies. 
        /// </summary>
        /// <param name="laborMinimumID"></param>
        /// <returns></returns>
        public double GetLaborMinAdjustedAmount(int laborMinimumID, bool useApply)
        {
            return _qlLbMins.GetAdjustedAmount(laborMinimumID, useApply);
        }

        /// <summary>
        /// This method reacalculates the labor adjusted amount based on what Apply and Setting.Active flags
        /// </summary>
        /// <param name="laborMinimumID"></param>
        /// <returns></returns>
        public void RecalculateLaborMinimumAdjustedAmount(int laborMinID)
        {
            _qlLbMins.RecalculateLaborMinimumAdjustedAmount(laborMinID);
        }

        public bool AreItemsAttachedToLaborMin(int laborMinID, out List<int> items)
        {
            return _qlLbMins.AreItemsAttachedToLaborMin(laborMinID, out items);
        }

		public bool AreItemsAttachedToLaborMinAllPwi(int laborMinID)
		{
        	return _qlLbMins.AreItemsAttachedToLaborMinAllPwi(laborMinID);
		}

		public bool AreUnfilteredItemsAttachedToLaborMin(int laborMinId, out List<int> items)
		{
			return _qlLbMins.AreUnfilteredItemsAttachedToLaborMin(laborMinId, out items);
		}
			
        /// <summary>
        /// Adjust labor minimum amount attached to the specific item.
        /// All scope item (QLItem) and labor minimum (QuickLookupLbMin)can see this adjusted amount. <see cref="QuickLookupLbMin.AdjustedAmount"/>
        /// </summary>
        /// <param name="laborMinimumID"></param>
        /// <param name="itemID"></param>
        /// <param name="laborAmt"></param>
        public void AdjustLaborMinimumAmount(int laborMinimumID, int itemID, double laborAmtDiff)
        {
            _qlLbMins.AdjustLaborMinimumAmount(laborMinimumID, itemID, laborAmtDiff);
        }
        #endregion
    }
}
