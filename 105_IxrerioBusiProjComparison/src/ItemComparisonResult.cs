/*
 * Records how an item on one side of a comparison lines up with an item on the other, and collects
 * such records in a list that can search and total them. Each record carries both items' IDs,
 * ItemAct strings and coverage indexes, per-field difference flags, and four ItemComparisonPair
 * sets (base amounts, sales taxes and two add-on sets) whose Amounts1 belongs to the first item
 * and Amounts2 to the second. The list scans its entries to find a record by either side's ID and
 * ItemAct, to report whether any Rcv total changed, and to sum the pairs across items, optionally
 * skipping items whose amounts match. A zero ID marks a missing side, which GetComparisonType
 * reads as an added or removed item.
 */
using System ;
using System.Collections.Generic ;

using Ixrerio.Busi.EstimateData ;
using Core.Sys ;

namespace Ixrerio.Busi.ProjComparison 
   {
    #region ItemComparisonResults class
    public class ItemComparisonResults	: List<ItemComparisonResult>
        {
        #region public GetByEst1IDAndAct method
        /// <summary>
        /// Linear scan returning the first entry in list order whose ItemID1 equals id and whose
        /// ItemAct1 equals act under ordinal, case-sensitive string comparison; on no match the out
        /// value is null and the result false.
        /// </summary>
        public bool GetByEst1IDAndAct ( int id , string act , out ItemComparisonResult retResult )
            {
            foreach ( ItemComparisonResult rslt in this )
                {
                if ( rslt.ItemID1 == id && rslt.ItemAct1 == act )
                    {
                    retResult = rslt ;
                    return true ;
                    }
                }
            retResult = null ;
            return false ;
            }
        #endregion

        #region public GetByEst2IDAndAct method
        /// <summary>
        /// Same search against the second side's ItemID2 and ItemAct2.
        /// </summary>
        public bool GetByEst2IDAndAct ( int id , string act , out ItemComparisonResult retResult )
            {
            foreach ( ItemComparisonResult rslt in this )
                {
                if ( rslt.ItemID2 == id && rslt.ItemAct2 == act )
                    {
                    retResult = rslt ;
                    return true ;
                    }
                }
            retResult = null ;
            return false ;
            }
        #endregion

        #region public totals methods
        /// <summary>
        /// Starts from an empty pair and adds each selected item's BaseAmounts; with
        /// excludeIdenticalItems set, an item is skipped when BaseAmountsIdentical holds, a test on
        /// base Rcv and RecDeprec only. An empty list gives an empty pair.
        /// </summary>
        public ItemComparisonPair GetTotalBaseAmounts ( bool excludeIdenticalItems )
            {
            ItemComparisonPair ret = new ItemComparisonPair ( ) ;
            foreach ( ItemComparisonResult comp in this )
                {
                if ( !excludeIdenticalItems || !comp.BaseAmountsIdentical )
                    {
                    ret = ret + comp.BaseAmounts ;
                    }
                }
            return ret ;
            }
        /// <summary>
        /// Here and in both add-on totals the skip test is RcvTotalsIdentical, not
        /// BaseAmountsIdentical, so one item can be skipped for base amounts yet counted here, or
        /// the reverse.
        /// </summary>
        public ItemComparisonPair GetTotalSalesTaxes ( bool excludeIdenticalItems )
            {
            ItemComparisonPair ret = new ItemComparisonPair ( ) ;
            foreach ( ItemComparisonResult comp in this )
                {
                if ( !excludeIdenticalItems || !comp.RcvTotalsIdentical )
                    {
                    ret = ret + comp.SalesTaxes ;
                    }
                }
            return ret ;
            }
        public ItemComparisonPair GetTotalAddons1 ( bool excludeIdenticalItems )
            {
            ItemComparisonPair ret = new ItemComparisonPair ( ) ;
            foreach ( ItemComparisonResult comp in this )
                {
                if ( !excludeIdenticalItems || !comp.RcvTotalsIdentical )
                    {
                    ret = ret + comp.Addons1 ;
                    }
                }
            return ret ;
            }
        public ItemComparisonPair GetTotalAddons2 ( bool excludeIdenticalItems )
            {
            ItemComparisonPair ret = new ItemComparisonPair ( ) ;
            foreach ( ItemComparisonResult comp in this )
                {
                if ( !excludeIdenticalItems || !comp.RcvTotalsIdentical )
                    {
                    ret = ret + comp.Addons2 ;
                    }
                }
            return ret ;
            }
        /// <summary>
        /// Makes four separate passes over the list and sums their pairs; because the tests differ,
        /// an item may count in some of the four totals and not others.
        /// </summary>
        public ItemComparisonPair GetGrandTotals ( bool excludeIdentialItems )
            {
            return GetTotalBaseAmounts ( excludeIdentialItems ) + GetTotalSalesTaxes ( excludeIdentialItems ) + GetTotalAddons1 ( excludeIdentialItems ) + GetTotalAddons2 ( excludeIdentialItems ) ;
            }
        #endregion

        #region public HasDifferences method
        /// <summary>
        /// True as soon as one item's full Rcv totals differ; an empty list gives false. Field
        /// flags and RecDeprec or Acv changes are not considered, unlike the per-item
        /// HasDifferences.
        /// </summary>
        public bool HasDifferences ( )
            {
            foreach ( ItemComparisonResult comp in this )
                {
                if ( !comp.RcvTotalsIdentical )
                    {
                    return true ;
                    }
                }
            return false ;
            }
        #endregion
        }
    #endregion

    #region ItemComparisonResult class
    [ClassCertified ( NoMonetaryCalculations = false ) ]
    public class ItemComparisonResult
        {
        #region constructor
        /// <summary>
        /// Each pair starts empty and both ItemAct strings empty, so totals and lookups can run on
        /// a new record; Category, EPC1, EPC2, EPD1 and EPD2 stay null.
        /// </summary>
        public ItemComparisonResult ( )
            {
            ItemAct1 = string.Empty ;
            ItemAct2 = string.Empty ;
            Addons2 = new ItemComparisonPair ( ) ;
            Addons1 = new ItemComparisonPair ( ) ;
            SalesTaxes = new ItemComparisonPair ( ) ;
            BaseAmounts = new ItemComparisonPair ( ) ;
            }
        #endregion

        #region public properties
        /// <summary>
        /// An ID of 0 marks a missing item on that side; see GetComparisonType.
        /// </summary>
        public int ItemID1 { get ; set ; }
        public string ItemAct1 { get ; set ; }
        public int ItemCovIndex1 { get ; set ; }

        public int ItemID2 { get ; set ; }
        public string ItemAct2 { get ; set ; }
        public int ItemCovIndex2 { get ; set ; }

        public double Confidence { get ; set ; }

        public bool CategoryDifferent { get ; set ; }
        public string Category { get ; set ; }
        public bool SelectorDifferent { get ; set ; }
        public bool ActivityDifferent { get ; set ; }
        public bool DescriptionDifferent { get ; set ; }
        public bool UnitCodeDifferent { get ; set ; }
        public bool CalcDifferent { get ; set ; }
        public bool QtyDifferent { get ; set ; }
        public bool UnitPriceDifferent { get ; set ; }
        public bool ApplyAddonsDifferent { get ; set ; }
        public bool TaxableDifferent { get ; set ; }

        public ProjExtendedPriceCalculator EPC1 { get ; set ; }
        public ProjExtendedPriceCalculator EPC2 { get ; set ; }

        public ProjExtendedPriceData EPD1 { get ; internal set ; }
        public ProjExtendedPriceData EPD2 { get ; internal set ; }

        public ItemComparisonPair BaseAmounts { get ; internal set ; }
        public ItemComparisonPair SalesTaxes { get ; internal set ; }
        public ItemComparisonPair Addons1 { get ; internal set ; }
        public ItemComparisonPair Addons2 { get ; internal set ; }

        /// <summary>
        /// RCV1 and RCV2 read only the base amounts, whereas RcvTotal1 and RcvTotal2 below also add
        /// sales taxes and both add-on sets.
        /// </summary>
        public Double RCV1
            {
            get
                {
                return BaseAmounts.Amounts1.RcvTotal ;
                }
            }
        public Double RCV2
            {
            get
                {
                return BaseAmounts.Amounts2.RcvTotal ;
                }
            }
        /// <summary>
        /// Example: base 100, tax 8 and add-ons 10 and 5 on side one give 123.
        /// </summary>
        public double RcvTotal1
            {
            get
                {
                return BaseAmounts.Amounts1.RcvTotal + SalesTaxes.Amounts1.RcvTotal + Addons1.Amounts1.RcvTotal + Addons2.Amounts1.RcvTotal ;
                }
            }
        public double RcvTotal2
            {
            get
                {
                return BaseAmounts.Amounts2.RcvTotal + SalesTaxes.Amounts2.RcvTotal + Addons1.Amounts2.RcvTotal + Addons2.Amounts2.RcvTotal ;
                }
            }
        /// <summary>
        /// RecDeprec1, RecDeprec2, ACV1 and ACV2 likewise read base amounts only.
        /// </summary>
        public Double RecDeprec1
            {
            get
                {
                return BaseAmounts.Amounts1.RecDeprecTotal ;
                }
            }
        public Double RecDeprec2
            {
            get
                {
                return BaseAmounts.Amounts2.RecDeprecTotal ;
                }
            }
        public Double ACV1
            {
            get
                {
                return BaseAmounts.Amounts1.AcvTotal ;
                }
            }
        public Double ACV2
            {
            get
                {
                return BaseAmounts.Amounts2.AcvTotal ;
                }
            }
        public ItemACVDiffReasons AcvDiffReasons
            {
            get
                {
                return _acvDiffReasons ;
                }
            set
                {
                _acvDiffReasons = value ;
                }
            }
        public ItemACVDiffReasons AcvDiffDefaultReason
            {
            get
                {
                return _acvDiffDefaultReason ;
                }
            set
                {
                _acvDiffDefaultReason = value ;
                }
            }
        #endregion

        #region public diff reports
        /// <summary>
        /// Compares base RecDeprec and Rcv with SysMath.CompareDoubles; base Acv is not part of the
        /// test.
        /// </summary>
        public Boolean BaseAmountsIdentical
            {
            get
                {
                return ( ( SysMath.CompareDoubles ( RecDeprec1 , RecDeprec2 ) == 0 ) && ( SysMath.CompareDoubles ( RCV1 , RCV2 ) == 0 ) ) ;
                }
            }
        /// <summary>
        /// Compares the four-set sums, so a change in tax or add-ons alone makes this false even
        /// while BaseAmountsIdentical is true.
        /// </summary>
        public Boolean RcvTotalsIdentical
            {
            get
                {
                return ( SysMath.CompareDoubles ( RcvTotal1 , RcvTotal2 ) == 0 ) ;
                }
            }
        #endregion

        #region public ResetAmounts method
        /// <summary>
        /// Drops the calculators and price data and replaces the four pairs with empty ones; IDs,
        /// ItemAct strings, difference flags and Acv reasons are kept.
        /// </summary>
        public void ResetAmounts()
            {
            EPC1 = null ;
            EPD1 = null ;
            EPC2 = null ;
            EPD2 = null ;
            BaseAmounts = new ItemComparisonPair() ;
            SalesTaxes = new ItemComparisonPair() ;
            Addons1 = new ItemComparisonPair() ;
            Addons2 = new ItemComparisonPair() ;
            }
        #endregion

        #region public GetTotalAmounts method
        /// <summary>
        /// Chains ItemComparisonPair's + operator into a new pair; none of the four stored pairs is
        /// reassigned.
        /// </summary>
        public ItemComparisonPair GetTotalAmounts ( )
            {
            return BaseAmounts + SalesTaxes + Addons1 + Addons2 ;
            }
        #endregion

        #region public GetComparisonType method
        /// <summary>
        /// ID1 0 with ID2 positive, such as 0 and 7, gives Added; ID1 positive with ID2 0 gives
        /// Removed. Every other case is Matched, including both IDs 0 or either ID negative.
        /// </summary>
        public ComparisonType GetComparisonType( )
            {
            if ( ItemID1 == 0 && ItemID2 > 0 )
                return ComparisonType.Added ;
            else if ( ItemID1 > 0 && ItemID2 == 0 )
                return ComparisonType.Removed ;
            else
                return ComparisonType.Matched ;
            }
        #endregion

        #region public HasDifferences method
        /// <summary>
        /// Sets all ten field flags that HasDifferences reads; amounts are untouched.
        /// </summary>
        public void SetAllDifferencesTrue()
            {
            CategoryDifferent = true ;
            SelectorDifferent = true ;
            ActivityDifferent = true ;
            DescriptionDifferent = true ;
            CalcDifferent = true ;
            QtyDifferent = true ;
            UnitCodeDifferent = true ;
            UnitPriceDifferent = true ;
            ApplyAddonsDifferent = true ;
            TaxableDifferent = true;
            }
        /// <summary>
        /// True when any field flag is set or base Rcv or RecDeprec differ; with every flag clear,
        /// a change only in taxes, add-ons or base Acv leaves it false.
        /// </summary>
        public bool HasDifferences ( )
            {
            return (
                    CategoryDifferent 
                    || SelectorDifferent 
                    || ActivityDifferent 
                    || DescriptionDifferent 
                    || CalcDifferent 
                    || QtyDifferent 
                    || UnitCodeDifferent 
                    || UnitPriceDifferent 
                    || ApplyAddonsDifferent
                    || TaxableDifferent
                    || !BaseAmountsIdentical
                   ) ;
            }
        #endregion
        #region private member fields
        /// <summary>
        /// Backing fields for AcvDiffReasons and AcvDiffDefaultReason; only those setters assign
        /// them, so they hold the type's default value until set.
        /// </summary>
        private ItemACVDiffReasons _acvDiffReasons ;
        private ItemACVDiffReasons _acvDiffDefaultReason ;
        #endregion
        }
    #endregion
    }
