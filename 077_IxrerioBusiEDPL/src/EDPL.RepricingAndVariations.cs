using System;
using System.Collections.Generic;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using PLDoc = Ixrerio.Data.PLDoc;
using ProjDoc = Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EDPL
{
    public partial class EDPL : CSEDPLExchange
    {
        #region "SUM->ITEM REPRICING"

        /// <summary>
        /// Looks up the summary by ID and reprices it. It returns false if the ID is unknown, and
        /// the new summary ID is discarded.
        /// </summary>
        public bool RepriceSumFromPL(int sumID, [NotNull] PriceList pl, RepriceItemDoc repriceItem, 
                                     bool pricesManuallyOverriden, double removePrice, double nonRemovePrice)
        {
            SumItemDoc sumItem;
            if (!ED.Get(sumID, out sumItem))
                return false;

            int dummy;
            return RepriceSumFromPL(sumItem, pl, repriceItem, pricesManuallyOverriden, removePrice, nonRemovePrice, out dummy);
        }

        // WARNING: you probably do not want to call this if you are not an expert.
        // The RepriceSumFromPL function that takes a summary ID is the one that you want.
        public bool RepriceSumFromPL([NotNull] SumItemDoc sumItem, [NotNull] PriceList pl, RepriceItemDoc repriceItem,
                                     bool pricesManuallyOverriden, double overridenRemovePrice, double overridenNonRemovePrice)
        {
            int dummy;
            return RepriceSumFromPL(sumItem, pl, repriceItem, pricesManuallyOverriden, overridenRemovePrice, overridenNonRemovePrice, out dummy);
        }

        /// <summary>
        /// Reprices one summary from the price list and stores it, possibly under a new ID.
        /// newSumID is always assigned; on early failure it equals the original ID. It returns true
        /// only when the stored summary can be read back. When repriceItem is non-null, it is
        /// filled with before and after prices.
        /// </summary>
        public bool RepriceSumFromPL([NotNull] SumItemDoc sumItem, [NotNull] PriceList pl, RepriceItemDoc repriceItem,
                                     bool pricesManuallyOverriden, double overridenRemovePrice, double overridenNonRemovePrice, out int newSumID)
        {
            int sumID = sumItem.ID;
            // A summary that carries a price note is never repriced; it is reported as not
            // repriced and keeps its ID.
            if (0 < sumItem.PriceNote.Length)
            {
                newSumID = sumID;
                return false;
            }

            string activity = sumItem.Act;

            // save some properties of the sum that we are going to reprice
            TransferItemDoc trItemSum = TransferItemDoc.Create();
            TransferItemDoc trItemPriceList = TransferItemDoc.Create();

            // get summary's component
            PLDoc.ComponentDoc compDoc;
            ErrorStatus err;

            // The source of the price list data depends on how the summary was made: from a
            // component, from a category/selector pair with no search result, or from a search
            // result item.
            if (sumItem.FromComponent)
            {
                // get the component data from the price list
                try
                {
                    int projCmpID;
                    // Only the first assembly of the first activity is read for the component
                    // reference. An empty collection throws here, and the catch below turns that
                    // into a plain failure instead of an exception.
                    projCmpID = sumItem.SumActivities[0].SumAssemblies[0].CmpRef;
                    ProjDoc.ComponentDoc projCmpDoc;
                    if (!ED.Components.Get(projCmpID, out projCmpDoc) ||
                         !pl.GetComponent(projCmpDoc.Div, projCmpDoc.Code, out compDoc)) {
                        newSumID = sumID;
                        return false;
                    }
                }
                catch {
                    newSumID = sumID;
                    return false;
                }

                err = trItemPriceList.GetFromComponent(ED.Xm8State, ED, pl, 0, compDoc, ItemFlags.Attributes | ItemFlags.UnitPrice, ED.IsTAM);
            }
            else if (sumItem.SearchResultItem.ItemID == 0 || sumItem.SearchResultItem.GroupID == 0)
            {
                err = trItemPriceList.GetFromPLAsUsedInEstimate(ED.Xm8State, ED, pl, 0, sumItem.Cat, sumItem.Sel,
                    activity, ItemFlags.Attributes | ItemFlags.UnitPrice | ItemFlags.LaborBurden);
            }
            else  // this is (or was) a MIL item...
            {
                SearchResultItem searchResult = sumItem.SearchResultItem;

                err = trItemPriceList.GetFromSearchResultItem(ED.Xm8State, ED, 0, searchResult);
            }



            // THE MOMENT OF TRUTH...
            trItemSum.GetFromSum(ED, sumItem);

            int dummyGroup;
            double dummyExt, qty;
            // This captures the quantity and extended price before any change, so the "before"
            // figures in repriceItem reflect the summary as it is now.
            ED.GetExtendedSummaryInfo(sumID, null, null, true, false, out dummyGroup, out qty, out dummyExt, trItemSum);

            //2009.11.08+
            // BUILD THE REPRICEITEMDOC
            int plDecPlaces = ED.QuickLookup.UnitPriceDecPlaces;

            if (repriceItem != null)
            {
                repriceItem.SumRef = sumID;
                repriceItem.CatCode = sumItem.Cat;
                repriceItem.SelCode = sumItem.Sel;
                repriceItem.ActCode = sumItem.Act;

                repriceItem.Unit = sumItem.Unit;
                repriceItem.UnitPriceBefore = trItemSum.GetUnitPrice(activity, plDecPlaces);
                repriceItem.ExtendedPriceBefore = dummyExt;
                repriceItem.Qty = qty;
            }

            TransferItemDoc newItem;
            // When the component is missing from the price list, the item is not repriced from the
            // list. The current summary is cloned unchanged, so only a manual override below can
            // alter its prices.
            if (err != ErrorStatus.ComponentNotFound)
            {
                // re-match the reassociated trades for the newly loaded summary item
                //Do the matching regardless of labor type
                trItemPriceList.RelinkReassociatedTrades(pl, trItemSum);

                // create modified price list version of the summary item
                newItem = trItemPriceList.Clone();

                // Re-add the fields that the user does not want updated:
                newItem.Desc = trItemSum.Desc;
                // The coverage, tax, O&P, credit, sketch and reported-cost settings are copied
                // back from the existing summary. This lets repricing change prices without
                // overwriting choices the user made on the line.
                newItem.CoverageIsDefault = trItemSum.CoverageIsDefault;
                newItem.CoverageBaseType = trItemSum.CoverageBaseType;
                newItem.CoverageName = trItemSum.CoverageName;
                newItem.KnownCoverageID = trItemSum.KnownCoverageID;
                newItem.SubLimitCoverageName = trItemSum.SubLimitCoverageName;
                newItem.KnownSubLimitCoverageID = trItemSum.KnownSubLimitCoverageID;
                newItem.AdditionalCoverageType = trItemSum.AdditionalCoverageType;
                newItem.RawOPable = trItemSum.RawOPable;
                newItem.Taxable = trItemSum.Taxable;
                newItem.CreditItem = trItemSum.CreditItem;
                newItem.SketchAlgorithmType = trItemSum.SketchAlgorithmType;
                newItem.TaxJobType = trItemSum.TaxJobType;
                // The homeowner flag is applied through SetRepairedByHomeowner rather than copied
                // as a field, so any pricing that depends on it is recomputed on the new item.
                if (trItemSum.Homeowner) {
                   newItem.SetRepairedByHomeowner(ED.Xm8State, ED, true, false);
                }
                newItem.ReportedCost = trItemSum.ReportedCost;

                //Recompute anything that may have been changed in the year(s) that elapsed
                //between the original estimating and the repricing - does not count as "change" for documents
                newItem.RepriceFromComponents(plDecPlaces);
                newItem.RecomputeLabBurForProjItem(ED);
            }
            else
            {
                // do not repricing according to component->item info in MPL or CC
                newItem = trItemSum.Clone();
            }

            if (pricesManuallyOverriden)
            {
                // For an "&" (add/remove) summary, both halves are overridden: "+" takes the
                // non-remove price and "-" takes the remove price.
                if (activity == "&")
                {
                    RepriceModifyItemActElt(newItem, "+", overridenNonRemovePrice);
                    RepriceModifyItemActElt(newItem, "-", overridenRemovePrice);
                }
                else
                {
                    // Any activity other than "-" is treated as non-remove. For example, activity
                    // "+" gets overridenNonRemovePrice.
                    double val = (activity == "-") ? overridenRemovePrice : overridenNonRemovePrice;
                    RepriceModifyItemActElt(newItem, activity, val);
                }
            }
            //2009.11.08-
            SUM_ModifyIgnoreSplit(sumID, newItem, out newSumID, true, null);

            if (!ED.Get(newSumID, out sumItem))     // presumably SUM_ModifyIgnoreSplit added another one and deleted the sumID... store the new ID
                return false;

            //2009.11.08: did this earlier before the prices were updated
            if (repriceItem != null) { // this info is useful also for non-found items, as it allows to fix them
                // The "after" figures come from the summary stored under newSumID. A summary whose
                // item was not found still reports both before and after.
                ED.GetExtendedSummaryInfo(newSumID, null, null, true, false, out dummyGroup, out qty, out dummyExt, newItem);
                repriceItem.UnitPriceAfter = newItem.GetUnitPrice(activity, plDecPlaces);
                repriceItem.ExtendedPriceAfter = dummyExt;
            }
            return true;
        }

        #endregion

        #region "EDITING"

        // applicable only when editing a sum, otherwise use SetVariationDefaults
        // Written from RepriceSumFromPL: a price the user set by hand survives the reprice. The activity's unit
        // price is set back to it (SetUnitPrice moves the soft cost, not the division amounts) and marked as
        // modified; an activity the repriced item lacks is left alone.
        private void RepriceModifyItemActElt([NotNull] TransferItemDoc item, string act, double price)
        {
            TransferItemActivityDoc itemAct = item.FindActivity(act);
            if (itemAct == null)
                return;
            itemAct.SetUnitPrice(price, item.Homeowner, ED.QuickLookup.UnitPriceDecPlaces);
            itemAct.UnitPriceModified = true;
        }

        public void SetSumVariationDefaults(int sumID, [NotNull] TransferItemDoc trItem)
        {
            if (trItem.FromComponent)
                trItem.Calc = "1";    // default to 1 trade if from a component
            else
            {
                // base default calc on the price list item
                if (PriceListAvailable) {
                   trItem.GetFromPriceList(this.PL,
                                           trItem.Cat, trItem.Sel, trItem.Act,
                                           ItemFlags.Calculation,
                                           LaborEfficienciesType.RSRWithFactor);
                }
                else {
                   // get it from the summary
                   ItemDoc itemDoc;
                   if (ED.GetFirstItemForSum(sumID, out itemDoc)) {
                      ItemSummaryRefDoc itemSummaryRefDoc;
                      itemDoc.GetSummaryRef(out itemSummaryRefDoc);
                      trItem.Calc = itemSummaryRefDoc.Calc;
                   }
                }
            }
            SetVariationDefaults(trItem);
        }


        public void SetVariationDefaults(TransferItemDoc trItem)
        {
            ED.SetVariationDefaults(trItem);
        }

        //2009.11.15
        public ErrorStatus GetFromWebItemDataForMisc([NotNull] TransferItemDoc trItem, Ixrerio.Interface.ITables.IXm8State xm8State, ProjectDoc proj, int grpID, string itemDesc, double unitPrice, string webURL, SearchResultItem.SourceEnum source, string imageURL, string vendor, string category, string selector, string note, string manufacturer, string model, XWDateTime priceDate)
        {
            return trItem.GetFromWebItemDataForMisc(xm8State, proj, grpID, itemDesc, unitPrice, webURL, source, imageURL, vendor, category, selector, note, PL, manufacturer, model, priceDate);
        }

        /// <summary>
        /// Fills trItem with a default variation. The order is: the price list with the chosen
        /// activity; the price list with any activity; an estimate summary with the same activity;
        /// an "&amp;" summary for "+" or "-"; and finally a bare activity. It returns false only if
        /// none of these succeeds.
        /// </summary>
        public bool GetDefaultVariation([NotNull] TransferItemDoc trItem, int grpID, string catCode, string selCode, string actCode, int customItemID)
        {
            bool setActivity = false;

            string pickedActCode;
            // With no activity given, the default activity is used for the price list lookups. The
            // estimate search below still uses the original actCode.
            if (string.IsNullOrEmpty(actCode))
                pickedActCode = GetDefaultActivity(catCode, selCode);
            else
                pickedActCode = actCode;

            // first try the price list
            ErrorStatus plErr = GetFromPLOrCustomItem(trItem, grpID, catCode, selCode, pickedActCode, customItemID);
            if (plErr == ErrorStatus.Success)
                return true;
            if (plErr == ErrorStatus.ItemNotFound)
            {
                // The lookup is retried with a null activity. This finds a category/selector that
                // exists in the list but lacks the requested activity.
                if (GetFromPLOrCustomItem(trItem, grpID, catCode, selCode, null, customItemID) == ErrorStatus.Success)
                {
                    // there is something with this cat and sel, but not with this selected activity
                    if (trItem.ItemActivities.Count == 0)
                    {
                        trItem.Act = pickedActCode;
                        setActivity = true;
                    }
                    else
                        return true;
                }
            }

            // ok, nothing on PL, try the estimate
            EstimateDoc estimate = _estData;
            // look for an activity
            SumItemDoc sumItem;
            if (estimate.GetFirstSum(catCode, selCode, actCode, null, SumType.Items, out sumItem))
            {
                if (trItem.GetFromSum(estimate, sumItem, actCode) != ErrorStatus.Success)
                    return false;

                // Defaults come from the summary first. Coverage info is then refreshed from the
                // price list when one is available and the item is not from a component.
                SetSumVariationDefaults(sumItem.ID, trItem);

                if (PriceListAvailable && !trItem.FromComponent)
                {
                   trItem.GetFromPriceList(this.PL,
                                           trItem.Cat, trItem.Sel, trItem.Act,
                                           ItemFlags.Attributes,
                                           LaborEfficienciesType.RSRWithFactor);
                }

                return true;
            }
            else if ((actCode == "+") || (actCode == "-"))  // if they haven't assigned a particular +/- activity, look for the & summary
            {
                if (estimate.GetFirstSum(catCode, selCode, "&", null, SumType.Items, out sumItem))
                {
                    if (trItem.GetFromSum(this._estData, sumItem, actCode) != ErrorStatus.Success)
                        return false;

                    SetSumVariationDefaults(sumItem.ID, trItem);

                    if (PriceListAvailable && !trItem.FromComponent)
                   {
                       trItem.GetFromPriceList(this.PL,
                                               trItem.Cat, trItem.Sel, trItem.Act,
                                               ItemFlags.Attributes,
                                               LaborEfficienciesType.RSRWithFactor);
                   }

                   return true;
               }
            }

            // if there's no activity, use default activity or both if & is selected
            if (setActivity)
            {
                TransferItemActivitiesDoc itActs = trItem.ItemActivities;

                // For "&", both a "+" activity and a "-" activity are created.
                if (pickedActCode == "&")
                {
                    itActs.CreateNewActivity("+");
                    itActs.CreateNewActivity("-");
                }
                else
                    itActs.CreateNewActivity(pickedActCode);
                
                return true;
            }

            return false;   // sorry, nothing there at all
        }


        public bool GetDefaultVariation([NotNull] TransferItemDoc trItem, int grpID, string cat, string sel, int customItemID)
        {
            return GetDefaultVariation(trItem, grpID, cat, sel, null, customItemID);
        }

        public bool GetDefaultCmpVariation([NotNull] TransferItemDoc trItem, int grpID, string div, [NotNull] string cmpCode)
        {
            // first try the price list
            // no component changes possible when estimating, so the price list should be the only way to introduce new components
            if (GetFromPL(trItem, grpID, div, cmpCode) == ErrorStatus.Success)
                return true;

            // ok, nothing on PL, try the estimate

            // but first get the default category ('Components') in case we got to this function using no-category division name
            string defCat = DivType.GetDefCatForCmpItems(div);

            string cat, sel;
            Item.ExtractCodePieces(cmpCode, out cat, out sel);

            CategoryDoc catDoc;
            // If the code has no selector part, or its category is unknown, the whole component
            // code is used as the selector under the division's default category.
            if (string.IsNullOrEmpty(sel) || !ED.Categories.Get(cat, out catDoc))
            {
                cat = defCat;
                sel = cmpCode;
            }

            // look for an activity
            EstimateDoc estData = _estData;
            SumItemDoc sumItem;
            if (estData.GetFirstSum(cat, sel, div, null, out sumItem))
            {
                if (trItem.GetFromSum(estData, sumItem) != ErrorStatus.Success)
                    return false;
                
                SetSumVariationDefaults(sumItem.ID, trItem);

                return true;
            }

            return false;   // sorry, nothing there at all
        }

        /// <summary>
        /// Custom items take priority when customItemID is non-zero. Failure is returned
        /// whenever no list is loaded.
        /// </summary>
        ErrorStatus GetFromPLOrCustomItem([NotNull] TransferItemDoc trItem, int grpID, string cat, string sel, string act, int customItemID)
        {
            if (!PriceListAvailable)
                return ErrorStatus.Failure;

            if (customItemID != 0)
                return trItem.GetFromCustomItem(ED.Xm8State, ED, this.PL, grpID, cat, sel, act, customItemID);
            return ED.GetFromPLAsUsedInEstimate(trItem, this.PL, grpID, cat, sel, act, ItemFlags.LinFill);
        }

        /// <summary>
        /// Returns Failure both when no list is loaded and when the component is not in the
        /// list, so callers cannot tell these two cases apart.
        /// </summary>
        ErrorStatus GetFromPL([NotNull] TransferItemDoc trItem, int grpID, string div, string cmpCode)
        {
            PLDoc.ComponentDoc compDoc;

            if (PriceListAvailable && this.PL.GetComponent(div, cmpCode, out compDoc))
            {
                return trItem.GetFromComponent(ED.Xm8State, ED, this.PL, grpID, compDoc, ItemFlags.LinFill, ED.IsTAM);
            }

            return ErrorStatus.Failure;
        }

        #endregion

        #region "VARIATIONS"

        // returns the number of variations inside the price list plus the estimate, knowing that each of the component
        // details can have its own components to make up the activites inside of it
        public int CountVariations(String catCode, String selCode, String cmpCode, String div, int stopAfter)
        {
            bool ignore = false;
            return CountVariations(catCode, selCode, cmpCode, div, stopAfter, ref ignore);
        }

        // returns the number of variations inside the price list plus the estimate, knowing that each of the component
        // details can have its own components to make up the activites inside of it
        public int CountVariations(String catCode, String selCode, String cmpCode, string div, int stopAfter, ref bool plVariationsExist)
        {
            int varCount = 0;

            // first, check the price list
            bool plItemFound = false;

            TransferItemDoc plItem = TransferItemDoc.Create();
            PLDoc.ComponentDoc compDoc;
            // Calc is excluded here and in the matches below, so summaries that differ only in
            // Calc count as the same variation.
            if (PriceListAvailable && PL.GetComponent(div, cmpCode, out compDoc) && plItem.GetFromComponent(ED.Xm8State, ED, PL, 0, compDoc, ItemFlags.LinFill & ~ItemFlags.Calculation, ED.IsTAM) == ErrorStatus.Success)
            {
                plItemFound = true;
                varCount++;
                plVariationsExist = true;
            }

            if (varCount >= stopAfter)
                return varCount;

            // now, do the same with the estimate data, for any summary item whose component is exactly equal to what we're looking for
            SummaryVariationsLoop(catCode, selCode, div, plItemFound, plItem, ref varCount, stopAfter);
            if (varCount >= stopAfter)
                return varCount;

            return varCount;
        }

        // returns the number of variations inside the price list plus the estimate, knowing that
        // the summaries that are based off of a retired item will not be counted
        public int CountVariations(String catCode, String selCode, String actCode, decimal milItemID, int stopAfter, ref bool plVariationsExist)
        {
            int varCount = 0;

            // first, check the price list
            // NOTE: no price lists for MIL items, so this is not really useful
            bool plItemFound = false;

            TransferItemDoc plItem = TransferItemDoc.Create();
            if (PriceListAvailable && plItem.GetFromPLAsUsedInEstimate(ED.Xm8State, ED, this.PL, 0, catCode, selCode, actCode, ItemFlags.LinFill & ~ItemFlags.Calculation) == ErrorStatus.Success)
            {
                plItemFound = true;
                varCount++;
                plVariationsExist = true;
            }

            if (varCount >= stopAfter)
                return varCount;

            // now, do the same with the estimate data, for any summary item based on equal MIL item
            SummaryVariationsLoop(catCode, selCode, actCode, actCode, milItemID, plItemFound, plItem, ref varCount, stopAfter, SumType.Items);
            if (varCount >= stopAfter)
                return varCount;

            // if this is +/-, an "&" summary is a variation, too
            if (actCode == "+" || actCode == "-")
            {
                // now, do the same with the estimate data, for any summary item whose component is exactly equal to what we're looking for
                SummaryVariationsLoop(catCode, selCode, "&", actCode, milItemID, plItemFound, plItem, ref varCount, stopAfter, SumType.Items);
                if (varCount >= stopAfter)
                    return varCount;
            }

            return varCount;
        }

        public int CountVariations(String catCode, String selCode, String actCode, decimal milItemID, int stopAfter)
        {
            bool ignore = false;
            return CountVariations(catCode, selCode, actCode, milItemID, stopAfter, ref ignore);
        }

        public int CountVariations(String catCode, String selCode, String actCode, decimal milItemID)
        {
            bool ignore = false;
            // 999 acts as an upper bound on the count.
            return CountVariations(catCode, selCode, actCode, milItemID, 999, ref ignore);
        }

        void SummaryVariationsLoop(String searchCat, String searchSel, String searchAct, String actCode, decimal milItemID, bool plItemFound, TransferItemDoc plTrItem, ref int varCount, int stopAfter, SumType sumType)
        {
            // loop through summaries, count same ones
            EstimateDoc estimateData = _estData;
            SumItemDoc sumItem;
            if (estimateData.GetFirstSum(searchCat, searchSel, searchAct, null, sumType, out sumItem))
            {
                do
                {
                    if (plItemFound)
                    {
                        TransferItemDoc trItemSum = TransferItemDoc.Create();
                        trItemSum.GetFromSum(estimateData, sumItem, actCode, ItemFlags.LinFill & ~ItemFlags.Calculation);
                        // The sketch algorithm is set to zero before matching, so a summary with a
                        // custom algorithm still matches the price list item.
                        trItemSum.SketchAlgorithmType = 0; // Custom algorithm can't be matched in the edit estimate dialog, so we'll do an & here and let the user edit it if they want to

                        if (trItemSum.Match(plTrItem, ItemFlags.LinFill & ~ItemFlags.Calculation) != 0)
                            varCount++;
                    }
                    else if (sumItem.SearchResultItem.ItemID == milItemID) // here are the MIL items
                        varCount++;
                    else if (milItemID == 0) // if this is a call for another category to show up
                        varCount++;

                    // This check runs after every summary, so the count never goes past stopAfter
                    // once it is reached.
                    if (varCount >= stopAfter)
                        break;
                }
                while (estimateData.GetNextSum(searchCat, searchSel, searchAct, null, sumType, sumItem, out sumItem));
            }
        }

        void SummaryVariationsLoop(String searchCat, String searchSel, string searchDiv, bool plItemFound, TransferItemDoc plTrItem, ref int varCount, int stopAfter)
        {
            // loop through summaries, count same ones
            EstimateDoc estimateData = _estData;
            SumItemDoc sumItem;
            if (estimateData.GetFirstSum(searchCat, searchSel, searchDiv, null, out sumItem))
            {
                do
                {
                    if (plItemFound)
                    {
                        TransferItemDoc trItemSum = TransferItemDoc.Create();
                        // Component summaries are read as the "+" activity for comparison.
                        trItemSum.GetFromSum(estimateData, sumItem, "+", ItemFlags.LinFill & ~ItemFlags.Calculation);
                        trItemSum.SketchAlgorithmType = 0; // Custom algorithm can't be matched in the edit estimate dialog, so we'll do an & here and let the user edit it if they want to

                        if (trItemSum.Match(plTrItem, ItemFlags.LinFill & ~ItemFlags.Calculation) != 0)
                            varCount++;
                    }

                    if (varCount >= stopAfter)
                        break;
                }
                while (estimateData.GetNextSum(searchCat, searchSel, searchDiv, null, sumItem, out sumItem));
            }
        }
        #endregion

        //--------------------------------------

        #region "UNLOADED ACTIVITIES"

        // gets the unloaded activity
        // if it's in the item activity collection already, it does not do anything, returns true
        public bool GetDefVariationActIfNotLoaded([NotNull] TransferItemDoc trItem, string actCode)
        {
            // our work has been done for us
            if (trItem.IsActivityLoaded(actCode))
                return true;

            // if this is an "add" activity for an "add/remove" item, then we need to add both activities
            if (actCode == "&")
                return GetDefVariationAct(trItem, "-") && GetDefVariationAct(trItem, "+");

            return GetDefVariationAct(trItem, actCode);
        }

        //updated2003.12.30
        public bool GetDefVariationAct([NotNull] TransferItemDoc trItem, string actCode)
        {
            if (trItem.IsFromMIL)
            {
                if (actCode == "+")
                {
                    if (trItem.GetFromMIL(ED.Xm8State, ED, 0, trItem.SearchResultItem, trItem.MILRetiredInfo) == ErrorStatus.Success)
                        return true;
                }
                return false;
            }


            string cat = trItem.Cat, sel = trItem.Sel, act = actCode;

            TransferComponentDoc tcd;
            PLDoc.ComponentDoc compDoc;
            if (PriceListAvailable)
            {
                if (trItem.FromComponent)
                {
                    try
                    {
                        // Only the first assembly's component is used. An empty collection throws,
                        // the exception is logged, and the method falls back to the estimate.
                        tcd = trItem.ItemActivities[0].ItemAssemblies[0].Component;
                        if (this.PL.GetComponent(tcd.Div, tcd.Code, out compDoc) &&
                            trItem.GetFromComponent(ED.Xm8State, ED, PL, 0, compDoc, ItemFlags.Attributes | ItemFlags.UnitPrice, ED.IsTAM) == ErrorStatus.Success)
                        {
                            SetPLVarActDefaults(trItem);
                            return true;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.LogException(e);
                    }
                }
                else if (trItem.GetFromPLAsUsedInEstimate(ED.Xm8State, ED, PL, 0, cat, sel, act, ItemFlags.Item | ItemFlags.Attributes | ItemFlags.Calculation | ItemFlags.LaborBurden) == ErrorStatus.Success)
                {
                    SetPLVarActDefaults(trItem);
                    return true;
                }
            }

            // try the estimate
            SumType summaryType = trItem.FromComponent ? SumType.Components : SumType.Items;
            SumItemDoc sumItem;
            // The "&" fallback applies only to "+", "-", "M" and "I". For any other activity that
            // is not found, sumItem is left as the search returned it, and GetFromSum then decides
            // the result.
            if (!_estData.GetFirstSum(cat, sel, act, null, summaryType, out sumItem))
            {
                // if we don't find the + or - variation, try an & with the same cat/sel
                if (act == "+" || act == "-" || act == "M" || act == "I")
                {
                    if (!_estData.GetFirstSum(cat, sel, "&", null, summaryType, out sumItem))
                        return false;
                }
            }

            if (trItem.GetFromSum(_estData, sumItem, act, ItemFlags.Item | ItemFlags.Attributes | ItemFlags.Calculation | ItemFlags.LaborBurden) != ErrorStatus.Success)
                return false;

            if (PriceListAvailable && !trItem.FromComponent)
            {
               trItem.GetFromPriceList(this.PL,
                                       trItem.Cat, trItem.Sel, trItem.Act,
                                       ItemFlags.Attributes,
                                       LaborEfficienciesType.RSRWithFactor);
            }

            return true;
        }

        public void SetPLVarActDefaults([NotNull] TransferItemDoc trItem)
        {
            string unit = trItem.Unit;		// if unit is missing, use the default unit
            // An empty unit is replaced with Item.DefaultUnit before the labor burden is
            // recomputed.
            if (unit.Length == 0)
                trItem.Unit = Item.DefaultUnit;

            trItem.RecomputeLabBurForProjItem(_estData);

            SetVariationDefaults(trItem);
        }

        #endregion
       
        #region "XACT CONTENT EXPORT SUPPORT"

        public void GetXactContentsCatList(Action<List<List<XactContentsCatDesc>>, int> OnComplete)
        {
            // Valid categories are loaded first, then MIL categories. OnComplete receives the
            // result only after both asynchronous loads have finished.
            GetValidCategoriesListAsync(LabelFilters.Cat | LabelFilters.Sel | LabelFilters.Act | LabelFilters.MILCont,
            cats =>
            {
                var xcCatListList = new List<List<XactContentsCatDesc>>();

                MILCatCache.GetCategoriesAsync(ED.Xm8State, milCats =>
                {
                    GetXactContentsCatList(milCats, cats, xcCatListList, OnComplete);
                });
            });

        }


        #endregion

    }
}
