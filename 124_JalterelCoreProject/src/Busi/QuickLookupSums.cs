using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// This class holds QuickLookupSums for a given project. Sum id is the key
    /// </summary>
    public class QuickLookupSums
    {
        #region Construction
        /// <summary>
        /// Construtor takes an EstDataBase argument that is associated with 
        /// the Quick Lookup collection
        /// 
        /// </summary>
        /// <param name="estData">Estimate data </param>
        public QuickLookupSums(EstDataBase estData)
        {
            _estData = estData;
        }

        /// <summary>
        /// Copy constructor
        /// 
        /// </summary>
        /// <param name="peer"></param>
        public QuickLookupSums(QuickLookupSums peer)
        {
            _estData = peer._estData;
            // Copies the container of sum objects, not the sums; whether the QuickLookupSum
            // instances are shared with the peer depends on SysSortedList's copy behaviour. The
            // estimate data reference is shared either way.
            _list    = new SysSortedList<int, QuickLookupSum>(peer._list);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds to the sum list useful after new sum creation... 
        /// </summary>
        /// <param name="sumID"></param>
        public void Add(int sumID)
        {
            // Always starts a fresh sum with zero totals and no line links; an existing entry
            // under the same ID is replaced, not merged.
            QuickLookupSum sum = new QuickLookupSum();

            // The indexer is used rather than Add so that calling this twice with one ID
            // overwrites instead of failing on a duplicate key.
            _list[sumID] = sum;
        }

        /// <summary>
        /// Deletes the given sum from the quick lookup sum list
        /// </summary>
        /// <param name="sumID">QL Sum item ID in summary list</param>
        public void Remove(int sumID)
        {
            // Removing an ID that is not present is left to SysSortedList.Remove; no check is made
            // here.
            _list.Remove(sumID);
        }

        /// <summary>
        /// Gets the QL Sum at the given index
        /// </summary>
        /// <param name="sumID"></param>
        /// <returns></returns>
        public QuickLookupSum GetQLSum(int sumID)
        {
            // Unknown IDs yield null rather than an exception, so callers must check the result.
            if (_list.ContainsKey(sumID))
                return _list[sumID];
            else
                return null;
        }

        /// <summary>
        /// Gets the total qty and the total amount for the given sum ID
        /// </summary>
        /// <param name="sumID">summary ID</param>
        /// <param name="qty">Reference qty param that is to be updated upon return</param>
        /// <param name="amt">Reference amt parm thta is to be updated upon return</param>
        public void GetTotalQtyAndAmt(int sumID, out double qty, out double amt)
        {
            // An unknown ID reports zero quantity and amount instead of failing, so totals over
            // missing sums simply add nothing.
            if (_list.ContainsKey(sumID))
            {
                qty = _list[sumID].TotalQty;
                amt = _list[sumID].TotalAmount;
            }
            else
            {
                qty = 0.0;
                amt = 0.0;
            }
        }

        /// <summary>
        /// Gets the qtya and amount for the sum that is part of the marked group
        /// </summary>
        /// <param name="groupMarks">printset GroupMarks object Containing </param>
        /// <param name="sumID"></param>
        /// <param name="qty"></param>
        /// <param name="amt"></param>
        public void GetMarkedQtyAndAmt(GroupMarks groupMarks, int sumID, out double qty, out double amt)
        {
            // Unknown IDs report zeros and do not trigger a recalculation.
            if (_list.ContainsKey(sumID))
            {
                QuickLookupSum summary = _list[sumID];
                // When the sum is marked stale, the marked figures are recomputed from the
                // estimate data before being read, so the returned values reflect the current
                // group marks.
                if (summary.RefreshFlag)
                {
                    // This is to make sure that all the fields are updated before return...
                    int photoCount;
                    // The photo count is required by the call but discarded here.
                    double markedQty;
                    double markedAmt;

                    // Recalculate qty/amt
                    _estData.GetExtendedSummaryInfo(sumID, null, groupMarks, out photoCount,
                                                         out markedQty, out markedAmt);
                    // Save the recalculated qty/amt
                    summary._markedQty = markedQty;
                    // The refresh flag is not cleared after recalculating, so every later call for
                    // this ID recomputes until something else resets the flag.
                    summary._markedAmt = markedAmt;
                }
                // Read after the optional refresh so the caller sees the stored value,
                // recalculated or cached.
                qty = summary.MarkedQty;
                amt = summary.MarkedAmount;
            }
            else
            {
                qty = 0.0;
                amt = 0.0;
            }
        }

        /// <summary>
        /// Overwrites the marked figures only for an existing sum; an unknown ID is ignored, unlike
        /// IncreaseMarkedQtyAndAmt, which creates the entry.
        /// </summary>
        public void SetMarkedQtyAndAmt(int sumID, double markedQty, double markedAmt)
        {
            if (_list.ContainsKey(sumID))
            {
                _list[sumID]._markedQty = markedQty;
                _list[sumID]._markedAmt = markedAmt;
            }
        }

        /// <summary>
        /// Increases the total qty and amount for the given sum item
        /// </summary>
        /// <param name="sumID">sum index for the summary list QLIndexedCollection</param>
        /// <param name="increaseQty">the qty to increase total quantity</param>
        /// <param name="increaseAmt">the amt to increase total amount</param>
        public void IncreaseTotalQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
        {
            // Accumulates into an existing sum, for example totals 2.0/50.0 plus 1.5/20.0 give
            // 3.5/70.0.
            if (_list.ContainsKey(sumID))
            {
                _list[sumID]._totalQty += increaseQty;
                _list[sumID]._totalAmt += increaseAmt;
            }
            else
            {
                // A missing ID is created on demand with the increase as its starting total, so
                // callers need not call Add first.
                QuickLookupSum sum = new QuickLookupSum();
                sum._totalQty = increaseQty;
                sum._totalAmt = increaseAmt;
                _list.Add(sumID, sum);
            }
        }

        /// <summary>
        /// increases the marked qty and amout for the given sum ID
        /// </summary>
        /// <param name="sumID">Sum ID</param>
        /// <param name="increaseQty">qty to increase it by</param>
        /// <param name="increaseAmt">amt to increase it by</param>
        public void IncreaseMarkedQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
        {
            // Same accumulate-or-create rule as the totals, applied to the marked figures only;
            // the totals of a newly created sum stay at their defaults.
            if (_list.ContainsKey(sumID))
            {
                _list[sumID]._markedQty += increaseQty;
                _list[sumID]._markedAmt += increaseAmt;
            }
            else
            {
                QuickLookupSum sum = new QuickLookupSum();
                sum._markedQty = increaseQty;
                sum._markedAmt = increaseAmt;
                _list.Add(sumID, sum);
            }
        }

        /// <summary>
        /// Sets the referesh flag for the given sum ID
        /// </summary>
        /// <param name="sumID">Sum ID</param>
        public void SetRefreshFlag(int sumID)
        {
            // Unknown IDs are ignored; no entry is created just to hold the flag.
            if (_list.ContainsKey(sumID))
            {
                _list[sumID]._refreshFlag = true;
            }
        }

        /// <summary>
        /// Sets the refresh flag for all the Quick Lookup sums
        /// </summary>
        public void SetAllRefreshFlags()
        {
            // Marks every existing sum stale so the next GetMarkedQtyAndAmt call recomputes each
            // one; sums added later are unaffected.
            foreach (QuickLookupSum ql in _list.Values)
            {
                ql._refreshFlag = true;
            }
        }

        /// <summary>
        /// Returns the number of line items connected to the given summary
        /// ID.
        /// 
        /// Returns 0 when there is an error, such as the sumID is not found,
        /// or there are no linked line items...
        /// </summary>
        /// <param name="sumID">Sum ID</param>
        /// <returns>The number of line items connected to this Sum</returns>
        public int GetNumLinLinks(int sumID)
        {
            // Zero covers both an unknown ID and a sum with no links; callers cannot tell the two
            // apart.
            if (_list.ContainsKey(sumID))
                return _list[sumID].LinLinkCount;

            return 0;

        }

        /// <summary>
        /// Gets the nth Line item Link
        /// </summary>
        /// <param name="sumID">Soucrce Sum ID</param>
        /// <param name="n">n-th linelink item index</param>
        /// <returns></returns>
        public QLLinItem GetNthLinLink(int sumID, int n)
        {
            // Range handling for n is left to QuickLookupSum.GetNthLinLink; only an unknown sum ID
            // gives null here.
            if (_list.ContainsKey(sumID))
                return _list[sumID].GetNthLinLink(n);
            return null;
        }

        /// <summary>
        /// Gets the linkLine Item for the given sum and Line ID
        /// </summary>
        /// <param name="sumID">Source Sum ID</param>
        /// <param name="linID">Line ID</param>
        /// <returns></returns>
        public QLLinItem GetLinLink(int sumID, int linID)
        {
            // Null for an unknown sum ID; a known sum decides for itself what to return for an
            // unknown line ID.
            if (_list.ContainsKey(sumID))
                return _list[sumID].GetLinLink(linID);
            return null;
        }

        /// <summary>
        /// Add the QuickLookup LineItem to the target LinLinks
        /// </summary>
        /// <param name="sumID">Summary ID</param>
        /// <param name="linID">LineItem ID</param>
        /// <param name="linItem">QLLinItem instance</param>
        public void AddLinLink(int sumID, int linID, QLLinItem linItem)
        {
            QuickLookupSum summary;
            // Linking a line to a sum that does not exist yet creates an empty sum for it, so link
            // order does not depend on sum creation order.
            if (!_list.ContainsKey(sumID))
            {
                summary = new QuickLookupSum();
                _list.Add(sumID, summary);
            }
            else
                summary = _list[sumID];
            summary.AddLinLink(linID, linItem);
        }

        /// <summary>
        /// Removes the QuickLookup linked Line item for the given source summary item
        /// </summary>
        /// <param name="sumID">Sum ID</param>
        /// <param name="linID">Line ID</param>
        public void RemoveLinLink(int sumID, int linID)
        {
            // Unknown sum IDs are ignored silently.
            if (_list.ContainsKey(sumID))
                _list[sumID].RemoveLinLink(linID);
        }

        #endregion

        #region Private Field Members

        /// <summary>
        /// Used only to recalculate marked figures in GetMarkedQtyAndAmt; it is shared, not copied,
        /// by the copy constructor.
        /// </summary>
        private EstDataBase _estData;

        /// <summary>
        /// This is an indexed Container holding the QL Array in the .QLD paritioned file.
        /// </summary>
        private SysSortedList<int, QuickLookupSum>     _list = new SysSortedList<int, QuickLookupSum> ();
        #endregion
    }
}
