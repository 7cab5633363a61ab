/*
 * Accumulates, per charge ID, the base amounts and quantities that permits, fees and price-list
 * fees are calculated from, with each charge held in a PermitOrFeeInfo keyed by ID. The
 * constructor fixes the coverage mode. When the project does not apportion additional charges
 * across coverages, every amount is booked to one coverage taken from the project; otherwise it
 * goes to the covID each call passes. The AddToBase overloads and SetComponentValues feed items
 * and components in. GetTotalActivityBD and CoverageAdditionalChargesCount read the results, and
 * the count table is built on its first call, so it reflects only entries present at that moment.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.ProjAccum
{
    public class PermitAndFeeList : SysSortedList<int, PermitOrFeeInfo>
    {
        /// <summary>
        /// Maps each PercentOfItems permit or fee ID to its trimmed item list. It is built from the
        /// fees passed to the first AddToBase call and reused unchanged by later calls, even if
        /// those calls pass different fees.
        /// </summary>
        private Dictionary<int, string> _cachedIDsWithItemLists;
        /// <summary>
        /// Set only in old-style mode; null means amounts go to the covID that each call supplies.
        /// </summary>
        private readonly int? _oldStyleCovID;
        /// <summary>
        /// Per-coverage count of non-price-list charges, built once, on demand, by
        /// CoverageAdditionalChargesCount.
        /// </summary>
        private Dictionary<int, int> _covAddlChargesCount;

        public PermitAndFeeList( [NotNull] ProjectDoc projDoc )
        {
            if( !projDoc.IsApportionAdditionalChargeAcrossCoverages() )
                _oldStyleCovID = projDoc.OLD_GetCoverageForPermitsOrFees();
        }

        public bool IsOldStyleCalculation
        {
            get { return _oldStyleCovID != null; }
        }

        public int OldStyleCalculationCovID
        {
            // Yields 0 when not in old-style mode; IsOldStyleCalculation tells that apart from a
            // real coverage ID of 0.
            get { return _oldStyleCovID != null ? _oldStyleCovID.Value : 0; }
        }

        public void AddToBase( [NotNull] PermitsFeesDoc fees, string cat, [NotNull] string sel,
                                                                        string act, int covID,
                                                                        [NotNull] ActivityBreakdown itemActBD )
        {
            // The first call walks the whole fees document once; later calls skip straight to
            // matching against the cached table.
            if( _cachedIDsWithItemLists == null )
            {
                _cachedIDsWithItemLists = new Dictionary<int, string>();
                PermitFeeDoc permitFee;
                if( fees.GetFirst( out permitFee ) )
                {
                    do
                    {
                        // Build table of unit calc ids with item lists only.
                        if( permitFee.CalculationType == Ixrerio.Data.PermitFeeCalcType.PercentOfItems )
                            _cachedIDsWithItemLists.Add( permitFee.ID, permitFee.ItemList.Trim() );
                    } while( fees.GetNext( ref permitFee ) );
                }
            }

            // at this point item may still be unassigned or misassigned.
            // if it's misassigned it'll be fixed up when we reassign screen
            // so don't worry about it.
            int coverageUsed = _oldStyleCovID != null ? _oldStyleCovID.Value : covID;
            // Each cached permit or fee is tested against the item's category, selection and
            // activity, and each match adds the item's RCV subtotal for the coverage to that
            // charge's base. For example, with permit 3 having an empty list and permit 7 a list
            // for which IsTaxInList returns false, only entry 3 grows.
            foreach( var kv in _cachedIDsWithItemLists )
            {
                string itemList = kv.Value;

                // empty itemlist means "applies to everything".  Non-empty means
                //  "apples only to listed categories.
                if( itemList.Length == 0 || Ixrerio.Data.ProjPLShared.ExceptionsDoc.IsTaxInList( itemList, cat, sel, act ) )
                {
                    // it's an additional charge
                    PermitOrFeeInfo info;
                    // Entries are created lazily on the first match and flagged as not a
                    // price-list fee, which is what lets CoverageAdditionalChargesCount count
                    // them.
                    if( !TryGetValue( kv.Key, out info ) )
                    {
                        info = new PermitOrFeeInfo( false );
                        Add( kv.Key, info );
                    }

                    info.AddItemToBaseAmount( itemActBD, coverageUsed);
                }
            }
        }

        public void AddToBase( [NotNull] Ixrerio.Data.ProjPLShared.PLFeesDoc fees,
                                    Ixrerio.Busi.Transfer.TransferItemDoc trItem, int covID,
                                    [NotNull] ActivityBreakdown itemActBD )
        {
            // With no price-list fees there is nothing to match, so the item contributes nothing.
            if( fees.Count == 0 )
            {
                return;
            }

            // does this tranfer item involve any pl fee
            int coverageUsed = _oldStyleCovID != null ? _oldStyleCovID.Value : covID;
            Ixrerio.Data.ProjPLShared.PLFeeDoc fee;
            if( fees.GetFirst( out fee ) )
            {
                do
                {
                    // Every activity of the transfer item is checked against every fee. One item
                    // can therefore feed several fees, and it can feed the same fee more than once
                    // through several tagged activities.
                    if( trItem.ItemActivities.GetFirst( out TransferItemActivityDoc itemAct ) )
                    {
                        do
                        {
                            if( fee.CalculationType == Ixrerio.Data.PLFeeCalcType.PercentOfItems ||
                                fee.CalculationType == Ixrerio.Data.PLFeeCalcType.QtyOfItems )
                            {
                                if( itemAct.HasTag( fee.TagName ) )
                                {
                                    // add to base amount.
                                    PermitOrFeeInfo info;
                                    // Price-list fee IDs are shifted so they can share this list
                                    // with permit and fee IDs. Fee 5 lands under key 1005, which
                                    // stays distinct from permit and fee keys below 1000.
                                    int feeMapID = fee.ID + 1000; // the permits and fees tables hit 1000 faster than pricelist fee table
                                    if( !TryGetValue( feeMapID, out info ) )
                                    {
                                        info = new PermitOrFeeInfo( true );
                                        Add( feeMapID, info );
                                    }
                                    // Percent fees add only the tagged activity's subtotal;
                                    // quantity fees add the whole transfer item's Qty each time a
                                    // tagged activity matches.
                                    if( fee.CalculationType == Ixrerio.Data.PLFeeCalcType.PercentOfItems )
                                        info.AddItemActToBaseAmount( itemActBD, itemAct.Act, coverageUsed );
                                    else
                                        info.AddToQuantity( trItem.Qty, coverageUsed );
                                }
                            }
                        } while( trItem.ItemActivities.GetNext( ref itemAct ) );
                    }
                } while( fees.GetNext( ref fee ) );
            }
        }

        /// <summary>
        /// Component counterpart of the item overload. Only PercentOfCmps and QtyOfCmps fees apply,
        /// matched on the component document's tags. Keys use the same 1000 offset, so item and
        /// component contributions to one fee accumulate in the same entry.
        /// </summary>
        public void SetComponentValues([NotNull] Ixrerio.Data.ProjPLShared.PLFeesDoc fees,
            ComponentInfo cmp, ComponentDoc cmpDoc, int covID)
        {
            if (fees.Count == 0)
            {
                return;
            }
            
            int coverageUsed = _oldStyleCovID != null ? _oldStyleCovID.Value : covID;
            Ixrerio.Data.ProjPLShared.PLFeeDoc fee;
            if (fees.GetFirst( out fee ) )
            {
                do
                {
                    if (fee.CalculationType == Ixrerio.Data.PLFeeCalcType.PercentOfCmps ||
                        fee.CalculationType == Ixrerio.Data.PLFeeCalcType.QtyOfCmps)
                    {
                        if (cmpDoc.HasTag(fee.TagName))
                        {
                            PermitOrFeeInfo info;
                            int feeMapID = fee.ID + 1000; // the permits and fees tables hit 1000 faster than pricelist fee table
                            if (!TryGetValue(feeMapID, out info))
                            {
                                info = new PermitOrFeeInfo(true);
                                Add(feeMapID, info);
                            }

                            // Percent fees add the component's extended amount for the coverage
                            // straight to the base, without the activity-breakdown sum used for
                            // items.
                            if (fee.CalculationType == Ixrerio.Data.PLFeeCalcType.PercentOfCmps)
                            {
                                // apply components values to info object
                                info.AddRawToBaseAmountByCoverage(coverageUsed, 
                                    cmp.GetExtendedAmount(coverageUsed, true, true, true));
                            }
                            else
                            {
                                info.AddToQuantity(cmp.GetQty(coverageUsed, true, true, true),
                                    coverageUsed);
                            }
                        }
                    }
                } while( fees.GetNext( ref fee ) );
            }
        }

        [NotNull]
        public ActivityBreakdown GetTotalActivityBD()
        {
            // Sums every entry's extended-amount breakdown into a fresh object; an empty list
            // yields an empty breakdown.
            var sum = new ActivityBreakdown();
            IList<PermitOrFeeInfo> infos = Values;
            foreach( PermitOrFeeInfo info in infos )
            {
                sum.Add( info.ExtendedAmountBD );
            }
            return sum;
        }

        public int CoverageAdditionalChargesCount( int covID )
        {
            // create the table on demand
            if( _covAddlChargesCount == null )
            {
                // Counts, per coverage, only the non-price-list charges with a nonzero extended
                // amount there. Example: permit A is nonzero in coverage 3, permit B in coverages
                // 3 and 4, and a price-list fee in 3; that gives {3: 2, 4: 1}, and asking for
                // coverage 5 returns 0.
                _covAddlChargesCount = new Dictionary<int,int>();
                IList<PermitOrFeeInfo> infos = Values;
                foreach( PermitOrFeeInfo info in infos )
                {
                    // do not count these for pl fees, these are just baked in.  doesn't make
                    // sense otherwise.
                    if( !info.IsPriceListFee )
                    {
                        List<int> ids = info.GetCoverageIDsWithValue();
                        foreach( int id in ids )
                        {
                            if( !_covAddlChargesCount.ContainsKey(id) )
                                _covAddlChargesCount.Add( id, 1 );
                            else
                                _covAddlChargesCount[id]++;
                        }
                    }
                }
            }

            // accessor
            if( !_covAddlChargesCount.ContainsKey(covID) )
                return 0;

            return _covAddlChargesCount[covID];
        }

    }
}
