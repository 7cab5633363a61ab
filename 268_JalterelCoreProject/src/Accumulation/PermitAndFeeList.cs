/*
 * Collects, per permit or fee, the base amounts and quantities that items and components
 * contribute, keyed by fee ID. Permit and fee documents with item-list calculation use their IDs
 * as keys, while price-list fees use their ID plus 1000. Each contribution is recorded against a
 * coverage ID, which is the one fixed coverage from the project document when the old-style
 * calculation is in force and the caller's coverage otherwise.
 */
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class PermitAndFeeList : SysSortedList<int, PermitOrFeeInfo>
    {
        /// <summary>
        /// Fee ID to trimmed item list, built on the first AddToBase(IPermitsFeesDoc) call and
        /// reused by every later call, whatever fees object they pass.
        /// </summary>
        private Dictionary<int, string> _cachedIDsWithItemLists;
        private readonly int? _oldStyleCovID;
        private string _catForRemove;

        public PermitAndFeeList(IProjectDoc projDoc)
        {
            // The old-style coverage is read only when the project does not use the fixed code for
            // apportioning additional charges across coverages; otherwise _oldStyleCovID stays
            // null.
            if (!projDoc.UseFixedCodeForDefect(DefectFlags.ApportionAdditionalChargeAcrossCoverages))
                _oldStyleCovID = projDoc.OLD_GetCoverageForPermitsOrFees();

            _catForRemove = projDoc.EmbeddedPL.CategoryForRemove;
        }


        #region Properties
        public bool IsOldStyleCalculation { get { return _oldStyleCovID != null; } }

        /// <summary>
        /// 0 when the old-style calculation is off.
        /// </summary>
        public int OldStyleCalculationCovID { get { return _oldStyleCovID ?? 0; } }
        #endregion

        #region Methods

        public void AddToBase(IPermitsFeesDoc fees, string cat, string sel, string act, int covID, ActivityBreakdown itemActBD)
        {
            if (_cachedIDsWithItemLists == null)
            {
                _cachedIDsWithItemLists = new Dictionary<int, string>();
                foreach (IPermitFeeDoc item in fees.Items)
                {
                    // Only item-list-only fees are cached, and Dictionary.Add throws
                    // ArgumentException if two of them share an ID.
                    if (item.CalculationType == PermitFeeCalcType.ItemListOnly)
                        _cachedIDsWithItemLists.Add(item.ID, item.ItemList.Trim());
                }
            }

            int tmpCovID = (_oldStyleCovID != null) ? (int)_oldStyleCovID : covID;
            foreach (var item in _cachedIDsWithItemLists)
            {
                string itemList = item.Value;
                // An empty item list matches every item; otherwise the category, selection and
                // activity must be found in the list, checked together with the category for
                // remove.
                if (itemList.Length == 0 || itemList.IsTaxInList(cat, sel, act, _catForRemove))
                {
                     if (!TryGetValue(item.Key, out PermitOrFeeInfo permit))
                    {
                        // Permit and fee document entries are created with false, price-list fee
                        // entries with true.
                        permit = new PermitOrFeeInfo(false);
                        Add(item.Key, permit);
                    }
                    permit.AddItemToBaseAmount(itemActBD, tmpCovID);
                }
            }
        }

        public void AddToBase(IPLFeesDoc fees, ITransferItemDoc trItem, int covID, ActivityBreakdown itemActBD)
        {
            if (fees.Items.Count == 0)
                return;

            int tmpCovID = (_oldStyleCovID != null) ? (int)_oldStyleCovID : covID;

            // Shifts price-list fee keys by 1000 away from the permit and fee document IDs stored
            // in the same list.
            const int OFFSET = 1000;
            foreach (IPLFeeDoc plFee in fees.Items)
            {
                foreach (ITransferItemActivityDoc itemAct in trItem.ItemActivities.Items)
                {
                    if (plFee.CalculationType == PLFeeCalcType.AmountByAct || plFee.CalculationType == PLFeeCalcType.ChargeByAct || plFee.CalculationType == PLFeeCalcType.Summable)
                    {
                        // The check runs per activity, so an item with two tagged activities adds
                        // its quantity twice to a ChargeByAct or Summable fee, and an AmountByAct
                        // fee adds each tagged activity's amount.
                        if (itemAct.HasTag(plFee.TagName))
                        {
                             if (!TryGetValue(plFee.ID + OFFSET, out PermitOrFeeInfo permit))
                            {
                                permit = new PermitOrFeeInfo(true);
                                Add(plFee.ID + OFFSET, permit);
                            }
                            if (plFee.CalculationType == PLFeeCalcType.AmountByAct)
                                permit.AddItemActToBaseAmount(itemActBD, itemAct.Act, tmpCovID);
                            else
                                permit.AddToQuantity(trItem.Qty, tmpCovID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Component counterpart of AddToBase: each component-based fee whose tag the component
        /// carries takes either its extended amount for the coverage (AmountByComp) or its quantity
        /// (ChargeByComp, SummableByComp), and nothing happens when the price list has no fees.
        /// </summary>
        public void SetComponentValues(IPLFeesDoc fees, ComponentInfo cmp, IComponentDoc cmpDoc, int covID)
        {
            if (fees.Items.Count == 0)
                return;

            int tmpCovID = (_oldStyleCovID != null) ? (int)_oldStyleCovID : covID;

            const int OFFSET = 1000;
            foreach (IPLFeeDoc plFee in fees.Items)
            {
                if (plFee.CalculationType == PLFeeCalcType.AmountByComp || plFee.CalculationType == PLFeeCalcType.ChargeByComp || plFee.CalculationType == PLFeeCalcType.SummableByComp)
                {
                    if (cmpDoc.HasPLFeeTag(plFee.TagName))
                    {
                         if (!TryGetValue(plFee.ID + OFFSET, out PermitOrFeeInfo permit))
                        {
                            permit = new PermitOrFeeInfo(true);
                            Add(plFee.ID + OFFSET, permit);
                        }
                        if (plFee.CalculationType == PLFeeCalcType.AmountByComp)
                            permit.AddRawToBaseAmountByCoverage(tmpCovID, cmp.GetExtendedAmount(tmpCovID, true, true, true));
                        else
                            permit.AddToQuantity(cmp.GetQty(tmpCovID, true, true, true), tmpCovID);
                    }
                }
            }
        }
        #endregion
    }
}
