using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Busi
{
  /// <summary>
  /// Holds one line's priced amounts per coverage, depreciation split into recoverable and
  /// non-recoverable with factored copies, quantity, and salvage for the insured and the salvor.
  /// Null fields mean nothing was computed, and the getters return null or 0 for them.
  /// </summary>
  public class ProjExtendedPriceData
  {
    //  A container of all pricing, depreciation and PS subtotals per transfer item, for a specific estimate.  
    //  Pricing is separated by coverage (as ProjItemCostByCoverage), and Depreciation is separate by recoverable and Non-Recoverable.
    //  For Depreciation, the coverage information is used to apply the Recovery factor (if any) to breakdown recoverable from 
    //  Non-recoverable.


    CovExtendedAmounts _item; //  Item  All
    CovExtendedAmounts _recDeprec;  //  Recoverable depreciation
    CovExtendedAmounts _factoredRecDeprec; //  Recoverable depreciation * recovery rate (OP matches) (PB matches for coveage of deprec but not for extrapolation)
    //  Current solution about Factored Recoverable Depreciation in estimate vs. policycov scenario:
    //  factored rec. depreciation matches policyCov only if the relevant URC has a deduction against the item
    //  and the deduction details (coverages, refs) match exactly. By design. Also consider EstLevelDeduction (estimate level).
    CovExtendedAmounts _nonRecDeprec;  //  Non-recoverable depreciation
    CovExtendedAmounts _factoredNonRecDeprec; //  Non-Recoverable Depreciation * recovery rate (OP matches) (PB matches for coveage of deprec but not for extrapolation)

    BreakdownByIdDoubleVal _qty;  //  qty needed to compare items with china items as well as break down by manual coverages

    BreakdownByIdDoubleVal _salvageInsured; //  Amount the insured is getting at salvage value
    BreakdownByIdDoubleVal _salvageSalvor; //  Amount the salvor is getting at salvage value

    public ProjExtendedPriceData()
    {
    }

    public ProjExtendedPriceData( ProjExtendedPriceData peer )
    {
      SetInformationFromPeer( peer );
    }

    /// <summary>
    /// Nulls every field, so the object reads as empty until it is filled again.
    /// </summary>
    public void Reset()
    {
      _item = null;
      _recDeprec = null;
      _factoredRecDeprec = null;
      _nonRecDeprec = null;
      _factoredNonRecDeprec = null;
      _qty = null;
      _salvageInsured = null;
      _salvageSalvor = null;
    }

    /// <summary>
    /// Reset first, so fields that are null on peer do not keep this object's old values.
    /// </summary>
    public void Assign( ProjExtendedPriceData peer )
    {
      Reset();
      SetInformationFromPeer( peer );
    }

    static void AllocateItemIfNeeded( ProjExtendedPriceData retVal )
    {
      if( retVal._item == null )
      {
        retVal._item = new CovExtendedAmounts();
      }
    }

    static void AllocateRecDeprecIfNeeded( ProjExtendedPriceData retVal )
    {
      if( retVal._recDeprec == null )
      {
        retVal._recDeprec = new CovExtendedAmounts();
      }
    }

    static void AllocateNonRecDeprecIfNeeded( ProjExtendedPriceData retVal )
    {
      if( retVal._nonRecDeprec == null )
      {
        retVal._nonRecDeprec = new CovExtendedAmounts();
      }
    }

    static void AllocateSalvInsuredIfNeeded( ProjExtendedPriceData retVal )
    {
      if( retVal._salvageInsured == null )
      {
        retVal._salvageInsured = new BreakdownByIdDoubleVal();
      }
    }
    static void AllocateSalvSalvorIfNeeded( ProjExtendedPriceData retVal )
    {
      if( retVal._salvageSalvor == null )
      {
        retVal._salvageSalvor = new BreakdownByIdDoubleVal();
      }
    }
    /// <summary>
    /// Only the two factored depreciation fields are created here; the others have their own
    /// allocators.
    /// </summary>
    static void ProtectMeFromNull( ProjExtendedPriceData priceData )
    {
      if( priceData._factoredNonRecDeprec == null )
      {
        priceData._factoredNonRecDeprec = new CovExtendedAmounts();
      }
      if( priceData._factoredRecDeprec == null )
      {
        priceData._factoredRecDeprec = new CovExtendedAmounts();
      }
    }

    //	Operator Overides
    public static ProjExtendedPriceData operator +( ProjExtendedPriceData left, ProjExtendedPriceData right )
    {
      //	Adding isn't appropriate for data as we don't know what coverages we want to add or not (total coverage only).
      //	See Subtract about how we normally use ProjExtendedPriceData

      ProjExtendedPriceData retVal = new ProjExtendedPriceData( left );
      if( right._item != null )
      {
        AllocateItemIfNeeded( retVal );
        CovExtendedAmounts.Add( retVal._item, right._item );
      }
      if( right._recDeprec != null )
      {
        AllocateRecDeprecIfNeeded( retVal );
        CovExtendedAmounts.Add( retVal._recDeprec, right._recDeprec );
      }
      // The factored fields are added to without an allocate-if-needed step, so they are created
      // here first.
      ProtectMeFromNull( retVal );
      if( right._factoredRecDeprec != null )
      {
        CovExtendedAmounts.Add( retVal._factoredRecDeprec, right._factoredRecDeprec );
      }
      if( right._nonRecDeprec != null )
      {
        AllocateNonRecDeprecIfNeeded( retVal );
        CovExtendedAmounts.Add( retVal._nonRecDeprec, right._nonRecDeprec );
      }
      if( right._factoredNonRecDeprec != null )
      {
        CovExtendedAmounts.Add( retVal._factoredNonRecDeprec, right._factoredNonRecDeprec );
      }
      if( right._salvageInsured != null )
      {
        AllocateSalvInsuredIfNeeded( retVal );
        retVal._salvageInsured.Add( right._salvageInsured );
      }
      if( right._salvageSalvor != null )
      {
        AllocateSalvSalvorIfNeeded( retVal );
        retVal._salvageSalvor.Add( right._salvageSalvor );
      }

      return retVal;
    }
    /// <summary>
    /// Removes right's totals from a copy of left, field by field, skipping fields that are null on
    /// right. Quantity is carried from left unchanged.
    /// </summary>
    public static ProjExtendedPriceData operator -( ProjExtendedPriceData left, ProjExtendedPriceData right )
    {
      //	This function (and others) add extended price data for all coverages, we need to make sure that it stays like that because
      //	we calculate Qty and Amount Due on the estimate, and we want to keep it that way.  Also, some of the functions that use this have 
      //	already had the deductible applied, so we don't have it 	on one coverage where it applies but not on the others, we don't
      //	want to subtract off all of the amounts.

      ProjExtendedPriceData retVal = new ProjExtendedPriceData( left );
      if( right._item != null )
      {
        AllocateItemIfNeeded( retVal );
        CovExtendedAmounts.Subtract( retVal._item, right._item );
      }
      if( right._recDeprec != null )
      {
        AllocateRecDeprecIfNeeded( retVal );
        CovExtendedAmounts.Subtract( retVal._recDeprec, right._recDeprec );
      }
      ProtectMeFromNull( retVal );
      if( right._factoredRecDeprec != null )
      {
        CovExtendedAmounts.Subtract( retVal._factoredRecDeprec, right._factoredRecDeprec );
      }
      if( right._nonRecDeprec != null )
      {
        AllocateNonRecDeprecIfNeeded( retVal );
        CovExtendedAmounts.Subtract( retVal._nonRecDeprec, right._nonRecDeprec );
      }
      if( right._factoredNonRecDeprec != null )
      {
        CovExtendedAmounts.Subtract( retVal._factoredNonRecDeprec, right._factoredNonRecDeprec );
      }
      if( right._salvageInsured != null )
      {
        AllocateSalvInsuredIfNeeded( retVal );
        retVal._salvageInsured.Subtract( right._salvageInsured );
      }
      if( right._salvageSalvor != null )
      {
        AllocateSalvSalvorIfNeeded( retVal );
        retVal._salvageSalvor.Subtract( right._salvageSalvor );
      }

      return retVal;
    }

    /// <summary>
    /// Decides whether an activity of an item can carry depreciation at all. It returns false when
    /// neither material nor non-material is depreciated, when the item is paid if incurred, or for
    /// a remove activity when removal is not depreciated. When neither factoring option is
    /// available, a factored coverage excludes the item; otherwise the item's own ApplyFactor flag
    /// does.
    /// </summary>
    static bool IsItemQualifiedForDepreciation( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act )
    {
      if( !epc.IsDepreciateMaterial && !epc.IsDepreciateNonMaterial )
      {
        return false; //  Nothing to depreciate anyway.
      }
      if( trContainer.Item.PaidIfIncurred )
      {
        return false;
      }
      //  This is an optimization to avoid calculating GetExtPrice since we would otherwise only be getting the Remove's and not the Act and Both.
      if( !epc.IsDepreciateRemoval && act == "-" )
      {
        return false;
      }
      EstDataBase estData = epc.EstData;
      if( !estData.GetGeneralDataProvider().IsAvailable( AvailableEnum.FactorOnlyReplaceItems ) &&
          !estData.GetGeneralDataProvider().IsAvailable( AvailableEnum.FactorItems ) )
      {
        if( epc.EstData.CoverageIsFactored( trContainer.Item ) )
        {
          return false;
        }
      }
      else if( trContainer.Item.ApplyFactor )
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns the amount depreciation may be taken from for one activity. "&amp;" is split into
    /// its "-" and "+" parts and summed, so each part passes its own qualification check. When only
    /// one of material or non-material is depreciated, the base is narrowed to that share of the
    /// extended price.
    /// </summary>
    public double GetDepreciationBase( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act )
    {
      if( act == "&" )
      {
        return GetDepreciationBase( epc, trContainer, "-" ) + GetDepreciationBase( epc, trContainer, "+" );
      }
      if( !IsItemQualifiedForDepreciation( epc, trContainer, act ) )
      {
        return 0.0;
      }
      double retVal = 0.0;
      double qty = trContainer.Item.Qty;

      double extPrice = trContainer.Item.GetExtendedPrice( act, qty, epc.NumUnitPriceDecPlaces );
      if( epc.IsDepreciateMaterial && epc.IsDepreciateNonMaterial )
      {
        retVal = extPrice;
      }
      else
      {
        //	We need to break down to just labor included in material prices.
        ITransferItemActivityDoc itemAct = trContainer.Item.ItemActivities.GetByActivity( act );
        if( itemAct != null )
        {
          double materialExtCost = Calculate.ExtendedCost( itemAct.GetMaterialTotal(), qty, null );
          // Material cost is turned into a credit amount so it matches the credit-signed extended
          // price before subtraction.
          if( trContainer.Item.CreditItem )
          {
            materialExtCost = Calculate.CreditAmount( materialExtCost );
          }
          if( !epc.IsDepreciateNonMaterial )
          {
            retVal = materialExtCost;
          }
          else
          {
            retVal = extPrice - materialExtCost;
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// The remove base is always reported. Material and non-material are reported for the "+" side,
    /// with "&amp;" treated as "+", and stay 0 for "-". Material cost is credit-signed, as in
    /// GetDepreciationBase.
    /// </summary>
    public void GetDepreciationBaseBreakdown( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer,
    string act, out double mat, out double nonMat, out double remove )
    {
      if( IsItemQualifiedForDepreciation( epc, trContainer, "-" ) )
      {
        remove = GetDepreciationBase( epc, trContainer, "-" );
      }
      else
      {
        remove = 0.0;
      }
      mat = 0.0;
      nonMat = 0.0;
      if( act == "-" )
      {
        return;
      }
      var actToUse = ( act == "&" ) ? "+" : act;
      if( !IsItemQualifiedForDepreciation( epc, trContainer, actToUse ) )
      {
        return;
      }
      ITransferItemActivityDoc itemAct = trContainer.Item.ItemActivities.GetByActivity( actToUse );
      if( itemAct != null )
      {
        double qty = trContainer.Item.Qty;
        double extPrice = trContainer.Item.GetExtendedPrice( actToUse, qty, epc.NumUnitPriceDecPlaces );
        double materialExtCost = Calculate.ExtendedCost( itemAct.GetMaterialTotal(), qty, null );
        if( trContainer.Item.CreditItem )
        {
          materialExtCost = Calculate.CreditAmount( materialExtCost );
        }
        if( epc.IsDepreciateMaterial )
        {
          mat = materialExtCost;
        }
        if( epc.IsDepreciateNonMaterial )
        {
          nonMat = extPrice - materialExtCost;
        }
      }
    }

    /// <summary>
    /// Finds the base of the opposite activity for an activation pair. A "+" request looks for the
    /// remove base, and any other request looks for the "+" base. The partner is either this same
    /// "&amp;" line or a referenced line whose activity is "&amp;". It returns false when there is
    /// no partner, and otherBase is then 0.
    /// </summary>
    bool GetOtherActDepBase( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act, out double otherActDepBase )
    {
      bool depBaseForRemove = act == "+";
      otherActDepBase = 0.0;
      if( trContainer.Item.Act == "&" )
      {
        //	% line code
        if( depBaseForRemove )
        {
          otherActDepBase = GetDepreciationBase( epc, trContainer, "-" );
        }
        else
        {
          otherActDepBase = GetDepreciationBase( epc, trContainer, "+" );
        }
        return true;
      }
      if( trContainer.Item.RefItemID > 0 )
      {
        //	Check to see if the transfer item references an actiavtion line.
        int refLineItemID = trContainer.Item.RefItemID;
        ITransferContainerWithItem prnContainer = epc.EstData.CreateNewTransferContainerWithItem();
        ITransferItemDoc lineItem = prnContainer.Item;
        int errLin = ( int )lineItem.GetFromLinObj( prnContainer.Container, epc.EstData.GetGeneralDataProvider().GetTranslator(), epc._estData.Estimate, refLineItemID, null, ItemFlags.LinFill );
        // Only a successful load (code 0) of a referenced "&" line counts as a partner. Any other
        // result falls through and returns false.
        if( errLin == 0 && lineItem.Act == "&" ) //	Have a linked activation line.
        {
          if( depBaseForRemove )
          {
            otherActDepBase = GetDepreciationBase( epc, prnContainer, "-" );
          }
          else
          {
            otherActDepBase = GetDepreciationBase( epc, prnContainer, "+" );
          }
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Splits a fixed depreciation amount between the remove and replace sides of an activation
    /// pair, each capped by MaxDepRate. Example: "+" base 100, remove base 50, MaxDepRate 0.8,
    /// Deprec 90. The "+" side gets min(round(90 * 100/150), round(100 * 0.8)) = min(60, 80) = 60.
    /// The "-" side gets min(90, round(150 * 0.8)) - 60 = 90 - 60 = 30. The two sides add back to
    /// 90.
    /// </summary>
    double GetAmountDepreciation( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer,
    string act, double totDepBase )
    {
      bool itemAct = act == "-";
      bool otherAct = act == "+";
      double tiDep = trContainer.Item.Deprec;
      double depRound;
      double amountDep;
      double maxRate = epc.MaxDepRate;
      if( epc.IsDepreciateRemoval && ( itemAct || otherAct ) )
      {
        double otherActDepBase;
        if( GetOtherActDepBase( epc, trContainer, act, out otherActDepBase ) )
        {
          double totExtPrice = totDepBase + otherActDepBase;
          depRound = SysMath.Round( totExtPrice * maxRate, 2 );
          amountDep = Math.Min( tiDep, depRound ); //	need to reduce off removal amount.
                                                   //	At this juncture this only works for quantities with only one line, but
                                                   //	might not handle more complex situations.
          double actRatio;
          double actMax;
          if( otherAct )
          {
            actRatio = totDepBase / totExtPrice;
            actMax = SysMath.Round( totDepBase * maxRate, 2 );
          }
          else
          {
            actRatio = otherActDepBase / totExtPrice;
            actMax = SysMath.Round( otherActDepBase * maxRate, 2 );
          }
          double amountDepAct = Math.Min( SysMath.Round( tiDep * actRatio, 2 ), actMax );
          if( otherAct )
          {
            return amountDepAct;
          }
          //	Now the trick is to make sure the remove activation ratio (which is the tricky part) is handled.
          return amountDep - amountDepAct;
        }
      }
      // An item with no activation partner gets the fixed amount capped at its own base times
      // MaxDepRate. Example: base 200, rate 0.5, Deprec 150 gives min(150, 100) = 100.
      depRound = SysMath.Round( totDepBase * maxRate, 2 );
      amountDep = Math.Min( tiDep, depRound );
      return amountDep;
    }

    /// <summary>
    /// Works out the depreciation on the base before addons, rounded to cents. A zero base, or an
    /// item marked for replacement, yields 0.
    /// </summary>
    private double GetDepreciationBeforeAddons( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act, double totDepBase )
    {
      if( SysMath.IsZero( totDepBase ) )
      {
        return 0.0;
      }
      if( trContainer.Item.MarkedForReplacement )
      {
        return 0.0;
      }
      double tiTotDeprec = 0.0;
      DeprecType tiDepType = trContainer.Item.DeprecType;
      switch( tiDepType )
      {
        case DeprecType.Percent:
        case DeprecType.CustomSchedule:
          double maxRate = Math.Min( 1.0, epc.MaxDepRate );
          // Deprec holds a whole-number percent, capped by MaxDepRate and never above 100%.
          // Example: Deprec 25 with MaxDepRate 0.2 uses 0.2, so a base of 200 gives 40.
          double percRate = Math.Min( trContainer.Item.Deprec * 0.01, maxRate );
          tiTotDeprec = totDepBase * percRate;
          break;
        case DeprecType.Amount:
          tiTotDeprec = GetAmountDepreciation( epc, trContainer, act, totDepBase );
          if( trContainer.Item.CreditItem )
          {
            tiTotDeprec = Calculate.CreditAmount( tiTotDeprec );
          }
          break;
        case DeprecType.Age:
          maxRate = Math.Min( trContainer.Item.MaxDeprecPercent * 0.01, epc.MaxDepRate );
          tiTotDeprec = totDepBase * Calculate.DepreciationByAgeRate( trContainer.Item.Age,
          trContainer.Item.LifeExpectancy, trContainer.Item.DeprecCondition,
          trContainer.Item.MaxDeprecPercent, maxRate );
          break;
      }
      // Credit and negative bases are negative, so the larger value, the one nearer zero, bounds
      // the result. Otherwise depreciation cannot exceed its base.
      if( trContainer.Item.CreditItem || SysMath.IsNegative( totDepBase ) )
      {
        //	Note we may not perform this comparison to avoid negative depreciation values in the extracted fields only, since for Credits
        //	values are negative but I want the depreciation to carry as whole - part of my algorithm to make sure the depreciation 
        //	gets adjusted so that the Watson Method messages and extracted fields are what you would see based on an columns in ME CPR.
        tiTotDeprec = Math.Max( tiTotDeprec, totDepBase );
      }
      else
      {
        tiTotDeprec = Math.Min( tiTotDeprec, totDepBase );
      }
      tiTotDeprec = SysMath.Round( tiTotDeprec, 2 );
      // Under this estimate condition and the defect flag, depreciation is forced to zero after
      // rounding.
      if( epc.EstData != null && epc.EstData.LIN_ShouldDisableDepreciationOptions( trContainer.Item ) )
      {
        //  SU8 sets depreciation to N/A on estimates that are re-priced by reset. It applies to 2003 estimates. The fixed variable 
        //  EstimateData will be false for all versions after 2003. This is fixed in SU9
        if( epc.EstData.Estimate.UseFixedCodeForDefect( DefectFlags.Defect28Su8ResetReprice ) )
        {
          tiTotDeprec = 0.0;
        }
      }
      return tiTotDeprec;
    }

    /// <summary>
    /// "&amp;" sums both sides and drops the total when it falls under the ignore threshold. A
    /// single "-" or "+" that falls under the threshold is kept if the whole activation pair clears
    /// it. Only the single side's value is returned, never the pair's sum.
    /// </summary>
    public double GetDepreciationBeforeAddons( ProjExtendedPriceCalculator epc,
      ITransferContainerWithItem trContainer, string act )
    {
      double retVal;
      if( act == "&" )
      {
        retVal = GetDepreciationBeforeAddonsSingleAct( epc, trContainer, "-" ) + GetDepreciationBeforeAddonsSingleAct( epc, trContainer, "+" );
        if( IgnoreDepreciation( epc, trContainer, retVal ) )
        {
          return 0.0;
        }
        return retVal;
      }
      else if( act == "-" || act == "+" )
      {
        double singleAct = GetDepreciationBeforeAddonsSingleAct( epc, trContainer, act );
        if( !IgnoreDepreciation( epc, trContainer, singleAct ) )
        {
          return singleAct;
        }
        else
        {
          double singleOtherAct = GetDepreciationBeforeAddonsSingleOtherAct( epc, trContainer, act );
          retVal = singleAct + singleOtherAct;
          if( IgnoreDepreciation( epc, trContainer, retVal ) )
          {
            return 0.0;
          }
          return singleAct;
        }
      }

      //  Not remove, not +, not & and not null....
      retVal = GetDepreciationBeforeAddonsSingleAct( epc, trContainer, act );
      if( IgnoreDepreciation( epc, trContainer, retVal ) )
      {
        return 0.0;
      }
      return retVal;
    }

    double GetDepreciationBeforeAddonsSingleAct( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act )
    {
      double totDepBase = GetDepreciationBase( epc, trContainer, act );
      return GetDepreciationBeforeAddons( epc, trContainer, act, totDepBase );
    }

    //  added in build 1163, function to check if the other act has depreciation subject to apply for the item. (activation effect)
    double GetDepreciationBeforeAddonsSingleOtherAct( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act )
    {
      double totDepBase;
      if( GetOtherActDepBase( epc, trContainer, act, out totDepBase ) )
      {
        return GetDepreciationBeforeAddons( epc, trContainer, act, totDepBase );
      }
      return 0.0;
    }

    /// <summary>
    /// Only percentage-type depreciation is subject to the threshold, and only when
    /// IgnoreItemDeprUnder is positive. For prorated units and "RL", the per-unit value is
    /// compared. Example: 4.00 over qty 10 is 0.40 per unit. A qty of 0 here divides by zero.
    /// </summary>
    private bool IgnoreDepreciation( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, double totDepBeforeAddons )
    {
      //	Depreciation % (build 979) of items which have depreciation applied as a percentage is determined 
      //	by the state and city/county settings and will be ignored if depreciation is less than or equal to the ignore settings.

      DeprecType tiDepType = trContainer.Item.DeprecType;
      if( SysMath.CompareDoubles( epc.IgnoreItemDeprUnder, 0.0 ) > 0 )
      {
        switch( tiDepType )
        {
          case DeprecType.Percent:
          case DeprecType.CustomSchedule:
          case DeprecType.Age:
            double prorate;
            if( epc._estData.Estimate.UnitHasTag( trContainer.Item.Unit, UnitTag.UNIT_HR ) || trContainer.Item.Unit == "RL" )
            {
              prorate = totDepBeforeAddons / trContainer.Item.Qty;
            }
            else
            {
              prorate = totDepBeforeAddons;
            }
            // The absolute value is compared, so credit items with negative depreciation are
            // judged by size.
            if( SysMath.CompareDoubles( Math.Abs( prorate ), epc.IgnoreItemDeprUnder ) < 0 )
            {
              return true;
            }
            break;
        }
      }
      return false;
    }

    //  get a single transfer item
    //  all extended price data objects get one transfer item
    public bool GetFromTransferItem( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, out string errMsg )
    {
      //	EPC needs to be re-setup outside of this call if we change pricelist in the middle.
      return GetFromTransferItem( epc, trContainer, trContainer.Item.Act, out errMsg );
    }

    /// <summary>
    /// Records the coverage factor for the item's known coverage before pricing, overwriting any
    /// earlier value. The dictionary is static, so the value persists across instances and later
    /// calls.
    /// </summary>
    public bool GetFromTransferItem( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act, out string errMsg, int coverageFactor )
    {
      //	This one sets the coverage data dictionary of the override data for this one call.
      //	EPC needs to be re-setup outside of this call if we change pricelist in the middle.

      ITransferItemDoc tiLine = trContainer.Item;
      if( !_coverageFactors.ContainsKey( tiLine.KnownCoverageID ) )
      {
        _coverageFactors.Add( tiLine.KnownCoverageID, coverageFactor );
      }
      else if( _coverageFactors[tiLine.KnownCoverageID] != coverageFactor )
      {
        _coverageFactors[tiLine.KnownCoverageID] = coverageFactor;
      }
      return GetFromTransferItem( epc, trContainer, act, out errMsg );
    }

    /// <summary>
    /// A zero depreciation under an active ignore threshold means the threshold removed it, so
    /// depreciation is skipped in the detail pass too. "&amp;" is priced as separate "+" and "-"
    /// passes combined with operator +, each pass using this same ignore decision.
    /// </summary>
    public bool GetFromTransferItem( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act, out string errMsg )
    {
      bool ignoreDeprec = false;
      if( SysMath.CompareDoubles( epc.IgnoreItemDeprUnder, 0.0 ) > 0 &&
          SysMath.CompareDoubles( GetDepreciationBeforeAddons( epc, trContainer, act ), 0.0 ) == 0 ) //  if depreciation conditions are not fulfilled!
      {
        ignoreDeprec = true;
      }
      if( act == "&" )
      {
        //  Remove doesn't include addon depreciation for both acts.
        ProjExtendedPriceData plusTotals = new ProjExtendedPriceData();
        ProjExtendedPriceData removeTotals = new ProjExtendedPriceData();
        if( !plusTotals.GetFromTransferItem( epc, trContainer, "+", out errMsg, ignoreDeprec ) )
        {
          return false;
        }
        if( !removeTotals.GetFromTransferItem( epc, trContainer, "-", out errMsg, ignoreDeprec ) )
        {
          return false;
        }
        Assign( plusTotals + removeTotals );
        return true;
      }
      return GetFromTransferItem( epc, trContainer, act, out errMsg, ignoreDeprec );
    }

    /// <summary>
    /// Rebuilds every total from one transfer item and one activity. Reset runs first, so a
    /// non-XaSketch line returns true with all fields null and no stale data from an earlier call.
    /// </summary>
    private bool GetFromTransferItem( ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act, out string errMsg, bool ignoreDeprec )
    {
      ITransferItemDoc tiLine = trContainer.Item;
      errMsg = "";

      //  initialize
      Reset();

      //  don't allow
      if( tiLine.Type != TransferItemType.Item )
      {
        return true;
      }

      int covID, subID;
      epc.EstData.ResolveCoverageIDs( tiLine, false, out covID, out subID );

      _item = new CovExtendedAmounts();
      _qty = new BreakdownByIdDoubleVal();
      _salvageInsured = new BreakdownByIdDoubleVal();
      _salvageSalvor = new BreakdownByIdDoubleVal();

      // Salvage is only taken for the "+" and "M" activities. It is capped at the extended price:
      // a salvage of 500 on a price of 300 records 300.
      if( ( act == "+" ) || ( act == "M" ) )
      {
        double saleAmt = tiLine.SalvageAmount;

        //  Credit Items - always zero salvage
        if( epc.EstData.Estimate.UseFixedCodeForDefect( DefectFlags.Defect28Su4ResetReprice ) && tiLine.CreditItem )
        {
          saleAmt = 0.0;
        }
        else if( saleAmt > 0.0 )
        {
          double extMaterialCost = tiLine.GetExtendedPrice( act, tiLine.Qty, epc.NumUnitPriceDecPlaces );
          if( SysMath.CompareDoubles( saleAmt, extMaterialCost ) > 0 )
          {
            saleAmt = extMaterialCost;
          }
        }
        switch( tiLine.SalvageType )
        {
          case SalvageType.Insured:
            _salvageInsured.Set( covID, saleAmt );
            break;
          case SalvageType.Salvor:
            _salvageSalvor.Set( covID, saleAmt );
            break;
        }
      }

      //  Qty
      double qty = tiLine.Qty;

      //  Get Efficencies
      LaborEfficienciesType laborEffType = epc.EstData.Estimate.Prm.LaborEfficienciesTypeValue;

      //  factors
      int factor = 100;
      // A factor is a whole-number percent, and 100 means unfactored. A per-activity override wins
      // over the stored coverage factor. An item without ApplyFactor always stays at 100.
      if( tiLine.ApplyFactor )
      {
        //  factor is percentage as whole number. ie. 90%, 80%.
        var overrideFactor = tiLine.GetFactorForActivity( act );

        //  Demand override first         
        if( overrideFactor != null )
        {
          factor = overrideFactor.Value;
        }
        else if( _coverageFactors.ContainsKey( tiLine.KnownCoverageID ) )
        {
          factor = _coverageFactors[tiLine.KnownCoverageID];
        }
      }

      //  extract pricing      
      var extendedPriceData = new ExtendedPriceData();
      if( !extendedPriceData.GetFromTransferItem( epc, trContainer, epc.UsingTaxableDefaultsPricelist, act, true, true, true, true,
      laborEffType, epc._estData.Estimate.EmbeddedPL.CategoryForRemove, out errMsg, factor ) )
      {
        return false;
      }
      _item.Add( covID, subID, extendedPriceData );

      //  depreciation
      if( !ignoreDeprec )
      {
        double depBase = GetDepreciationBase( epc, trContainer, act );
        double totDepBeforeAddons = GetDepreciationBeforeAddons( epc, trContainer, act, depBase );

        // depRatio is depreciation over its base, then applied to the full or narrowed price
        // breakdown. Example: 40 of 200 gives 0.2. A factor of 90 makes the factored share 0.2 *
        // 0.9 = 0.18.
        double depRatio = 0.0;
        if( !SysMath.IsZero( depBase ) )
        {
          depRatio = totDepBeforeAddons / depBase;
        }

        if( !SysMath.IsZero( depRatio ) )
        {
          //  extract pricing
          ExtendedPriceData subTot;
          // When any component is excluded from depreciation, a second breakdown holding only the
          // included components is priced. Otherwise the full item breakdown is reused.
          if( !epc.IsDepreciateMaterial || !epc.IsDepreciateNonMaterial || !epc.IsDepreciateAddons || !epc.IsDepreciateTaxes )
          {
            subTot = new ExtendedPriceData();
            if( !subTot.GetFromTransferItem( epc, trContainer, epc.UsingTaxableDefaultsPricelist, act, epc.IsDepreciateMaterial,
            epc.IsDepreciateNonMaterial, epc.IsDepreciateAddons, epc.IsDepreciateTaxes,
            laborEffType, epc._estData.Estimate.EmbeddedPL.CategoryForRemove, out errMsg, factor ) )
            {
              return false;
            }
          }
          else
          {
            subTot = extendedPriceData;
          }
          // The factored fields are filled next and must exist before Add is called on them.
          ProtectMeFromNull( this );
          ExtendedPriceData newDeprecSubTot = subTot.Multiply( depRatio, epc );
          if( tiLine.Recoverable )
          {
            AllocateRecDeprecIfNeeded( this );
            _recDeprec.Add( covID, subID, newDeprecSubTot );
            _factoredRecDeprec.Add( covID, subID, newDeprecSubTot.Multiply( factor / 100.0, epc ) );
          }
          else
          {
            AllocateNonRecDeprecIfNeeded( this );
            _nonRecDeprec.Add( covID, subID, newDeprecSubTot );
            _factoredNonRecDeprec.Add( covID, subID, newDeprecSubTot.Multiply( factor / 100.0, epc ) );
          }
        }
      }

      //  qty
      _qty.Set( covID, qty );

      return true;
    }
    private static Dictionary<int, int> _coverageFactors = new Dictionary<int, int>();
    public ExtendedPriceData GetItem( CoverageAndSublimitCollection coveragesAndSublimits )
    {
      //	If _item is null then this ProjExtendedPriceData was created from nothing, so do not care.
      return ( _item == null ) ? null : _item.GetExtPriceData( coveragesAndSublimits );
    }
    public ExtendedPriceData GetItem( int covID )
    {
      //	If _item is null then this ProjExtendedPriceData was created from nothing, so do not care.
      return ( _item == null ) ? null : _item.GetExtPriceData( covID );
    }
    public ExtendedPriceData GetItem()
    {
      return GetItem( null );
    }
    public double GetRcvTotal()
    {
      ExtendedPriceData subTot = GetItem();
      if( subTot == null )
      {
        return 0.0;
      }
      return subTot.TotalPrice;
    }
    public double GetRcvSubtotal()
    {
      ExtendedPriceData subTot = GetItem();
      if( subTot == null )
      {
        return 0.0;
      }
      return subTot.BasePrice;
    }
    public double GetTaxTotal()
    {
      ExtendedPriceData subTot = GetItem();
      if( subTot == null )
      {
        return 0.0;
      }
      return subTot.GetTax();
    }
    public ExtendedPriceData GetRecDeprec( CoverageAndSublimitCollection coveragesAndSublimits )
    {
      //	If _recDeprec is null then this ProjExtendedPriceData was created from nothing, so do not care.
      return ( _recDeprec == null ) ? null : _recDeprec.GetExtPriceData( coveragesAndSublimits );
    }
    public ExtendedPriceData GetFactoredRecDeprec( CoverageAndSublimitCollection coveragesAndSublimits )
    {
      //	If _recDeprec is null then this ProjExtendedPriceData was created from nothing, so do not care.
      return ( _factoredRecDeprec == null ) ? null : _factoredRecDeprec.GetExtPriceData( coveragesAndSublimits );
    }

    public ExtendedPriceData GetRecDeprec( int covID )
    {
      //	If _recDeprec is null then this ProjExtendedPriceData was created from nothing, so do not care.
      return ( _recDeprec == null ) ? null : _recDeprec.GetExtPriceData( covID );
    }
    public ExtendedPriceData GetRecDeprec()
    {
      return GetRecDeprec( null );
    }
    public ExtendedPriceData GetNonRecDeprec( CoverageAndSublimitCollection coveragesAndSublimits )
    {
      //	If _nonrecDeprec is null then this ProjExtendedPriceData was created from nothing, so do not care.
      return ( _nonRecDeprec == null ) ? null : _nonRecDeprec.GetExtPriceData( coveragesAndSublimits );
    }

    public ExtendedPriceData GetFactoredNonRecDeprec( CoverageAndSublimitCollection coveragesAndSublimits )
    {
      //	If _recDeprec is null then this ProjExtendedPriceData was created from nothing, so do not care.
      return ( _factoredNonRecDeprec == null ) ? null : _factoredNonRecDeprec.GetExtPriceData( coveragesAndSublimits );
    }

    public ExtendedPriceData GetNonRecDeprec( int covID )
    {
      //	If _nonrecDeprec is null then this ProjExtendedPriceData was created from nothing, so do not care.
      return ( _nonRecDeprec == null ) ? null : _nonRecDeprec.GetExtPriceData( covID );
    }
    public ExtendedPriceData GetNonRecDeprec()
    {
      return GetNonRecDeprec( null );
    }

    //	When either Deprec is null, we'd need to allocate a new ProjExtendedPriceData just to use the add operator.  Seemed a bit much and
    //	obfuscated, so two static member function to create the deprec return values.
    static ExtendedPriceData GetDeprec( ExtendedPriceData recDeprec, ExtendedPriceData nonRecDeprec )
    {
      if( recDeprec != null && nonRecDeprec != null )
      {
        return recDeprec + nonRecDeprec;
      }
      return recDeprec ?? nonRecDeprec;
    }
    public ExtendedPriceData GetDeprec( CoverageAndSublimitCollection coveragesAndSublimits )
    {
      return GetDeprec( GetRecDeprec( coveragesAndSublimits ), GetNonRecDeprec( coveragesAndSublimits ) );
    }
    public ExtendedPriceData GetDeprec( int covID )
    {
      return GetDeprec( GetRecDeprec( covID ), GetNonRecDeprec( covID ) );
    }
    public ExtendedPriceData GetDeprec()
    {
      return GetDeprec( ( CoverageAndSublimitCollection )null );
    }
    public double GetDeprecTotal()
    {
      ExtendedPriceData deprecExtPriceData = GetDeprec();
      if( deprecExtPriceData == null )
      {
        return 0.0;
      }
      return deprecExtPriceData.TotalPrice;
    }
    public double GetQty( IEnumerable<int> covIDs )
    {
      return ( _qty == null ) ? 0.0 : _qty.GetTotal( covIDs );
    }
    public double GetQty( int covID )
    {
      if( _qty == null )
      {
        return 0.0;
      }
      //	Considered having "ByCoverage and "CoverageTotal" flavors but decided to conglomerate both into this one.
      return ( covID < 0 ) ? _qty.GetTotal() : _qty.GetAmountByID( covID );
    }
    public double GetQty()
    {
      return GetQty( null );
    }
    public double GetSalvage( IEnumerable<int> covIDs, SalvageType salvType )
    {
      switch( salvType )
      {
        case SalvageType.Insured:
          return ( _salvageInsured == null ) ? 0.0 : _salvageInsured.GetTotal( covIDs );
        case SalvageType.Salvor:
          return ( _salvageSalvor == null ) ? 0.0 : _salvageSalvor.GetTotal( covIDs );
        default:
          return 0.0;
      }
    }
    public double GetSalvageTotal( IEnumerable<int> covIDs )
    {
      return GetSalvage( covIDs, SalvageType.Insured ) + GetSalvage( covIDs, SalvageType.Salvor );
    }
    /// <summary>
    /// With one coverage, only a single unnumbered block is printed. With two or more, each
    /// coverage is numbered and a combined block with covID -1 follows.
    /// </summary>
    public string GetInformationDump( ExtendedPriceCalculator epc )
    {
      string retStr = "";
      for( int i = 0; i < _item.Count; ++i )
      {
        if( _item.Count < 2 )
        {
          retStr += "EXTENDED PRICE TOTALS:";
        }
        else
        {
          retStr += "Extended Price Totals for Coverage #" + ( i + 1 ) + ":";
        }
        retStr += "\n\n";
        GetInformationDump( epc, _item.Keys[i], ref retStr );
      }
      if( _item.Count >= 2 )
      {
        retStr += "EXTENDED PRICE TOTALS:\n\n";
        GetInformationDump( epc, -1, ref retStr );
      }
      return retStr;
    }
    void GetInformationDump( ExtendedPriceCalculator epc, int covID, ref string retStr )
    {
      if( _qty != null )
      {
        retStr += "  Quantity:" + GetQty( covID ) + "\n";
      }
      ExtendedPriceData extPriceData = GetItem( covID );
      if( extPriceData != null )
      {
        retStr += "  Item Amounts:\n";
        retStr += extPriceData.GetInformationDump( epc, 4 );
        retStr += "\n";
      }
      extPriceData = GetRecDeprec( covID );
      if( extPriceData != null )
      {
        retStr += "\n";
        retStr += "  Recoverable Depreciation Amounts:\n";
        retStr += extPriceData.GetInformationDump( epc, 4 );
        retStr += "\n";
      }
      extPriceData = GetNonRecDeprec( covID );
      if( extPriceData != null )
      {
        retStr += "\n";
        retStr += "  Non-Recoverable Depreciation Amounts:\n";
        retStr += extPriceData.GetInformationDump( epc, 4 );
        retStr += "\n";
      }
      extPriceData = GetDeprec( covID );
      if( extPriceData != null )
      {
        retStr += "\n";
        retStr += "  Total Depreciation Amounts:\n";
        retStr += extPriceData.GetInformationDump( epc, 4 );
        retStr += "\n";
      }
      retStr += "\n";

    }

    /// <summary>
    /// Each non-null peer field is passed to a copy constructor. Null fields are left as they are,
    /// so callers reset first when needed.
    /// </summary>
    void SetInformationFromPeer( ProjExtendedPriceData peer )
    {
      if( peer._item != null )
      {
        _item = new CovExtendedAmounts( peer._item );
      }
      if( peer._recDeprec != null )
      {
        _recDeprec = new CovExtendedAmounts( peer._recDeprec );
      }
      if( peer._factoredRecDeprec != null )
      {
        _factoredRecDeprec = new CovExtendedAmounts( peer._factoredRecDeprec );
      }
      if( peer._nonRecDeprec != null )
      {
        _nonRecDeprec = new CovExtendedAmounts( peer._nonRecDeprec );
      }
      if( peer._factoredNonRecDeprec != null )
      {
        _factoredNonRecDeprec = new CovExtendedAmounts( peer._factoredNonRecDeprec );
      }
      if( peer._qty != null )
      {
        _qty = new BreakdownByIdDoubleVal( peer._qty );
      }
      if( peer._salvageInsured != null )
      {
        _salvageInsured = new BreakdownByIdDoubleVal( peer._salvageInsured );
      }
      if( peer._salvageSalvor != null )
      {
        _salvageSalvor = new BreakdownByIdDoubleVal( peer._salvageSalvor );
      }
    }
  }
}
