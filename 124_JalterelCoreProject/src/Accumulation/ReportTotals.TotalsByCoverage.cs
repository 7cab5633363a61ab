using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using System.Linq;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{    
    /// <summary>
    /// ReportTotals contains an accumulation of estimate totals. The class is called by
    /// ProjectTotalAccumulation to get a complete accumulation from all covs for json,
    /// programmatic report totals and also called by Soap for Soap totals.  IMPORTANT: The class
    /// also contains methods to accumulate and return un-rounded tax totals which is needed by the
    /// Summary Builder and Components.  The IValues interface methods are always rounded so we
    /// needed un-rounded getters.
    /// </summary>
    public partial class ReportTotals
    {
        /// <summary>
        /// Exposes the project amounts the totals are read from; the tax-list getters below reach
        /// the estimate's sales taxes through it.
        /// </summary>
        internal ProjAmounts ProjAmts
        {
            get { return _projAmts; }
        }

        /// <summary>
        /// Initial Ale 1.2 variable.  
        /// A collection of Summary attributes 
        /// that represent totals in the Programmatic Report and are defined in Summary.xml stored in Calculations.
        /// The class is generated at compile time and can be used to access summary values.
        /// </summary>
        public ReportTotalsOpAsPwi ReportTotalsWithOpAsPwi
        {
            // The wrapper is built once and reused, but Accumulate runs on every read. Each access
            // recomputes its totals, so a caller that reads this often should hold the returned
            // instance rather than call the getter repeatedly.
            get
            {
                if (_rtOpAsPwi == null)
                    _rtOpAsPwi = new ReportTotalsOpAsPwi(this);

                _rtOpAsPwi.Accumulate();

                return _rtOpAsPwi;
            }
        }

        /// <summary>
        /// Fitelrs out the taxes that DO NOT add to the Replacement Item Total amount
        /// </summary>
        /// <returns></returns>
        public List<int> TaxNumbers
        {
            get
            {
                // Cached on first read. Sales taxes added to or removed from the estimate later
                // are not reflected here for the life of this object.
                return _taxNums ?? (_taxNums = _projAmts.EstData.Estimate.Prm.SalesTaxes.GetTaxNums());
            }
        }


        /// <summary>
        /// ALE 1.2 this gets all the tax numbers with TaxOPType = TiedToTaxType but are not the first tied to tax type on the estimate
        /// </summary>
        /// <returns></returns>
        public List<int> AddonsOnTaxTaxNumbers
        {
            // Cached on first read like TaxNumbers, so later changes to the estimate's sales taxes
            // are not picked up.
            get { return _addonsOnTaxTaxNums ?? (_addonsOnTaxTaxNums = _projAmts.EstData.Estimate.Prm.SalesTaxes.GetAddonsOnTaxTypeTaxes()); }
        }

        internal SysSortedList<int, CovBaseType> Coverages
        {
            get { return _covs; }
        }


        /// <summary>
        /// If type is non-null then it will only sum amounts for that cov Type.  If it is null, 
        /// then it will return the total for the Breakdown
        /// </summary>
        /// <param name="bd"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private double GetAmountFromCovType(BreakdownByIdDoubleVal bd, CovBaseType? type)
        {
            // A breakdown that was never accumulated counts as zero rather than failing.
            if (bd == null)
                return 0;

            // A null type means no coverage-type filter, so the whole breakdown total is returned.
            if (type == null)
                return bd.GetTotal();

            double sum = 0;

            // The breakdown positions are assumed to follow the order of _covs. Position c in the
            // breakdown holds the amount of the c-th coverage in the sorted list, so both must be
            // built from the same coverage set and order.
            for (int c = 0; c < _covs.Count; c++)
            {
                CovBaseType covType = _covs.Values[c];

                // Several coverages can share one type; all of them are added. If no coverage has
                // the type, the result is 0.
                if (covType == type)
                {
                    sum += bd.GetNthAmount(c);
                }
            }
            return sum;
        }

        /// <summary>
        /// Returns a non-rounded amount
        /// ** RECOMMEND: Only use if needed.  The IValue interface will return a rounded amount,
        /// ** here we allow for something else as some SummaryComponent such as DetailedItemsCoverageAmount use this.
        /// Scenario 1:
        ///   FEMA Coverage: Line item equations at the replacement cost coverage that make up the coverage total
        ///   also are used by detailed items and therefor must have a rounded amount
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetItemTotalByCov(int covID)
        {
            // no longer applying rounding per item per requirements
            // will keep method getter to keep separated and to accommodate any special needs 
            return _itemTotal.GetAmountByID(covID);
        }

        /// <summary>
        /// This returns the labor minimums from a coverage
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetLaborMinimumsByCov(int covID)
        {
            // Returns the labor minimums of one coverage as stored, without rounding here.
            return _labMins.GetAmountByID(covID);
        }

        /// <summary>
        /// Sums the item total of all coverages of the given cov Type.  If the type is null,
        /// then it will return the item total of all coverages
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public double GetSummedItemTotalByCovType(CovBaseType? type)
        {
            // Gives the same unrounded sum as the per-coverage item totals, filtered by coverage
            // type.
            return GetAmountFromCovType(_itemTotal, type);
        }


        public double GetItemTotalPWIByCov(int covID)
        {
            return _itemTotalPWI.GetAmountByID(covID);
        }

        public double GetItemTotalNoPWIByCov(int covID)
        {

            return _itemTotalNoPWI.GetAmountByID(covID);
        }

        public double GetFactoredItemTotalNoPWIByCov(int covID)
        {
            return _factoredItemTotalNoPWI.GetAmountByID(covID);
        }
        //Ale 1.2        
        public double GetItemTotalWithAddonsOnTaxTaxesPwiByCov(int covID)
        {
            return _itemTotalWithAddonsOnTaxTaxesPwi.GetAmountByID(covID);
        }

        public double GetItemTotalWithAddonsOnTaxTaxesNoPwiByCov(int covID)
        {
            return _itemTotalWithAddonsOnTaxTaxesNoPwi.GetAmountByID(covID);
        }

        /// <summary>
        /// ALE 1.2
        /// Depreciated.  Where DeprPct is <> 0 or NA then NRC = 0 and RCV = Replacement Srvice 
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetItemTotalReplServByCov(int covID)
        {
            return _itemTotalReplServ.GetAmountByID(covID);
        }

        public double GetItemTotalWithAddonsByCov(int covID)
        {
            return _itemTotalWithAddons.GetAmountByID(covID);
        }

        public double GetItemTotalWithPermitsAndFeesByCov(int covID)
        {
            return _itemTotalWithPermitFees.GetAmountByID(covID);
        }

        public double GetItemTotalNoPwiWithPermitsAndFeesByCov(int covID)
        {
            return _itemTotalNoPwiWithPermitFees.GetAmountByID(covID);
        }

        public double GetNonContSuppliedTotalWithTaxByCov(int covID)
        {
            return _nonContSuppliedTotalWithTax.GetAmountByID(covID);
        }

        public double GetBSCByCov(int covID)
        {
            return _bsc.GetAmountByID(covID);
        }


        public double GetBSCPWIByCov(int covID)
        {
            return _bscPWI.GetAmountByID(covID);
        }

        /// <summary>
        /// ALE 1.2 computes using GetBscWithAddonsOnTaxTaxPwiByCov
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetBscWithAddonsOnTaxTaxNoPwiByCov(int covID)
        {
            // The no-PWI part is derived as the total minus the PWI part. For example, 500.00 with
            // addons-on-tax taxes and 120.00 of that flagged PWI gives 380.00. It relies on the
            // PWI amount being a subset of the total amount.
            return _bscWithAddonsOnTaxTax.GetAmountByID(covID) - GetBscWithAddonsOnTaxTaxPwiByCov(covID);
        }


        /// <summary>
        ///ALE 1.2
        ///Sums Line items where PWI=Yes or the ReplacePrice is zero (ie NoCharge) and Opron=Yes 
        ///This differs from BSC WITH PWI (which sums the amt anyway).
        ///Also, getting the values from _bascWithAddonsOnTaxTaxPwi will not work here since the values in this array 
        ///are equal to _bsc
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetBscWithAddonsOnTaxTaxPwiByCov(int covID)
        {
            return _bscWithAddonsOnTaxTaxPwi.GetAmountByID(covID);
        }

        public double GetBSCWithAddonsAndTaxByCov(int covID)
        {
            return _bscWithAddonsAndTax.GetAmountByID(covID);
        }

        public double GetBSCNoPWIByCov(int covID)
        {
            // Derived the same way: the full BSC minus its PWI share, both taken from the same
            // coverage.
            return _bsc.GetAmountByID(covID) - _bscPWI.GetAmountByID(covID);
        }

        public double GetBSCNoPWIFactoredOrUnfactoredByCov(int covID, bool factored)
        {            
            // Returns 0 when the coverage is not on the requested side: a factored request for an
            // unfactored coverage, or the reverse. Summing factored and unfactored calls over all
            // coverages therefore counts each coverage once.
            if (_projAmts.FactoredCoverages.Contains(covID) != factored)
                return 0;

            return _bsc.GetAmountByID(covID) - _bscPWI.GetAmountByID(covID);
        }

        /// <summary>
        /// called by soap totals which is called for initial Xml load for : BCEGL, BCIC, MAIN
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSubtotalByCov(int covID)
        {
            return _subtotal.GetAmountByID(covID);
        }

        public double GetSubtotalPWIByCov(int covID)
        {
            return _subtotalPWI.GetAmountByID(covID);
        }


        public double GetSubtotalNoPWIByCov(int covID)
        {
            return _subtotalNoPWI.GetAmountByID(covID);
        }

        public double GetFactoredSubtotalNoPWIByCov(int covID)
        {
            return _factoredSubtotalNoPwi.GetAmountByID(covID);
        }        

        public double GetSubtotalWithAddonsByCov(int covID)
        {
            return _subtotalWithAddons.GetAmountByID(covID);
        }
        /// <summary>
        ///This is used for the 
        ///ItemComponentName="Subtotal" ReportTotalType="WithAddonsOnTaxTaxesNoReplSrvOrPWI" FilterType="All" GroupingType="AllCoverages
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSubtotalWithAddonsOnTaxTaxesByCov(int covID)
        {
            return _subtotalWithAddonsOnTaxTaxes.GetAmountByID(covID);
        }

        public double GetSubtotalWithAddonsOnTaxTaxesNoPWIByCov(int covID)
        {
            return _subtotalWithAddonsOnTaxTaxesNoPWI.GetAmountByID(covID);
        }

        public double GetSubtotalWithAddonsOnTaxTaxesPWIByCov(int covID)
        {
            return _subtotalWithAddonsOnTaxTaxesPWI.GetAmountByID(covID);
        }
        
        /// <summary>
        /// New ALE 1.2 filter
        /// 'AT' taxes(Items that are Not PWI or Perms and Fees)
        /// 'TT'Tax Items that are Not PWI or Perms and Fees)
        /// 'N' Non Tax Items that are Not PWI or Perms and Fees)
        /// 'A' and SubTaxableGroup)
        /// Please see ALEnote2 in SalesTaxesDoc.cs (_itemIDFilteringTypes)on the 'A' and the '1' on how these are filtered out from '1'
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="covID"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public double GetSalesTaxValueByCovByFilter(string filter, int covID, BreakdownByTwoIDs values)
        {
            // A null filter yields 0. An empty filter also yields 0, because no tax kind matches
            // it.
            if (filter == null)
                return 0;

            double sum = 0;
            int taxIndex = 0;

            // taxIndex is the position of the tax in SalesTaxes.Items and is used as the
            // right-hand ID of the breakdown. The breakdown must be built in the same tax order,
            // or amounts land on the wrong tax.
            foreach (ISalesTaxDoc doc in _projAmts.EstData.Estimate.Prm.SalesTaxes.Items)
            {
                TaxOPType taxOPType = doc.TaxOP;

                // Letters are matched anywhere in the filter string, so "AT" selects both the
                // O&P-on-tax and the tax-on-O&P taxes. Taxes with any other TaxOP value are
                // never summed, whatever the filter says.
                if ((taxOPType == TaxOPType.OPOnTax && filter.IndexOf('A') > -1) ||
                    (taxOPType == TaxOPType.TaxOnOP && filter.IndexOf('T') > -1) ||
                    (taxOPType == TaxOPType.Neither && filter.IndexOf('N') > -1))
                {
                    // A covID of -1 means all coverages: the tax's total across coverages is taken
                    // instead of one coverage's amount.
                    if (covID == -1)
                        sum += values.GetTotalByRightID(taxIndex, 2);
                    else
                        sum += SysMath.Round(values.GetAmountByID(covID, taxIndex), 2);
                }

                // Advanced for every tax, including those the filter skips, so the index stays
                // aligned with the breakdown.
                taxIndex++;
            }

            // The final rounding removes floating-point residue left by adding the rounded parts.
            return SysMath.Round(sum, 2);
        }

        /// <summary>
        /// This Uses filtering types AT, N, T ( See documentation of iCallFilter
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxLineItemAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxLineItemAmount);
        }

        /// <summary>
        /// This Uses filtering types AT, N, T ( See documentation of iCallFilter   
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxItemReplServAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxItemReplServAmount);
        }

        /// <summary>
        /// This Uses filtering types AT, N, T ( See documentation of iCallFilter 
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxSubtotalAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalAmount);
        }

        /// <summary>
        /// This Uses filtering types AT, N, T ( See documentation of iCallFilter 
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxSubtotalPWIAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalPWIAmount);
        }

        /// <summary>
        /// This Uses filtering types AT, N, T ( See documentation of iCallFilter        
        /// #==============================SubtotalNoPWINoPF ======                        
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxSubtotalNoPwiNoPfAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalNoPwiNoPfAmount);
        }

        /// <summary>
        /// This Uses filtering types AT, N, T ( See documentation of iCallFilter      
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmount);
        }

        /// <summary>
        /// This Uses filtering types AT, N, T ( See documentation of iCallFilter      
        /// PWI=TT and AT taxable items+(PFITs=TT and AT taxable))
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxNoPwiAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNoPwiAmount);
        }

        /// <summary>
        /// This Uses filtering types AT, N, T ( See documentation of iCallFilter 
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxPWIAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxPWIAmount);
        }

        /// <summary>
        /// This method is not defect free.  Sales Tax that depends upon 
        /// quantity or user input Dimensions will not recalc with changes to 
        /// it's parent line item
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountNoPwiNoAddlChargesByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmountNoPwiNoAddlCharges);
        }

        /// <summary>
        /// ALE 1.2
        /// 'AT','TT,N
        /// Please see ALEnote2 in SalesTaxesDoc.cs (_itemIDFilteringTypes)to see how these are filtered out
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountNoPwiNoPfNoBscByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmountNoPwiNoPfNoBsc);
        }

        /// <summary>
        /// AT taxes plus TT where PWI = 1 and PF = 0
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountPwiOnlyNoPfNoBscByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmountPwiOnlyNoPfNoBsc);
        }

        /// <summary>
        /// 'AT'/'N/'TT' all line items that not Perms and Fees or flagged PWI
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountNoPfNoBscByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAmountNoPfNoBsc);
        }

        /// <summary>
        /// 'AT','TT','N' these are Perms and Fees
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxPfAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxPfAmount);
        }

        /// <summary>
        /// ALE 1.2
        /// 'AT','TT','N'    
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxWNonRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxWNonRecDeprAmount);
        }

        /// <summary>
        /// ALE Doc 334113 #5
        /// Takes Line items up until the first instance of PWI==Yes regardless of the PF flag
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxNoPWIWNonRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNoPWIWNonRecDeprAmount);
        }

        /// <summary>
        /// This Uses tax numbers and filter options
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxLineItemAmountByCovByTax(int covID, int taxNum)
        {
            // taxNum is used directly as the right-hand ID of the breakdown, so it must be the
            // tax's position in the breakdown, not a filter. The amount is not rounded here.
            return _salesTaxLineItemAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// This Uses tax numbers
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxItemReplServAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxItemReplServAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// This Uses tax numbers
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxSubtotalAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxSubtotalAmount.GetAmountByID(covID, taxNum);
        }
        /// <summary>
        /// This Uses tax numbers
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxSubtotalPWIAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxSubtotalPWIAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// This Uses tax numbers
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxSubtotalNoPwiNoPfAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxSubtotalNoPwiNoPfAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// This Uses tax numbers
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// This Uses tax numbers
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxNoPwiAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNoPwiAmount.GetAmountByID(covID, taxNum);
        }

        public double GetFactoredSalesTaxNoPwiAmountByCovByTax(int covID, int taxNum)
        {
            return _factoredSalesTaxNoPwiAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// This Uses tax numbers
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxPWIAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxPWIAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        ///  ALE 1.2 This Uses tax numbers
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountNoPwiNoAddlChargesByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmountNoPwiNoAddlCharges.GetAmountByID(covID, taxNum);
        }
        /// <summary>
        /// ALE 1.2
        /// 'AT','TT,N
        /// Please see ALEnote2 in SalesTaxesDoc.cs (_itemIDFilteringTypes)to see how these are filtered out
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountNoPwiNoPfNoBscByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmountNoPwiNoPfNoBsc.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 AT taxes plus TT where PWI = 1 and PF = 0
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountPwiOnlyNoPfNoBscByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmountPwiOnlyNoPfNoBsc.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 'AT'/'N/'TT' all line items that not Perms and Fees or flagged PWI
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountNoPfNoBscByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAmountNoPfNoBsc.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 'AT','TT','N' these are Perms and Fees
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxPfAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxPfAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// 'AT','TT','N'
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxWNonRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxWNonRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxNoPWIWNonRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNoPWIWNonRecDeprAmount.GetAmountByID(covID, taxNum);
        }


        /// <summary>
        /// This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// This does not Use Filter Tokens Anymore
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxLineItemAmountByCov(int covID)
        {
            // Sums every tax of the coverage without any tax-kind filtering or rounding. It can
            // differ by cents from the filtered getters, which round each tax first.
            return _salesTaxLineItemAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// This does not Use Filter Tokens Anymore
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxItemReplServAmountByCov(int covID)
        {
            return _salesTaxItemReplServAmount.GetTotalByLeftID(covID);
        }
        /// <summary>
        /// This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// This does not Use Filter Tokens Anymore
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxSubtotalAmountByCov(int covID)
        {
            return _salesTaxSubtotalAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// This does not Use Filter Tokens Anymore
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxSubtotalPWIAmountByCov(int covID)
        {
            return _salesTaxSubtotalPWIAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// This does not Use Filter Tokens Anymore
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxSubtotalNoPwiNoPfAmountByCov(int covID)
        {
            return _salesTaxSubtotalNoPwiNoPfAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// This does not Use Filter Tokens Anymore
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountByCov(int covID)
        {
            // Unrounded sum over all taxes of the coverage. Compare with
            // GetSalesTaxAmountByCovByFilter, which rounds each tax to cents.
            return _salesTaxAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// This does not Use Filter Tokens Anymore
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxNoPwiAmountByCov(int covID)
        {
            return _salesTaxNoPwiAmount.GetTotalByLeftID(covID);
        }

        public double GetFactoredSalesTaxNoPwiAmountByCov(int covID)
        {
            return _factoredSalesTaxNoPwiAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// This does not Use Filter Tokens Anymore
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxPWIAmountByCov(int covID)
        {
            return _salesTaxPWIAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2 This uses ALE 1.2 tax numbers provided in SalesTaxesDoc
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountNoPwiNoAddlChargesByCov(int covID)
        {
            return _salesTaxAmountNoPwiNoAddlCharges.GetTotalByLeftID(covID);
        }

        /// <summary>
        ///ALE 1.2 'AT','TT,N
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountNoPwiNoPfNoBscByCov(int covID)
        {
            return _salesTaxAmountNoPwiNoPfNoBsc.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2 AT taxes plus TT where PWI = 1 and PF = 0
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountPwiOnlyNoPfNoBscByCov(int covID)
        {
            return _salesTaxAmountPwiOnlyNoPfNoBsc.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2 'AT'/'N/'TT' all line items that not Perms and Fees or flagged PWI
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxAmountNoPfNoBscByCov(int covID)
        {
            return _salesTaxAmountNoPfNoBsc.GetTotalByLeftID(covID);
        }

        /// <summary>
        ///ALE 1.2 'AT','TT','N' these are Perms and Fees
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxPfAmountByCov(int covID)
        {
            return _salesTaxPfAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2 'AT','TT','N' 
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxWNonRecDeprAmountByCov(int covID)
        {
            return _salesTaxWNonRecDeprAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2 where Tax OP (Tax OP Type ) is not 3 then         
        /// Please see ALEnote2 in SalesTaxesDoc.cs (_itemIDFilteringTypes)to see how these are filtered out
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxNoPWIWNonRecDeprAmountByCov(int covID)
        {
            return _salesTaxNoPWIWNonRecDeprAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// Ale 1.2
        /// This is for Sales Tax of Materials only which excludes AddonsOnTaxTaxes
        /// 'TT' is not relevant and won't be taken into account for this sales total
        /// </summary>       
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxMaterialAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxMaterialAmount);
        }

        /// <summary>
        /// ALE 1.2 This is for Sales Tax of Materials only which excludes AddonsOnTaxTaxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxMaterialAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxMaterialAmount.GetAmountByID(covID, taxNum);
        }
        /// <summary>
        /// ALE 1.2 This is for Sales Tax of Materials only which excludes AddonsOnTaxTaxes
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxMaterialAmountByCov(int covID)
        {
            return _salesTaxMaterialAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxNonMaterialAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonMaterialAmount);
        }

        /// <summary>
        /// 'TT'
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxNonMaterialOnAddonsAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonMaterialOnAddonsAmount);
        }
        /// <summary>
        /// ALE 1.2 SalesTax on Non-Materials Items
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxNonMaterialAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNonMaterialAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxNonMaterialOnAddonsAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNonMaterialOnAddonsAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 SalesTax on Non-Materials Items
        /// </summary>
        /// <param name="covID"></param>        
        /// <returns></returns>
        public double GetSalesTaxNonMaterialAmountByCov(int covID)
        {
            return _salesTaxNonMaterialAmount.GetTotalByLeftID(covID);
        }
        /// <summary>
        /// ALE 1.2 'TT addons on taxes'
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxNonMaterialOnAddonsAmountByCov(int covID)
        {
            return _salesTaxNonMaterialOnAddonsAmount.GetTotalByLeftID(covID);
        }
        /// <summary>
        /// Total Sales tax to GC on Contractor supplied items that is billed directly against the CC&amp;D coverage,
        /// excluding all depreciable/taxable Line Items Amount of overall Sales Tax for Contractor-Supplied
        /// Items for a Claim Coverage
        /// 'AT','N'
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxContSuppliedAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxContSuppliedAmount);
        }

        /// <summary>
        /// Total Sales tax to GC on Contractor supplied items that is billed directly against the CC&D coverage,
        /// excluding all depreciable/taxable Line Items Amount of overall Sales Tax for Contractor-Supplied
        /// Items for a Claim Coverage        
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxContSuppliedAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxContSuppliedAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxContSuppliedAmountByCov(int covID)
        {
            return _salesTaxContSuppliedAmount.GetTotalByLeftID(covID);
        }


        /// <summary>
        /// ALE 1.2
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxCSDivMatAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxCSDivMatAmount);
        }

        /// <summary>
        /// ALE 1.2 A component of the sales tax that does not include sales tax on addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxCSDivMatOnAddonsAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxCSDivMatOnAddonsAmount);
        }

        /// <summary>
        /// ALE 1.2
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxCSDivMatAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxCSDivMatAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 A component of the sales tax that does not include sales tax on addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxCSDivMatOnAddonsAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxCSDivMatOnAddonsAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 Sales tax without addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxCSDivMatAmountByCov(int covID)
        {
            return _salesTaxCSDivMatAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxCSDivMatOnAddonsAmountByCov(int covID)
        {
            return _salesTaxCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2 
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxNonContSuppliedAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNonContSuppliedAmount);
        }


        /// <summary>
        /// All depreciable/taxable line items minus the 'AT' addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNCSDivMatAmount);
        }

        /// <summary>
        /// All depreciable/taxable line items minus the 'AT' addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatOnAddonsAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNCSDivMatOnAddonsAmount);
        }

        /// <summary>
        /// ALE 1.2 
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxNonContSuppliedAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNonContSuppliedAmount.GetAmountByID(covID, taxNum);
        }


        /// <summary>
        /// All depreciable/taxable line items minus the 'AT' addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNCSDivMatAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// All depreciable/taxable line items minus the 'AT' addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatOnAddonsAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxNCSDivMatOnAddonsAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxNonContSuppliedAmountByCov(int covID)
        {
            return _salesTaxNonContSuppliedAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// All depreciable/taxable line items minus the 'AT' addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatAmountByCov(int covID)
        {
            return _salesTaxNCSDivMatAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// All depreciable/taxable line items minus the 'AT' addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxNCSDivMatOnAddonsAmountByCov(int covID)
        {
            return _salesTaxNCSDivMatOnAddonsAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2 For All taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsAmount);
        }

        /// <summary>
        /// ALE 1.2 For All taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsAmountNoPWIByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsAmountNoPWI);
        }

        /// <summary>
        ///  ALE 1.2 For addons on taxes taxes from (TT taxes) only  
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsMinusNRDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsMinusNRDeprAmount);
        }

        /// <summary>
        /// ALE 1.2  For non-deductible taxes
        /// ACV Only, evaluates if is non dedbuctible in the tax doc
        /// Uses filter denotations for typical sales tax filtering
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsACVAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsACVAmount);
        }


        /// <summary>
        /// ALE 1.2 For All taxes less tax on addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 For All taxes less tax on addons on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsAmountNoPWIByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsAmountNoPWI.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 For General Taxes And Their addon on taxes        
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsMinusNRDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsMinusNRDeprAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2  For non-deductible taxes
        /// ACV Only, evaluates if is non dedbuctible in the tax doc
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsACVAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsACVAmount.GetAmountByID(covID, taxNum);
        }


        /// <summary>
        /// ALE 1.2 For All taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsAmountByCov(int covID)
        {
            return _salesTaxAddonsAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsAmountNoPWIByCov(int covID)
        {
            return _salesTaxAddonsAmountNoPWI.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2 For General Taxes And Their addon on taxes
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsMinusNRDeprAmountByCov(int covID)
        {
            return _salesTaxAddonsMinusNRDeprAmount.GetTotalByLeftID(covID);
        }
        /// <summary>
        /// ALE 1.2  For non-deductible taxes
        /// ACV Only, evaluates if is non dedbuctible in the tax doc
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsACVAmountByCov(int covID)
        {
            return _salesTaxAddonsACVAmount.GetTotalByLeftID(covID);
        }


        /// <summary>
        /// ALE 1.2
        /// Replacement Sales Tax Add'l charges 3Replacement Sales Tax on the CC (IRS Child) coverage on Addl Charges and O&P taxable limited to depreciation percent = 0 or NA
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsRecDeprAmount);
        }

        /// <summary>
        /// ALE 1.2Replacement Sales Tax Add'l charges 
        /// Replacement Sales Tax on the CC (IRS Child) coverage on Addl Charges and O&P taxable limited to depreciation percent = 0 or NA
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsNonRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsNonRecDeprAmount);
        }

        /// <summary>
        /// ALE 1.2 For addons on taxes on line items with depreciation percent > 0 and <> NA
        /// ALE NOTE:  The actual depreciation guideline would read.  
        /// Depreciation percent = not (0 or NA) ie Depreciation Percent = <>0 and <>NA.
        /// Where pascal is allowed ie here we have chosen to show code, the proper spreciation would be NoR                  
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxAddonsDeprAmount);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxOnAddonsOnPWIAmount);
        }
        /// <summary>
        ///  ALE 1.2 Gets the Depreciation Sales Tax amount pertaining to a coverage for non-recoverable items on addon items only
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxOnDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxOnDeprAmount);
        }

        /// <summary>
        /// 
        /// ALE 1.2 Gets the Depreciation Sales Tax amount pertaining to a coverage for recoverable items less tax on addon to taxes on Additional Charges and O&P only
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxOnRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxOnRecDeprAmount);
        }

        /// <summary>
        /// ALE 1.2 Same as ALE1.1 does not include Addon Taxes denoted 'AT'
        /// Gets the Depreciation Sales Tax amount pertaining to a coverage for non-recoverable items less tax on addon to taxes on Additional Charges and O&P only        
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxOnNonRecDeprAmountByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxOnNRecDeprAmount);
        }

        /// <summary>
        /// ALE 1.2 For addons on taxes on line items with depreciation percent = 0 or NA
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxAddonsRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsNonRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsNonRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxAddonsDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxOnAddonsOnPWIAmount.GetAmountByID(covID, taxNum);
        }



        /// <summary>
        /// ALE 1.2 Gets the Depreciation Sales Tax amount pertaining to a coverage for non-recoverable items on addon items only
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxOnDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxOnDeprAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 Gets the Depreciation Sales Tax amount pertaining to a coverage for recoverable items on addon items only
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxOnRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxOnRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        /// <summary>
        /// ALE 1.2 Gets the Depreciation Sales Tax amount pertaining to a coverage for non-recoverable items on addon items only
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="taxNum"></param>
        /// <returns></returns>
        public double GetSalesTaxOnNonRecDeprAmountByCovByTax(int covID, int taxNum)
        {
            return _salesTaxOnNRecDeprAmount.GetAmountByID(covID, taxNum);
        }

        public double GetSalesTaxAddonsRecDeprAmountByCov(int covID)
        {
            return _salesTaxAddonsRecDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsNonRecDeprAmountByCov(int covID)
        {
            return _salesTaxAddonsNonRecDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxAddonsDeprAmountByCov(int covID)
        {
            return _salesTaxAddonsDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountByCov(int covID)
        {
            return _salesTaxOnAddonsOnPWIAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxOnDeprAmountByCov(int covID)
        {
            return _salesTaxOnDeprAmount.GetTotalByLeftID(covID);
        }
        /// <summary>
        /// ALE 1.2 Gets the Depreciation Sales Tax amount pertaining to a coverage for recoverable items less tax on addon to taxes on Additional Charges and O&P only
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxOnRecDeprAmountByCov(int covID)
        {
            return _salesTaxOnRecDeprAmount.GetTotalByLeftID(covID);
        }

        /// <summary>
        /// ALE 1.2 Same as ALE1.1 does not include Addon Taxes denoted 'AT'
        /// Gets the Depreciation Sales Tax amount pertaining to a coverage for non-recoverable items less tax on addon to taxes on Additional Charges and O&P only        
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetSalesTaxOnNonRecDeprAmountByCov(int covID)
        {
            return _salesTaxOnNRecDeprAmount.GetTotalByLeftID(covID);
        }

        public double GetSalesTaxLineItemBaseByCovByFilter(int covID, string filter)
        {
            // Uses the same filter rules as the amount getters, so base figures are also rounded
            // per coverage and tax before summing.
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxLineItemBase);
        }

        public double GetSalesTaxSubtotalBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalBase);
        }

        public double GetSalesTaxSubtotalPWIBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalPWIBase);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxSubtotalNoPwiNoPfBase);
        }


        public double GetSalesTaxBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxBase);
        }

        public double GetSalesTaxNoPwiBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxNoPwiBase);
        }

        public double GetSalesTaxPWIBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxPWIBase);
        }

        /// <summary>
        /// These are taxes without Perms and Fees or BSC
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public double GetSalesTaxBaseNoPwiNoPfByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxBaseNoPwiNoPf);
        }

        public double GetSalesTaxPfBaseByCovByFilter(int covID, string filter)
        {
            return GetSalesTaxValueByCovByFilter(filter, covID, _salesTaxPfBase);
        }
    }
}
