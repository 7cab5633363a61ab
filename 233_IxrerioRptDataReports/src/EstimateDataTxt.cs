/*
 * Builds an XML estimate data report for one estimate and writes it to a file. Run creates an
 * instance and calls Process. Process accumulates project amounts through ProjAB with every
 * coverage included. It then fills one CoverageNumbers per used coverage, and WriteToXML assembles
 * the document from these. The document holds the header attributes, any sketch groups and change
 * history, one Coverage element per coverage (with line-item comparison against the checkpoint
 * price list and sublimit overages), Items and Minimums depreciation breakdowns, and an optional
 * Discount section. Every step reads the same _estData, cast to ProjectDoc, and the same
 * ProjAmounts, whose Settings FillCoverageNumbers narrows to one coverage for a while and then
 * widens again.
 */
namespace Ixrerio.Rpt.DataReports
{
/*---------------------------------------------------------------------------------
 * class DataReports.EstimateDataTxt
 *
 * object used to report Estimate Data Report information
 * ---------------------------------------------------------------------------------
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Core.Sys;
using ScaledXML = Core.Sys.ScaledXML;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Rpt.ProjAB;
using ValueType = Ixrerio.Busi.ProjAccum.ValueType;

public class EstimateDataTxt
{
  // Keep these First because they are class initialization order dependent
  private const string VALUE_XMLNS        = @"http://vendor.example/EstimateDataReport.xsd";

  // ELEMENTS
  private static readonly XMLTag ELE_ESTIMATE_DATA_REPORT = XMLTagStrings.GetTag( "EstimateDataReport" );
  /// <summary>
  /// Each tag is resolved once through XMLTagStrings during static initialization. The elements and
  /// attributes below reuse these instances instead of looking up strings per write.
  /// </summary>
  private static readonly XMLTag ATTR_XMLNS               = XMLTagStrings.GetTag( "xmlns" );
  private static readonly XMLTag ELE_COVERAGE             = XMLTagStrings.GetTag( "Coverage" );
  private static readonly XMLTag ELE_SUBLIMIT             = XMLTagStrings.GetTag( "Sublimit" );
  private static readonly XMLTag ELE_ITEMS                = XMLTagStrings.GetTag( "Items" );
  private static readonly XMLTag ELE_ITEM                 = XMLTagStrings.GetTag( "Item" );
  private static readonly XMLTag ELE_LAB_MINS             = XMLTagStrings.GetTag( "Minimums" );
  private static readonly XMLTag ELE_LAB_MIN              = XMLTagStrings.GetTag( "Minimum" );
  private static readonly XMLTag ELE_DISCOUNT             = XMLTagStrings.GetTag( "Discount" );
  private static readonly XMLTag ELE_CATEGORY             = XMLTagStrings.GetTag( "Category" );
  private static readonly XMLTag ELE_RECOV_DEPR           = XMLTagStrings.GetTag( "RecovDepr" );
  private static readonly XMLTag ELE_NON_RECOV_DEPR       = XMLTagStrings.GetTag( "NonRecovDepr" );

  // ATTRIBUTES
  private static readonly XMLTag ATTR_NAME                     = XMLTagStrings.GetTag( "Name" );
  private static readonly XMLTag ATTR_TYPE                     = XMLTagStrings.GetTag( "type" );
  private static readonly XMLTag ATTR_INDEX                    = XMLTagStrings.GetTag( "Index" );
  private static readonly XMLTag ATTR_APPLY_TO_RC              = XMLTagStrings.GetTag( "applyToRC" );
  private static readonly XMLTag ATTR_RCV                      = XMLTagStrings.GetTag( "RCV" );
  private static readonly XMLTag ATTR_NET_CLAIM                = XMLTagStrings.GetTag( "NetClaim" );
  private static readonly XMLTag ATTR_OVERHEAD                 = XMLTagStrings.GetTag( "Overhead" );
  private static readonly XMLTag ATTR_PROFIT                   = XMLTagStrings.GetTag( "Profit" );
  private static readonly XMLTag ATTR_MINIMUM_ADJUSTMENT       = XMLTagStrings.GetTag( "MinimumAdjustment" );
  private static readonly XMLTag ATTR_TAX                      = XMLTagStrings.GetTag( "Tax" );
  private static readonly XMLTag ATTR_DEDUCTIBLE               = XMLTagStrings.GetTag( "Deductible" );
  private static readonly XMLTag ATTR_LINE_ITEM_TOTAL          = XMLTagStrings.GetTag( "LineItemTotal" );
  private static readonly XMLTag ATTR_SALVAGE_RETENTION        = XMLTagStrings.GetTag( "SalvageRetention" );
  private static readonly XMLTag ATTR_SALVAGE_INSURED          = XMLTagStrings.GetTag( "SalvageInsured" );
  private static readonly XMLTag ATTR_SALVAGE_SALVOR           = XMLTagStrings.GetTag( "SalvageSalvor" );
  private static readonly XMLTag ATTR_TYPE_OF_LOSS_VALUE1      = XMLTagStrings.GetTag( "TypeOfLossValue1" );

  private static readonly XMLTag ATTR_HOME_OWNER_TOTAL         = XMLTagStrings.GetTag( "homeOwnerTotal" );
  private static readonly XMLTag ATTR_CONTRACTOR_TOTAL         = XMLTagStrings.GetTag( "contractorTotal" );
  
  private static readonly XMLTag ATTR_SF_NET_ACV               = XMLTagStrings.GetTag( "SFNetACV" );
  private static readonly XMLTag ATTR_SF_TOTAL_CLAIM           = XMLTagStrings.GetTag( "SFTotalClaim" );
  private static readonly XMLTag ATTR_SF_NET_OVERHEAD          = XMLTagStrings.GetTag( "SFNetOverHead" );
  private static readonly XMLTag ATTR_SF_NET_PROFIT            = XMLTagStrings.GetTag( "SFNetProfit" );
  private static readonly XMLTag ATTR_SF_LIN_DEP_NO_OP         = XMLTagStrings.GetTag( "SFLinDepNoOP" );
  private static readonly XMLTag ATTR_SF_NON_RECOV_LIN_DEP_NO_OP  = XMLTagStrings.GetTag( "SFNonRecovLinDepNoOP" );
    
  private static readonly XMLTag ATTR_ESTIMATE_AGREED_PRICE    = XMLTagStrings.GetTag( "EstimateAgreedPrice" );
  private static readonly XMLTag ATTR_TOTAL_DEVIATION          = XMLTagStrings.GetTag( "TotalDeviation" );
  private static readonly XMLTag ATTR_LINE_ITEM_COUNT          = XMLTagStrings.GetTag( "LineItemCount" );
  private static readonly XMLTag ATTR_VARIANT_ITEM_COUNT       = XMLTagStrings.GetTag( "VariantItemCount" );
  private static readonly XMLTag ATTR_CONTRACTOR_AGREED_PRICE  = XMLTagStrings.GetTag( "ContractorAgreedPrice" );
  private static readonly XMLTag ATTR_VARIANT_PLITEMS          = XMLTagStrings.GetTag( "VariantPLItems" );
  private static readonly XMLTag ATTR_PLITEM_DEVIATION         = XMLTagStrings.GetTag( "PLItemDeviation" );
  private static readonly XMLTag ATTR_DEVIATION                = XMLTagStrings.GetTag( "Deviation" );
  private static readonly XMLTag ATTR_COR_MIT_PRECLEANING      = XMLTagStrings.GetTag( "CorMitPreCleaning" );
  private static readonly XMLTag ATTR_COR_MIT_CLEANING         = XMLTagStrings.GetTag( "CorMitCleaning" );
  private static readonly XMLTag ATTR_COR_MIT_REPL_COST        = XMLTagStrings.GetTag( "CorMitReplCost" );
  private static readonly XMLTag ATTR_COR_MIT_REPL_VALUE       = XMLTagStrings.GetTag( "CorMitReplValue" );
  private static readonly XMLTag ATTR_COR_MIT_CLNING_ITM_TOTAL = XMLTagStrings.GetTag( "CorMitClningItmTotal" );
  private static readonly XMLTag ATTR_TYPE_OF_LOSS             = XMLTagStrings.GetTag( "TypeOfLoss" );
  private static readonly XMLTag ATTR_VERSION                  = XMLTagStrings.GetTag( "Version" );
  private static readonly XMLTag ATTR_PROFILE_CODE             = XMLTagStrings.GetTag( "ProfileCode" );
  private static readonly XMLTag ATTR_FILE_NUMBER              = XMLTagStrings.GetTag( "FileNumber" );
  private static readonly XMLTag ATTR_CLAIM_NUMBER             = XMLTagStrings.GetTag( "ClaimNumber" );
  private static readonly XMLTag ATTR_POLICY_NUMBER            = XMLTagStrings.GetTag( "PolicyNumber" );
  private static readonly XMLTag ATTR_OVERALL_DEDECTIBLE       = XMLTagStrings.GetTag( "OverallDeductible" );
  private static readonly XMLTag ATTR_CORRECTED_COUNT          = XMLTagStrings.GetTag( "CorrectedCount" );  

  private static readonly XMLTag ATTR_DATE_ASSIGNED            = XMLTagStrings.GetTag( "DateAssigned" );
  private static readonly XMLTag ATTR_DATE_RECEIVED            = XMLTagStrings.GetTag( "DateReceived" );
  private static readonly XMLTag ATTR_DATE_CONTACTED           = XMLTagStrings.GetTag( "DateContacted" );
  private static readonly XMLTag ATTR_DATE_INSPECTED           = XMLTagStrings.GetTag( "DateInspected" );
  private static readonly XMLTag ATTR_DATE_COMPLETED           = XMLTagStrings.GetTag( "DateCompleted" );  
  private static readonly XMLTag ATTR_LAST_MODIFIED            = XMLTagStrings.GetTag( "LastModified" );
  private static readonly XMLTag ATTR_DATE_ENTERED             = XMLTagStrings.GetTag( "DateEntered" );    
  private static readonly XMLTag ATTR_DATE_OF_LOSS             = XMLTagStrings.GetTag( "DateOfLoss" );
  private static readonly XMLTag ATTR_ADJUSTER                 = XMLTagStrings.GetTag( "Adjuster" );
  private static readonly XMLTag ATTR_CONTRACTOR               = XMLTagStrings.GetTag( "Contractor" );
  private static readonly XMLTag ATTR_ESTIMATOR                = XMLTagStrings.GetTag( "Estimator" );

  private static readonly XMLTag ATTR_PRICELIST                = XMLTagStrings.GetTag( "PriceList" ); 
  private static readonly XMLTag ATTR_SUBLIMIT_ID              = XMLTagStrings.GetTag( "SublimitID" );
  private static readonly XMLTag ATTR_SINGLE_LIMIT             = XMLTagStrings.GetTag( "SingleLimit" );
  private static readonly XMLTag ATTR_AGG_LIMIT                = XMLTagStrings.GetTag( "AggLimit" );
  private static readonly XMLTag ATTR_OVERAGE                  = XMLTagStrings.GetTag( "Overage" );
  private static readonly XMLTag ATTR_SINGLE_ITEM_OVERAGE      = XMLTagStrings.GetTag( "SingleItemOverage" );
  private static readonly XMLTag ATTR_ITEM_ID                  = XMLTagStrings.GetTag( "ItemID" );
  private static readonly XMLTag ATTR_LAB_MIN_ID               = XMLTagStrings.GetTag( "MinID" );
  private static readonly XMLTag ATTR_TOTAL                    = XMLTagStrings.GetTag( "Total" );
  private static readonly XMLTag ATTR_TOTAL_NORMAL             = XMLTagStrings.GetTag( "TotalNormal" );
  private static readonly XMLTag ATTR_O_AND_P                  = XMLTagStrings.GetTag( "OandP" );
  private static readonly XMLTag ATTR_O_AND_P_NORMAL           = XMLTagStrings.GetTag( "OandPNormal" );
  private static readonly XMLTag ATTR_SALES_TAX                = XMLTagStrings.GetTag( "SalesTax" );
  private static readonly XMLTag ATTR_SALES_TAX_NORMAL         = XMLTagStrings.GetTag( "SalesTaxNormal" );
  private static readonly XMLTag ATTR_CODE                     = XMLTagStrings.GetTag( "Code" );
  private static readonly XMLTag ATTR_DISCOUNT                 = XMLTagStrings.GetTag( "Discount" );
  private static readonly XMLTag ATTR_NORMAL                   = XMLTagStrings.GetTag( "Normal" );
  private static readonly XMLTag ATTR_MATERIAL                 = XMLTagStrings.GetTag( "Material" );
  private static readonly XMLTag ATTR_NON_MATERIAL             = XMLTagStrings.GetTag( "NonMaterial" );
  private static readonly XMLTag ATTR_REMOVAL_MATERIAL         = XMLTagStrings.GetTag( "RemovalMaterial" );
  private static readonly XMLTag ATTR_REMOVAL_NON_MATERIAL     = XMLTagStrings.GetTag( "RemovalNonMaterial" );
  private static readonly XMLTag ATTR_REMOVAL                  = XMLTagStrings.GetTag( "Removal" );   
  private static readonly XMLTag ATTR_ADDONS                   = XMLTagStrings.GetTag( "Addons" );

  /// <summary>
  /// Price list that line items are checked against. It may be null, and then no item is ever found
  /// in it, so every accumulating item counts as a non-price-list variant.
  /// </summary>
  readonly PriceList _checkPointPL;

  /// <summary>
  /// Cast to ProjectDoc in almost every method, so the object passed in must be a ProjectDoc or
  /// those casts throw InvalidCastException.
  /// </summary>
  [NotNull] readonly EstData _estData;
  /*------------------------------------------------------------------------------
   * private EstimateDataTxt
   *
   * Create an instance of this object
   *
   * <param name="estData">estimate data the report is built from</param>
   * <param name="checkPointPL">price list the line items are compared against</param>
   */
  private EstimateDataTxt ( [NotNull] EstData estData, PriceList checkPointPL)
  {
    _checkPointPL= checkPointPL;
    _estData = estData;
  }

  /// <summary>
  /// Per-coverage bag of figures, mostly rounded to 2 places. FillCoverageNumbers fills it and
  /// WriteCoverageToXML reads it. Fields that are never assigned stay 0.0; the S&amp;F fields, for
  /// example, are only set when the profile code is "2T".
  /// </summary>
  private class CoverageNumbers
  {
    public int _covID;
    public bool _applyToRC;
    public double _rcvWithPFAndAddonsTotal;
    public double _netClaimTotal;
    public double _addons1Total;
    public double _addons2Total;
    public double _bsc;
    public double _labMins;
    public double _taxTotal;
    public double _deductTotal;
    public double _recoverableDeprec;
    public double _nonRecoverableDeprec;
    public double _itemTotal;
    // Additional fields to support client request for EDR.
    public double _permitTotal;
    public double _modSalvRet;
    public double _acv;

    // Additional values to support S&F
    public double _sfAcvTotal;
    public double _sfAmtIfIncurred;
    public double _sfRecoverableAddons1;
    public double _sfRecoverableAddons2;
    public double _sfTotalDeprec;
    public double _sfNonRecDepr;

    // Additional fields to support client request for EDR
    public double _homeownerTotal;
    public double _contractorTotal;

    // Added Corrosion Mitigation fields
    public double _corMitPreCleaning;
    public double _corMitCleaning;
    public double _corMitReplCost;
    public double _corMitReplValue;
    public double _corMitCleaningItemTotal;    
  }

  /// <summary>
  /// Copies per-coverage totals for cn._covID from projAmounts.ReportTots into cn. This requires
  /// cn._covID to be set first and the amounts to be accumulated already. As a side effect it
  /// leaves projAmounts.Settings with AllCoverages true and Coverages replaced by a filter for this
  /// coverage only.
  /// </summary>
  private void FillCoverageNumbers( [NotNull] ProjAmounts projAmounts, [NotNull] CoverageNumbers cn )
  {
    ReportTotals rptTots = projAmounts.ReportTots;
    int covID = cn._covID;
    cn._applyToRC = rptTots.GetCoverageApplyTo( covID ) == CovApplyTo.RCV;
    // Line items are reported without labor minimums: an item total of 1050 with 50 of minimums
    // gives 1000.
    cn._itemTotal = SysMath.Round( rptTots.GetItemTotalByCov( covID )-rptTots.GetLaborMinimumsByCov( covID ), 2 );
    cn._bsc = SysMath.Round( rptTots.GetBSCByCov( covID ), 2 );
    cn._labMins = SysMath.Round( rptTots.GetLaborMinimumsByCov( covID ), 2 );
    cn._taxTotal = SysMath.Round( rptTots.GetSalesTaxAmountByCov( covID ), 2 );
    cn._addons1Total = SysMath.Round( rptTots.GetAddons1WithPermitAndFeesAmountByCov( covID ), 2 );
    cn._addons2Total = SysMath.Round( rptTots.GetAddons2WithPermitAndFeesAmountByCov( covID ), 2 );
    cn._rcvWithPFAndAddonsTotal = SysMath.Round( rptTots.GetRCVWithPFAndAddonsByCov( covID ), 2 );
    cn._homeownerTotal = SysMath.Round( rptTots.GetHomeownerTotalByCov( covID ), 2 );
    cn._contractorTotal = SysMath.Round( rptTots.GetContractorTotalByCov( covID ), 2 );
    cn._recoverableDeprec = SysMath.Round( rptTots.GetRecoverableDeprecWithAddonsByCov( covID ), 2 );
    cn._nonRecoverableDeprec = SysMath.Round( rptTots.GetNonRecoverableDeprecWithAddonsByCov( covID ), 2 );
    cn._acv = SysMath.Round( rptTots.GetACVWithPFAndAddonsByCov( covID ), 2 );

    // The deductible source depends on the profile code: "2T" uses the plain deductible, every
    // other code the ACV-adjusted one.
    if ( ((ProjectDoc)_estData).Info.ProfileCode == "2T" )
    {
      cn._deductTotal = SysMath.Round( rptTots.GetDeductByCov( covID ), 2 );
    }
    else
    {
      cn._deductTotal = SysMath.Round( rptTots.GetDeductACVAdjustedByCov( covID ), 2 );
    }

    cn._permitTotal = SysMath.Round( rptTots.GetPermitAndFeesByCov( covID ), 2 );
    // Report uses the ACV adjusted version of the salvage retention.
    cn._modSalvRet = SysMath.Round( rptTots.GetSalvRetACVAdjustedByCov( covID ), 2 );
    cn._netClaimTotal = SysMath.Round( rptTots.GetNetClaimByCov( covID ), 2 );

    // A negative net claim is reported as 0.0
    if ( SysMath.CompareDoubles( cn._netClaimTotal, 0.0 ) < 0 )
    {
      cn._netClaimTotal = 0.0;
    }

    // Narrows the settings to the filter built below so that CorrosionMitigationInfo computes
    // figures for this coverage alone. AllCoverages is set back to true after those figures are
    // read, and the sums computed later depend on that.
    projAmounts.Settings.AllCoverages = false;

    CoveragePrintFilters covFilter = new CoveragePrintFilters();

    CoverageDoc covDoc;
    // If the coverage is not found, a filter entry with an empty name and Invalid types is added
    // instead, so the filter still has one entry.
    if ( ((ProjectDoc)_estData).Get( covID, out covDoc ) )
    {
      covFilter.Add( covDoc.Name, covDoc.Type, covDoc.IsAdditionalCoverage ? covDoc.AdditionalCoverageType : AdditionalCovType.None );
    }
    else
    {
      covFilter.Add( string.Empty, CovBaseType.Invalid, AdditionalCovType.Invalid );
    }

    projAmounts.Settings.Coverages = covFilter;

    // Must be created after Settings.Coverages is assigned and before AllCoverages is set back,
    // because it is built from those settings.
    CorrosionMitigationInfo corMit = new CorrosionMitigationInfo( projAmounts.Settings );
    cn._corMitPreCleaning = SysMath.Round( corMit.CorrosionCost, 2 );
    cn._corMitCleaning = SysMath.Round( corMit.CleaningCost, 2 );
    cn._corMitReplCost = SysMath.Round( corMit.ReplacementCost, 2 );
    cn._corMitReplValue = SysMath.Round( corMit.ReplacementValue, 2 );    
    cn._corMitCleaningItemTotal = SysMath.Round( projAmounts.CorrosionMitigationCleaningItemTotal, 2 );    

    projAmounts.Settings.AllCoverages = true;    

    // The S&F figures are computed only for profile "2T" and written only for that profile in
    // WriteCoverageToXML.
    if ( ((ProjectDoc)_estData).Info.ProfileCode == "2T" )
    {
      cn._sfAcvTotal = SysMath.Round( rptTots.GetNACVPNoPWIWithAddonsByCov( covID ), 2 );

      // Canadian client addresses take a separate total-if-incurred calculation.
      if (((ProjectDoc)_estData).Client.Addresses.IsCanada())
      {
        cn._sfAmtIfIncurred = SysMath.Round(rptTots.GetTAOCIIPWICanadianByCov(covID), 2);
      }
      else
      {
        cn._sfAmtIfIncurred = SysMath.Round(rptTots.GetTAOCIIPWIByCov(covID), 2);
      }
      
      // Restricts the RCV sum to this coverage with no sublimit. The same object is then reused
      // with epType switched to Profit, so the two sums differ only in price type.
      ActBDCalcSumValues sumValsForOandP = new ActBDCalcSumValues
      {
        vType = ValueType.RCV,
        epType = ExtPriceType.Overhead,
        CoveragesAndSublimits = new CoverageAndSublimitCollection( 1 ) { {covID, null}}
      };

      cn._sfRecoverableAddons1 = SysMath.Round( projAmounts.Totals.CalculateSum(sumValsForOandP), 2 );
      
      sumValsForOandP.epType = ExtPriceType.Profit;
      cn._sfRecoverableAddons2 = SysMath.Round( projAmounts.Totals.CalculateSum(sumValsForOandP), 2 );

      // These two come from ReportTots properties that take no coverage ID.
      cn._sfTotalDeprec = SysMath.Round( rptTots.TotalDeprecTotal, 2 );

      cn._sfNonRecDepr = SysMath.Round( rptTots.NonRecovererableDeprecTotal, 2 );
    }
  }



  /// <summary>
  /// Counts and totals the accumulating line items of one coverage, or of every coverage when covID
  /// is null. Each out value starts at zero and is then built up by ProcessLineItem. All seven
  /// outputs are read by WriteCoverageToXML to derive the agreed price and the deviation
  /// attributes.
  /// </summary>
  private void ProcessLineItems( int? covID, [NotNull] ProjAmounts projAmts,
                                out int lineItemCnt, out int variantItemCnt, out int nonPLItemCnt,
                                out double deviation, out double nonPLDeviation, out double lineItemTotal, out double plItemTotal)
  {
    lineItemCnt = 0;
    variantItemCnt = 0;
    nonPLItemCnt = 0;
    deviation = 0.0;
    nonPLDeviation = 0.0;
    lineItemTotal = 0.0;
    plItemTotal = 0.0;

    ItemDoc item;
    // Walks the items for summing, starting at 0. The `continue` below jumps to the while
    // condition, so a skipped item still advances to the next one.
    if ( ((ProjectDoc)_estData).GetFirstItemForSum( 0, out item ) && item != null )
    {
      do
      {
        if ( covID != null && _estData.GetCoverageID(item) != covID )
          continue;

        // lineItemCnt counts every item of the coverage, including those that ProcessLineItem then
        // ignores as non-accumulating or unresolvable.
        lineItemCnt++;
        ProcessLineItem( item, projAmts.ItemDistributedAmounts,
          ref variantItemCnt, ref nonPLItemCnt,
          ref deviation, ref nonPLDeviation, ref lineItemTotal, ref plItemTotal );
      } while ( ((ProjectDoc)_estData).GetNextItemForSum( 0, item, out item ) && item != null );
    }
  }


  /// <summary>
  /// Adds one item to the running figures. The item's base price goes to lineItemTotal. The
  /// checkpoint-price-list base goes to plItemTotal, or the item's own base when the item is not in
  /// that list. An item counts as a variant when it is missing from the price list or differs from
  /// its entry in the compared fields.
  /// </summary>
  private void ProcessLineItem( [NotNull] ItemDoc item, [NotNull] ItemDistributedAmounts itemDistAmts,
                               ref int variantItemCnt, ref int nonPLItemCnt,
                               ref double deviation, ref double nonPLDeviation,
                               ref double lineItemTotal, ref double plItemTotal )
  {
    // Items that do not accumulate, that fail to convert to a transfer item, or that have no
    // distributed amounts return without touching any counter.
    if ( !_estData.LIN_DoesItemAccumulate( item.ID ) )
    {
      return;
    }

    TransferItemDoc transferItem = TransferItemDoc.Create();
    if ( transferItem.GetFromLinObj( (ProjectDoc)_estData, item ) != ErrorStatus.Success )
    {
      return;
    }

   
    ItemDistributed lin = itemDistAmts.GetLinInfo( item.ID, transferItem.Act );
    if ( lin == null )
    {
      return;
    }

    TransferItemDoc checkPointItem = TransferItemDoc.Create();
    double qty = transferItem.Qty;
    double itemPrice = transferItem.GetExtendedPrice( transferItem.Act, qty, _estData.QuickLookup.UnitPriceDecPlaces );
    double linInfoBasePrice = lin.Base;
    // The markup is what the estimate adds above the distributed base: an extended price of 120
    // with base 100 gives a markup of 20. The same markup is taken off the price-list price below,
    // so both bases compare like with like.
    double itemMarkup = itemPrice - linInfoBasePrice;
    lineItemTotal += linInfoBasePrice;

    ErrorStatus plStat = ErrorStatus.ItemNotFound;

    if ( _checkPointPL != null )
    {
      plStat = checkPointItem.GetFromPLAsUsedInEstimate( _estData.Xm8State,(ProjectDoc)_estData, _checkPointPL, 0, transferItem.Cat, transferItem.Sel, null, 
                                                         // Transfer's flags name field groups: catalog data, the item's own fields, quantity.
                                                         ItemFlags.CatData | ItemFlags.Item | ItemFlags.Quantity );
    }

    // The lookup failed or there is no checkpoint list. The item counts as both a variant and a
    // non-price-list item. Its whole base (for example 100) is added to deviation, nonPLDeviation
    // and plItemTotal, so WriteCoverageToXML can subtract it back out of the deviation.
    if ( plStat != ErrorStatus.Success )
    {
      variantItemCnt++;
      nonPLItemCnt++;
      deviation += linInfoBasePrice;
      nonPLDeviation += linInfoBasePrice;
      plItemTotal += linInfoBasePrice;
      return;
    }

    // Continuing the example, a price-list extended price of 110 minus the markup of 20 gives a
    // price-list base of 90, and this is added to plItemTotal.
    double checkPointBasePrice = checkPointItem.GetExtendedPrice(
        transferItem.Act, qty, _estData.QuickLookup.UnitPriceDecPlaces ) - itemMarkup;
    plItemTotal += checkPointBasePrice;
    // The compared fields by Transfer's groups: item fields (code, activity, description, unit,
    // sizes), attributes (status, tax, homeowner and the like) and depreciation (recoverable).
    ItemFlags matchFlags = ItemFlags.Item | ItemFlags.Attributes | ItemFlags.Depreciation;
    // A field mismatch makes the item a variant even when the prices agree. Only a real price
    // difference adds to deviation: with base 100 against 90, deviation grows by 10.
    if ( transferItem.Match( checkPointItem, matchFlags ) != ItemFlags.MatchOK )
    {
      variantItemCnt++;
      if ( SysMath.CompareDoubles( linInfoBasePrice, checkPointBasePrice ) != 0 )
      {
        deviation += ( linInfoBasePrice - checkPointBasePrice );
      }
    }
  }


  /// <summary>
  /// Appends one Coverage element with the attributes from cn, the depreciation children, the
  /// line-item comparison figures and the sublimit children. Any coverage ID not covered by cn is
  /// looked up again through _estData and prjAmts. It runs ProcessLineItems once per coverage, so
  /// each call walks every item of the estimate.
  /// </summary>
  private void WriteCoverageToXML([NotNull] ScaledXML.Document doc, [NotNull] ScaledXML.Element parentEle, [NotNull] CoverageNumbers cn, [NotNull] ProjAmounts prjAmts)
  {
    bool sfProject = ((ProjectDoc)_estData).Info.ProfileCode == "2T";

    ScaledXML.Element covEle = doc.CreateElement( ELE_COVERAGE );
    parentEle.AppendChild( covEle );
    covEle.WriteAttributeEmptyIsSig( ATTR_NAME, _estData.GetCovNameFromID( cn._covID ) );
    covEle.WriteAttributeEmptyIsSig( ATTR_TYPE, (int)_estData.GetCoverageTypeFromID( cn._covID ) );
    covEle.WriteAttributeEmptyIsSig( ATTR_INDEX, cn._covID );
    covEle.WriteAttributeEmptyIsSig( ATTR_APPLY_TO_RC, cn._applyToRC );
    covEle.WriteAttributeEmptyIsSig( ATTR_RCV, cn._rcvWithPFAndAddonsTotal );
    covEle.WriteAttributeEmptyIsSig( ATTR_NET_CLAIM, cn._netClaimTotal );
    covEle.WriteAttributeEmptyIsSig( ATTR_OVERHEAD, cn._addons1Total );
    covEle.WriteAttributeEmptyIsSig( ATTR_PROFIT, cn._addons2Total );

    // MinimumAdjustment carries the BSC figure or the labor-minimum figure, depending on the
    // effective labor cost model. For any other model the attribute is not written.
    LCMChoice lcmChoice = _estData.GetEffectiveLaborCostModel();
    if ( lcmChoice == LCMChoice.BSC )
    {
      covEle.WriteAttributeEmptyIsSig( ATTR_MINIMUM_ADJUSTMENT, cn._bsc );
    }
    else if ( lcmChoice == LCMChoice.LaborMinimums )
    {
      covEle.WriteAttributeEmptyIsSig( ATTR_MINIMUM_ADJUSTMENT, cn._labMins );
    }
    covEle.WriteAttributeEmptyIsSig( ATTR_TAX, cn._taxTotal );
    covEle.WriteAttributeEmptyIsSig( ATTR_DEDUCTIBLE, cn._deductTotal );
    covEle.WriteAttributeEmptyIsSig( ATTR_LINE_ITEM_TOTAL, cn._itemTotal );

    // Additional fields to support client request for EDR.
    covEle.WriteAttributeEmptyIsSig( ATTR_SALVAGE_RETENTION, cn._modSalvRet );
    covEle.WriteAttributeEmptyIsSig( ATTR_SALVAGE_INSURED, SysMath.Round( prjAmts.ReportTots.GetSalvageInsuredByCov( cn._covID ), 2 ) );
    covEle.WriteAttributeEmptyIsSig( ATTR_SALVAGE_SALVOR, SysMath.Round( prjAmts.ReportTots.GetSalvageSalvorByCov( cn._covID ), 2 ) );
    covEle.WriteAttributeEmptyIsSig( ATTR_TYPE_OF_LOSS_VALUE1, cn._acv );

    // Added fields requested by PD
    covEle.WriteAttributeEmptyIsSig ( ATTR_HOME_OWNER_TOTAL, cn._homeownerTotal );
    covEle.WriteAttributeEmptyIsSig ( ATTR_CONTRACTOR_TOTAL, cn._contractorTotal );

    // Added fields requested by SnF
    if ( sfProject )
    {
      covEle.WriteAttributeEmptyIsSig( ATTR_SF_NET_ACV, cn._sfAcvTotal );
      covEle.WriteAttributeEmptyIsSig( ATTR_SF_TOTAL_CLAIM, cn._sfAmtIfIncurred );
      covEle.WriteAttributeEmptyIsSig( ATTR_SF_NET_OVERHEAD, cn._sfRecoverableAddons1 );
      covEle.WriteAttributeEmptyIsSig( ATTR_SF_NET_PROFIT, cn._sfRecoverableAddons2 );
      covEle.WriteAttributeEmptyIsSig( ATTR_SF_LIN_DEP_NO_OP, cn._sfTotalDeprec );
      covEle.WriteAttributeEmptyIsSig( ATTR_SF_NON_RECOV_LIN_DEP_NO_OP, cn._sfNonRecDepr );
    }
    // A depreciation child is added only for a non-zero total. Coverage-level breakdowns come from
    // prjAmts.Totals restricted to cn._covID, with isLineItem false.
    if ( !SysMath.IsZero( cn._recoverableDeprec ) )
    {
      covEle.AppendChild( CreateDepreciationElement( doc, prjAmts.Totals, cn._covID, cn._recoverableDeprec, true, false, prjAmts.ReportTots.TaxNumbers ) );
    }
    if ( !SysMath.IsZero( cn._nonRecoverableDeprec ) )
    {
      covEle.AppendChild( CreateDepreciationElement( doc, prjAmts.Totals, cn._covID, cn._nonRecoverableDeprec, false, false, prjAmts.ReportTots.TaxNumbers ) );
    }

    int lineItemCount, variantItemCount, nonPLItemCount;
    double deviation, nonPLDeviation, lineItemTotal, plItemTotal;

    // Rewalks the items for this coverage only, and feeds the price-list comparison attributes
    // written below.
    ProcessLineItems( cn._covID, prjAmts, out lineItemCount, out variantItemCount, out nonPLItemCount, out deviation, out nonPLDeviation, out lineItemTotal, out plItemTotal );

    // Sum the markupable items
    double estimateAgreedPrice = SysMath.Round( plItemTotal + cn._bsc + cn._labMins + cn._taxTotal + cn._addons1Total + cn._addons2Total + cn._permitTotal, 2 );
    // Sum of the price-list item total plus the coverage's BSC, minimums, tax, both addons and
    // permits. For example 1000 + 0 + 50 + 70 + 100 + 100 + 30 = 1350. Both bsc and labMins enter
    // the sum regardless of which one was written as MinimumAdjustment.
    covEle.WriteAttributeEmptyIsSig( ATTR_ESTIMATE_AGREED_PRICE, estimateAgreedPrice );

    // Reported RCV minus the agreed price: an RCV of 1400 against 1350 gives a TotalDeviation of
    // 50.
    double totalDeviation = SysMath.Round( cn._rcvWithPFAndAddonsTotal - estimateAgreedPrice, 2 );
    covEle.WriteAttributeEmptyIsSig( ATTR_TOTAL_DEVIATION, totalDeviation );

    covEle.WriteAttributeEmptyIsSig( ATTR_LINE_ITEM_COUNT, lineItemCount );
    covEle.WriteAttributeEmptyIsSig( ATTR_VARIANT_ITEM_COUNT, variantItemCount );
    // Written unrounded, unlike the agreed price.
    covEle.WriteAttributeEmptyIsSig( ATTR_CONTRACTOR_AGREED_PRICE, plItemTotal );

    // Removes the non-price-list items from the variants: 5 variants of which 2 are missing from
    // the list gives 3.
    int variantPLItems = variantItemCount - nonPLItemCount;
    covEle.WriteAttributeEmptyIsSig( ATTR_VARIANT_PLITEMS, variantPLItems );

    // Leaves only price-differing price-list items. Continuing the item examples, a deviation of
    // 110 with 100 from non-price-list items gives 10. The same value is written under both
    // PLItemDeviation and Deviation.
    double plItemDeviation = SysMath.Round( deviation - nonPLDeviation, 2 );
    covEle.WriteAttributeEmptyIsSig( ATTR_PLITEM_DEVIATION, plItemDeviation );
    covEle.WriteAttributeEmptyIsSig( ATTR_DEVIATION, plItemDeviation );

    covEle.WriteAttributeEmptyIsSig( ATTR_COR_MIT_PRECLEANING, cn._corMitPreCleaning );
    covEle.WriteAttributeEmptyIsSig( ATTR_COR_MIT_CLEANING, cn._corMitCleaning );
    covEle.WriteAttributeEmptyIsSig( ATTR_COR_MIT_REPL_COST, cn._corMitReplCost );
    covEle.WriteAttributeEmptyIsSig( ATTR_COR_MIT_REPL_VALUE, cn._corMitReplValue );

    covEle.WriteAttributeEmptyIsSig( ATTR_COR_MIT_CLNING_ITM_TOTAL, cn._corMitCleaningItemTotal );

    // The sublimit elements become children of this coverage's element, after all of its
    // attributes.
    WriteSublimitsToXML( doc, covEle, cn._covID, prjAmts );
  }


  /// <summary>
  /// Adds one Sublimit element per sublimit of the coverage, with its ID, feature name and single
  /// and aggregate limits. Nothing is added when the coverage is not found in the coverage loss
  /// info or when it has no sublimits.
  /// </summary>
  private void WriteSublimitsToXML([NotNull] ScaledXML.Document doc, [NotNull] ScaledXML.Element parent, int covID, [NotNull] ProjAmounts prjAmts)
  {
    CoverageDoc covDoc;
    if ( !((ProjectDoc)_estData).Adm.CoverageLossInfo.Coverages.GetByID( covID, out covDoc ) )
    {
      return;
    }

    LimitInfo limitInfo;
    // When the coverage has no limit info, the sublimits are still written, only without the
    // overage attributes.
    bool hasLimitInfo = prjAmts.PolicyLimitExcessInfo.GetLimitInfoByCov( covID, out limitInfo );

    SubLimitsDoc sublimits = covDoc.SubLimits;
    SubLimitDoc sublimit;
    if ( !sublimits.GetFirst( out sublimit ) )
    {
      return;
    }

    SingleAndAggLimitInfo info = default(SingleAndAggLimitInfo);
    do
    {
      ScaledXML.Element ele = doc.CreateElement( ELE_SUBLIMIT );
      parent.AppendChild( ele );

      ele.WriteAttributeEmptyIsSig( ATTR_SUBLIMIT_ID, sublimit.ID );
      ele.WriteAttributeEmptyIsSig( ATTR_NAME, sublimit.Feature );
      ele.WriteAttributeEmptyIsSig( ATTR_SINGLE_LIMIT, sublimit.SingleAmount );
      ele.WriteAttributeEmptyIsSig( ATTR_AGG_LIMIT, sublimit.AggregateAmount );
      // Overage amounts are written only when limit info for this specific sublimit exists. They
      // follow the coverage's apply-to setting, which is RCV or not.
      if ( hasLimitInfo && limitInfo.GetSublimitInfoByID( sublimit.ID, out info ) )
      {
        bool applyToRC = prjAmts.ReportTots.GetCoverageApplyTo( covDoc ) == CovApplyTo.RCV;
        ele.WriteAttributeEmptyIsSig( ATTR_OVERAGE, SysMath.Round( info.GetOverageAmount( applyToRC ), 2 ) );
        ele.WriteAttributeEmptyIsSig( ATTR_SINGLE_ITEM_OVERAGE, SysMath.Round( info.GetSingleLimitOverageAmount( applyToRC ), 2 ) );
      }
    } while ( sublimits.GetNext( ref sublimit ) );

  }


  /// <summary>
  /// Assembles the whole report document and writes it to fileName. An empty file name returns
  /// before anything is built or written. The coverage elements appear in coverageList order, and
  /// null entries are skipped.
  /// </summary>
  private void WriteToXML( [NotNull] List<CoverageNumbers> coverageList, [NotNull] string fileName, [NotNull] ProjAmounts prjAmts )
  {
    if ( fileName.Length == 0 )
    {
      return;
    }

    // Only top-level children of the sketch XML that carry this tag are copied into the report
    // head.
    XMLTag groupTag = XMLTagStrings.GetTag( "GROUP" );

    AdmDoc admDoc = ((ProjectDoc)_estData).Adm;

    ScaledXML.Document doc = new ScaledXML.Document();

    ScaledXML.Element head = doc.CreateElement( ELE_ESTIMATE_DATA_REPORT );
    doc.HeadElement = head;

    // Sketch header data goes at the head that we created above.
    if (_estData.SketchDocument != null)
    {
      // The sketch data is produced as an XML buffer and parsed into its own document. Its GROUP
      // children are then copied across with AppendChildFromOtherDoc, because elements belong to
      // the document that created them.
      ScaledXML.Document sketchDoc = new ScaledXML.Document();
      sketchDoc.ReadFromBuffer( _estData.SketchDocument.CreatbrimeRelXMLData( true, false ) );
      ScaledXML.Element sketchChild = sketchDoc.HeadElement.GetFirstChildByTag( groupTag );
      while ( sketchChild != null )
      {
        head.AppendChildFromOtherDoc( sketchChild );
        sketchChild = sketchChild.GetNextSibByTag( groupTag );
      }
    }

    head.WriteAttributeEmptyIsSig( ATTR_XMLNS, VALUE_XMLNS );
    // The version value is fixed in the code.
    head.WriteAttributeEmptyIsSig( ATTR_VERSION, "16" );
    head.WriteAttributeEmptyIsSig( ATTR_PROFILE_CODE, ((ProjectDoc)_estData).Info.ProfileCode );

    // With the compact file number feature, only FileNumber is written. Without it, the type of
    // loss, claim, policy and overall-deductible attributes are written instead.
    if ( _estData.Xm8State.IsAvailable(AvailableEnum.CompactFileNumber) )
    {
      head.WriteAttributeEmptyIsSig( ATTR_FILE_NUMBER, admDoc.FileNumber );
    }
    else
    {
      bool usClaimBehavior = _estData.Xm8State.IsAvailable( AvailableEnum.ClientSpecific_US_ClaimBehavior );
      head.WriteAttributeEmptyIsSig( ATTR_TYPE_OF_LOSS, admDoc.CoverageLossInfo.TOLCode );
      head.WriteAttributeEmptyIsSig( ATTR_CLAIM_NUMBER, usClaimBehavior );
      head.WriteAttributeEmptyIsSig( ATTR_POLICY_NUMBER, usClaimBehavior );
      // OverallDeductible is the first coverage's deductible when one deductible applies across
      // all coverages, and 0.0 otherwise.
      head.WriteAttributeEmptyIsSig( ATTR_OVERALL_DEDECTIBLE, admDoc.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI ? admDoc.CoverageLossInfo.Coverages.GetFirstDeductible() : 0.0 );
    }
 

    // CorrectedCount is written as "3" when the project has any corrections and as "2" otherwise.
    if ( ((ProjectDoc)_estData).Info.CorrectedCnt > 0 )
    {
      head.WriteAttributeEmptyIsSig( ATTR_CORRECTED_COUNT, "3" );
    }
    else
    {
      head.WriteAttributeEmptyIsSig( ATTR_CORRECTED_COUNT, "2" );
    }
    
    // The availability flags choose one date of each pair: DateAssigned or DateReceived, and
    // further down DateEntered or DateOfLoss. DateInspected is written only when its flag is on.
    if ( _estData.Xm8State.IsAvailable( AvailableEnum.ShowDateAssigned ) )
    {
      head.WriteAttribute( ATTR_DATE_ASSIGNED, admDoc.DateAssigned );
    }
    else
    {
      head.WriteAttribute( ATTR_DATE_RECEIVED, admDoc.DateReceived );
    }

    head.WriteAttribute( ATTR_DATE_CONTACTED, admDoc.DateContacted );
    
    if ( _estData.Xm8State.IsAvailable( AvailableEnum.ShowDateInspected ) )
    {
      head.WriteAttribute( ATTR_DATE_INSPECTED, admDoc.DateInspected );
    }
    
    head.WriteAttribute( ATTR_DATE_COMPLETED, admDoc.DateProjectCompleted );
    
    head.WriteAttributeEmptyIsSig( ATTR_LAST_MODIFIED, ((ProjectDoc)_estData).Info.DateTimeLastModified );

    if ( _estData.Xm8State.IsAvailable( AvailableEnum.ShowDateEntered ) )
    {
      head.WriteAttribute( ATTR_DATE_ENTERED, admDoc.DateEntered );
    }
    else
    {
      head.WriteAttribute( ATTR_DATE_OF_LOSS, admDoc.DateOfLoss );
    }

    head.WriteAttributeEmptyIsSig( ATTR_ADJUSTER, ((ProjectDoc)_estData).Contacts.ClaimRep.QuickCode );
    head.WriteAttributeEmptyIsSig( ATTR_CONTRACTOR, ((ProjectDoc)_estData).Contacts.Contractor.QuickCode );
    head.WriteAttributeEmptyIsSig( ATTR_ESTIMATOR, ((ProjectDoc)_estData).Contacts.Estimator.QuickCode );
    head.WriteAttributeEmptyIsSig( ATTR_PRICELIST, ((ProjectDoc)_estData).Prm.PriceList );

    // For Change History
    EstChangeDoc estChange;
    // Only the most recent estimate change is copied in, and only when the change-history feature
    // is on.
    if ( _estData.Xm8State.IsAvailable( AvailableEnum.EDR_ChangeHistoryNarrative ) && ((ProjectDoc)_estData).EstChanges.GetLast( out estChange ) && estChange != null )
    {
      XactDoc estChangeDoc = new XactDoc( estChange );
      head.AppendChildFromOtherDoc( estChangeDoc.GetDOM().HeadElement );
    }

    foreach ( CoverageNumbers cn in coverageList )
    {
      if ( cn != null )
      {
        WriteCoverageToXML( doc, head, cn, prjAmts );
      }
    }

    // The Items element is always created but only attached below if it received children.
    ScaledXML.Element itemsEle = doc.CreateElement( ELE_ITEMS );
    ScaledXML.Element labMinsEle = null;
    // The Minimums container exists only when the virtualizor has labor minimums. Otherwise it
    // stays null, and items referencing a labor minimum are dropped in WriteLineItemsToXML.
    if ( prjAmts.LaborMinimumVirtualizor.HasLaborMinimums )
    {
      labMinsEle = doc.CreateElement( ELE_LAB_MINS );
    }

    // Starts the recursive walk at the root group; items and minimums fill their two containers
    // across the whole tree.
    WriteLineItemsToXML( doc, itemsEle, labMinsEle, ((ProjectDoc)_estData).RootGroup, prjAmts );

    if ( itemsEle.GetChildEleCount() > 0 )
    {
      head.AppendChild( itemsEle );
    }
    if ( labMinsEle != null && labMinsEle.GetChildEleCount() > 0 )
    {
      head.AppendChild( labMinsEle );
    }

    // The discount section is added only with the discounted-items feature, and even then only
    // when the total discount is non-zero.
    if ( _estData.Xm8State.IsAvailable( AvailableEnum.DiscountedItems ) )
    {
      WriteDiscountedInfoToXML( doc, head );
    }

    // The document is written only after every element has been added, so the file reflects the
    // complete tree.
    doc.Write( fileName, false, true );
  }


  /// <summary>
  /// Walks one level of groups through the labor-minimum virtualizor. For each sibling starting at
  /// grp, it writes that group's items and then recurses into its first child, whose own siblings
  /// the nested call walks. A group rejected by CanGroupBeProcessed is skipped together with its
  /// whole subtree.
  /// </summary>
  private void WriteLineItemsToXML([NotNull] ScaledXML.Document doc, [NotNull] ScaledXML.Element itemsEle, 
                                   [CanBeNull] ScaledXML.Element labMinsEle, [NotNull] GroupingDoc grp, [NotNull] ProjAmounts prjAmts)
  {
    GroupingDoc child = null;
    do
    {
      if ( CanGroupBeProcessed( prjAmts, grp.ID ) )
      {
        WriteLineItemsToXML( doc, itemsEle, labMinsEle, grp.Items, prjAmts);
        if ( prjAmts.LaborMinimumVirtualizor.GetFirstChild( grp, out child ) && child != null )
        {
          WriteLineItemsToXML( doc, itemsEle, labMinsEle, child, prjAmts);
        }
      }
    } while ( prjAmts.LaborMinimumVirtualizor.GetNextSibling( grp, out grp ) );
  }


  /// <summary>
  /// Writes a depreciation breakdown for each real item in the group that has positive
  /// depreciation. Items with no labor-minimum reference go under Items, and items referencing a
  /// labor minimum go under Minimums. As in the item walk above, `continue` reaches the while
  /// condition, so skipped items still advance.
  /// </summary>
  private void WriteLineItemsToXML([NotNull] ScaledXML.Document doc, [NotNull] ScaledXML.Element itemsEle,
                                   [CanBeNull] ScaledXML.Element labMinsEle, [NotNull] ItemsDoc items, [NotNull] ProjAmounts prjAmts)
  {
    ItemDoc item;
    if ( !items.GetFirst( out item ) )
    {
      return;
    }

    Ixrerio.Busi.ProjAccum.Settings settings = prjAmts.Settings;
    TransferItemDoc tItem = null;
    do
    {
      // Items the virtualizor cannot turn into a transfer item, and transfer items that are not of
      // Item type, are skipped.
      if ( !prjAmts.LaborMinimumVirtualizor.GetTransferItem( item, ItemFlags.LinFill, out tItem ) )
      {
        continue;
      }

      if ( tItem.Type != Jalterel.Core.Project.TransferItemType.Item )
      {
        continue;
      }

      ItemDistributed lin = prjAmts.ItemDistributedAmounts.GetLinInfo( item.ID, tItem.Act );
      if ( lin == null )
      {
        continue;
      }

      // The item's recoverable flag selects which depreciation is reported. Zero or negative
      // depreciation writes nothing for the item.
      double depreciation = tItem.Recoverable ? lin.RecDepreciation : lin.NonRecDepreciation;
      if ( SysMath.CompareDoubles( depreciation, 0.0 ) <= 0 )
      {
        continue;
      }

      // Per-activity breakdown of this single item. CreateDepreciationElement sums it with no
      // coverage restriction, because it passes covID -1.
      ActivityBreakdown actBD = new ActivityBreakdown();
      actBD.FillFromTransferItem( settings, tItem );

      if ( tItem.RefLabMinID == 0 )
      {
        ScaledXML.Element ele = doc.CreateElement( ELE_ITEM );
        ele.WriteAttributeEmptyIsSig( ATTR_ITEM_ID, item.ID );
        ele.AppendChild( CreateDepreciationElement( doc, actBD, -1, depreciation, tItem.Recoverable, true, prjAmts.ReportTots.TaxNumbers ) );
        itemsEle.AppendChild( ele );
      }
      else if ( labMinsEle != null )
      {
        // Reached only when labMinsEle exists; otherwise a labor-minimum item is written nowhere.
        ScaledXML.Element ele = doc.CreateElement( ELE_LAB_MIN );
        ele.WriteAttributeEmptyIsSig( ATTR_LAB_MIN_ID, tItem.RefLabMinID );
        ele.AppendChild( CreateDepreciationElement( doc, actBD, -1, depreciation, tItem.Recoverable, true, prjAmts.ReportTots.TaxNumbers ) );
        labMinsEle.AppendChild( ele );
      }

    } while ( items.GetNext( ref item ) );
    
  }


  /// <summary>
  /// Builds a RecovDepr or NonRecovDepr element from a breakdown. Pass covID -1 to sum every
  /// coverage, or a non-negative ID to restrict the sums to that coverage. isLineItem chooses
  /// between undiscounted repair and the overhead-plus-profit addons, and between item sales tax
  /// and coverage tax totals. Material, non-material, addons and sales tax are rounded to 4 places;
  /// Total is deprTotal as passed in, unrounded.
  /// </summary>
  [NotNull]
  private ScaledXML.Element CreateDepreciationElement([NotNull] ScaledXML.Document doc, [NotNull] ActivityBreakdown actBD, int covID, double deprTotal, bool recoverable, bool isLineItem, IEnumerable<int> taxNums)
  {
    ScaledXML.Element ele;
    ValueType vType;
    if ( recoverable )
    {
      ele = doc.CreateElement( ELE_RECOV_DEPR );
      vType = ValueType.RecoverableDeprec;
    }
    else
    {
      ele = doc.CreateElement( ELE_NON_RECOV_DEPR );
      vType = ValueType.NonRecoverableDeprec;
    }


    // vType selects recoverable or non-recoverable depreciation, and epType is switched between
    // the sums below while the other fields stay as set here.
    ActBDCalcSumValues sumValues = new ActBDCalcSumValues
    {
      vType = vType,
      epType = ExtPriceType.Net,
      CoveragesAndSublimits = covID >= 0 ? new CoverageAndSublimitCollection( 1 ) {{covID, null}} : null
    };

    double mat = actBD.CalculateSum(sumValues);
    ele.WriteAttributeEmptyIsSig( ATTR_MATERIAL, SysMath.Round( mat, 4 ) );

    sumValues.epType = ExtPriceType.Subtotal;
    double extendedPrice = actBD.CalculateSum(sumValues);

    // Non-material is derived by NonMat from the subtotal and the material sum computed just
    // above, so the two sums must use the same filters.
    ele.WriteAttributeEmptyIsSig( ATTR_NON_MATERIAL, SysMath.Round( Busi.Monetary.Calculate.NonMat( extendedPrice, mat ), 4 ) );

    if (isLineItem)
    {
      sumValues.epType = ExtPriceType.UndiscountedRepair;
      double itemRepair = actBD.CalculateSum( sumValues );
      ele.WriteAttributeEmptyIsSig(ATTR_ADDONS, SysMath.Round(itemRepair, 4));
    }
    else
    {
      // Overhead and profit are each rounded to 4 places before being added, and the sum is
      // rounded again. For example 12.34561 and 7.00004 give 12.3456 + 7.0000 = 19.3456.
      sumValues.epType = ExtPriceType.Overhead;
      double addons = SysMath.Round(actBD.CalculateSum(sumValues),4);
      sumValues.epType = ExtPriceType.Profit;
      addons += SysMath.Round(actBD.CalculateSum(sumValues),4);
      ele.WriteAttributeEmptyIsSig(ATTR_ADDONS, SysMath.Round(addons, 4));
    }

    double salesTax;
    // Line items use their own taxable sales tax. Coverages take the tax total with its
    // constituents through ReportTotals, over the given tax numbers, rounded to 4 places.
    if (isLineItem)
    {
      sumValues.epType = ExtPriceType.SalesTaxIfTaxable;
      salesTax = actBD.CalculateSum(sumValues);
    }
    else
    {
      sumValues.eptType = ExtPriceTaxType.SalesTaxIfTaxableTotal;
      salesTax = ReportTotals.GetTaxTotalWithConstituentsRounded(sumValues, actBD, taxNums, 4);
    }
    ele.WriteAttributeEmptyIsSig(ATTR_SALES_TAX, SysMath.Round(salesTax, 4));

  
    // Sometimes called by backward iteration, so the caller forms the total and passes it in.
    ele.WriteAttributeEmptyIsSig( ATTR_TOTAL, deprTotal );
    // Removal figures are added only when the breakdown has a "-" activity. From here on,
    // sumValues is restricted to that activity.
    if (actBD.ContainsKey("-"))
    {
      sumValues.act = "-";
      sumValues.epType = ExtPriceType.Net;

      double remMat = actBD.CalculateSum(sumValues);
      ele.WriteAttributeEmptyIsSig(ATTR_REMOVAL_MATERIAL, SysMath.Round(remMat, 4));

      sumValues.epType = ExtPriceType.Subtotal;
      double remExtendedPrice = actBD.CalculateSum(sumValues);
      ele.WriteAttributeEmptyIsSig(ATTR_REMOVAL_NON_MATERIAL, SysMath.Round(Busi.Monetary.Calculate.NonMat(remExtendedPrice, remMat), 4));

      double totalAmount;
      if (isLineItem)
      {
        sumValues.epType = ExtPriceType.UndiscountedRepairTotal;
        totalAmount = actBD.CalculateSum(sumValues);
      }
      else
      {
        // Coverage elements take the removal total with constituents from ReportTotals. Either way
        // the Removal value is rounded to 2 places, not 4.
        totalAmount = ReportTotals.GetTotalWithConstituentsRounded(sumValues, actBD, taxNums);
      }
      ele.WriteAttributeEmptyIsSig(ATTR_REMOVAL, SysMath.Round(totalAmount, 2));
    }

    return ele;
  }

  /// <summary>
  /// Accumulates discounted item amounts for the estimate and appends a Discount element with the
  /// normal and discounted totals, tax, and overhead and profit, all rounded to 2 places. Each
  /// category whose discount is positive becomes a Category child.
  /// </summary>
  private void WriteDiscountedInfoToXML([NotNull] ScaledXML.Document doc, [NotNull] ScaledXML.Element parent )
  {
    DiscountedItemAmounts divAmts = new DiscountedItemAmounts( _estData );
    divAmts.Accumulate();

    NormalAndDiscounted totals = divAmts.GetTotals();

    // No discount
    if ( SysMath.CompareDoubles( totals.Discount, 0.0 ) == 0 )
    { 
      // With a zero total discount, no element is created and parent is left unchanged.
      return;
    }

    ScaledXML.Element discEle = doc.CreateElement( ELE_DISCOUNT );

    discEle.WriteAttributeEmptyIsSig( ATTR_TOTAL_NORMAL, SysMath.Round( totals.Normal, 2 ) );
    discEle.WriteAttributeEmptyIsSig( ATTR_TOTAL, SysMath.Round( totals.Discount, 2 ) );

    NormalAndDiscounted taxTotals = divAmts.GetTotalTax();
    discEle.WriteAttributeEmptyIsSig( ATTR_SALES_TAX_NORMAL, SysMath.Round( taxTotals.Normal, 2 ) );
    discEle.WriteAttributeEmptyIsSig( ATTR_SALES_TAX, SysMath.Round( taxTotals.Discount, 2 ) );

    NormalAndDiscounted oAndP = divAmts.OandPTotal;
    discEle.WriteAttributeEmptyIsSig(ATTR_O_AND_P_NORMAL, SysMath.Round(oAndP.Normal, 2));
    discEle.WriteAttributeEmptyIsSig(ATTR_O_AND_P, SysMath.Round(oAndP.Discount, 2));

    string code;
    NormalAndDiscounted catTotal;
    if ( divAmts.GetFirstCategoryTotal( out code, out catTotal ) )
    {
      do
      {
        // Categories with zero or negative discount are left out, but the walk still moves on to
        // the next category.
        if ( SysMath.CompareDoubles( catTotal.Discount, 0.0 ) <= 0 )
        { 
          continue;
        }

        ScaledXML.Element catEle = doc.CreateElement( ELE_CATEGORY );
        catEle.WriteAttributeEmptyIsSig( ATTR_CODE, code );
        catEle.WriteAttributeEmptyIsSig( ATTR_NORMAL, SysMath.Round( catTotal.Normal, 2 ) );
        catEle.WriteAttributeEmptyIsSig( ATTR_DISCOUNT, SysMath.Round( catTotal.Discount, 2 ) );

        discEle.AppendChild( catEle );
        
      } while ( divAmts.GetNextCategoryTotal( ref code, ref catTotal ) );
    }

    // Appended last, after all category children are in place.
    parent.AppendChild( discEle );
  }

  /// <summary>
  /// Decides whether a group's items and subgroups are reported. A group with no entry in GroupList
  /// is rejected.
  /// </summary>
  private static bool CanGroupBeProcessed( [NotNull] ProjAmounts prjAmts, int grpID )
  {
    GroupInfo grpInfo = prjAmts.GroupList[grpID];
    if ( grpInfo == null )
    {
      return false;
    }

    //---------------------------------------------------------------------
    // We don't process empty groups unless the user tells us to.
    //---------------------------------------------------------------------
    if ( prjAmts.Settings.SuppressEmptyGrps && SysMath.CompareDoubles( grpInfo.RoomTotals.ItemCount.GetTotal(), 0.0 ) == 0 && SysMath.CompareDoubles( grpInfo.GroupTotals.ItemCount.GetTotal(), 0.0 ) == 0 )
    {
      // With empty-group suppression on, a group is rejected when both its room item count and its
      // group item count are zero. Without suppression, empty groups pass.
      return false;
    }

    return true;
  }


  /// <summary>
  /// Method to actually process the request and write out the XML, using the filename
  /// provided by the caller.
  /// </summary>
  private void Process( [NotNull] string xmlFileName )
  {
    // Coverage IDs come back in the order the report lists them, and that order carries through to
    // the Coverage elements.
    List<int> coveragesList = _estData.GetCoveragesUsed( true );
    int numCoverages = coveragesList.Count;

    // Amounts are accumulated once, here, and the same ProjAmounts is shared by every coverage
    // fill and by the whole XML write.
    ProjAB projABRpt = new ProjAB( _estData, ProjAmountsIgnore.UNITPRICE );
    projABRpt.ProjAmounts.Settings.AllCoverages = true; // Get AO CRV fields in Data for EDR
    projABRpt.AccumulateProjAmounts();
    List<CoverageNumbers> coverageList = new List<CoverageNumbers>();
    // One CoverageNumbers per used coverage. Each fill also resets Settings.Coverages to that
    // coverage, so after the loop it holds the last coverage's filter.
    for ( int covIndex = 0; covIndex < numCoverages; covIndex++ )
    {
      int covID = coveragesList[covIndex];

      CoverageNumbers cn = new CoverageNumbers{_covID = covID};
      FillCoverageNumbers( projABRpt.ProjAmounts, cn );
      coverageList.Add( cn );
    }

    WriteToXML( coverageList, xmlFileName, projABRpt.ProjAmounts );
  }

  /// <summary>
  /// Static entry point and the only way to construct this class, since the constructor is private.
  /// checkPointPL may be null, in which case all accumulating items are reported as non-price-list
  /// variants.
  /// </summary>
  public static void Run( [NotNull] EstData estData, PriceList checkPointPL, [NotNull] string xmlFileName )
  {
    EstimateDataTxt estDataTxt = new EstimateDataTxt(estData, checkPointPL);
    estDataTxt.Process(xmlFileName);
  }
}
}
