using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjReprice
{
  /// <summary>
  /// This class will "reprice" an estimate according to the rules
  /// specified by the user
  /// </summary>
  public class RepriceEstimate
  {
    private readonly RepriceParams _repriceParams;
    private RepriceProjDoc _repriceProj;
    private List<RepriceRecord> _itemsToChange = new List<RepriceRecord>();
    private List<CheckData> _itemsToCheck = new List<CheckData>();

    private PriceList _priceList;
    private string _currentProjProfile;
    private string _currentProjCode;
    private string _previousPLCode;

    private double _totalBefore;
    private double _bscHrsBefore;
    private double _bscTotBefore;

    EDPL.EDPL CurrentEDPL {  get { return _repriceParams.EdPL; } }
    EstData CurrentEstData { get { return CurrentEDPL.ED; } } 
    PrmDoc Prm { get { return CurrentEstData.Prm; } }
    IXm8State State { get { return CurrentEstData.Xm8State; } }
    public RepriceParams RepriceParams {get { return _repriceParams; }}
    public RepriceProjDoc RepriceProjDoc { get { return _repriceProj; } }

    public RepriceEstimate(RepriceParams repriceParams)
    {
      _repriceParams = repriceParams;
    }

    /// <summary>
    /// RepriceParams passed into the constructor should be populated with at least the EDPL
    /// </summary>
    public void PrepareEstimateForReprice()
    {
      _repriceProj = new RepriceProjDoc();

      // Captures the profile, project code, price list, total and labor hours before anything
      // changes, so DoReprice can report before and after figures.
      _currentProjProfile = CurrentEstData.Info.ProfileCode;
      _currentProjCode = CurrentEstData.Info.ProjCode;
      _previousPLCode = CurrentEstData.PLCode;
      _totalBefore = CurrentEstData.FilteredEstimateTotal;
      _repriceParams.EstTotalBefore = _totalBefore;
      // Passing false records one RepriceBscDoc per labor component with its hours and rate before
      // the reprice; the later call with true fills in the rate after.
      GetBscHours(CurrentEstData, _repriceProj.Bscs, false, out _bscHrsBefore, out _bscTotBefore);
      // A price list chosen for the reprice wins; with none, items are compared against the
      // estimate's current price list.
      _priceList = _repriceParams.NewPl ?? CurrentEDPL.PL;
      BuildLists();
    }

    public List<CheckData> ItemsToCheck { get { return _itemsToCheck; } }
    
    /// <summary>
    /// Only allow the reprice to finish if all items to check have been resolved
    /// </summary>
    public bool CanContinueReprice
    {
      get
      {
        // Finishing is allowed when nothing is held for review, or when every held item reports
        // that it can be added to the items to change.
        return !ItemsToCheck.Any() 
               || ItemsToCheck.Where(cd => !cd.CanAddToItemsToChange()).Count() == 0;
      }
    }

    /// <summary>
    /// This method takes your talley and spits out two lists; a list of items to fix
    /// and a list of items to check
    /// </summary>
    private void BuildLists()
    {
      // Both lists are cleared first, so calling this again rebuilds them rather than adding
      // duplicates.
      _itemsToChange.Clear();
      _itemsToCheck.Clear();
      SumItemsDoc sumItems = CurrentEstData.SumItems;
      SumItemDoc curSumItem;
      if (sumItems.GetFirst(out curSumItem))
        do
        {
          TransferItemDoc estimateTransferItem;
          TransferItemDoc pricelistTransferItem;
          // This lookup only decides whether the item counts as contents; AddItemToCorrectList
          // builds its own transfer items again for the actual comparison.
          SetupTrItemFromSummaryRecordPL(curSumItem, out estimateTransferItem, out pricelistTransferItem);
          bool sumItemIsContents = estimateTransferItem != null && CurrentEDPL.IsContentsItem(estimateTransferItem);
          bool isFromMil = curSumItem.IsFromMIL;

          // is this a MIL item and ...
          if (isFromMil && _repriceParams.RepriceMIL
            ||
                // we are supposed to repricing miscellaneous items
            !isFromMil && sumItemIsContents && _repriceParams.RepriceGQ
            ||
                // we are suppose to reprice non miscellaneous items
            !isFromMil && !sumItemIsContents && _repriceParams.RepricePL)
          {
            // Items with a price note, and selections of the miscellaneous kind, are left as they
            // are and never repriced.
            if (curSumItem.PriceNote.Length == 0 && curSumItem.Sel != RS.EWD2_MISC) // don't touch "none" selections
            {
              AddItemToCorrectList(curSumItem);
            }
          }
        } while (sumItems.GetNext(ref curSumItem));
    }

    private void AddItemToCorrectList([NotNull] SumItemDoc sumItem)
    {
        // Skip RC
      if (!string.IsNullOrEmpty(sumItem.TaskProjectGUID))
        return;

        // Skip these records right away
      if (sumItem.Source == SearchResultItem.SourceEnum.ItemBscApplies
       || sumItem.Source == SearchResultItem.SourceEnum.ItemBsc
       || sumItem.Source == SearchResultItem.SourceEnum.ItemNBN)
        return;

      TransferItemDoc estimateTransferItem;
      TransferItemDoc pricelistTransferItem;
      if (sumItem.IsFromMIL)
      {
        if (!SetupTrItemFromSummaryRecordMIL(sumItem, out estimateTransferItem, out pricelistTransferItem))
          return;
      }
      else if (sumItem.FromComponent)
      {
        if (!SetupTrItemFromSummaryRecordComponent(sumItem, out estimateTransferItem, out pricelistTransferItem))
          return;
      }
      else
      {
        if (!SetupTrItemFromSummaryRecordPL(sumItem, out estimateTransferItem, out pricelistTransferItem))
        {
          // An item missing from the price list goes on only when the user asked to pause on
          // missing items; AddToItemsToCheck then queues it as NotInPriceList.
          if (!_repriceParams.PauseNotExist)
            return;
            // else: process the item as NotInPriceList
        }
      }

        // Skip item if it doesn't match category filter
      if (_repriceParams.Categories != null && _repriceParams.Categories.Count > 0
          && !_repriceParams.Categories.Contains(estimateTransferItem.Cat))
        return;

      // A true result means the item was held for review or deliberately left alone, and in both
      // cases it must not also be changed directly.
      if (AddToItemsToCheck(sumItem, estimateTransferItem, pricelistTransferItem)) return;
        
      // We now know this item does NOT require a checkbox interaction
      _itemsToChange.Add(new RepriceRecord
                    {
                      sTr = estimateTransferItem,
                      plTr = pricelistTransferItem,
                      sumID = sumItem.ID
                    });
    }

    /// <summary>
    /// Returns true when the item must not go straight into the items to change, either because it
    /// was queued for review or because it is skipped. Returns false when it can be repriced
    /// without asking.
    /// </summary>
    private bool AddToItemsToCheck([NotNull] SumItemDoc sumItem,
        [NotNull] TransferItemDoc estimateTransferItem,
        [CanBeNull] TransferItemDoc pricelistTransferItem)
    {
      string summaryActivity = sumItem.Act;
      int priceDecimalPlaces = CurrentEstData.QuickLookup.UnitPriceDecPlaces;
      double estimatePrice = estimateTransferItem.GetUnitPrice(summaryActivity, priceDecimalPlaces);
      double pricelistPrice = estimatePrice;
      if (pricelistTransferItem != null)
      { 
          // The credit flag is copied from the estimate item before the price is read, so both
          // unit prices are figured the same way.
          pricelistTransferItem.CreditItem = estimateTransferItem.CreditItem;
          pricelistPrice = pricelistTransferItem.GetUnitPrice(summaryActivity, priceDecimalPlaces);
      }
      Translator translator = State.Translator;

        // PriceList doesn't contain item
      if (pricelistTransferItem == null)
      {
        if (_repriceParams.PauseNotExist)
          _itemsToCheck.Add(new CheckData(pricelistTransferItem, estimateTransferItem, priceDecimalPlaces,
            CheckSituation.NotInPriceList, State.IsAvailable(AvailableEnum.RepriceCheckDetails), translator));
        return true;
      }


        // Item seems to be on the pricelist, however is the price set?
        // If not then we should use the non-pl item
      if (SysMath.CompareDoubles(pricelistTransferItem.GetUnitPrice(summaryActivity, priceDecimalPlaces), 0) == 0)
        return true;

        // Does the description greatly vary between PL and summary
      if (sumItem.Desc != pricelistTransferItem.Desc)
      {
        var transferCatDoc = new TransferCategoryDoc();
        CurrentEDPL.GetTransferCatDoc(sumItem.Cat, transferCatDoc);

        if (transferCatDoc.IsContents
            || (!transferCatDoc.MiscCovTypeEmpty && transferCatDoc.MiscCovType == CovBaseType.Contents))
        {
          // For contents items, or miscellaneous items with contents coverage, a differing
          // description is only acted on for regular (Undefined) or MIL sources; other sources are left alone.
          if (sumItem.Source != SearchResultItem.SourceEnum.Undefined 
            && !sumItem.IsFromMIL)

            return true;
          // else: process the item as DescriptionDiffers
        }
        
        // Repricing despite the different description wins over pausing. With neither option set,
        // the item is skipped.
        if (_repriceParams.RepriceDescDiffers)
          return false;
        if (_repriceParams.PauseDescDiffers)
          _itemsToCheck.Add(new CheckData(pricelistTransferItem, estimateTransferItem, priceDecimalPlaces,
            CheckSituation.DescriptionDiffers, State.IsAvailable(AvailableEnum.RepriceCheckDetails), translator));
        return true;
      }


      if (SysMath.CompareDoubles(pricelistPrice, 0) != 0)
      {
        // Besides the price, a difference in taxable or O&P flags, or in structure, also counts as
        // a price difference.
        if (SysMath.CompareDoubles(estimatePrice, pricelistPrice) != 0
            || !PriceAttributesMatch(estimateTransferItem, pricelistTransferItem)
            || !CurrentEDPL.RepriceIsGenItemStructuralMatch(estimateTransferItem, pricelistTransferItem))
          {
            // Example: an estimate price of 50 against a price list price of 55 gives 10 percent.
            // An estimate price of zero gives 0, which avoids dividing by zero.
            var percentDiff = SysMath.CompareDoubles(estimatePrice, 0) != 0 ? 
                                  Math.Abs((estimatePrice - pricelistPrice) / estimatePrice * 100) : 0;
      
            // Without pausing, the changed item falls through and is repriced directly.
            if (_repriceParams.PausePriceDiffers)
              { _itemsToCheck.Add(new CheckData(pricelistTransferItem, estimateTransferItem, priceDecimalPlaces,
                  CheckSituation.PriceDiffers, State.IsAvailable(AvailableEnum.RepriceCheckDetails), translator,
                  percentDiff)); 
                return true;
              }
      
            // else: process the item as PriceDiffers
          }
      } 
      return false;
    }
    
    private static bool PriceAttributesMatch([NotNull] TransferItemDoc estimateTransferItem,
                                             [NotNull] TransferItemDoc pricelistTransferItem)
    {
      if (estimateTransferItem.Taxable != pricelistTransferItem.Taxable)
        return false;

      if (estimateTransferItem.OPable != pricelistTransferItem.OPable)
        return false;

      return true;
    }

    private bool SetupTrItemFromSummaryRecordPL([NotNull] SumItemDoc sumItem,
                                                out TransferItemDoc estimateTransferItem,
                                                out TransferItemDoc pricelistTransferItem)
    {
      estimateTransferItem = TransferItemDoc.Create();
      pricelistTransferItem = TransferItemDoc.Create();
      // The estimate transfer item is always filled, even when the price list lookup fails,
      // because callers still read its category.
      estimateTransferItem.GetFromSum(CurrentEstData, sumItem.ID, null, ItemFlags.SumFill);
      
      ItemDoc itemDoc;
      // The item must exist on the price list and also carry the summary item's activity;
      // otherwise there is nothing to reprice against.
      if (!_priceList.GetItem(estimateTransferItem.Cat, estimateTransferItem.Sel, out itemDoc)
            || !ItemContainsActivity(itemDoc, sumItem.Act)) // no item with such an activity will be found
      {
        pricelistTransferItem = null;
        return false;  
      }
      
        // Flags explained:
        // although Check Prices on Repricing is by default ON, PerformChecks = false,
        // those checks will not be performed
        //
        // DontUsePLContains = false, in priceList the contains would overide those of components
        // DontUsePLUPW = false, in priceList the uploadwt would overide those of components
      pricelistTransferItem.GetFromPLAsUsedInEstimate(CurrentEstData.Xm8State, CurrentEstData, _priceList,
                                                      0, sumItem.Cat, sumItem.Sel,
                                                      sumItem.Act, ItemFlags.PLItem);
      // The estimate item takes its definition graphic from the price list item.
      estimateTransferItem.DefinitionGraphic = pricelistTransferItem.DefinitionGraphic;
      return true;
    }

    private bool SetupTrItemFromSummaryRecordMIL
    (
      [NotNull] SumItemDoc sumItem,
      out TransferItemDoc estimateTransferItem,
      out TransferItemDoc pricelistTransferItem
    )
    {
      estimateTransferItem = TransferItemDoc.Create();
      estimateTransferItem.GetFromSum(CurrentEstData, sumItem, null, ItemFlags.SumFill);
      // A MIL item whose vendor ID is -1 has no price list counterpart.
      if (estimateTransferItem.IsFromMIL &&
        estimateTransferItem.SearchResultItem.VendorID == new decimal(-1))
      {
        pricelistTransferItem = null;
        return false;
      }

      pricelistTransferItem = TransferItemDoc.Create();
      if (
        pricelistTransferItem.GetFromMIL(CurrentEstData.Xm8State, CurrentEstData, 0,
                                         estimateTransferItem.SearchResultItem) !=
        ErrorStatus.Success
        || !ItemContainsActivityMIL(estimateTransferItem, sumItem.Act)
        ) // no item with such an activity will be found
      {
        pricelistTransferItem = null;
        return false;
      }

      return true;
    }

    private bool SetupTrItemFromSummaryRecordComponent(SumItemDoc sumItem,
                                                      out TransferItemDoc estimateTransferItem,
                                                      out TransferItemDoc pricelistTransferItem)
    {
      estimateTransferItem = TransferItemDoc.Create();
      estimateTransferItem.GetFromSum(CurrentEstData, sumItem, null, ItemFlags.SumFill);

      Ixrerio.Data.PLDoc.ComponentDoc componentDoc;
      try
      {
        // PL assembly
        TransferComponentDoc component = estimateTransferItem.ItemActivities[0].ItemAssemblies[0].Component;
        if (!_priceList.GetComponent(component.Div, component.Code, out componentDoc))
        {
          pricelistTransferItem = null;
          return false;
        }
      }
      catch
      {
        // TAM assembly
        pricelistTransferItem = null;
        return false;

      }
      pricelistTransferItem = TransferItemDoc.Create();
      if (pricelistTransferItem.GetFromComponent(CurrentEstData.Xm8State, CurrentEstData, _priceList, 0, componentDoc,
                                             ItemFlags.LinFill,
                                             CurrentEstData.IsTAM)
            != ErrorStatus.Success)
      {
        pricelistTransferItem = null;
        return false;
      }
      
      return true;
    }

    private static bool ItemContainsActivity([NotNull] ItemDoc plItemDoc, string activity)
    {
      ItemActivityDoc itemActivityDoc;
      // The "&" activity needs both "+" and "-" activities on the price list item.
      if (activity == "&")
        {
          if (!plItemDoc.Get("+", out itemActivityDoc))
            return false;
          if (!plItemDoc.Get("-", out itemActivityDoc))
            return false;
          return true;
        }
      // The "M" and "I" activities are matched against the "+" activity.
      if (activity == "M" || activity == "I")
      {
        if (!plItemDoc.Get("+", out itemActivityDoc))
          return false;
      }
      else
      {
        if (!plItemDoc.Get(activity, out itemActivityDoc))
          return false;
      }

      return true;
    }

    private static bool ItemContainsActivityMIL([NotNull] TransferItemDoc trItem, string activity)
    {
      if (activity == "&")
      {
        if (trItem.FindActivity("+") == null)
          return false;
        if (trItem.FindActivity("-") == null)
          return false;
      }
      else if (trItem.FindActivity(activity) == null)
        return false;
      return true;
    }

    /// <summary>
    /// Sums hours and rounded line totals over labor components that have BscApplies set; every
    /// other labor cost model gives 0 and 0. Example: 3 hours at 45.555 gives a line total of
    /// 136.67.
    /// </summary>
    public static void GetBscHours(EstData estData, RepriceBscsDoc bscs, bool repriced, out double hours, out double total)
    {
      if (estData.Prm.LaborCostModel != LCMChoice.BSC)
      {
        hours = 0;
        total = 0;
        return;
      }

      List<Ixrerio.Data.ProjDoc.ComponentDoc> bscList = estData.GetBSCList(false);
      hours = total = 0;
      foreach (var bsc in bscList)
      {
        int id = bsc.ID;
        double qty = bsc.BscQty;
        double rate = EstData.GetComponentUnitPrice(bsc);
        double lineTotal = SysMath.Round((qty * rate), 2);
        if (bsc.BscApplies) // total includes only BscApplies items
        {
          total += lineTotal;
          hours += qty;
        }

        // Hours add up as the loop runs, so components met before the first BscApplies hours are
        // not recorded.
        if (!repriced && hours > 0)
        {
          RepriceBscDoc bscDoc = new RepriceBscDoc
                                     {
                                       Description = bsc.Desc,
                                       HoursBefore = qty,
                                       CompID = id,
                                       RateBefore = rate,
                                       ComponentCode = bsc.Code,
                                       ComponentDiv = bsc.Div
                                     };
          bscs.Add(bscDoc);
        }
        else if (repriced)
        {
          RepriceBscDoc bscDoc = null;
          // Components are matched by code to record their rate after the reprice; codes not
          // recorded before are ignored.
          if (bscs.Get(bsc.Code, out bscDoc))
          {
            bscDoc.RateAfter = rate;
          }
        }
      }

      // The recorded components are removed only when the repriced pass found no hours.
      if (repriced && hours <= 0)
        if (bscs != null)
          bscs.RemoveAll();
    }

    /// <summary>
    /// Take The last step of adding all items the user chose to reprice and
    /// add/modify them so they are copacetic.
    /// </summary>
    private void MoveItemsToChangeIfNeeded()
    {
      // Held items the user did not mark to skip join the items to change.
      foreach (var itemToCheck in ItemsToCheck)
      {
        if (itemToCheck.IsSkipChecked)
          continue;
        _itemsToChange.Add(itemToCheck.GetRepriceRecord());
      }
    }

    /// <summary>
    /// Do the actual reprice of the estimate.
    /// </summary>
    public bool DoReprice()
    {
      // Create items to modify list(original list + added items)
      MoveItemsToChangeIfNeeded();

      // Do the actual reprice
      ActualReprice();
      // Accumulation convert flags are set before the total after is read.
      CurrentEstData.SetAccumulationConvertFlags();

      double totalAfter = CurrentEstData.FilteredEstimateTotal;
      double bscHrsAfter;
      double bscTotAfter;
      GetBscHours(CurrentEstData, _repriceProj.Bscs, true, out bscHrsAfter, out bscTotAfter);

      if (_repriceParams.RepriceMIL)
        CurrentEstData.Xm8State.MILGetGreatestPriceDateAsync((milDate) =>
                                {
                                  CurrentEstData.Prm.MILDate = milDate;
                                });

      // fill report data
      _repriceProj.Profile = _currentProjProfile;
      _repriceProj.ProjCode = _currentProjCode;
      // An empty original code falls back to the code captured before the reprice.
      _repriceProj.PlBefore = (_repriceParams.OrigPLCode.Length > 0
        ? _repriceParams.OrigPLCode : _previousPLCode);
      _repriceProj.PlAfter = _repriceParams.PLCode;
      _repriceProj.TotalBefore = _totalBefore;
      _repriceProj.TotalAfter = totalAfter;
      _repriceProj.BscHoursBefore = _bscHrsBefore;
      _repriceProj.BscTotalBefore = _bscTotBefore;
      _repriceProj.BscHoursAfter = bscHrsAfter;
      _repriceProj.BscTotalAfter = bscTotAfter;

      return true;
    }

    /// <summary>
    /// Method that actually does all the modification to the estimate and summary items. To keep
    /// track of the changes they are recorded all the changes to the _repriceProj object
    /// </summary>
    private void ActualReprice()
    {
      string plCode = _repriceParams.PLCode;
      string prevPLCode = Prm.PriceList;
      string jurisdiction = Prm.Jurisdiction;
      // A null code means the price list stays the same.
      if (plCode == null)
        plCode = prevPLCode;


      // Switching price lists
      ChangePriceListIfNeeded(plCode);

      string newJurisdiction = Prm.Jurisdiction;
      // Without a switch, taxes are refreshed from the price list here; when the list does change,
      // ChangePriceListIfNeeded sets taxes itself.
      if (prevPLCode == plCode)
      {
        if (jurisdiction.Length != 0 || newJurisdiction.Length != 0)
          CurrentEDPL.SetSalesTaxesFromPL(_priceList, true);
        if (_priceList != null)
          CurrentEDPL.SetTaxesExceptSalesFromPL(_priceList);
      }


      // Set flooring items silence prior to modifying summary items
      if (CurrentEstData.SketchDocument != null)
        CurrentEstData.SketchDocument.UpdateFlooringNoItemModify();

      // Modify the actual summary items that need to be repriced
      SummaryModify();

      // Just in case. Filter the newly added items on the new pl automatically
      if (_priceList != null)
      {
        var plFilterData = new PLFilterData(State, _priceList.PLDoc.PLInfo.Name);
        // The filter is applied again so that items added under the new price list fit the saved
        // filter selection.
        plFilterData.FilterPricelist(_priceList, plFilterData, Prm.PLFilterSelection);
      }

      // Do a grand total extended calculation
      ProjectUtils.CalculateAndSetGrandTotalAmounts(CurrentEstData, true);

      // The audit entry records how many items were actually repriced.
      CurrentEDPL.ED.ProjectAuditTrail(AuditType.Reprice, _repriceProj.Items.Count.ToString(), "", "", "");
    }

    /// <summary>
    /// If the _currentProjCode != newPLCode then we update our summary items accordingly.
    /// </summary>
    /// <param name="plCode"></param>
    private void ChangePriceListIfNeeded(string plCode)
    {
      EstData estData = CurrentEstData;
      string prevPLCode = estData.PLCode;

      if (plCode == prevPLCode) // nothing changed
        return;

      var edpl = CurrentEDPL;


      // Update prm so the projecent equals new pl member variable
      PrmDoc prmDoc = estData.Prm;
      prmDoc.PriceList = plCode;
      prmDoc.PriceListModified = new XWDateTime(true, SaveFormat.DateTime);

      // ReSharper disable SuggestUseVarKeywordEvident
      JurisdictionsDoc jurisdictions = _priceList.PLDoc.Jurisdictions;
      // ReSharper restore SuggestUseVarKeywordEvident
      if (plCode == estData.Xm8State.ProjDefaults.PriceList) // switching to default pricelist
      {
        string defaultJurisdiction = estData.Xm8State.ProjDefaults.PriceListJurisdiction;
        JurisdictionDoc jurisdictionDoc;
        // A default jurisdiction that the new list lacks falls back to its primary or only
        // jurisdiction.
        if (!jurisdictions.Get(defaultJurisdiction, out jurisdictionDoc))
          prmDoc.Jurisdiction = jurisdictions.PrimaryOrOnly;
        else
          prmDoc.Jurisdiction = defaultJurisdiction;
      }
      else if (jurisdictions.PrimaryOrOnly == null)
      {
        if (!string.IsNullOrEmpty(_repriceParams.Jurisdiction))
        {
          prmDoc.Jurisdiction = _repriceParams.Jurisdiction;
          // Choosing the none string sets NoJurisdiction.
          prmDoc.NoJurisdiction = (_repriceParams.Jurisdiction == Strings.NoneString);
        }
        else
        {
          JurisdictionDoc jurisdictionDoc;
          // A current jurisdiction that the new list does not contain is replaced.
          if (!string.IsNullOrEmpty(prmDoc.Jurisdiction) && !jurisdictions.Get(prmDoc.Jurisdiction, out jurisdictionDoc))
            prmDoc.Jurisdiction = jurisdictions.PrimaryOrOnly;
        }
      }
      else
        prmDoc.Jurisdiction = jurisdictions.PrimaryOrOnly;

        // Set taxes from new pl, note because this isn't a project switch we must
        // set the isLoading flag to true
      edpl.SetTaxesFromPL(_priceList, true);

      // We only give an audit trail if the pricelists aren't the same and we are actually doing a reprice
      estData.ProjectAuditTrailFromTo(AuditType.Pl, prevPLCode, plCode, "", "", "");

        // Check if the checkpoint pricelist also needs to be switched
        // ReSharper disable AssignNullToNotNullAttribute
      if (EDPL.EDPL.SetCheckpointPLtoPL(estData.Xm8State, estData, _priceList.PLDoc.PLInfo.FendanexPricing))
        // ReSharper restore AssignNullToNotNullAttribute
        edpl.CheckPointPL = _priceList;
      // Marked as confirmed so the user is not asked about an empty price list after the switch.
      estData.UserConfirmedEmptyPL = true;
    }

    /// <summary>
    /// Modifies summary items with the values that the user has decided
    /// where most correct items to comming from. Fills Report data.
    /// </summary>
    private void SummaryModify()
    {
      foreach (RepriceRecord record in _itemsToChange)
      {
        int sumID = record.sumID;
        TransferItemDoc estimateTransferItem = record.sTr;

        // No reason to reprice Bldg or Allow items
        if (estimateTransferItem.CoverageBaseType != CovBaseType.Contents
            || estimateTransferItem.Source == SearchResultItem.SourceEnum.Undefined
            || estimateTransferItem.Source == SearchResultItem.SourceEnum.ItemContents
            || estimateTransferItem.Source == SearchResultItem.SourceEnum.Manual
            || estimateTransferItem.Source == SearchResultItem.SourceEnum.ItemShop)
        {
          TransferItemDoc pricelistTransferItem = record.plTr;
          RepriceItemDoc repriceItemDoc = new RepriceItemDoc();
          double price1 = 0, price2 = 0;
          string activity = estimateTransferItem.Act;

          int priceDecimalPlaces = CurrentEstData.QuickLookup.UnitPriceDecPlaces;
          // The "-" price goes in the first slot and the "+" price, or the activity's own price,
          // in the second. Both are passed as absolute values.
          if (activity == "&")
          {
            price1 = pricelistTransferItem.GetUnitPrice("-", priceDecimalPlaces);
            price2 = pricelistTransferItem.GetUnitPrice("+", priceDecimalPlaces);
          }
          else if (activity == "-")
            price1 = pricelistTransferItem.GetUnitPrice("-", priceDecimalPlaces);
          else
            price2 = pricelistTransferItem.GetUnitPrice(activity, priceDecimalPlaces);

          bool repriceAllowed = CurrentEDPL.RepriceSumFromPL(sumID, _priceList, repriceItemDoc, true, Math.Abs(price1),
                                                             Math.Abs(price2));
          // Only the items actually repriced appear in the report.
          if (repriceAllowed)
          {
            _repriceProj.Items.Add(repriceItemDoc);
          }
        }
      }
    }
  }
}
