/*
 * Filters a price list in place, down to the items a filter document keeps, after first upgrading
 * version 0 and 1 filter documents to version 2. FilterPricelist and FilterPricelistAsync go
 * through UpdatePLFilterIfNeeded, which converts an old document and hands the result to the
 * caller's updater. The updater's completion callback then drives FinishFilter. FinishFilter can
 * prune extra comma-separated categories from the document and keeps only the items listed in its
 * ROOT phase. When Xact contents are not purchased, it also drops items whose added materials
 * reference only components with a contents flag other than "1". When anything is removed, it then
 * cleans up unused categories and components.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Item = Core.Data.Item;

namespace Ixrerio.Busi.PL
{
    /// <summary>
    /// Every method is static and keeps no state between calls; the PriceList and the filter
    /// documents passed in are changed directly.
    /// </summary>
    public static class PriceListFilters
    {
        /// <summary>
        /// Receives the filter key and the document produced by an upgrade; FilterPricelist adapts
        /// it to the async form below.
        /// </summary>
        public delegate void UpdatePLFilterFunc (PriceListFilterKeyItem key, PLFilterDoc plFilterDoc);
        /// <summary>
        /// Same inputs plus a callback the updater must invoke for filtering to go on, since
        /// UpdatePLFilterIfNeeded passes its completion through here instead of running it itself.
        /// </summary>
        public delegate void UpdatePLFilterAsyncFunc (PriceListFilterKeyItem key, PLFilterDoc plFilterDoc, Action onComplete);

        /// <summary>
        /// Synchronous entry point: wraps the updater so that completion is signalled right after
        /// it returns, then delegates to FilterPricelistAsync with no final callback.
        /// </summary>
        [MethodCertified (Review = MethodReview.Cvision)]
        public static void FilterPricelist (
            PriceList list,
            PriceListFilterKeyItem key,
            PLFilterDoc plFilterDoc,
            string addlFilteredCategories,
            UpdatePLFilterFunc updatePLFilterFunc,
            bool hasPurchasedXactContents)
        {
            // The wrapper calls onComplete even when updatePLFilterFunc is null, so a missing
            // updater does not stall the chain.
            var updateFunc = new UpdatePLFilterAsyncFunc ((key2, doc, onComplete) => {
                updatePLFilterFunc?.Invoke (key2, doc);
                onComplete?.Invoke ();
            });
            FilterPricelistAsync (
                list,
                key,
                plFilterDoc,
                addlFilteredCategories,
                updateFunc,
                hasPurchasedXactContents,
                null);
        }

        public static void FilterPricelistAsync (
            PriceList list,
            PriceListFilterKeyItem key,
            PLFilterDoc plFilterDoc,
            string addlFilteredCategories,
            UpdatePLFilterAsyncFunc updatePLFilterFunc,
            bool hasPurchasedXactContents,
            Action onComplete
            )
        {
            // FinishFilter gets the converted document when a conversion happened, because the
            // updater is wrapped to record the document it is given.
            PLFilterDoc filterDoc = plFilterDoc;
            // FinishFilter is the upgrade's completion callback, so it reads the list only after
            // the updater has signalled that it is done.
            UpdatePLFilterIfNeeded (list, key, plFilterDoc, (key2, doc, done) => {
                filterDoc = doc;
                updatePLFilterFunc?.Invoke (key2, doc, done);
            }, () => {
                FinishFilter (
                    list,
                    filterDoc,
                    addlFilteredCategories,
                    hasPurchasedXactContents,
                    onComplete);
            });
        }

        //only version 0 and 1 have ever been shipped
        public static void UpdatePLFilterIfNeeded (
            PriceList list,
            PriceListFilterKeyItem key,
            PLFilterDoc plFilterDoc,
            UpdatePLFilterAsyncFunc updatePLFilterFunc,
            Action onComplete)
        {
            PLFilterDoc convertedFilterDoc;
            // Null and version 2 documents skip conversion and go straight to onComplete; a
            // version outside 0 to 2 matches no case and also ends there.
            if (plFilterDoc != null && plFilterDoc.Version != 2)
            {
                switch (plFilterDoc.Version)
                {
                    // Version 0 is upgraded in two steps, 0 to 1 and then 1 to 2, and only the
                    // final version 2 document reaches the updater.
                    case 0:
                        if (ConvertOldPLFilterVersion0 (list, plFilterDoc, out
                            convertedFilterDoc))
                        {
                            plFilterDoc = convertedFilterDoc;
                            if (ConvertOldPLFilterVersion1 (plFilterDoc, out convertedFilterDoc))
                            {
                                plFilterDoc = convertedFilterDoc;
                                // onComplete is handed to the updater rather than run here, so the
                                // updater decides when filtering continues.
                                updatePLFilterFunc?.Invoke (key, convertedFilterDoc, onComplete);
                            }
                            return;
                        }
                        // Falls through to onComplete if the version 0 conversion reports
                        // no changes, which happens when the list has no items the conversion
                        // could find.
                        break;

                    // Version 1 needs only the second step, and that conversion always reports a
                    // change, so the updater is invoked here whenever one is supplied.
                    case 1:
                        if (ConvertOldPLFilterVersion1 (plFilterDoc, out convertedFilterDoc))
                        {
                            plFilterDoc = convertedFilterDoc;
                            updatePLFilterFunc?.Invoke (key, convertedFilterDoc, onComplete);
                        }
                        return;
                    
                }
            }
            SysAction.RunAction (onComplete);
        }

        /// <summary>
        /// Applies a filter document to the list and then runs onComplete; list.PLDoc is read
        /// before any null check, so it must be present.
        /// </summary>
        private static void FinishFilter (
            PriceList list,
            PLFilterDoc plFilterDoc,
            string addlFilteredCategories,
            bool hasPurchasedXactContents,
            Action onComplete)
        {
            if (!String.IsNullOrEmpty(addlFilteredCategories))
            {
                // plFilterDoc is passed by ref so that a document built there from a null one is
                // the one applied below.
                IncludeAdditionalFilteredCategories(ref plFilterDoc,  list, addlFilteredCategories);
            }

            PLFilterPhaseDoc rootDoc = null;
            // Maps each material component ID to its contents flags for the purchase check;
            // Dictionary.Add throws if two components share an ID.
            var matContbyCompId = new Dictionary<Int32, string[]> ();
            foreach (IMaterialComponentDoc materialComponent in list.PLDoc.Components.MaterialComponents.Items)
			{
                matContbyCompId.Add (materialComponent.ID, materialComponent.GetContentsFlag ());
            }

            // Create PLFilterDoc for additional categories if hasPurchasedXactContents is false
            if (!hasPurchasedXactContents && plFilterDoc == null)
            {
                // Reached when no usable additional categories were given; the empty exclusion set
                // puts every item into ROOT, so the ROOT check keeps everything and only the
                // contents check below can remove items.
                plFilterDoc = CreatePLFilterDocForAdditionalCategoriesOnly (list, new List<string>());
            }

            if (plFilterDoc != null)
            {
                // FilterCRC takes the checksum of the document actually applied, including any
                // category pruning, and is 0 when no document applies.
                list.FilterCRC = plFilterDoc.GetCRC ();
                // Only the ROOT phase is consulted; entries in other phases have no effect here.
                plFilterDoc.Get ("ROOT", out rootDoc);
            }
            else
            {
                list.FilterCRC = 0;
            }

            // Without a ROOT phase, no item is removed and no cleanup runs.
            if (rootDoc != null)
            {
                bool areItemsRemoved = false;

                List<string> itemKeyList = list.GetCompleteItemList ();
                for (int i = 0; i < itemKeyList.Count; i++)
                {
                    string itemKey = itemKeyList[i];
                    IItemDoc itemDoc = list.GetItem (itemKey);
                    if (itemDoc != null)
                    {
                        bool keepCurrentItem = false;

                        if (rootDoc != null)
                        {
                            // An item survives only if ROOT has an entry whose ID equals its full
                            // item key.
                            if (rootDoc.Get (itemKey, out PLFilterItemDoc itemFilter))
                            {
                                keepCurrentItem = true;
                            }
                        }
                        else
                        {
                            keepCurrentItem = true;
                        }

                        // Items that pass the ROOT check without purchased Xact contents are
                        // tested against the materials their "+" activity adds; an item with no
                        // "+" activity, or with no material references, is kept.
                        if (keepCurrentItem && !hasPurchasedXactContents)
                        {
                            if (itemDoc.Get ("+", out var addActivityDoc))
                            {
                                int assemblyRefIndex = 0;
                                // keepCurrentItem is reset for each reference, and the first
                                // usable component ends the walk with the item kept. For example,
                                // flags ["0"] on every referenced component remove the item, while
                                // one component with ["1"], [""] or no flags keeps it.
                                while (list.GetNthMaterialAssemblyReference (addActivityDoc, assemblyRefIndex++, out AssemblyReference nthAssyRef))
                                {
                                    keepCurrentItem = false;
                                    // The indexer throws KeyNotFoundException if a reference names
                                    // a component that is not among the list's material
                                    // components.
                                    string[] contFlags = matContbyCompId [nthAssyRef.Component];
                                    if (contFlags == null || contFlags.Length == 0)
                                    {
                                        keepCurrentItem = true;
                                    }
                                    else if (contFlags [0] == "1" || contFlags [0].Length == 0)
                                    {
                                        keepCurrentItem = true;
                                    }
                                    if (keepCurrentItem)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        if (!keepCurrentItem)
                        {
                            list.RemoveItemFromKey (itemKey);
                            // The flag lets the costly cleanup wait until the whole pass is done.
                            areItemsRemoved = true;
                        }
                    }
                }

                // Categories and components left without items are removed once, and only if at
                // least one item was dropped.
                if (areItemsRemoved)
                {
                    list.RemoveUnusedCategories ();
                    list.RemoveUnusedComponentsAndSupportingEvents (true, true);
                }
            }

            // Palette docs are cleared whether or not anything was filtered, before the completion
            // callback runs.
            list.SetPaletteDocsToNull ();

            SysAction.RunAction (onComplete);
        }

        /// <summary>
        /// Excludes every item in the comma-separated categories, either by building a new document
        /// or by pruning the given one.
        /// </summary>
        private static void IncludeAdditionalFilteredCategories (
            ref PLFilterDoc filterDoc,
            PriceList list,
            string rawAddlFilteredCategories)
        {
            if (string.IsNullOrEmpty (rawAddlFilteredCategories))
            {
                return;
            }

            // For example, "ABC,,DEF" gives {"ABC","DEF"}, since empty entries are dropped and the
            // set collapses duplicates; entries are not trimmed.
            string[] addlFilterCategories = rawAddlFilteredCategories.Split (new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (addlFilterCategories == null || addlFilterCategories.Length == 0)
            {
                return;
            }
            HashSet<string> categorySet = new HashSet<string>(addlFilterCategories);

            if (filterDoc == null) // This is the case where filteredCategories feature flag is on and Xact content section flag is off
            {
                // The new document lists every item except those whose first three characters
                // exactly equal a category, so on this path only three-character entries exclude
                // anything.
                filterDoc = CreatePLFilterDocForAdditionalCategoriesOnly(list, categorySet);
            }
            else // This is the case where filteredCategories feature flag is on and Xact content section flag is on
            {
                // Removals are gathered per phase ID and applied after the walk, so no phase
                // changes while GetFirst/GetNext iterate it.
                var phaseItemsToRemoveDict = new Dictionary<string, List<string>>();
                if (filterDoc.GetFirst(out PLFilterPhaseDoc phaseDoc))
                {
                    do
                    {
                        bool isDictInitialized = false;
                        if (phaseDoc.GetFirst(out PLFilterItemDoc itemDoc))
                        {
                            do
                            {
                                foreach (string elem in categorySet)
                                {
                                    // Matching here is by prefix of the entry's CatCode, so "AB"
                                    // matches "ABC..."; an entry that matches several categories
                                    // is listed once for each match.
                                    if (itemDoc.CatCode.StartsWith(elem))
                                    {
                                        // Each phase gets its list on its first match only, since
                                        // Dictionary.Add would throw on a second add of the same
                                        // ID.
                                        if (!isDictInitialized)
                                        {
                                            phaseItemsToRemoveDict.Add(phaseDoc.ID, new List<string>());
                                            isDictInitialized = true;
                                        }
                                        phaseItemsToRemoveDict[phaseDoc.ID].Add(itemDoc.ID);
                                    }
                                }
                            }
                            while (phaseDoc.GetNext(ref itemDoc));
                        }
                    }
                    while (filterDoc.GetNext(ref phaseDoc));
                }

                foreach (KeyValuePair<string, List<string>> kvp in phaseItemsToRemoveDict)
                {
                    string phaseId = kvp.Key;
                    List<string> itemIdList = kvp.Value;
                    // Phases whose ID can no longer be found are skipped.
                    if (filterDoc.Get(phaseId, out PLFilterPhaseDoc phaseDocToUpdate))
                    {
                        foreach (string itemId in itemIdList)
                        {
                            phaseDocToUpdate.Remove(itemId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a version 2 StructuralAndContents document with a single ROOT phase that lists
        /// each full item key as both ID and CatCode, skipping items whose three-character category
        /// is in the set; an item key shorter than three characters makes Substring throw.
        /// </summary>
        private static PLFilterDoc CreatePLFilterDocForAdditionalCategoriesOnly(
            PriceList list,
            [NotNull] ICollection<string> addlFilterCategories)
        {
            var plFilterDoc = new PLFilterDoc()
            {
                Version = 2,
                Type = PLFilterTypeEnum.StructuralAndContents
            };

            var rootPhaseDoc = new PLFilterPhaseDoc()
            {
                ID = "ROOT",
                Desc = "ROOT"
            };

            foreach (string fullItemCode in list.GetCompleteItemList())
            {
                string itemCatCode = fullItemCode.Substring(0, 3);
                if (addlFilterCategories.Contains(itemCatCode))
                {
                    continue;
                }

                PLFilterItemDoc itemDoc = new PLFilterItemDoc() { ID = fullItemCode, CatCode = fullItemCode };
                rootPhaseDoc.Add(itemDoc);
            }
            plFilterDoc.Add(rootPhaseDoc);

            return plFilterDoc;
        }

        /// <summary>
        /// Upgrades version 0 to 1. In the old document, a ShowNone phase or a matching phase entry
        /// leaves an item out; the new ROOT phase instead lists every item not left out, which is
        /// what FinishFilter keeps.
        /// </summary>
        private static bool ConvertOldPLFilterVersion0 (
            PriceList list,
            PLFilterDoc plFilterDoc,
            out PLFilterDoc newPLFilterDoc)
        {
            bool performedChanges = false;

            newPLFilterDoc = new PLFilterDoc ();
            newPLFilterDoc.Name = plFilterDoc.Name;
            newPLFilterDoc.Version = 1;
            newPLFilterDoc.IsSystem = plFilterDoc.IsSystem;

            var newPhaseDoc = new PLFilterPhaseDoc ();
            newPhaseDoc.ID = "ROOT";
            newPhaseDoc.Desc = "Root";
            newPLFilterDoc.Add (newPhaseDoc);

            List<string> itemKeyList = list.GetCompleteItemList ();
            for (int i = 0; i < itemKeyList.Count; ++i)
            {
                string itemCode;
                string selector;
                Item.ExtractCodePieces (itemKeyList [i], out itemCode, out selector);

                if (list.GetItem (itemCode, selector, out IItemDoc itemDoc))
                {
                    // Set as soon as any key resolves to an item, even if that item is then
                    // skipped, so true means the list had items, not that any entries were added.
                    performedChanges = true;

                    int phaseId;
                    // The item's phase comes from its "+" activity, otherwise "R", otherwise "-";
                    // items with none of these are not carried over.
                    if (itemDoc.Get ("+", out IItemActivityDoc activityDoc))
                    {
                        phaseId = activityDoc.PhaseID;
                    }
                    else if (itemDoc.Get ("R", out IItemActivityDoc activityDocR))
                    {
                        activityDoc = activityDocR;
                        phaseId = activityDoc.PhaseID;
                    }
                    else if (itemDoc.Get ("-", out IItemActivityDoc activityDocMin))
                    {
                        activityDoc = activityDocMin;
                        phaseId = activityDoc.PhaseID;
                    }
                    else
                    {
                        continue;
                    }

                    // Rebuilds the old fixed-width key: the phase padded to 4, the item code
                    // padded to column 8, and the selector padded to 14. For example, phase 7,
                    // code "ABC" and selector "XY" give "7   ABC XY    "; longer parts are not
                    // truncated, so they shift the later columns.
                    string phaseItemCode = phaseId.ToString ();
                    phaseItemCode = phaseItemCode.PadRight (4);
                    phaseItemCode += itemCode;
                    phaseItemCode = phaseItemCode.PadRight (8);
                    phaseItemCode += selector;
                    phaseItemCode = phaseItemCode.PadRight (14);

                    // The old phase is looked up by the phase number as text, such as "7"; if
                    // there is no such phase, the item is carried over.
                    if (plFilterDoc.Get (phaseId.ToString (), out PLFilterPhaseDoc phaseDoc)
                        && (phaseDoc.ShowNone || phaseDoc.Get (phaseItemCode, out PLFilterItemDoc itemFilter)))
                    {
                        continue;
                    }

                    var newItemDoc = new PLFilterItemDoc ();
                    // New entries use the code built from category and selector as both ID and
                    // CatCode.
                    string newCode = Item.BuildCode (itemDoc.Category, itemDoc.Selector);
                    newItemDoc.ID = newCode;
                    newItemDoc.CatCode = Item.BuildCode (itemDoc.Category, itemDoc.Selector);
                    newPhaseDoc.Add (newItemDoc);
                }

                if (performedChanges)
                {
                    newPLFilterDoc.Version = 1;
                }
            }

            return performedChanges;
        }

        /// <summary>
        /// Upgrades version 1 to 2 by copying only the ROOT phase, using each entry's CatCode as
        /// its new ID; other phases are dropped, and the method always reports a change.
        /// </summary>
        private static bool ConvertOldPLFilterVersion1 (PLFilterDoc plFilterDoc,  out PLFilterDoc newPLFilterDoc)
        {
            newPLFilterDoc = new PLFilterDoc ();
            newPLFilterDoc.Name = plFilterDoc.Name;
            newPLFilterDoc.IsSystem = plFilterDoc.IsSystem;
            newPLFilterDoc.Version = 2;

            var newPhaseDoc = new PLFilterPhaseDoc ();
            newPhaseDoc.ID = "ROOT";
            newPhaseDoc.Desc = "Root";
            newPLFilterDoc.Add (newPhaseDoc);

            if (plFilterDoc.Get ("ROOT", out PLFilterPhaseDoc itemRootFilterDoc))
            {
                if (itemRootFilterDoc.GetFirst (out PLFilterItemDoc itemFilterDoc))
                {
                    do
                    {
                        var pLFilterItemDoc = new PLFilterItemDoc ();
                        pLFilterItemDoc.ID = itemFilterDoc.CatCode;
                        pLFilterItemDoc.CatCode = itemFilterDoc.CatCode;
                        newPhaseDoc.Add (pLFilterItemDoc);

                    } while (itemRootFilterDoc.GetNext (ref itemFilterDoc));
                }
            }

            return true;
        }
    }
}
