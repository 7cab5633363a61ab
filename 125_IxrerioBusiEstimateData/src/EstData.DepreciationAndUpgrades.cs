/*
 * Builds per-category life-expectancy lists from MILSearch depreciation records and caches them in
 * _deprList (and first-per-category values in _catLifeExpectancy). It applies those values to
 * transfer items and answers upgrade, accumulation, exclusion and depreciation-option questions
 * for estimate items. Depreciation data flows from MILSearch records through FillDeprList, keyed
 * by raw category code, into BuildDeprList, which hands a category's list to SetLifeExpectancy or
 * SetLifeExpectancyAsync; they write the first entry onto the item and record a modification. Both
 * caches fill lazily on first use, and ClearDeprList forces the next request to refetch. The
 * upgrade queries load a TransferItemDoc per item with GetFromLinObj and check QuickLookup's
 * replaced-by relations, while the note methods walk the grouping tree depth-first from RootGroup.
 */
#region Headers

using RS = Ixrerio.Data.Res.RS;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Busi;
using static Core.Busi.GlobalXCMILSearch;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Core.Trail;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Core.Data.Res;
using Ixrerio.Data.ProjPLShared;

#endregion

namespace Ixrerio.Busi.EstimateData
{
    #region EstData

    public partial class EstData: EstimateDoc, IJewelryInformationProvider
    {
        #region Init Support

        /// <summary>
        /// Groups depreciation records by their raw CatCode. Each Description is split on a double
        /// backslash: the first piece is the main description and the rest are sub-descriptions.
        /// Example: "Roofing\\All other" gives RS.ALL_OTHER applied to the translated main text,
        /// and "A\\B\\C" gives "B - C" after translation. A one-piece description yields an empty
        /// Desc because the join loop starts at index 1. When MIL is unavailable the output is an
        /// empty dictionary, not null.
        /// </summary>
        private static void FillDeprList(IXm8State state, IEnumerable<MILDepreciationRec> depreciationRecs,
            out Dictionary<string, List<LifeExpectancyItem>> deprList)
        {
            var dList = new Dictionary<string, List<LifeExpectancyItem>>();

            if (MILSearch.IsMILAvailable)
            {
                foreach (var dRec in depreciationRecs)
                {
                    //REMARK: Design Decision to separate description items with a double backslash
                    const string separator = @"\\";
                    // RemoveEmptyEntries drops empty pieces, so a leading or doubled separator
                    // shifts which piece counts as main and which as sub.
                    var descs = dRec.Description.Split(new[] { separator }, System.StringSplitOptions.RemoveEmptyEntries);
                    string desc = string.Empty;
                    const int mainDescIdx = 0, subDescIdx = 1;
                    var rState = state.Translator;//rState is needed because we use terms for output.
                    
                    // Only the second piece is tested, case-insensitively through ToLower, for the
                    // "all other" marker.
                    if (descs.Length > 1 && descs[subDescIdx].ToLower().Contains("all other"))
                    {
                        // The main description is upper-cased before translation and lower-cased
                        // afterward so it can sit inside the ALL_OTHER phrase.
                        desc = RS.ALL_OTHER(rState.DeprListDescToDisplay(descs[mainDescIdx].Trim().ToUpper()).ToLower());
                    }
                    else
                    {
                        // Index 0, the main description, is skipped here, and " - " is placed only
                        // between pieces, never after the last one.
                        for (int i = 1; i < descs.Length; i++)
                        {
                            desc += rState.DeprListDescToDisplay(descs[i].Trim());
                            if (i + 1 < descs.Length) desc += " - ";
                        }
                    }

                    // Cat is translated for display, but the dictionary key below stays the raw
                    // CatCode, so lookups must use raw codes.
                    var item = new LifeExpectancyItem
                                   {
                                       Cat = rState.CatCodeToDisplay(dRec.CatCode), 
                                       Desc = desc, 
                                       LifeExpectancy = (double) dRec.LifeExpectancy
                                   };

                    // Records sharing a category append in record order, and SetLifeExpectancy
                    // later uses only the first of them.
                    if (dList.ContainsKey(dRec.CatCode))
                        dList[dRec.CatCode].Add(item);
                    else
                    {
                        var lst = new List<LifeExpectancyItem> { item };
                        dList[dRec.CatCode] = lst;
                    }
                }
            }

            deprList = dList;
        }

        /// <summary>
        /// Fetches every record synchronously with the "*" pattern and keeps one life expectancy
        /// per category. The output is an empty dictionary when MIL is unavailable.
        /// </summary>
        private static void FillCatLifeExpectancyListFromServer([NotNull] IXm8State xm8State, 
            out Dictionary<string, double> catLife)
        {
            catLife = new Dictionary<string, double>();

            if (MILSearch.IsMILAvailable)
            {
                var deprRecords = MILSearch.GetDeprList("*");

                foreach (var depRec in deprRecords)
                {
                    var catLifeExpectancy = depRec.LifeExpectancy;
                    // The first record seen for a category wins; later duplicates are ignored.
                    if(!catLife.ContainsKey(depRec.CatCode))
                        catLife[depRec.CatCode] = (double)catLifeExpectancy;
                }
            }
        }

        #endregion

        #region Depreciation Support

        /// <summary>
        /// Setting the cache to null makes the next GetDeprList or GetDeprListAsync fetch again.
        /// _catLifeExpectancy is not affected.
        /// </summary>
        public void ClearDeprList()
        {
            _deprList = null;
        }

        /// <summary>
        /// With no cache, the callback runs later, after the async fetch fills _deprList; with a
        /// cache, it runs synchronously before this method returns. Calls made while a fetch is
        /// pending each start their own fetch, and each fill overwrites _deprList.
        /// </summary>
        public void GetDeprListAsync(string catCode, [NotNull] Action<List<LifeExpectancyItem>> onGetDeprListComplete)
        {
            if (_deprList == null)
                MILSearch.GetDeprListAsync("*", list =>
                                                                    {
                                                                        // The cache is filled before BuildDeprList runs so
                                                                        // the callback receives data from this fetch.
                                                                        FillDeprList(Xm8State, list, out _deprList);
                                                                        onGetDeprListComplete(BuildDeprList(catCode));
                                                                    });
            else
                onGetDeprListComplete(BuildDeprList(catCode));
        }

        /// <summary>
        /// Never returns null. An exact category match returns the cached list instance itself, so
        /// changes to it change the cache. The wildcard MIL code returns a new list concatenating
        /// all categories in dictionary order, and an unknown category returns a new empty list.
        /// </summary>
        [NotNull]
        private List<LifeExpectancyItem> BuildDeprList(string catCode)
        {
            var retList = new List<LifeExpectancyItem>();
            if (_deprList != null)
            {
                // The exact key is checked first, so the wildcard branch applies only when the
                // wildcard code is not itself a key.
                if (_deprList.ContainsKey(catCode))
                    retList = _deprList[catCode];
                else if (catCode == MiscStrings.MILCategoryCode)
                {
                    //Add all dep elements if we received the wildcard cat code
                    foreach (var lst in _deprList.Values)
                    {
                        retList.AddRange(lst);
                    }
                }
            }
            return retList;
        }

        [NotNull]
        public List<LifeExpectancyItem> GetDeprList(string catCode)
        {            
            // Only null triggers a fill, so an empty dictionary cached while MIL was unavailable
            // stays until ClearDeprList.
            if (_deprList == null)
                FillDeprList(Xm8State, out _deprList);

            return BuildDeprList(catCode);
        }

        /// <summary>
        /// Unlike the depreciation list, this cache refills when it is empty as well as when null,
        /// so an unavailable service is retried on each call. An unknown category returns 0.
        /// </summary>
        public double GetCatLifeExpectancy(IXm8State xm8State, string catCode)
        {
            if (_catLifeExpectancy == null || _catLifeExpectancy.Count == 0)
                FillCatLifeExpectancyListFromServer(xm8State, out _catLifeExpectancy);

            return _catLifeExpectancy.ContainsKey(catCode) ? _catLifeExpectancy[catCode] : 0;
        }

        /// <summary>
        /// Does nothing when the item has no CatDoc. Otherwise it makes sure the estimate has a
        /// category with the item's code, fills the life expectancy from the depreciation list when
        /// it is zero, and defaults MaxDeprecPercent to 100 when it is zero. Zero is tested with
        /// SysMath.CompareDoubles rather than ==.
        /// </summary>
        public void SetMILDeprecProperties(TransferItemDoc milItem)
        {
            // make sure MIL item exists in this estimate
            if (milItem.CatDoc != null)
            {
                // A fresh CategoryDoc is filled from the item's category so it can be added to
                // Categories.
                CategoryDoc catDoc = new CategoryDoc();
                milItem.CatDoc.FillProjCat(catDoc);

                CategoryDoc catDummy;
                // Adding by code only when missing keeps Categories free of duplicate codes;
                // catDummy is only needed for the out parameter.
                if (!Categories.Get(catDoc.Code, out catDummy))
                    Categories.Add(catDoc);
            
                if (SysMath.CompareDoubles(milItem.GetLifeExpectancy(), 0.0) == 0)
                    SetLifeExpectancy(Xm8State, milItem);
                if (SysMath.CompareDoubles(milItem.MaxDeprecPercent, 0.0) == 0)
                {
                    milItem.MaxDeprecPercent = 100;
                }
            }
        }

        /// <summary>
        /// Async counterpart of SetLifeExpectancy. The completion callback is invoked on both
        /// paths: immediately for the MIL category, or once the depreciation list is ready, even
        /// when that list is empty.
        /// </summary>
        public void SetLifeExpectancyAsync(IXm8State xm8State, TransferItemDoc trItem, Action onSetLifeExpectancyComplete)
        {
            if (trItem.Cat == MiscStrings.MILCategoryCode) 
            {
                trItem.SetLifeExpectancy(0);
                AddModificationToTrItemHistory(trItem, ModificationDoc.ModificationTypeEnum.MODIFIED);
                onSetLifeExpectancyComplete();
            }
            else
            {
                string catCode = trItem.Cat;

                GetDeprListAsync(catCode, deprItems =>
                                              {
                                                  // With no entries the item keeps its current life
                                                  // expectancy and no modification is recorded.
                                                  if (deprItems.Count > 0)
                                                  {
                                                      var depElem = deprItems[0];
                                                      trItem.SetLifeExpectancy(depElem.LifeExpectancy);
                                                      AddModificationToTrItemHistory(trItem, ModificationDoc.ModificationTypeEnum.MODIFIED);
                                                  }
                                                  onSetLifeExpectancyComplete();
                                              });
            }
        }

        /// <summary>
        /// Synchronous version that takes the first entry of the category's list. The first call
        /// may block while the list is fetched. A modification is recorded only when a value is
        /// written.
        /// </summary>
        public void SetLifeExpectancy(IXm8State xm8State, TransferItemDoc trItem)
        {
            // If the user modifies the item to MIL (so the cat becomes '*').  The item becomes
            // a miscellaneous so it has a defunct life expectancy of 12.5.  It needs to be set to 0.
            if (trItem.Cat == MiscStrings.MILCategoryCode)
            {
                trItem.SetLifeExpectancy(0);
                AddModificationToTrItemHistory(trItem, ModificationDoc.ModificationTypeEnum.MODIFIED);
            }

            else
            {
                List<LifeExpectancyItem> deprItems = GetDeprList(trItem.Cat);
                if (deprItems.Count > 0)
                {
                    var el = deprItems[0];
                    trItem.SetLifeExpectancy(el.LifeExpectancy);
                    AddModificationToTrItemHistory(trItem, ModificationDoc.ModificationTypeEnum.MODIFIED);
                }
                //else (keep the life expectancy that is already set on the item
            }
        }

        #endregion

        #region Get TransferItem

        /// <summary>
        /// trItem is always created, even when loading fails, so the out value is never null; true
        /// means GetFromLinObj returned Success.
        /// </summary>
        public bool GetTransferItem([NotNull] ItemDoc item, Busi.Transfer.ItemFlags flags, [NotNull] out TransferItemDoc trItem)
        {
            trItem = TransferItemDoc.Create();

            return (trItem.GetFromLinObj(this, item, null, flags)) == ErrorStatus.Success;
        }

        #endregion

        #region Add Qty To Item

        /// <summary>
        /// Calc is set to "1" before AddQtyToTransferItem so that evaluating the calc yields a
        /// quantity of 1; when setCalc is true it is then overwritten with that quantity as a
        /// string. The remaining fields are reset to estimate defaults from Prm, and coverage and
        /// tags are applied last.
        /// </summary>
        public void FillMiscTransferItem(TransferItemDoc trItem, int grpID, bool setCalc)
        {
            trItem.Calc = "1";

            AddQtyToTransferItem(trItem, grpID, setCalc);

            trItem.MaxDeprecPercent = 100;
            trItem.Recoverable = Prm.DefaultRecoverable;
            trItem.DeprecType = Prm.DefaultDepreciateByValue;
            trItem.DeprecUse = DeprecUse.Normal;
            trItem.Unit = MiscStrings.DefaultUnitString;
            trItem.TaxJobType = Prm.DefaultJobTaxType;
            trItem.SetDefaultCoverage(Xm8State, this, grpID);
            trItem.AddDefaultTags(Prm.Tags);
        }

        /// <summary>
        /// Evaluates the item's Calc but not its default formula, ignoring any errors text, and
        /// clamps a negative result to zero. Example: a calc evaluating to -3 gives Qty 0, and Calc
        /// "0" when setCalc is true.
        /// </summary>
        public void AddQtyToTransferItem(TransferItemDoc trItem, int grpID, bool setCalc)
        {
            double qty;
            bool addedFormula;
            string errors;
            
            EvaluateCalculationAndFormula(null, trItem, grpID, trItem.RefItemID,
                out qty,
                out addedFormula,
                true, // try to evaluate calc
                false, // try to evaluate default formula
                out errors,
                false);
            qty = SysMath.AtLeastZero(qty);
            trItem.Qty = qty;

            if (setCalc)
                trItem.Calc = qty.ToString();
        }
        #endregion

        #region ChangeUnitCost

        /// <summary>
        /// The sign of newPrice only sets CreditItem; the magnitude is the price. Example: a
        /// current absolute unit price of 10 and a newPrice of -12 sets CreditItem and adds 2 to
        /// the total. Depreciation is then recomputed from the existing Deprec for Percent and
        /// Amount types. For every other type Deprec becomes 0, because depreciation starts at 0
        /// and no case assigns it.
        /// </summary>
        public void ChangeUnitCost(TransferItemDoc item, double newPrice)
        {
            //3. calculate price difference and adjust item total (except W+R)
            item.CreditItem = newPrice < 0 ? true : false;

            var itemActs = item.ItemActivities;

            //get or add item activity for modification
            GetItemActivity(itemActs, item.Act == "&" ? "+" : item.Act);
            // the item activities should now have the the incoming act...
            TransferItemActivityDoc itemActDoc;
            // The "&" activity is stored under "+", so the same mapping is used both to create and
            // to read the activity record.
            itemActs.Get(item.Act == "&" ? "+" : item.Act, out itemActDoc);
            var upDecPlaces = this.QuickLookup.UnitPriceDecPlaces;
            // The estimate's unit-price decimal places are used for reading the price and for the
            // total adjustment, so both round alike.
            var curAbsPrice = itemActDoc.GetAbsUnitPrice(item.Homeowner, upDecPlaces);

            //Add price difference to item total
            item.AddToTotal(Math.Abs(newPrice) - curAbsPrice, itemActDoc, upDecPlaces);

            double depreciation = 0;
            string depreciationDep;
            //New unitPrice will affect our numeric depreciation value, if it exists.
            switch (item.DeprecType)
            {
                case DeprecType.Percent:
                    CalculateDeprecPercent(Convert.ToString(item.Deprec), Xm8State, out depreciation, out depreciationDep, Prm.MaxDepPercent);
                    break;
                case DeprecType.Amount:
                    CalculateDeprecDollar(item, item.Deprec, out depreciation, out depreciationDep);
                    break;
            }
            item.Deprec = depreciation;
        }

        /// <summary>
        /// Returns the existing activity for act, or creates one with the default graphic name and
        /// adds it to the container. ChangeUnitCost reads the activity back with Get afterward
        /// instead of using this return value.
        /// </summary>
        private static TransferItemActivityDoc GetItemActivity(TransferItemActivitiesDoc itemActs, string act)
        {
            TransferItemActivityDoc itemActDoc;
            if (!itemActs.Get(act, out itemActDoc))
            {
                if (itemActDoc == null)
                    itemActDoc = TransferItemActivityDoc.Create();
                //Fill up item activity flex
                itemActDoc.Act = act;
                itemActDoc.DefinitionExcluded = GraphicsInfo.DefaultPLGraphicName;

                itemActs.AddFromOtherContainer(itemActDoc);
            }
            
            return itemActDoc;
        }
        #endregion

  
        #region Upgrade

        /// <summary>
        /// Scans only the direct items of the grouping, not its subgroups, for items that curLinID
        /// could be associated with. A candidate must be NONE_PAID or already upgraded, of Item
        /// type, outside summary curSumID, on the coverage's associated coverage, and have zero
        /// overlay count. It must also pass the single-selection legality check. An empty list is
        /// returned when the group or coverage is missing or no associated coverage is set (ID
        /// &lt;= 0).
        /// </summary>
        public Core.Sys.IDRefList LIN_GetUpgradableItems(int grpID, int covID, int curLinID, int curSumID)
        {
            var upgradedIDs = new Core.Sys.IDRefList();

            GroupingDoc grp;
            if (!Get(grpID, out grp))
                return upgradedIDs;

            CoverageDoc coverage;
            if (!Get(covID, out coverage))
                return upgradedIDs;

            if(coverage.AssociatedCoverageID <= 0)
                return upgradedIDs;

            int assoCoveragedID = coverage.AssociatedCoverageID;
            
            ItemDoc itemDoc;
            if (grp.Items.GetFirst(out itemDoc))
            {
                do
                {
                    if(itemDoc.Availability == Core.Data.Estimation.ItemAvailabilityType.NONE_PAID ||
                         QuickLookup.IsUpgradedItem(itemDoc.ID))
                    {
                        //1a. lets instanciate a tr item.
                        TransferItemDoc tr = TransferItemDoc.Create();
                        if((tr.GetFromLinObj(this, itemDoc, null, ItemFlags.LinFill)) == 
                            ErrorStatus.Success)
                        {
                            if(tr.Type == Jalterel.Core.Project.TransferItemType.Item)
                            {
                                if(tr.RefSumItemID != curSumID && tr.KnownCoverageID == assoCoveragedID)
                                {
                                    if(SysMath.CompareDoubles(tr.OverlayCount, 0) == 0)
                                    {
                                        // Each candidate is tested alone as a one-element
                                        // replacement set.
                                        if (LIN_IsLegalSetoOfAssociatedUpgradeItems(curLinID, new IDRefList{itemDoc.ID}))
                                        {
                                            upgradedIDs.Add(itemDoc.ID);
                                        }
                                    }
                                }
                            }
                        }
                    }

                } while (grp.Items.GetNext(ref itemDoc));
            }

            return upgradedIDs;
        }

        public int SelectedItemID { get; set; }

        public Core.Sys.IDRefList SelectedEstimateItems => _selectedEstimateItems;

        /// <summary>
        /// Collects item-type candidates from the grouping's direct items that do not share
        /// category and selection with any current selection. Because a selected item matches
        /// itself, selected items drop out here when their transfer item loads. Remove-and-replace
        /// items in the waste list are never added; they only set wasteItemExcluded.
        /// </summary>
        public Core.Sys.IDRefList LIN_GetItemTypeItems(int grpID, Core.Sys.IDRefList curSelections, out bool wasteItemExcluded)
        {
            wasteItemExcluded = false;
            
            var availableIds = new Core.Sys.IDRefList();

            GroupingDoc grp;
            if (!Get(grpID, out grp))
                return availableIds;

            ItemDoc itemDoc;
            if (grp.Items.GetFirst(out itemDoc))
            {
                do
                {
                    //Fetch items that match the following criteria:
                    //1) items that are in the currently selected item list
                    //2) all items with the availability NONE_PAID
                    //3) all OVERLAY SUB and ADDITIVE SUB items
                    if (itemDoc.Availability == ItemAvailabilityType.NONE_PAID || QuickLookup.IsUpgradedItem(itemDoc.ID) || curSelections.Contains(itemDoc.ID) )
                    {
                        TransferItemDoc tr = TransferItemDoc.Create();
                        if ((tr.GetFromLinObj(this, itemDoc, null, ItemFlags.LinFill)) == ErrorStatus.Success)
                        {
                            if(tr.Type == Jalterel.Core.Project.TransferItemType.Item)
                            {
                                {
                                    // Item.BuildCode combines category and selection into the code
                                    // checked against the waste list.
                                    if (tr.Act == "&" && Item.IsItemInListForWaste(Item.BuildCode(tr.Cat, tr.Sel)))
                                        wasteItemExcluded = true;
                                    else if(!IsItemSelectedInEstimateItems(curSelections, tr))
                                        availableIds.Add(itemDoc.ID);
                                }
                            }
                        }
                    }

                } while (grp.Items.GetNext(ref itemDoc));
            }

            return availableIds;
        }

        /// <summary>
        /// Matches by category and selection, not by ID, and loads a transfer item for every
        /// selected ID on each call. IDs that fail to load are skipped.
        /// </summary>
        public bool IsItemSelectedInEstimateItems(Core.Sys.IDRefList selItemIds, TransferItemDoc trItem)
        {
            for (int i = 0, c = selItemIds.Count; i < c; i++)
            {
                var s = TransferItemDoc.Create();
                if ((s.GetFromLinObj(this, selItemIds[i], null, ItemFlags.LinFill)) == ErrorStatus.Success)
                {
                    if (trItem.Cat == s.Cat && trItem.Sel == s.Sel) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An empty set is always legal. For one replaced item, every other item replacing it,
        /// ignoring curLinID, may replace at most one item. For several, none of them may be
        /// replaced by any item other than curLinID. Example: replacing {5,6} where item 5 is
        /// replaced by {9, curLinID} leaves {9}, so the result is false. IDs that are not found are
        /// skipped and count as legal.
        /// </summary>
        public bool LIN_IsLegalSetoOfAssociatedUpgradeItems(int curLinID, Core.Sys.IDRefList replacesIDs)
        {
            //0. case new item. all replaced items are possible.
            if (replacesIDs.Count == 0)//new oid
                return true;


            //1. case single selection: the selected item can not be upgraded by any other item in the grouping
            if (replacesIDs.Count == 1)
            {
                //a) recieve itemDoc from current item id
                ItemDoc itemDoc;
                if (Get(replacesIDs[0], out itemDoc))
                {
                    Core.Sys.IDRefList replacedByIDs;
                    ItemReplacedByType operType;
                    if (this.QuickLookup.GetReplacedBy(itemDoc.ID, out replacedByIDs, out operType))
                    {
                        //b) make id list copy Without CurLinID and check all allready replacingIDs
                        var replacedByIDsWithoutCurLinID = MakeIDRefListCopyWithoutID(replacedByIDs, curLinID);
                        foreach (int itemID in replacedByIDsWithoutCurLinID)
                        {
                            ItemDoc replacingItem;
                            if (Get(itemID, out replacingItem))
                            {
                                // The replacing item's own Replaces list is also counted without
                                // curLinID, so a link to the current item never makes it illegal.
                                var replacesIDsCopy = MakeIDRefListCopyWithoutID(replacingItem.Replaces, curLinID);
                                if (replacesIDsCopy.Count > 1)
                                    return false; //nok, other items have coresponding assoc. items --> nok, no legal assoc.
                                //all other replacing items replace only one item --> legal --> no action
                            }
                        }
                    }//no other item upgraded this item --> legel --> no action
                }
            }
            else
            {
                //2. case multi selection: single selection and non legal grouping behaviour required.
                foreach (int uId in replacesIDs ) 
                {
                    ItemDoc itemDoc;
                    if (Get(uId, out itemDoc))
                    {
                        Core.Sys.IDRefList replacedByIDs;
                        ItemReplacedByType operType;
                        if (this.QuickLookup.GetReplacedBy(itemDoc.ID, out replacedByIDs, out operType))
                        {
                            //b) make id list copy Without CurLinID and check all allready replacingIDs
                            var replacedByIDsWithoutCurLinID = MakeIDRefListCopyWithoutID(replacedByIDs, curLinID);
                            if (replacedByIDsWithoutCurLinID.Count > 0)
                            {
                                return false; //one other item has coresp. ass. items --> nok, no legal assoc.
                            }
                            //all other replacing items replace no further item --> legal --> no action
                        }
                        //one replaced item is not upgraded by any other item --> legal --> no action
                    }
                }
            }

            //there is a legal assoc.
            return true;
        }

        /// <summary>
        /// Removes linID from a new IDRefList built from the input, leaving the given list
        /// untouched for the caller.
        /// </summary>
        private static IDRefList MakeIDRefListCopyWithoutID(IDRefList idRefList, int linID)
        {
            var result = new IDRefList(idRefList);
            result.Remove(linID);
            return result;
        }

        /// <summary>
        /// Only upgrade items get text. One replaced item gives its summary item's translated
        /// category plus selection, several give RS.MULTIPLE_ITEMS, and none gives RS.NONE.
        /// Non-upgrade items, or a single replaced item whose summary lookup fails, return an empty
        /// string.
        /// </summary>
        public string GetAssociationsDisplayValue(TransferItemDoc TrItem, IDRefList replacesIDs)
        {
            //isAssAvailable & isUpgrade
            if (ItemDoc.IsUpgradeItem(TrItem.Availability))
            {
                var repIds = replacesIDs;
                if (repIds.Count == 1)
                {
                    //zero, go get the summarized item name
                    int replacedItemID = repIds[0];

                    ItemDoc item;
                    ItemSummaryRefDoc itemSumRef;
                    SumItemDoc sumItem;
                    if (Get(replacedItemID, out item) && item.GetSummaryRef(out itemSumRef) && 
                        Get(itemSumRef.SumRef, out sumItem)) //each item has a sumref
                    {
                        //Translate cat for report
                        var cat = sumItem.Cat;
                        var sel = sumItem.Sel;
                        return Translator.CatCodeToDisplay(cat) + Translator.SelCodeToDisplay(cat, sel);
                    }
                }
                else if(repIds.Count > 1)
                {
                    return RS.MULTIPLE_ITEMS; 
                }
                else
                {
                    return RS.NONE;
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// A summary ID of 0 means there is no summary item, so an empty code is returned.
        /// </summary>
        public string GetItemCodeFromItemID(int linID)
        {
            int sumId = GetSumIDFromLinID(linID);
            if (sumId == 0)
                return "";

            SumItemDoc sumDoc;
            if (Get(sumId, out sumDoc))
            {
                return Item.BuildCode(sumDoc.Cat, sumDoc.Sel);
            }
            
            return "";
        }

        /// <summary>
        /// True when the item replaces other items or is itself replaced by at least one item.
        /// </summary>
        public bool LIN_AssociatedWithOtherItems([NotNull] ItemDoc item)
        {
            Core.Sys.IDRefList replaceIds;
            ItemReplacedByType repType;

            if (item.Replaces.Count > 0 || (this.QuickLookup.GetReplacedBy(item.ID, out replaceIds, out repType) &&
                                          replaceIds != null && replaceIds.Count > 0))
                return true;
            
            return false;
        }
        
        /// <summary>
        /// True on the first item with positive depreciation, a positive age under HOMESITE
        /// depreciation, or PaidIfIncurred set. An empty list gives false.
        /// </summary>
        public bool LIN_ContainsItemWithDepreciationOrPWI(Core.Sys.IDRefList linIDs)
        {
            foreach (int linId in linIDs)
            {
                var tr = TransferItemDoc.Create();
                tr.GetFromLinObj(this, linId);
                if(SysMath.CompareDoubles(tr.Deprec, 0) > 0 || 
                   (SysMath.CompareDoubles(tr.Age, 0) > 0 && tr.DeprecType == DeprecType.HOMESITE))
                {
                    return true;
                }
                if(tr.PaidIfIncurred == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only for an upgraded item that has at least one replacing item without
        /// PaidIfIncurred.
        /// </summary>
        public bool LIN_IsUpgradedItemContainingItemWithoutPWI(TransferItemDoc trItem)
        {
            if (!this.QuickLookup.IsUpgradedItem(trItem.RefItemID)) 
                return false;

            Core.Sys.IDRefList lins;
            ItemReplacedByType repType;
            if (this.QuickLookup.GetReplacedBy(trItem.RefItemID, out lins, out repType))
            {
                foreach (int lin in lins)
                {
                    var tr = TransferItemDoc.Create();
                    tr.GetFromLinObj(this, lin);
                    if (tr.PaidIfIncurred == false)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// All three conditions must hold. The cheap activity and availability checks run before
        /// loading each replaced item.
        /// </summary>
        public bool LIN_ShouldReduceUpgradeActivity(TransferItemDoc trItem, IDRefList replacesIDs)
        {
            if (trItem.Act != "&")//if not remove and replace do not reduce activity
                return false;
            if (!ItemDoc.IsUpgradeItem(trItem.Availability))//if not an upgrade item neither reduce
                return false;
            if (!LIN_ContainsRemoveAndReplaceActivity(replacesIDs))//if item does not contain any r & r items
                return false;
            //other wise do it
            return true;
        }

        /// <summary>
        /// Stops at the first replaced item with the "&amp;" activity; an empty list gives false.
        /// </summary>
        public bool LIN_ContainsRemoveAndReplaceActivity(IDRefList replacesIDs) 
        {
            foreach (int linId in replacesIDs)
            {
                var tr = TransferItemDoc.Create();
                tr.GetFromLinObj(this, linId);
                if (tr.Act == "&")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same rule as LIN_DoesItemAccumulate: the availability type must accumulate and
        /// the item must not be permanently replaced in the scenario.
        /// </summary>
        public bool LIN_ItemConsideredWhenDuplicateChecking(ItemDoc item)
        {
            if (!DoesAvailabiltyTypeAccumulate(item.Availability))
                return false;

            return !this.QuickLookup.IsItemPermanentlyReplacedByAnotherInScenario(item.ID);
        }

        /// <summary>
        /// A missing item is treated as not accumulating.
        /// </summary>
        public bool LIN_DoesItemAccumulate(int linID)
        {
            ItemDoc item;
            if (!Get(linID, out item) || item == null)
                return false;

            var availabilityType = item.Availability;

            return LIN_DoesItemAccumulate(availabilityType, linID);
        }

        /// <summary>
        /// The availability check runs first, so the QuickLookup replacement query runs only for
        /// accumulating types.
        /// </summary>
        public bool LIN_DoesItemAccumulate(ItemAvailabilityType availability, int itemId)
        {
            if (!DoesAvailabiltyTypeAccumulate(availability))
                return false;
            return !QuickLookup.IsItemPermanentlyReplacedByAnotherInScenario(itemId);
        }

        public bool LIN_DoesItemAccumulateInInitialSettlement(int linID)
        {
            ItemDoc item;
            if (!Get(linID, out item) || item == null)
                return false;

            return LIN_DoesItemAccumulateInInitialSettlement(item);
        }
                
        /// <summary>
        /// Narrows accumulation further: TEMP_REPAIR and ADD items, and items replaced by another
        /// item, are left out of the initial settlement.
        /// </summary>
        public bool LIN_DoesItemAccumulateInInitialSettlement([NotNull] ItemDoc item)
        {
            ItemAvailabilityType availabilityType = item.Availability;
            if (!LIN_DoesItemAccumulate(availabilityType, item.ID))
                return false;

            //ADD is in here, so that, in estimates with Potential Items and Add upon update types, 
            //when you add a potential item to an existing estimate, it will add to the initial settlement amount
            //(Part of CR5253)
            if (availabilityType == ItemAvailabilityType.TEMP_REPAIR || availabilityType == ItemAvailabilityType.ADD)
            {//not in initial settlement because item will be zeroed out on next upd
                return false;
            }

            Core.Sys.IDRefList ids;
            ItemReplacedByType repType;
            // Only the ItemReplacedByAnother relation excludes the item; other replaced-by types
            // still count.
            if (QuickLookup.GetReplacedBy(item.ID, out ids, out repType) && repType == ItemReplacedByType.ItemReplacedByAnother)
            {//not in initial settlement.
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing item is reported as not excluded, which is the opposite of
        /// LIN_DoesItemAccumulate for a missing item. An attached item counts as excluded when
        /// either it or its parent does not accumulate.
        /// </summary>
        public bool LIN_IsItemExcluded(int linID)
        {
            ItemDoc item;
            if (!Get(linID, out item))
                return false;

            /**
             * ShowExcXc: why consider the item excluded if the attached item is excluded?
             * 
             * --this item is the child --we already set "subject" to not include attaches, but wanted an 
             * unfiltered list of notes from which we can choose. --some item notes may not be shown b/c 
             * they are attached to this item, the subject.  However, it's really shown b/c its on the parent. 
             * --we need to show those notes, because the parent show be unfiltered.
             * */
            ItemDoc prItem;
            if (item.Attached && item.GetItemAttachedTo(out prItem))
                return !LIN_DoesItemAccumulate(prItem.ID) || !LIN_DoesItemAccumulate(linID);

            return !LIN_DoesItemAccumulate(linID);
        }

        public bool LIN_ShouldDisableDepreciationOptions(TransferItemDoc trItem)
        {
            return LIN_ShouldDisableDepreciationOptions(trItem, false);
        }

        /// <summary>
        /// Checks run in order and the first match disables the options: no selection, credit item,
        /// an activity that is illegal or cannot depreciate, visible replacement or PWI handling,
        /// an upgrade item, an upgrade from a non-PWI item, or a coverage with a positive Factor.
        /// FEMA flood removal-protection coverage is checked last.
        /// </summary>
        public bool LIN_ShouldDisableDepreciationOptions(TransferItemDoc trItem, bool isSummary)
        {
            if (trItem.Sel.Length == 0)/*cat only or pow items*/
                return true;

            if (trItem.CreditItem)
                return true;

            //Ignore Depreciation.
            if (!Act.IsLegal(trItem.Act) || !Act.CanDepreciate(trItem.Act))
                return true;
            

            //special handling of rem&repl
            if ((trItem.MarkedForReplacement && IsReplacementVisible(trItem)) ||
                (trItem.PaidIfIncurred && IsPWIVisible(trItem)))
                return true;

            if (ItemDoc.IsUpgradeItem(trItem.Availability))
                return true;

            if (IsUpgradedFromNonPWIItem(isSummary, trItem))
                return true;

            CoverageDoc cov;
            if (Get(trItem.KnownCoverageID, out cov) && cov.Factor > 0)
                return true;

            //Modification added to support DLL/DFT RS calc section 060
            //  Removal protection coverages no longer use the "Depreciates at" list%
            //  Specific only for FEMA flood estimates
            if (Info.IsFemaFlood && Get(trItem.KnownCoverageID, out cov) && cov.IsRemovalProtection)
                return true;

            return false;
        }

        /// <summary>
        /// Replacement counts as visible only when remove-and-replace is available, the item can be
        /// replaced or sits on WORK-based coverage, and the item is not a credit.
        /// </summary>
        private bool IsReplacementVisible(TransferItemDoc trItem)
        {
            if (!Xm8State.IsAvailable(AvailableEnum.USES_REMOVE_REPLACE))
                return false;
            if (!trItem.CanBeReplaced && trItem.CoverageBaseType != CovBaseType.WORK)
                return false;
            if (trItem.CreditItem)
                return false;

            return true;
        }
        #endregion

        #region Item Notes

        /// <summary>
        /// Starts the note search from the root grouping, so it covers the whole estimate.
        /// </summary>
        public bool GetFirstItemNote(bool includeAttached, bool includeExcluded, out ItemNoteDoc note)
        {
            GroupingDoc group = RootGroup;
            return GetFirstItemNote(group, includeAttached, includeExcluded, out note);
        }

        /// <summary>
        /// Depth-first order: the group's own items in container order first, then each subgroup
        /// recursively. The first item that passes the attached and excluded filters and has a note
        /// wins.
        /// </summary>
        private bool GetFirstItemNote([NotNull] GroupingDoc grp, bool includeAttached, bool includeExcluded, out ItemNoteDoc note)
        {
            note = null;
            ItemsDoc items = grp.Items;
            ItemDoc item;
            if (items.GetFirst(out item))
            {
                do
                {
                    if (includeAttached || !item.Attached)
                    {
                        // Exclusion follows LIN_IsItemExcluded, so an attached item whose parent
                        // does not accumulate is also filtered out.
                        bool isItemExcluded = LIN_IsItemExcluded(item.ID);
                        if (includeExcluded || !isItemExcluded)
                            if (item.GetNote(out note))
                                return true;
                    }
                }
                while (items.GetNext(ref item));
            }

            GroupingDoc subGrp;
            if (grp.GetFirst(out subGrp))
            {
                do
                {
                    if (GetFirstItemNote(subGrp, includeAttached, includeExcluded, out note))
                        return true;
                }
                while (grp.GetNext(ref subGrp));
            }

            return false;
        }

        /// <summary>
        /// Continues in the same order GetFirstItemNote uses. It checks the remaining items of the
        /// previous note's group, then that group's subgroups, then its next siblings with their
        /// subtrees, then climbs to each parent's next siblings. A parent's own items are not
        /// revisited because a group's items come before its subgroups. Returns false when the
        /// previous note's item or group cannot be found.
        /// </summary>
        public bool GetNextItemNote([NotNull] ItemNoteDoc prevNote, bool includeAttached, bool includeExcluded, out ItemNoteDoc nextNote)
        {
            nextNote = null;

            ItemDoc item;
            if (!prevNote.GetItem(out item))
                return false;

            GroupingDoc grp;
            if (!item.GetGroup(out grp))
                return false;

            // get next note for current item
            ItemDoc nextItem;
            ItemsDoc itemContainer = grp.Items;
            // This GetNext overload starts after the previous note's item, so that item's note is
            // not returned again.
            if (itemContainer.GetNext(item, out nextItem))
            {
                do
                {
                    if (includeAttached || !nextItem.Attached)
                    {
                        bool isItemExcluded = LIN_IsItemExcluded(nextItem.ID);
                        if (includeExcluded || !isItemExcluded)
                            if (nextItem.GetNote(out nextNote))
                                return true;
                    }
                }
                while (itemContainer.GetNext(ref nextItem));
            }

            // try getting next note in descendant groups
            GroupingDoc subGrp;
            if (grp.GetFirst(out subGrp))
            {
                do
                {
                    if (GetFirstItemNote(subGrp, includeAttached, includeExcluded, out nextNote))
                        return true;
                }
                while (grp.GetNext(ref subGrp));
            }

            // try going next up the heirarchy
            while (true)
            {
                GroupingDoc nextGrp;
                // Each sibling is searched with its full subtree before moving to the next
                // sibling.
                if (grp.GetNextSibling(out nextGrp))
                {
                    do
                        if (GetFirstItemNote(nextGrp, includeAttached, includeExcluded, out nextNote))
                            return true;
                    while (nextGrp.GetNextSibling(out nextGrp));
                }

                // result = nil -- we've got no more siblings, so move up a parent
                // result <> nil -- we still have a parent so try again
                // next parent may be nil... then we're done
                if (!grp.GetGroupParent(out grp))
                    break;

            }
            // Reached only after climbing past the root with no sibling left holding a matching
            // note.
            return false;
        }
        #endregion
    }
    #endregion
}
