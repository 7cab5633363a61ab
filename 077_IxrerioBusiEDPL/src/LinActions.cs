using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Core.Data;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EDPL
{
   /// <summary>
   /// Actions and views of what the action does for the presentation layer in the line pane.
   /// </summary>
   /// <remarks>This class has <b>no</b> state and should only be treated as a grouping for statics.</remarks>
   public static class LinActions
   {
      /// <summary>
      /// Sentinel ID for the extra "use grouping defaults" coverage row added to summary lists; it
      /// must not collide with any real coverage ID.
      /// </summary>
      private const int GRP_DEFAULT_COV_ID = -1;

      /// <summary>
      /// Get the list of Selectors (code and description) as selected by Category.
      /// </summary>
      /// 
      /// <param name="edpl">The custom object that combines EstData and a price list.</param>
      /// <param name="category">The 6 digit code for the category.</param>
      /// <param name="filter">If categories will be filtered into selector list.</param>
      /// <param name="fromComponent">Get selector info from components.</param>
      [NotNull]
      public static IEnumerable<SelectorInfo> GetSelectorCollection([NotNull] EDPL edpl, [NotNull] string category, LabelFilters filter, bool fromComponent)
      {
         // Always returns a new list, filled by SetSelectorCollection, so the caller owns the
         // result and it is never null.
         List<SelectorInfo> result = new List<SelectorInfo>();
         SetSelectorCollection(result, edpl, category, filter, fromComponent);
         return result;
      }

      /// <summary>
      /// Set the list of Selectors (code and description) as selected by Category.
      /// </summary>
      /// <param name="selectorCollection">The reference to the object to set the collection.</param>
      /// <param name="estDataPriceList">The custom object that combines EstData and a price list.</param>
      /// <param name="category">The 6 digit code for the category.</param>
      /// <param name="filter">The component type.</param>
      /// <param name="fromComponent">Get selector info from components.</param>
      public static void SetSelectorCollection([NotNull] IList<SelectorInfo> selectorCollection, [NotNull] EDPL estDataPriceList, string category, LabelFilters filter, bool fromComponent)
      {
         // The collection is cleared first, so a category with no items or components leaves it
         // empty rather than holding the previous category's selectors.
         selectorCollection.Clear();

         // Price-list items are used for the commercial past filter, and for the easy designer
         // filter when not reading from components; every other combination reads component data.
         if ((filter == LabelFilters.CommercialEasyDesignerCos && !fromComponent) || filter == LabelFilters.CommercialPast)
         {
            FillSelectorCollectionFromItems(selectorCollection, estDataPriceList, category);
            return;
         }

         FillSelectorCollectionFromComponents(selectorCollection, estDataPriceList, category, filter);
      }

      /// <summary>
      /// Fill the collection of selectors from the items.
      /// </summary>
      /// <param name="selectorCollection">The reference to the object to fill with the collection.</param>
      /// <param name="estDataPriceList">The custom object that combines EstData and a price list.</param>
      /// <param name="category">The 6 digit category code.</param>
      private static void FillSelectorCollectionFromItems([NotNull] IList<SelectorInfo> selectorCollection, [NotNull] EDPL estDataPriceList, string category)
      {
         // Tracks whether the price list already supplied a MISC selector for this category, so a
         // synthetic one is only added when it is absent.
         bool miscAvailable = false;

         Ixrerio.Busi.PL.PriceList pl = estDataPriceList.PL;
         // With no price list loaded, the loop is skipped and the list ends up holding only the
         // synthetic MISC entry.
         if (pl != null)
         {
            List<string> itemList = pl.GetItemListForCategory(null, category);

            Ixrerio.Interface.ITables.Translator translator = estDataPriceList.ED.Xm8State.Translator;

            foreach (string selector in itemList)
            {
               string sel;
               string lstCodeKey;
               // Each list entry combines a selector and a list code key; both pieces are needed
               // to look the item up and to translate it for display.
               Item.ExtractCodePieces(selector, out sel, out lstCodeKey);

               Ixrerio.Data.PLDoc.ItemDoc itemDoc;
               // Entries that cannot be resolved in the price list are dropped silently instead of
               // showing a row without a description.
               if (pl.GetItem(sel, lstCodeKey, out itemDoc))
               {
                  if (lstCodeKey == "MISC")
                  {
                     miscAvailable = true;
                  }

                  string dispCode = translator.SelCodeToDisplay(sel, lstCodeKey);
                  string dispDesc = translator.ItemDescToDisplay(sel, lstCodeKey, itemDoc.Description);

                  // Stays zero when the item has no default activity, because a unit price is only
                  // looked up for a specific activity.
                  Decimal unitPrice = 0;
                  string activity = estDataPriceList.GetDefaultActivity(itemDoc);

                  if (!String.IsNullOrEmpty(activity))
                  {
                     unitPrice = estDataPriceList.GetUnitPrice(itemDoc, activity);
                  }
                  selectorCollection.Add(new SelectorInfo(dispCode, dispDesc, (double)unitPrice));
               }
            }
         }

         // Every category offers a MISC selector, so the user can always pick a miscellaneous item
         // even when the price list has none or is missing.
         if (!miscAvailable)
         {
            var translator = estDataPriceList.ED.Xm8State.Translator;
            var misc = Busi.Transfer.TransferItemDoc.Create();
            // Builds a throwaway transfer item only to get the category document, whose
            // description is shown for the MISC row.
            Busi.Transfer.TransferItemDoc.MiscItem(String.Empty, String.Empty, misc, null, estDataPriceList.PL, category, "MISC");
            SelectorInfo item = new SelectorInfo(translator.SelCodeToDisplay(category, "MISC"),
               translator.CatDescToDisplay(category, misc.CatDoc.Desc), 0) { Category = category };
            selectorCollection.Add(item);
         }
      }

      /// <summary>
      /// Fill the collection of selectors from the components.
      /// </summary>
      /// <param name="selectorCollection">The reference to the object to fill with the collection.</param>
      /// <param name="estDataPriceList">The custom object that combines EstData and a price list.</param>
      /// <param name="category">The 6 digit category code.</param>
      /// <param name="filter">The component type.</param>
      private static void FillSelectorCollectionFromComponents([NotNull] IList<SelectorInfo> selectorCollection, [NotNull] EDPL estDataPriceList, string category, LabelFilters filter)
      {
         List<CompItemData> components = estDataPriceList.GetComponentItemData(filter, category);
         // A null component list yields an empty selector collection, not an error.
         if (components != null)
         {
            Ixrerio.Interface.ITables.Translator translator = estDataPriceList.ED.Translator;

            foreach (CompItemData component in components)
            {
               string listCode, selCode, dispCode, dispDesc;
               component.GetDispCodes(translator, out listCode, out dispCode, out dispDesc);

               // Component rows show the component's unit cost, whereas item rows show the price
               // for the default activity.
               selectorCollection.Add(new SelectorInfo(dispCode, dispDesc, component.UnitCost));
            }
         }
      }

      /// <summary>
      /// Set the list of Activities (code and description) as selected by Selector.
      /// </summary>
      /// <param name="activityCollection">The reference to the object to set the collection.</param>
      /// <param name="legalActivities">The legal activity codes, one character each.</param>
      /// <param name="translator"> Xm8Translator from EstData</param>
      public static void SetActivityCollection([NotNull] ObservableCollection<LegalActivity> activityCollection, [NotNull] string legalActivities, [NotNull] Ixrerio.Interface.ITables.Translator translator)
      {
         // Clearing the existing instance, instead of replacing it, keeps any bound view attached
         // to the same collection.
         activityCollection.Clear();

         int activityCount = legalActivities.Length;
         for (int i = 0; i < activityCount; i++)
         {
            // Each character of the legal activities string is one activity code, for example
            // "+-&" becomes three entries. An empty string gives an empty list.
            String actCode = legalActivities.Substring(i, 1);
            string actDesc = Core.Data.Act.GetActivityDescription(actCode);

            string dispActCode = translator.ActCodeToDisplay(actCode);
            string dispActDesc = translator.ActDescToDisplay(actCode, actDesc);

            activityCollection.Add(new LegalActivity(dispActCode, dispActDesc));
         }
      }

      /// <summary>
      /// Prepares the price-list data for the chosen activity before switching to it, then rebuilds
      /// the item's activity list. This always returns true.
      /// </summary>
      public static bool ChangeActivity([NotNull] this TransferItemDoc transferItem, [NotNull] EstData estData, [NotNull] string newActivity)
      {
         // Remove and replace is priced as a remove plus a replace, so both of those component
         // activities must be loaded before the item is switched to "&".
         if (newActivity == "&")
         {
            // default the act that loaded from the PL to + and - when & is selected from the activity dropdown.           
            estData.DataExchange.GetDefVariationActIfNotLoaded(transferItem, "+");           
            estData.DataExchange.GetDefVariationActIfNotLoaded(transferItem, "-");           
         }
         else
         {
            estData.DataExchange.GetDefVariationActIfNotLoaded(transferItem, newActivity);
         }

         // The activity is set only after its data has been loaded, so the item never refers to an
         // activity that is not yet available.
         transferItem.Act = newActivity;
         transferItem.SetActList();

         return true;
      }

      /// <summary>
      /// Gets the available unit of measures
      /// </summary>
      public static void GetUnitOfMeasuresAsyn(IXm8State xm8State, ObservableCollection<UnitOfMeasureInfo> list, Action<ObservableCollection<UnitOfMeasureInfo>> OnComplete)
      {
         // Completes asynchronously; the list is cleared and refilled inside the callback, so it
         // keeps its old contents until the results arrive.
         xm8State.Xm8Tables.Core.Lists.GetSelectionItemsAsync(ListsType.Units,
            returnedList =>
            {
               list.Clear();

               // A null result still leads to OnComplete being called, with an emptied list.
               if (returnedList != null)
               {
                  foreach (var listsSelectionItem in returnedList)
                  {
                     var code = listsSelectionItem.Code;
                     var displayCode = xm8State.Translator.UnitCodeToDisplay(code);
                     var displayDescription = xm8State.Translator.UnitDescToDisplay(code, listsSelectionItem.Desc);
                     list.Add(new UnitOfMeasureInfo(code, displayCode, displayDescription));
                  }
               }

               OnComplete(list);
            });
      }

      /// <summary>
      /// Applies the new coverage and sublimit to the item, then brings its labor minimum into line
      /// with whatever coverage the item ends up with.
      /// </summary>
      public static void ChangeCoverage([NotNull] TransferItemDoc transferItem, [NotNull] EstData estData, [NotNull] CoverageDataRow coverage)
      {
         int coverageID = coverage.CoverageID;
         int sublimitCoverageID = coverage.SubCoverageID;

         // The upgrade state is captured before the change, so the PWI default below only fires
         // when this coverage change is what turns the item into an upgrade.
         bool isUpgradedItem = Ixrerio.Data.ProjDoc.ItemDoc.IsUpgradeItem(transferItem.Availability);

         // The final argument records whether the item replaces other items, which the coverage
         // change takes into account.
         transferItem.ChangeCoverageInfo(estData, coverageID, sublimitCoverageID, transferItem.Replaces.Count > 0);

         if (!isUpgradedItem && estData.Xm8State.IsAvailable(AvailableEnum.DefaultUpgradeItemsToPwi))
         {
            if (Ixrerio.Data.ProjDoc.ItemDoc.IsUpgradeItem(transferItem.Availability))
            {
               // Marks the item paid-if-incurred by default when it first becomes an upgrade, if
               // the estimate has that option enabled; an item that was already an upgrade keeps
               // its existing setting.
               transferItem.PaidIfIncurred = true;
            }
         }

         if (transferItem.Minimum != null)
         {
            // Uses the item's known coverage IDs after the change, not the requested ones, so the
            // minimum follows the coverage the item actually ended up with.
            transferItem.Minimum.SetCoverageInfo(estData, transferItem.KnownCoverageID, transferItem.KnownSubLimitCoverageID, false);
         }
      }

      public static void SetCoverageCollection([NotNull] ObservableCollection<CoverageDataRow> coverageCollection, [NotNull] EstData estData,
                                               Core.Data.Estimation.ItemAvailabilityType availability, bool showAdditionalUpgradeCoverages, bool isSummary)
      {
         coverageCollection.Clear();

         List<CoverageDataRow> coverages = GetCoverages(estData, availability, showAdditionalUpgradeCoverages);
         if (isSummary)
         {
            // Summary rows get an extra choice meaning "use grouping defaults", identified by the
            // sentinel ID.
            coverages.Add(new CoverageDataRow(GRP_DEFAULT_COV_ID, RS.USE_GROUPING_DEFAULTS, CovBaseType.PlaceHolder, false));
         }

         foreach (CoverageDataRow coverage in coverages)
         {
            coverageCollection.Add(coverage);
         }
      }

      /// <summary>
      /// Gets the coverages.
      /// </summary>
      /// <param name="estData">The est data.</param>
      /// <param name="availability">The item availability.</param>
      /// <param name="showAdditionalUpgradeCoverages">if set to <c>true</c> [show additional upgrade coverages].</param>
      [NotNull]
      public static List<CoverageDataRow> GetCoverages([NotNull] EstData estData, Core.Data.Estimation.ItemAvailabilityType availability, bool showAdditionalUpgradeCoverages)
      {
         // Normal and upgrade availability types drop coverages that are not limit-driven; every
         // other availability type keeps them.
         bool excludeNonLimitDriven = (availability == Core.Data.Estimation.ItemAvailabilityType.Standard ||
                                       availability == Core.Data.Estimation.ItemAvailabilityType.Upgrade ||
                                       availability == Core.Data.Estimation.ItemAvailabilityType.Upgrade_ReplaceThis ||
                                       availability == Core.Data.Estimation.ItemAvailabilityType.UpgradeAddMsg);

         return estData.GetCoveragesUsedInEstimate(true, false, excludeNonLimitDriven, showAdditionalUpgradeCoverages);
      }

      public static CoverageDataRow GetCoverageByID(IEnumerable<CoverageDataRow> coverageCollection, int coverageID, int sublimitCoverageID)
      {
         foreach (CoverageDataRow coverage in coverageCollection)
         {
            if (coverage.CoverageID == coverageID)
            {
               // A sublimit ID of zero matches on coverage ID alone and returns the first coverage
               // with that ID. Returns null when nothing matches.
               if (sublimitCoverageID == 0 || coverage.SubCoverageID == sublimitCoverageID)
               {
                  return coverage;
               }
            }
         }

         return null;
      }
   }
}
