/*
 * Handles estimate editing around the estimate document ED: undo checkpoints, saving, price
 * adjustments, replacing a summary item with an item from another source, duplicate-item checks,
 * trade filtering and a price-list change lock. SaveRestorePoint pushes a checkpoint onto
 * _undoData, and Undo pops the newest one and assigns its parts back into ED. Saving is a chain of
 * callbacks that ends in CompleteSaveEstimateAsync. The replace methods read the summary item
 * named by SelectedItemID, build a new TransferItemDoc, carry attributes over with
 * CopyItemAttributes and hand the result to SUM_ModifyIgnoreSplit. Duplicate checks queue one
 * warning per group and drain the queue through CheckForDuplicates and the ask-user view.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Res;
using Core.Data.Search;
using Core.Interface;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using TransferFlags = Ixrerio.Busi.Transfer.ItemFlags;
using CategoriesDoc = Ixrerio.Data.ProjDoc.CategoriesDoc;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi.EDPL
{
  public partial class EDPL : CSEDPLExchange
  {
    /// <summary>
    /// For a material or subcontractor category, the base amount is the activity's extended price
    /// for a quantity of 1. For other types it is material total plus equipment plus market
    /// conditions. Only MarketConditions absorbs the change, so the other price parts stay as they
    /// were.
    /// </summary>
    private void AdjustItemAct(
      [NotNull] PriceAdjustmentData adjData, [NotNull] TransferItemActivityDoc itemAct)
    {
      double originalAmount;
      if (adjData.Type == PriceAdjustmentType.MaterialCategory ||
          adjData.Type == PriceAdjustmentType.SubcontractorCategory)
        originalAmount =
          itemAct.GetExtendedPrice(
            1, true, false, false, ED.QuickLookup.UnitPriceDecPlaces);
      else
        originalAmount = itemAct.MatTotal + itemAct.Equipment + itemAct.MarketConditions;
      var newAmount =
        PriceAdjustmentData.GetAmountAfterPercent(
          originalAmount, adjData.DesiredPercent, 2);
      // This can be negative, which lowers MarketConditions. Example: if the original is 200 and
      // the new amount is 180, MarketConditions drops by 20.
      var addition = newAmount - originalAmount;
      itemAct.MarketConditions += addition;
    }

    /// <summary>
    /// Walks the project's summary items from first to last and collects the IDs the adjustment
    /// applies to. If there are no summary items, the list comes back empty.
    /// </summary>
    [NotNull]
    private List<int> GetListOfSumIDsToProcessForItemAdjustment(
      [NotNull] PriceAdjustmentData adjData)
    {
      var listOfSumIDs = new List<int>();

      var sums = ((ProjectDoc) ED).SumItems;
      SumItemDoc currentSumItem;
      if (sums.GetFirst(out currentSumItem))
      {
        do
        {
          if (adjData.Type == PriceAdjustmentType.MaterialCategory)
          {
            // Only filter on overhead
            var transferItem = TransferItemDoc.Create();
            // A summary item counts for a material category adjustment only if it is not from a
            // component and its cat, sel and act load from the current price list.
            if (
              !currentSumItem.FromComponent &&
              transferItem.GetFromPriceList(
                PL, currentSumItem.Cat, currentSumItem.Sel, currentSumItem.Act,
                TransferFlags.PLItem, ((ProjectDoc) ED).Prm.LaborEfficienciesTypeValue) ==
              ErrorStatus.Success)
            {
              listOfSumIDs.Add(currentSumItem.ID);
            }
          }
          else
          {
            // Filter on CatCode or Activity Type
            var currentAct = currentSumItem.Act;

            // Check to see if we are doing a demo
            if (adjData.Code == "DMO")
            {
              // The "DMO" code selects items by activity alone, whatever their category.
              if (currentAct == "&" ||
                  currentAct == "-")
              {
                listOfSumIDs.Add(currentSumItem.ID);
              }
            }
            else
            {
              // The match is exact and case-sensitive, because the comparison is ordinal.
              var compare = string.CompareOrdinal(currentSumItem.Cat, adjData.Code);
              if (compare == 0)
              {
                if (currentAct != "-")
                {
                  // With SubcontractorCategory, only subcontractor items are kept; with any other
                  // type, only non-subcontractor items. Example: a "DRY" adjustment that is not
                  // subcontractor skips a "DRY" item whose IsSubContractor is true.
                  var matching = adjData.Type == PriceAdjustmentType.SubcontractorCategory;
                  if (currentSumItem.IsSubContractor == matching)
                    listOfSumIDs.Add(currentSumItem.ID);
                }
              }
              else if (compare > 0) //Since sorted by Cat Code we can stop now
                break;
            }
          }
        } while (sums.GetNext(ref currentSumItem));
      }

      return listOfSumIDs;
    }

    #region Undo/Redo

    /// <summary>
    ///   This function undoes the previous action that modified the data model.
    ///   It retrieves and removes the last undo checkpoint from \c _undoData and copies its
    ///   estimate document into the current memory estimate document.
    /// </summary>
    /// <returns>True if undo is performed successfully; false otherwise.</returns>
    public bool Undo()
    {
      // Reads the newest checkpoint without removing it, so a missing checkpoint leaves _undoData
      // untouched and returns false.
      var undo = _undoData.GetUndoInstance();
      if (undo != null)
      {
        _undoData.PopUndo();

        UndoEstDoc(undo.EstimateDoc);
        // Group marks are restored from their string form after the document parts have been
        // assigned.
        var marksString = undo.GroupMarks.ToString();
        ED.EstItemsGroupMarks.SetFromString(marksString);

        // The quick lookup is rebuilt here, after RootGroup and the other parts have been swapped
        // in.
        ED.GenerateQuickLookup();
        // Sketch document needs to be reopened after the estimate doc undo since
        // the estimate doc will have an older version of the sketch document in it.
        byte[] domBytes;
        // The checkpoint's DOM is written to bytes, and those bytes are what the sketch document
        // reopens from.
        undo.EstimateDoc.GetDOM().Write(out domBytes, false, true);
        ED.SketchDocument.OpenDocument(domBytes);
        var sketchWorkspace = ED.SketchHost.Workspace;
        if (sketchWorkspace != null)
        {
          sketchWorkspace.ClientModifiedSketch();
          sketchWorkspace.RefreshCtrl(false, true, false);
        }

        ED.Changed = true;

        FireOnUndoEvent();
        ApplicationData.Collect = true;

        return true;
      }
      return false;
    }

    /// <summary>
    /// Copies the event into a local before the null check, so the check and the call see the same
    /// delegate even if handlers change in between.
    /// </summary>
    void FireOnUndoEvent()
    {
      var tempDel = OnUndo;
      if (tempDel != null)
        tempDel();
    }

    /// <summary>
    /// Assigns the checkpoint's parameters, group tree, embedded price list, images, audit entries,
    /// expert variables and last line number onto the current ED. When the checkpoint has no
    /// SketchElement, the current one is kept.
    /// </summary>
    void UndoEstDoc([NotNull] EstimateDoc newEstDoc)
    {
      var tempDoc = ED;
      tempDoc.Prm = newEstDoc.Prm;
      tempDoc.RootGroup = newEstDoc.RootGroup;
      tempDoc.EmbeddedPL = newEstDoc.EmbeddedPL;
      tempDoc.Images = newEstDoc.Images;
      tempDoc.SketchUnderlayImages = newEstDoc.SketchUnderlayImages;
      tempDoc.AuditEntries = newEstDoc.AuditEntries;
      if (newEstDoc.SketchElement != null)
        tempDoc.SketchElement = newEstDoc.SketchElement;
      tempDoc.Info.XpertVars = newEstDoc.Info.XpertVars;
      //see HS-5571
      tempDoc.Info.LastLineNumber = newEstDoc.Info.LastLineNumber;
    }

    /// <summary>
    /// Reports the action label of the checkpoint Undo would restore, without removing it. With no
    /// checkpoint, it returns false and an empty string.
    /// </summary>
    public bool GetNextUndoAction(out string action)
    {
      action = string.Empty;
      var undo = _undoData.GetUndoInstance();

      if (undo == null)
        return false;

      action = undo.Action;
      return true;
    }

    #endregion

    #region Save Estimate Methods

    /// <summary>
    /// Overload that saves with isClosing set to false.
    /// </summary>
    public void SaveEstimateAsync(System.Action<bool> OnComplete) {
      SaveEstimateAsync(false, OnComplete);
    }

    public void SaveEstimateAsync(bool isClosing, System.Action<bool> OnComplete) {
      SaveEstimateAsync(isClosing, false, OnComplete);
    }
    /// <summary>
    /// Order matters: the recycle bin is enabled on the estimate table before any save step and
    /// disabled only in CompleteSaveEstimateAsync. Related info is saved and the session ended
    /// before ED.SaveAsync, whose callback writes the database record. The caller's callback gets
    /// only the success flag, and the failure reason is dropped.
    /// </summary>
    public void SaveEstimateAsync(bool isClosing, bool skipMiniUpdate, System.Action<bool> OnComplete)
    {
      Core.Busi.Utils.EnableRecycleBin(ED.Xm8State, ED.Xm8Tables.Estimate);
      SavbrimeRelInfo(isClosing);
      ED.EndSession();
      ED.SaveAsync(() =>
                    SaveAsync((b, s) =>
                               CompleteSaveEstimateAsync(b, OnComplete)));
    }

    // Written from SaveEstimateAsync: stores the estimate in its table record (ED.SaveToDatabase, under the
    // profile and project code the estimate holds); the reason is empty on success and names the failure
    // otherwise.
    public void SaveAsync(System.Action<bool, string> OnComplete)
    {
      bool saved = ED.SaveToDatabase();
      OnComplete.RunAction(saved, saved ? string.Empty : RS.COULD_NOT_SAVE_ESTIMATE_RECORD);
    }

    /// <summary>
    /// Disables the recycle bin whether the save succeeded or failed, then reports retVal.
    /// </summary>
    void CompleteSaveEstimateAsync(bool retVal, System.Action<bool> OnComplete)
    {
      Core.Busi.Utils.DisableRecycleBin(ED.Xm8Tables.Estimate);
      OnComplete.RunAction(retVal);
    }

    public void SavbrimeRelInfo(bool isClosing)
    {
      ED.SavbrimeRelInfo(isClosing);
    }

    public void SaveRestorePoint(string action)
    {
      if (ED.SketchLoaded)
      {
        // The loaded sketch is merged into the DOM first so the checkpoint holds the current
        // sketch, which Undo later reopens from.
        // The sketch merges into the estimate XML as bytes; the merged XML is read back into the DOM (as
        // EstData.SavbrimeRelInfo does).
        byte[] domBytes;
        ED.GetDOM().Write(out domBytes, false, true);
        byte[] merged = ED.SketchDocument.MergeIntoGaltetra(domBytes, false);
        if (merged != null)
          ED.GetDOM().ReadFromBuffer(merged);
      }
      // The checkpoint is taken after the merge. If the merge returned null, the DOM keeps its
      // previous sketch content.
      _undoData.SaveNewUndoCheckpoint(ED, action);
      ApplicationData.Collect = true;
    }

    /// <summary>
    /// After this call, Undo returns false and GetNextUndoAction reports nothing until a new
    /// restore point is saved.
    /// </summary>
    public void RemoveUndos()
    {
      _undoData.RemoveAll();
      ApplicationData.Collect = true;
    }

    /// <summary>
    /// Discards the newest checkpoint without restoring it into ED.
    /// </summary>
    public void PopUndo()
    {
      _undoData.PopUndo();
    }
    #endregion

    public Dictionary<int, SearchData> SearchIDHash
    {
      get { return _searchIDHash; }
    }

    /// <summary>
    /// The state is derived from the results. An incomplete set gives Searching. A complete set
    /// with at least 1 result gives SearchCompleted. A complete set with 0 results gives NoResults.
    /// A later call for the same itemID overwrites the earlier entry.
    /// </summary>
    public SearchData.SearchState AddToSearchResultHash(
      int itemID, [NotNull] SearchResultsSet results)
    {
      var sd = new SearchData {
        SearchID = results.ID,
        State =
          results.IsComplete
            ? results.TotalSearchResultCount > 0
              ? SearchData.SearchState.SearchCompleted
              : SearchData.SearchState.NoResults
            : SearchData.SearchState.Searching
      };
      if (!_searchIDHash.ContainsKey(itemID))
      {
        _searchIDHash.Add(itemID, sd);
      }
      else
      {
        _searchIDHash[itemID] = sd;
      }
      return sd.State;
    }

    /// <summary>
    /// The replace methods below read this as the summary item to replace.
    /// </summary>
    public int SelectedItemID { get; set; }

    /// <summary>
    /// Only a summary item that loads and has no sketch algorithm is replaced. Otherwise the method
    /// returns false with newSumId left at -1. The restore point is saved before the item is
    /// modified, so Undo returns to the old item.
    /// </summary>
    public bool ReplaceSumMiscMIL(
      [NotNull] SearchResultItem itemInfo, [NotNull] SearchResultItem retiredInfo,
      out int newSumId)
    {
      newSumId = -1;
      var oldSummaryItemID = SelectedItemID;
      var transferItem = TransferItemDoc.Create();
      var errStatus = transferItem.GetFromSum(ED, oldSummaryItemID);
      var replaceForMIL = errStatus == ErrorStatus.Success &&
                          transferItem.SketchAlgorithmType ==
                          (int)Sketch.Interface.AlgorithmType.None;
      if (!replaceForMIL) return false;

      ED.UIExchange.EDCommSaveRestorePoint(RS.EWD2_REPLACE_MIL(ED.Xm8State.GenericMILText));

      // A null MIL search makes CopyMilItem use the GetFromMIL overload without a search.
      var newItem = CopyMilItem(itemInfo, retiredInfo, transferItem, null);

      return SUM_ModifyIgnoreSplit(
        oldSummaryItemID, newItem, out newSumId, false, null);
    }

    /// <summary>
    /// Returns -1 when the selected summary item doesn't load or is driven by a sketch algorithm.
    /// Otherwise it returns the result of ReplaceExistingItemAmazon.
    /// </summary>
    public int ReplaceSumMiscAmazon([NotNull] WebItemClickedEventArgs e)
    {
      var oldSummaryItemID = SelectedItemID;
      var transferItem = TransferItemDoc.Create();
      var errStatus = transferItem.GetFromSum(ED, oldSummaryItemID);
      if (errStatus != ErrorStatus.Success ||
          transferItem.SketchAlgorithmType !=
          (int)Sketch.Interface.AlgorithmType.None)
        return -1;

      return
        ReplaceExistingItemAmazon(transferItem, oldSummaryItemID, e);
    }

    /// <summary>
    /// Builds a misc item from the web item data. The old item's category is kept unless it was the
    /// MIL category code, and its selector unless it was "MISC". Coverage info is copied over, and
    /// duplicate checking is off for the modify.
    /// </summary>
    internal int ReplaceExistingItemAmazon(
      [NotNull] TransferItemDoc oldItem, int prevItemID, [NotNull] WebItemClickedEventArgs e)
    {
      var itemInfo = TransferItemDoc.Create();
      itemInfo.GetFromWebItemDataForMisc(ED.Xm8State, ED, ED.RootGrpID, e.Description, e.Price,
        e.URL, e.Source, e.ImageURL, e.Vendor, e.Category, e.Selector,
        string.Empty, PL, e.Brand, e.Model, e.PriceDate);
      ED.SetLifeExpectancy(ED.Xm8State, itemInfo);

      if (oldItem.Cat != MiscStrings.MILCategoryCode)
      {
        itemInfo.Cat = oldItem.Cat;
        itemInfo.CatDoc = oldItem.CatDoc;
      }
      if (oldItem.Sel != "MISC")
      {
        itemInfo.Sel = oldItem.Sel;
      }
      CopyItemAttributes(oldItem, itemInfo, true);
      const bool checkDuplicates = false;
      var productNote = EstData.CreateWebItemNote(e.Vendor, e.PriceDate, itemInfo.Source);
      int newSumId;
      if (SUM_ModifyIgnoreSplit(prevItemID, itemInfo, out newSumId, checkDuplicates, null))
      {
        // Move notes to new item
        // replace at generic note level if item do not exist
        var n =
          ED.QuickLookup.QLSums.GetNumLinLinks(newSumId);
        // Every line item linked to the new summary item gets the web source note, so a summary
        // spread over several rooms gets one note per line.
        for (int i = 0; i < n; i++)
        {
          var linLink =
            ED.QuickLookup.QLSums.GetNthLinLink(newSumId, i);
          ItemDoc linItem;
          if (ED.Get(linLink.LinID, out linItem))
          {
            int generalNoteID;
            if (!ED.LIN_DoesNoteTypeExist(
              linItem, ItemAutoCreatedType.GeneralProductNote, out generalNoteID))
            {
              // With no general product note on the line, the note is attached to the line item
              // itself.
              generalNoteID = linLink.LinID;
            }
            ED.AttachNote(
              linItem, generalNoteID, ItemAutoCreatedType.WebItemSourceNote, productNote);
          }
        }
      }
      return newSumId;
    }

    /// <summary>
    /// Uses the same eligibility check as ReplaceSumMiscMIL; an ineligible item returns false with
    /// newSumId at -1.
    /// </summary>
    public bool ReplaceSumMiscPL(
      [NotNull] string cat, [NotNull] string sel, [NotNull] string act,
      out int newSumId)
    {
      newSumId = -1;
      var oldSummaryItemID = SelectedItemID;
      var transferItem = TransferItemDoc.Create();
      var errStatus = transferItem.GetFromSum(ED, oldSummaryItemID);
      var replaceForMIL = errStatus == ErrorStatus.Success &&
                          transferItem.SketchAlgorithmType ==
                          (int)Sketch.Interface.AlgorithmType.None;
      if (!replaceForMIL) return false;

      return ReplaceSumMiscPLCont(
        transferItem, oldSummaryItemID, cat, sel, act, out newSumId);
    }

    internal bool ReplaceSumMiscPLCont(
      [NotNull] TransferItemDoc oldItem, int prevItemID, [NotNull] string cat,
      [NotNull] string sel, [NotNull] string act, out int newSumId)
    {
      // The restore point is saved before the new item is built and swapped in. The new item comes
      // from the price list, and coverage info is not carried over.
      ED.UIExchange.EDCommSaveRestorePoint(RS.EWD2_REPLACE_PL);

      var newItem = TransferItemDoc.Create();
      newItem.GetFromPLAsUsedInEstimate(
        ED.Xm8State, ED, PL,
        0, cat, sel, act, TransferFlags.LinFill);
      CopyItemAttributes(oldItem, newItem, false);
      return SUM_ModifyIgnoreSplit(
        prevItemID, newItem, out newSumId, false, null);
    }

    /// <summary>
    /// SetMILDeprecProperties runs before CopyItemAttributes, so the old item's DeprecType, Deprec
    /// and DeprecUse override what it set.
    /// </summary>
    [NotNull]
    public TransferItemDoc CopyMilItem(
      [NotNull] SearchResultItem itemInfo, [NotNull] SearchResultItem retiredInfo,
      [NotNull] TransferItemDoc oldItem, IMILSearch milSearch)
    {
      var newItem = TransferItemDoc.Create();
      if (milSearch != null)
      {
        newItem.GetFromMIL(
          ED.Xm8State, ED, 0, 
          itemInfo, retiredInfo, milSearch);
      }
      else
      {
        newItem.GetFromMIL(ED.Xm8State, ED, 0, itemInfo, retiredInfo);
      }
      ED.SetMILDeprecProperties(newItem);
      CopyItemAttributes(oldItem, newItem, true);
      return newItem;
    }

    /// <summary>
    /// Variation defaults are applied first, then the old item's calculation, depreciation, age,
    /// cost, salvage, owner and task project are carried over. SkippedUser is cleared, and the
    /// price-modified user becomes the estimate's last modified user.
    /// </summary>
    public void CopyItemAttributes(
      [NotNull] TransferItemDoc oldItem, [NotNull] TransferItemDoc newItem, bool copyCovInfo)
    {
      SetVariationDefaults(newItem);
      newItem.Calc = oldItem.Calc;
      newItem.DeprecType = oldItem.DeprecType;
      newItem.Deprec = oldItem.Deprec;
      newItem.DeprecUse = oldItem.DeprecUse;
      newItem.Recoverable = oldItem.Recoverable;
      newItem.Age = oldItem.Age;
      newItem.ReportedCost = oldItem.ReportedCost;
      newItem.SalvageAmount = oldItem.SalvageAmount;
      newItem.SalvageType = oldItem.SalvageType;
      newItem.Owner = oldItem.Owner;

      newItem.TaskProjectGUID = oldItem.TaskProjectGUID;
      newItem.SkippedUser = "";
      newItem.LastPriceModifiedUser = ED.Info.LastModifiedUser;

      // Life expectancy carries over only when the new item has none. Example: old 10 and new 0
      // makes the new item 10; old 10 and new 5 leaves it at 5.
      if (SysMath.CompareDoubles(oldItem.GetLifeExpectancy(), 0) != 0 &&
          SysMath.CompareDoubles(newItem.GetLifeExpectancy(), 0) == 0)
      {
        newItem.SetLifeExpectancy(oldItem.GetLifeExpectancy());
      }

      if (!copyCovInfo) return;

      // HS-33098: When replacing an item, get coverage information from the old item.
      int knownCovID, knownSubLimitCovID;
      // Coverage IDs are resolved from the old item through ED, rather than read from its fields.
      ED.ResolveCoverageIDs(oldItem, false, out knownCovID, out knownSubLimitCovID);
      newItem.KnownCoverageID = knownCovID;
      newItem.KnownSubLimitCoverageID = knownSubLimitCovID;
      newItem.CoverageIsDefault = oldItem.CoverageIsDefault;
    }

    /// <summary>
    /// Set by GlobalEstimateChanges to the group marks the change was started with.
    /// </summary>
    [NotNull]
    public GroupMarks _groupMarks { get; private set; }

    /// <summary>
    /// Set by GlobalEstimateChanges to the line IDs handed to its callback, after filtering.
    /// </summary>
    [NotNull]
    public IDRefList _linIDs { get; private set; }

    /// <summary>
    /// Keeps a line ID when the line fails to load or passes the item view filter, in the input
    /// order. Example: 5 passes, 6 is filtered out and 7 doesn't load, giving [5, 7].
    /// </summary>
    [NotNull]
    public IDRefList GetItemViewFilteredList([NotNull] IDRefList refList) {
      var newList = new IDRefList();
      foreach (int linItemID in refList) {
        var filterItem = TransferItemDoc.Create();
        var status = filterItem.GetFromLinObj(ED, linItemID);
        if (status != ErrorStatus.Success || IsItemInViewFilter(filterItem)) {
          newList.Add(linItemID);
        }
      }
      return newList;
    }

    /// <summary>
    /// Sets SkipRefresh and uses the filtered list only while the item view filter is enabled. It
    /// calls OnComplete before returning, passing an empty GlobalEstChangesReturn and the same list
    /// stored in _linIDs.
    /// </summary>
    public void GlobalEstimateChanges(
      [NotNull] GroupMarks groupMarks, [NotNull] IDRefList linIDs,
      bool autoLoadModify, bool changeToDepreciation,
      [NotNull] System.Action<CategoriesDoc, GlobalEstChangesReturn, IDRefList, bool> OnComplete) {
      SkipRefresh = true;
      var retVal = new GlobalEstChangesReturn();
      IDRefList filteredList = null;
      if (ItemViewFilterOptions.Enabled) {
        filteredList = GetItemViewFilteredList(linIDs);
      }
      var categories = ED.GetCategoriesForLinIDs(filteredList ?? linIDs);

      _groupMarks = groupMarks;
      _linIDs = filteredList ?? linIDs;
      OnComplete(categories, retVal, _linIDs, autoLoadModify);
    }

    /// <summary>
    /// Gathers the line IDs of all marked groups. Both flags reach the main overload as false.
    /// </summary>
    public void GlobalEstimateChanges(
      [NotNull] GroupMarks groupMarks,
      [NotNull] System.Action<CategoriesDoc, GlobalEstChangesReturn, IDRefList, bool> OnComplete) {
      var linIDs = ED.GetLINIdsForMarkedGroups(groupMarks);
      GlobalEstimateChanges(groupMarks, linIDs, OnComplete);
    }

    /// <summary>
    /// Limits the line IDs to the given summary IDs within the marked groups.
    /// </summary>
    public void GlobalEstimateChanges(
      [NotNull] List<int> sumIDs, [NotNull] GroupMarks groupMarks,
      [NotNull] System.Action<CategoriesDoc, GlobalEstChangesReturn, IDRefList, bool> OnComplete) {
      var linIDs = ED.GetLINIdsForSumIDsInMarkedGrps(groupMarks, sumIDs);
      GlobalEstimateChanges(groupMarks, linIDs, OnComplete);
    }

    public void GlobalEstimateChanges(
      [NotNull] GroupMarks groupMarks, [NotNull] IDRefList linIDs,
      [NotNull] System.Action<CategoriesDoc, GlobalEstChangesReturn, IDRefList, bool> OnComplete) {
      GlobalEstimateChanges(groupMarks, linIDs, false, false, OnComplete);
    }

    public void MacroSLDialogClosed(bool refreshRequired)
    {
      if (refreshRequired)
      {
        ED.UIExchange.EDCommRefreshMacros();
      }
    }

    /// <summary>
    /// Starts from the UI's recent list, or from the project defaults when that list is empty. The
    /// code is moved or inserted at the front and the list is cut to 10. Example: with 10 entries
    /// and a new code, 11 remain after the insert and the last one is dropped.
    /// </summary>
    public void AddToRecentMacroList([NotNull] string macroCode)
    {
      var newRecentMacroList = new List<string>(ED.UI.GetRecentMacros());
      if (newRecentMacroList.Count == 0)
      {
        newRecentMacroList.AddRange(ED.Xm8State.ProjDefaults.GetRecentMacroList());
      }
      if (newRecentMacroList.Contains(macroCode))
      {
        // if the macro is already in the list, we just want to bubble it to the top
        newRecentMacroList.Remove(macroCode);
      }
      newRecentMacroList.Insert(0, macroCode);
      if (newRecentMacroList.Count > 10)
      {
        newRecentMacroList.RemoveRange(10, newRecentMacroList.Count - 10);
      }
      ED.UI.SetRecentMacros(newRecentMacroList.ToArray());
    }

    /// <summary>
    /// State carried through one duplicate check as it passes between the ask-user view and
    /// CheckForDuplicates. GroupMarks collects the groups to add the item into, Queue holds the
    /// pending warnings, and UserAllResponse holds the answer that applies to every remaining
    /// warning.
    /// </summary>
    public class DuplicateCheck
    {
      public System.Action<bool> OnComplete;
      public GroupMarks GroupMarks = new GroupMarks();
      public List<DuplicateCheckObject> Queue =
        new List<DuplicateCheckObject>();
      public ReturnValue UserAllResponse;
    }

    public class DuplicateCheckObject
    {
      public int GrpID;
      public string WarningMessage;
    }

    public DuplicateCheck DuplicateChecker
    {
      get { return _duplicateChecker; }
    }
    /// <summary>
    /// When true, TestNotDuplicateItem accepts every marked group without checking.
    /// </summary>
    public bool DuplicateDontAskAgain { get; set; }

    public void TestNotDuplicateItem(
      string realCatCode, string realSelCode, string realActCode,
      LinFlags linFlags, string startingCat, string startingSel,
      GroupMarks groupMarks, TransferItemDoc transferItem,
      [NotNull] System.Action<bool> OnTestNotDuplicateComplete, [NotNull] OpenPLAskUserView openPlAskUserView,
      bool skipDuplicateQuestion = false)
    {

      // Items from reference search are matched against the whole transfer item, and other items
      // by their cat, sel and act codes.
      var isRefOrCloudLib = (linFlags & LinFlags.FROM_REF_SEARCH) != 0;

      // The check is skipped when DuplicateDontAskAgain is set. It is also skipped when an item
      // not from reference search keeps its starting category or selector; all marked groups are
      // then accepted.
      if (DuplicateDontAskAgain ||
          (!isRefOrCloudLib && (realCatCode == startingCat || realSelCode == startingSel)))
      {
        DuplicateChecker.GroupMarks =
          new GroupMarks(groupMarks);
        OnTestNotDuplicateComplete(true);
        return;
      }

      DuplicateChecker.Queue.Clear();
      DuplicateChecker.GroupMarks.UnmarkAll();

      foreach (var currGrpID in groupMarks.GetMarkedGrpIDs())
      {
        var exists =
          isRefOrCloudLib
            ? _estData.DoesLineItemExist(
              currGrpID, transferItem)
            : _estData.DoesLineItemExist(
              currGrpID, realCatCode, realSelCode,
              realActCode);
        // Component items, and calls with skipDuplicateQuestion, are marked directly even when the
        // line already exists.
        if (!transferItem.FromComponent && 
            exists != false && !skipDuplicateQuestion)
        {
          var catCode =
            Translator.CatCodeToDisplay(realCatCode);
          var selCode =
            Translator.SelCodeToDisplay(realCatCode, realSelCode);
          string message;
          GroupingDoc grpDoc;
          if (_estData.Get(currGrpID, out grpDoc))
          {
            // The root group is shown by the project code instead of its group code.
            var groupCode = currGrpID == _estData.RootGrpID
                              ?
                                _estData.Info.ProjCode
                              : grpDoc.Code;
            message =
              RS.EWD2_ALREADY_EXISTS_CONTINUE(catCode, selCode, groupCode);
          }
          else
          {
            message = RS.EWD2_ALREADY_EXISTS_IN_THIS_ROOM(catCode, selCode);
          }

          DuplicateChecker.Queue.Add(
            new DuplicateCheckObject { WarningMessage = message, GrpID = currGrpID });
          continue;
        }

        DuplicateChecker.GroupMarks.Mark(currGrpID);
      }
      DuplicateChecker.OnComplete = OnTestNotDuplicateComplete;
      // Starting with OK to all means the view is asked about each queued duplicate until its
      // answer changes this response.
      DuplicateChecker.UserAllResponse = ReturnValue.IDP_PL_ASK_FORM_OKALL;
      CheckForDuplicates(openPlAskUserView, DuplicateChecker);
      openPlAskUserView = null;
      OnTestNotDuplicateComplete = null;
    }

    /// <summary>
    /// Takes warnings off the front of the queue one at a time. An IDP_PL_OK all-response marks the
    /// group and goes straight to the next warning. Any other response hands the warning and the
    /// checker to the view. Once the queue is empty or the response is CANCELALL, OnComplete
    /// reports whether any group is marked.
    /// </summary>
    public void CheckForDuplicates(OpenPLAskUserView openPlAskUserView, DuplicateCheck duplicateChecker)
    {
      if (duplicateChecker.Queue.Count > 0 &&
          duplicateChecker.UserAllResponse !=
          ReturnValue.IDP_PL_ASK_FORM_CANCELALL)
      {
        var checkItem = duplicateChecker.Queue[0];
        duplicateChecker.Queue.RemoveAt(0);
        if (duplicateChecker.UserAllResponse ==
            ReturnValue.IDP_PL_OK)
        {
          duplicateChecker.GroupMarks.Mark(checkItem.GrpID);
          CheckForDuplicates(openPlAskUserView, duplicateChecker);
        }
        else
        {
          openPlAskUserView(this, checkItem, duplicateChecker);
        }
        return;
      }
      else if (duplicateChecker.UserAllResponse == ReturnValue.IDP_PL_ASK_FORM_CANCELALL)
      {
        // Cancel-all also unmarks groups that had no duplicate. Example: one clean group and one
        // duplicate that is cancelled gives OnComplete(false).
        duplicateChecker.GroupMarks.UnmarkAll();
      }
        
      duplicateChecker.OnComplete(duplicateChecker.GroupMarks.Count > 0);
    }

    #region Trade Filter

    /// <summary>
    /// Stores the filter in the estimate parameters. If a price list is loaded, it reopens that
    /// list by name with the new filter, then tells the UI.
    /// </summary>
    public void TradesModified(string newFilterString)
    {
      ED.Prm.PLFilterSelection = newFilterString;

      if (PL != null)
      {
        PL = BaseXactOpenPl(PL.PLDoc.PLInfo.Name, true, newFilterString);
      }

      if (ED.UIExchange != null)
      {
        ED.UIExchange.NewPLFilterSelected(newFilterString);
      }
    }

    #endregion

    #region Price List Lock Methods

    /// <summary>
    /// The first non-empty owner takes the lock and gets true. Any other caller, including the
    /// current owner calling again, gets false and may queue an action to run on unlock. An empty
    /// owner always gets false.
    /// </summary>
    public bool LockPriceListChanging(string ownerIdentifier, System.Action actionToRunWhenUnlockedByOther)
    {
      if (string.IsNullOrEmpty(ownerIdentifier))
        return false;
      var retVal = false;
      lock (_plChangeLockObj)
      {
        if (string.IsNullOrEmpty(_priceListChangeLockOwnerID))
        {
          _priceListChangeLockOwnerID = ownerIdentifier;
          retVal = true;
        }
        else if (actionToRunWhenUnlockedByOther != null)
          _actionsToRunWhenPriceListChangeIsUnlocked.Add(actionToRunWhenUnlockedByOther);
      }
      return retVal;
    }

    /// <summary>
    /// Only the current owner can unlock. The queued actions are taken and cleared under the lock,
    /// and run after leaving it, so a callback can take the price-list lock itself.
    /// </summary>
    public bool UnLockPriceListChanging(string ownerIdentifier)
    {
      if (string.IsNullOrEmpty(ownerIdentifier))
        return false;
      List<System.Action> runTheseActions = null;
      lock (_plChangeLockObj)
      {
        if (_priceListChangeLockOwnerID == ownerIdentifier)
        {
          runTheseActions = new List<System.Action>(_actionsToRunWhenPriceListChangeIsUnlocked);
          _actionsToRunWhenPriceListChangeIsUnlocked.Clear();
          _priceListChangeLockOwnerID = string.Empty;
        }
      }
      // False when the caller wasn't the owner; queued actions stay queued.
      if (runTheseActions == null) return false;
      foreach (var action in runTheseActions)
        action();
      return true;
    }

    #endregion
  }
}
