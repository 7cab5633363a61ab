/*
 * Keeps the price list's named exceptions and exception item lists consistent, filters its items
 * against a filter document, and builds cached palette documents for tree views. Sales taxes in
 * each jurisdiction refer to exceptions by name, and the exceptions inside those sales taxes refer
 * to exception item lists by name, so remove and rename walk every jurisdiction to update those
 * names. Filtering first upgrades version 0 and 1 filters to version 2 and hands the converted
 * filter to a caller callback whose continuation runs FinishFilter. FinishFilter removes items,
 * prunes categories and components, and clears _paletteDocs, which GetPaletteData rebuilds per
 * item type on demand.
 */
using System;
using Core.Sys;
using Core.Interface.ITables;
using Core.Data;
using System.Threading;
using System.Collections.Generic;
using Sketch.Interface;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;
using SalesTaxesDoc = Ixrerio.Data.PLDoc.SalesTaxesDoc;
using ExceptionsListDoc = Ixrerio.Data.PLDoc.ExceptionsListDoc;
using ExceptionItemsListDoc = Ixrerio.Data.PLDoc.ExceptionItemsListDoc;

namespace Ixrerio.Busi.PL
{
    /// <summary>
    /// Price List - code for accessing the PL
    /// </summary>
    public partial class PriceList : IPriceList
    {
        // ManualReventEvent for PriceList Loading
        private ManualResetEvent _mre = new ManualResetEvent(true); // local flag is true(not blocked)
        private object _lockLabCmpPricesForAdd = new object();
        #region Exceptions

        /// <summary>
        /// Removes an exception and clears any references to it.
        /// </summary>
        /// <param name="doc">Exception document to remove.</param>
        public void RemoveExceptions(ExceptionsDoc doc)
        {
            ExceptionsListDoc list;
            JurisdictionsDoc jurisdictions;
            string name;

            list = _plDoc.Jurisdictions.ExceptionsList;
            // The name is read before RawRemove so it can still be matched against sales tax
            // references afterwards; sales taxes refer to an exception through ExceptionsName.
            name = doc.Name;
            list.RawRemove(doc);

            jurisdictions = _plDoc.Jurisdictions;

            // Every sales tax in every jurisdiction that named the removed exception is unlinked:
            // the object reference becomes null and the name becomes an empty string.
            foreach (JurisdictionDoc jurisdiction in jurisdictions)
            {
                SalesTaxesDoc salesTaxes = jurisdiction.SalesTaxes;

                foreach (SalesTaxDoc salesTax in salesTaxes)
                {
                    if (salesTax.ExceptionsName == name)
                    {
                        salesTax.Exceptions = null;
                        salesTax.ExceptionsName = "";
                    }
                }
            }
        }

        /// <summary>
        /// Makes a duplicate of an exception.
        /// </summary>
        /// <param name="itemList">The exception to duplicate.</param>
        /// <returns>The newly duplicated exception.</returns>
        public ExceptionsDoc DuplicateExceptions(ExceptionsDoc itemList)
        {
            ExceptionsListDoc list;
            string name;
            ExceptionsDoc doc;

            list = _plDoc.Jurisdictions.ExceptionsList;
            name = itemList.Name;

            // GetNextAvailExceptionName derives a name from the source name that is not yet used
            // in the list, so the copy can be added without clashing with the original.
            name = list.GetNextAvailExceptionName(name);

            // The copy constructor builds the new document from the source; the source stays in
            // the list unchanged, and only the copy is renamed and added.
            doc = new ExceptionsDoc(itemList);
            doc.Name = name;
            list.Add(doc);

            return doc;
        }

        /// <summary>
        /// Sets the name of an exception.
        /// </summary>
        /// <param name="itemList">The exception to modify.</param>
        /// <param name="name">The name to use.</param>
        public void SetExceptionsName(ExceptionsDoc itemList, string name)
        {
            ExceptionsListDoc list;
            ExceptionsDoc doc;
            string curName;
            JurisdictionsDoc jurisdictions;
            
            curName = itemList.Name;
            
            // Renaming to the current name is a no-op, which also keeps the duplicate check below
            // from rejecting the name as taken by the document itself.
            if (curName == name)
                return;
            
            list = _plDoc.Jurisdictions.ExceptionsList;
            
            // A taken name is refused. The loop keeps applying IncrementCode to the requested name
            // until the list has no entry with it, and that free name goes into the
            // DuplicateException along with the current and requested names so the caller can
            // offer it. Nothing is renamed in this case.
            if (list.Get(name, out doc))
            {
                string testName = name;

                do
                {
                    SysString.IncrementCode(ref testName, 40);

                } while (list.Get(testName, out doc));

                throw new DuplicateException(curName, name, testName, DuplicateException.DuplicateType.Exception);
            }

            // References are renamed before itemList itself: each sales tax whose ExceptionsName
            // equals the old name gets the new name, and so does the Name of its linked Exceptions
            // document.
            jurisdictions = _cache.PLDoc.Jurisdictions;

            foreach (JurisdictionDoc jurisdiction in jurisdictions)
            {
                SalesTaxesDoc salesTaxes = jurisdiction.SalesTaxes;

                foreach (SalesTaxDoc salesTax in salesTaxes)
                {
                    if (salesTax.ExceptionsName == curName)
                    {
                        salesTax.ExceptionsName = name;
                        salesTax.Exceptions.Name = name;
                    }
                }
            }

            itemList.Name = name;
        }

        /// <summary>
        /// Determines if an exception is in use.
        /// </summary>
        /// <param name="itemList">Exception to check.</param>
        /// <returns>True if the exception is in use.</returns>
        public bool IsExceptionInUse(ExceptionsDoc itemList)
        {
            String curName;
            JurisdictionsDoc jurisdictions;

            // Use is decided by name only: the first sales tax in any jurisdiction whose
            // ExceptionsName matches returns true; with no jurisdictions or no match the result is
            // false.
            curName = itemList.Name;

            jurisdictions = _plDoc.Jurisdictions;

            foreach (JurisdictionDoc jurisdiction in jurisdictions)
            {
                SalesTaxesDoc salesTaxes = jurisdiction.SalesTaxes;

                foreach (SalesTaxDoc salesTax in salesTaxes)
                {
                    if (salesTax.ExceptionsName == curName)
                        return true;
                }
            }

            return false;
        }

        #endregion

        #region ExceptionItems

        /// <summary>
        /// Looks up an exception item list by name and removes it through the overload below; an
        /// unknown name does nothing.
        /// </summary>
        public void RemoveExceptionItems(string name)
        {
            ExceptionItemsListDoc list;
            ExceptionItemsDoc doc;

            list = _plDoc.Jurisdictions.ExceptionItemsList;

            if (list.Get(name, out doc))
                RemoveExceptionItems(doc);
        }

        /// <summary>
        /// Removes an exception item and clears references to it.
        /// </summary>
        /// <param name="doc">Exception item to remove.</param>
        public void RemoveExceptionItems(ExceptionItemsDoc doc)
        {
            ExceptionItemsListDoc list;
            JurisdictionsDoc jurisdictions;
            string name;

            list = _plDoc.Jurisdictions.ExceptionItemsList;
            // The name is kept before removal so references can still be found afterwards.
            // Exception item lists are referenced one level deeper than exceptions, from each
            // ExceptionDoc inside a sales tax's Exceptions collection.
            name = doc.Name;
            list.RawRemove(doc);

            jurisdictions = _plDoc.Jurisdictions;

            foreach (JurisdictionDoc jurisdiction in jurisdictions)
            {
                SalesTaxesDoc salesTaxes = jurisdiction.SalesTaxes;

                foreach (SalesTaxDoc salesTax in salesTaxes)
                {
                    // Each matching ExceptionDoc loses both its ExceptionItems link and its
                    // ExceptionName, which becomes an empty string.
                    foreach (ExceptionDoc exception in salesTax.Exceptions)
                    {
                        if (exception.ExceptionName == name)
                        {
                            exception.ExceptionItems = null;
                            exception.ExceptionName = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes a duplicate of an exception item.
        /// </summary>
        /// <param name="itemList">The exception item to duplicate.</param>
        /// <returns>The newly duplicated exception item.</returns>
        public ExceptionItemsDoc DuplicateExceptionItems(ExceptionItemsDoc itemList)
        {
            ExceptionItemsListDoc list;
            string name;
            ExceptionItemsDoc doc = null;

            list = _plDoc.Jurisdictions.ExceptionItemsList;
            name = itemList.Name;

            // The new name comes from the exception item list's GetNextAvailExceptionName, so the
            // copy gets a name that is unused in that list.
            name = list.GetNextAvailExceptionName(name);

            doc = new ExceptionItemsDoc(itemList);
            doc.Name = name;
            list.Add(doc);

            return doc;
        }

        /// <summary>
        /// Sets the name of an exception item.
        /// </summary>
        /// <param name="itemList">The exception item to modify.</param>
        /// <param name="name">The name to use.</param>
        public void SetExceptionItemsName(ExceptionItemsDoc itemList, String name)
        {
            ExceptionItemsListDoc list;
            ExceptionItemsDoc doc;
            string curName;
            JurisdictionsDoc jurisdictions;

            curName = itemList.Name;

            // Same early return as SetExceptionsName: an unchanged name skips both the duplicate
            // check and the reference walk.
            if (curName == name)
                return;

            list = _plDoc.Jurisdictions.ExceptionItemsList;

            // On a clash the next free name is found by repeated IncrementCode calls and reported
            // through a DuplicateException of type ExceptionItem; the rename does not happen.
            if (list.Get(name, out doc))
            {
                string testName = name;

                do
                {
                    SysString.IncrementCode(ref testName, 40);

                } while (list.Get(testName, out doc));

                throw new DuplicateException(curName, name, testName, DuplicateException.DuplicateType.ExceptionItem);
            }

            jurisdictions = _cache.PLDoc.Jurisdictions;

            foreach (JurisdictionDoc jurisdiction in jurisdictions)
            {
                SalesTaxesDoc salesTaxes = jurisdiction.SalesTaxes;

                foreach (SalesTaxDoc salesTax in salesTaxes)
                {
                    // Every ExceptionDoc naming the old list is switched to the new name and has
                    // its ExceptionItems link set to null; itemList is renamed last.
                    foreach (ExceptionDoc exception in salesTax.Exceptions)
                    {
                        if (exception.ExceptionName == curName)
                        {
                            exception.ExceptionName = name;
                            exception.ExceptionItems = null;
                        }
                    }
                }
            }

            itemList.Name = name;
        }

        /// <summary>
        /// Determines if an exception item is in use.
        /// </summary>
        /// <param name="itemList">Exception item to check.</param>
        /// <returns>True if the exception item is in use.</returns>
        public bool IsExceptionItemsInUse(ExceptionItemsDoc itemList)
        {
            String curName;

            JurisdictionsDoc jurisdictions;

            curName = itemList.Name;

            jurisdictions = _plDoc.Jurisdictions;

            // Scans the ExceptionDoc entries of every sales tax in every jurisdiction and returns
            // true at the first one whose ExceptionName equals the list's name.
            foreach (JurisdictionDoc jurisdiction in jurisdictions)
            {
                SalesTaxesDoc salesTaxes = jurisdiction.SalesTaxes;

                foreach (SalesTaxDoc salesTax in salesTaxes)
                {
                    foreach (ExceptionDoc exception in salesTax.Exceptions)
                    {
                        if (exception.ExceptionName == curName)
                            return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region FilterPriceList

        [MethodCertified(Review = MethodReview.Revise007)]
        public void FilterPricelist(SysDictionary<string> linksList, PLFilterDoc plFilterDoc, UpdatePLFilterFunc updatePLFilterFunc)
        {
            
            // Adapts the synchronous callback to the asynchronous signature. The wrapper calls the
            // caller's function, if any, with the converted filter and then runs the continuation
            // at once. The filtering that FilterPricelistAsync places in that continuation
            // therefore runs within this call, before FilterPricelist returns.
            UpdatePLFilterAsyncFunc updatePLFilterAsyncFunc = delegate(PLFilterDoc doc, Action onComplete)
            {
                UpdatePLFilterFunc updatePLFilterFuncSync = updatePLFilterFunc;

                if (updatePLFilterFuncSync != null)
                {
                    updatePLFilterFunc(doc);
                }

                Action onCompleteFunc = onComplete;

                if (onCompleteFunc != null)
                {
                    onCompleteFunc();
                }
            };

            this.FilterPricelistAsync(linksList, plFilterDoc, updatePLFilterAsyncFunc, null);
        }

        public void FilterPricelistAsync(SysDictionary<string> linksList, PLFilterDoc plFilterDoc, UpdatePLFilterAsyncFunc updatePLFilterFunc, Action onComplete)
        {
            PLFilterDoc convertedPLFilterDoc;

            // A null filter or a version 2 filter goes straight to FinishFilter. Versions other
            // than 0, 1 and 2 also fall through the switch and are applied as they stand.
            if ((plFilterDoc != null) && (plFilterDoc.Version != 2))
            {
                switch (plFilterDoc.Version)
                {
                    case 0:
                        {
                            // Version 0 is upgraded in two steps, 0 to 1 and then 1 to 2, and the
                            // caller receives only the final version 2 document to store.
                            if (ConvertOldPLFilterVersion0(plFilterDoc, out convertedPLFilterDoc))
                            {
                                plFilterDoc = convertedPLFilterDoc;

                                if (ConvertOldPLFilterVersion1(plFilterDoc, out convertedPLFilterDoc))
                                {
                                    plFilterDoc = convertedPLFilterDoc;

                                    // Filtering for an upgraded filter runs only inside this
                                    // callback, after the caller has stored the converted filter;
                                    // with a null callback, or when the version 1 step returns
                                    // false, nothing is filtered and onComplete is never called.
                                    if (updatePLFilterFunc != null)
                                    {
                                        // We have to notify why to cache for the conversion
                                        updatePLFilterFunc(convertedPLFilterDoc, delegate { FinishFilter(linksList, plFilterDoc, onComplete); });
                                    }
                                }

                                return;
                            }

                            // A version 0 filter whose conversion finds no item is filtered as it
                            // stands below, so onComplete is still called.
                            break;
                        }

                    case 1:
                        {
                            // ConvertOldPLFilterVersion1 returns true in every case, so a version
                            // 1 filter always takes this branch and is filtered only when
                            // updatePLFilterFunc is given, through its continuation.
                            if (ConvertOldPLFilterVersion1(plFilterDoc, out convertedPLFilterDoc))
                            {
                                plFilterDoc = convertedPLFilterDoc;

                                if (updatePLFilterFunc != null)
                                {
                                    // We have to notify why to cache for the conversion
                                    updatePLFilterFunc(convertedPLFilterDoc, delegate { FinishFilter(linksList, plFilterDoc, onComplete); });
                                }
                            }

                            return;
                        }
                }
            }

            FinishFilter(linksList, plFilterDoc, onComplete);
        }

        /// <summary>
        /// Applies the filter to the loaded price list. An item passes the key test when the
        /// filter's ROOT phase lists its key, or when there is no filter. It then needs a material
        /// assembly in its "+" activity chain whose component passes the content test. Items that
        /// fail are removed, unused categories and components are pruned, the palette cache is
        /// dropped and onComplete runs.
        /// </summary>
        private void FinishFilter(SysDictionary<string> linksList, PLFilterDoc plFilterDoc, Action onComplete)
        {
            PLFilterItemDoc doc = null;
            bool changed = false;
            PLFilterPhaseDoc plFilterPhaseDoc = null;

            // Maps each material component ID to the strings from GetContentsFlag, built once so
            // the per-assembly check below is a dictionary lookup.
            Dictionary<int, string[]> compCodes = new Dictionary<int, string[]>();

            MaterialComponentDoc matDoc;

            if (_plDoc.Components.MaterialComponents.GetFirst(out matDoc))
            {
                do
                {
                    compCodes.Add(matDoc.ID, matDoc.GetContentsFlag());
                }
                while (_plDoc.Components.MaterialComponents.GetNext(ref matDoc));
            }

            if (plFilterDoc != null)
            {
                // Only the ROOT phase is consulted; any other phases the filter holds are ignored
                // here.
                plFilterDoc.Get("ROOT", out plFilterPhaseDoc);
            }

            List<string> allItems = _cache.GetCompleteItemList();

            for (int i = 0; i < allItems.Count; i++)
            {
                String key = allItems[i];

                ItemDoc item = _cache.GetItemFromKey(key);
                if (item != null)
                {
                    bool visible = false;

                    if (plFilterPhaseDoc != null)
                    {
                        if (plFilterPhaseDoc.Get(key, out doc))
                        {
                            visible = true;
                        }
                    }
                    else
                    {
                        visible = true;
                    }

                    ItemActivityDoc activity;

                    // The material test starts at the item's "+" activity and moves on to later
                    // activities with GetNext until one assembly passes; an item without a "+"
                    // activity keeps the result of the key test.
                    if (visible && item.Get("+", out activity))
                    {
                        bool shown = false;
                        do
                        {
                            Int32 index = 0;

                            AssemblyContents ac;

                            // Each assembly resets visible to false and sets it again only if its
                            // component passes. visible therefore ends as the result of the last
                            // assembly examined, or as the key test result if no assembly was
                            // examined.
                            while (GetNthMaterialAssemblyRaw(activity, index++, out ac)) // GetNth is slow!
                            {
                                visible = false;

                                int compID = ComponentDoc.GetIDFromStrippedStringID(ac.component);

                                // A component ID missing from compCodes makes this indexer throw
                                // KeyNotFoundException.
                                string[] contents = compCodes[compID];

                                // Content test: an empty flag array, or a first entry of "1" or
                                // "", passes outright. Otherwise the component passes when any of
                                // its entries is in linksList, and it fails when linksList is
                                // null. Example: contents {"3","7"} with linksList holding "7"
                                // passes on the second entry.
                                if (contents.Length == 0)
                                {
                                    visible = true;
                                }
                                else if (contents[0] == "1" || contents[0].Length == 0)
                                {
                                    visible = true;
                                }
                                else if (linksList != null)
                                {
                                    foreach (string s in contents)
                                    {
                                        if (linksList.Contains(s))
                                        {
                                            visible = true;
                                            break;
                                        }
                                    }
                                }

                                shown = visible;
                                if (visible == true)
                                    break;
                            }

                        } while (!shown && item.GetNext(ref activity));
                    }

                    if (visible == false)
                    {
                        // Removal goes through the item's parent ItemsDoc; see RemoveItemFromKey
                        // for the cases that are skipped.
                        RemoveItemFromKey(key);

                        changed = true;
                    }
                }
            }

            // Categories and components are cleaned up only if at least one item was removed.
            if (changed)
            {
                RemoveUnusedCategories();
                RemoveUnusedComponentsAndSupportingEvents(true, true);
            }

            // Dropping the palette cache forces GetPaletteData to rebuild from the filtered list
            // on its next call.
            _paletteDocs = null;

            if (onComplete != null)
                onComplete();
        }

        /// <summary>
        /// Resolves the key through the cache and removes the item from its parent collection; a
        /// null item, or one without parent items, is skipped without error.
        /// </summary>
        internal void RemoveItemFromKey(string key)
        {
            ItemDoc doc;
            doc = _cache.GetItemFromKey(key);

            ItemsDoc list;

            if (doc != null && doc.GetParentItems(out list))
            {
                RemoveItemFromItems(list, doc);
            }
        }

        /// <summary>
        /// Builds a version 1 filter holding one ROOT phase that lists the items to keep. For each
        /// price list item it picks one activity, preferring "+", then "R", then "-", and skips
        /// items with none of these. It then builds a padded phase key. An item stays out of the
        /// new list when the old filter has a phase with that activity's ID that is ShowNone or
        /// contains the key; every other item is added. The result is true if any key resolved to
        /// an item.
        /// </summary>
        private bool ConvertOldPLFilterVersion0(PLFilterDoc plFilterDoc, out PLFilterDoc newPLFilterDoc)
        {
            bool returnValue = false;

            newPLFilterDoc = new PLFilterDoc();
            newPLFilterDoc.Name = plFilterDoc.Name;
            newPLFilterDoc.Version = 1;
            newPLFilterDoc.IsSystem = plFilterDoc.IsSystem;

            PLFilterPhaseDoc pLFilterPhaseDoc = new PLFilterPhaseDoc();
            pLFilterPhaseDoc.ID = "ROOT";
            pLFilterPhaseDoc.Desc = "Root";

            newPLFilterDoc.Add(pLFilterPhaseDoc);

            List<string> allItems = GetCompleteItemList();

            PLFilterItemDoc doc = null;

            for (int i = 0; i < allItems.Count; i++)
            {
                String key = allItems[i];

                String cat;
                String sel;

                Core.Data.Item.ExtractCodePieces(key, out cat, out sel);

                ItemDoc item;

                if (GetItem(cat, sel, out item))
                {
                    returnValue = true;

                    ItemActivityDoc activity;
                    ItemActivityDoc addActivity;
                    ItemActivityDoc removeActivity;
                    ItemActivityDoc remoldActivity;

                    bool includesAdd;
                    bool includesRemove;
                    bool includesRemold;

                    includesAdd = item.Get("+", out addActivity);
                    includesRemold = item.Get("R", out remoldActivity);
                    includesRemove = item.Get("-", out removeActivity);

                    if (includesAdd)
                    {
                        activity = addActivity;
                    }
                    else if (includesRemold)
                    {
                        activity = remoldActivity;
                    }
                    else if (includesRemove)
                    {
                        activity = removeActivity;
                    }
                    else
                    {
                        continue;
                    }

                    int phaseID = activity.PhaseID;

                    // Example of the padded key: phase 12, category "AB" and selector "001" give
                    // "12" padded to four characters, then "AB" padded to eight, then "001" padded
                    // to fourteen, i.e. "12  AB  001   ". PadRight never shortens, so longer parts
                    // shift the rest.
                    string phaseIDStr = phaseID.ToString() as string;
                    phaseIDStr = phaseIDStr.PadRight(4, ' ');
                    phaseIDStr += cat;
                    phaseIDStr = phaseIDStr.PadRight(8, ' ');
                    phaseIDStr += sel;
                    phaseIDStr = phaseIDStr.PadRight(14, ' ');

                    PLFilterPhaseDoc plFilterPhaseDoc2;
                    if (plFilterDoc.Get(phaseID.ToString(), out plFilterPhaseDoc2) &&
                        (plFilterPhaseDoc2.ShowNone || plFilterPhaseDoc2.Get(phaseIDStr, out doc)) )
                    {
                        continue;
                    }

                    PLFilterItemDoc plFilterItemDoc = new PLFilterItemDoc();

                    // Both ID and CatCode are built from the item's own Category and Selector, not
                    // from the key split above.
                    string id = Core.Data.Item.BuildCode(item.Category, item.Selector);

                    plFilterItemDoc.ID = id;
                    plFilterItemDoc.CatCode = Core.Data.Item.BuildCode(item.Category, item.Selector);
                    
                    pLFilterPhaseDoc.Add(plFilterItemDoc);
                }

                if (returnValue)
                {
                    newPLFilterDoc.Version = 1;
                }
            }

            return returnValue;
        }

       /// <summary>
       /// Builds a version 2 filter by copying each item of the old ROOT phase into a new ROOT
       /// phase, with its ID set to the old CatCode. Phases other than ROOT are dropped. The result
       /// is true whether or not a ROOT phase or any item was found, so a filter without ROOT
       /// converts to an empty one.
       /// </summary>
       private static bool ConvertOldPLFilterVersion1(PLFilterDoc plFilterDoc, out PLFilterDoc newPLFilterDoc)
        {
            newPLFilterDoc = new PLFilterDoc();
            newPLFilterDoc.Name = plFilterDoc.Name;
            newPLFilterDoc.IsSystem = plFilterDoc.IsSystem;
            newPLFilterDoc.Version = 2;

            PLFilterPhaseDoc pLFilterPhaseDoc = new PLFilterPhaseDoc();
            pLFilterPhaseDoc.ID = "ROOT";
            pLFilterPhaseDoc.Desc = "Root";

            newPLFilterDoc.Add(pLFilterPhaseDoc);

            PLFilterPhaseDoc plFilterPhaseDoc;
            PLFilterItemDoc doc;

            if (plFilterDoc.Get("ROOT", out plFilterPhaseDoc) && plFilterPhaseDoc.GetFirst(out doc))
            {
                do
                {
                    PLFilterItemDoc plFilterItemDoc = new PLFilterItemDoc();

                    plFilterItemDoc.ID = doc.CatCode;
                    plFilterItemDoc.CatCode = doc.CatCode;
                    pLFilterPhaseDoc.Add(plFilterItemDoc);

                } while (plFilterPhaseDoc.GetNext(ref doc));
            }

            return true;
        }
        #endregion
        
        #region FillPriceListControl
        /// <summary>
        /// Shortcut for the price list item palette, with tam false.
        /// </summary>
        public PaletteDoc GetPaletteData(bool byCategory, Dictionary<Int32, PhaseItem> phaseHash)
        {
           return GetPaletteData(byCategory, phaseHash, PaletteItemDoc.ItemTypeEnum.PLItem, false);
        }

        /// <summary>
        /// Creates a structured document for filling a tree view with the price list.
        /// </summary>
        /// <param name="byCategory">If the doc is structured by category.</param>
        /// <param name="phaseHash">Allows the phases to displayed using something other than id numbers.</param>
        /// <returns>Structured doc for filling a tree view.</returns>
        public PaletteDoc GetPaletteData(bool byCategory, Dictionary<Int32, PhaseItem> phaseHash, PaletteItemDoc.ItemTypeEnum itemType, bool tam)
        {
            // Palette documents are cached per item type in _paletteDocs; the cache is created
            // lazily here and cleared by FinishFilter.
            if (_paletteDocs == null)
            {
                _paletteDocs = new SysSortedList<PaletteItemDoc.ItemTypeEnum, PaletteDoc>();
            }

            // A cached document built with the other byCategory setting is discarded. phaseHash
            // and tam are not part of this test, so a cached document is returned even when they
            // differ from the call that built it.
            if (_paletteDocs.ContainsKey(itemType) && _paletteDocs[itemType] != null)
            {
                if (byCategory != _paletteDocs[itemType].IsCategory)
                {
                    _paletteDocs[itemType] = null;
                }
            }

            PaletteDoc doc;

            if (!_paletteDocs.TryGetValue(itemType, out doc) || doc == null)
            {
                doc = new PaletteDoc();
                doc.IsCategory = byCategory;

                switch (itemType)
                {
                    // PLItem and Lump both fill the document from the full price list item list,
                    // and in both cases the entries are added with ItemType PLItem.
                    case PaletteItemDoc.ItemTypeEnum.PLItem:
                    case PaletteItemDoc.ItemTypeEnum.Lump:
                      List<string> allItems = _cache.GetCompleteItemList();

                      for (int i = 0; i < allItems.Count; i++)
                      {
                          String key = allItems[i];

                          AddItemToPaletteDoc(doc, key, _cache.GetItemFromKey(key), byCategory, phaseHash);
                      }
                      break;

                    // Component types walk the matching component collection of the price list
                    // document and add each entry under its category; tam is passed on and used
                    // only for labor and equipment.
                    case PaletteItemDoc.ItemTypeEnum.MaterialComp:
                        MaterialComponentDoc matDoc;
                        if (_plDoc.Components.MaterialComponents.GetFirst(out matDoc))
                        {
                          do
                          {
                              AddItemToPaletteDoc(doc, itemType, matDoc, tam);
                          }
                          while (_plDoc.Components.MaterialComponents.GetNext(ref matDoc));
                        }
                        break;

                    case PaletteItemDoc.ItemTypeEnum.LaborComp:
                        LaborComponentDoc labDoc;
                        if (_plDoc.Components.LaborComponents.GetFirst(out labDoc))
                        {
                        do
                        {
                          AddItemToPaletteDoc(doc, itemType, labDoc, tam);
                        }
                        while (_plDoc.Components.LaborComponents.GetNext(ref labDoc));
                        }
                        break;

                    case PaletteItemDoc.ItemTypeEnum.EquipmentComp:
                        EquipmentComponentDoc equDoc;
                        if (_plDoc.Components.EquipmentComponents.GetFirst(out equDoc))
                        {
                        do 
                        {
                            AddItemToPaletteDoc(doc, itemType, equDoc, tam);
                        }
                        while (_plDoc.Components.EquipmentComponents.GetNext(ref equDoc));
                        }

                        break;
                }

                // Any other itemType leaves the new document empty, and that empty document is
                // still cached under its type.
                _paletteDocs[itemType] = doc;
            }

            return doc;
        }

        /// <summary>
        /// Adds a component to the palette doc under its category.
        /// </summary>
        /// <param name="paletteDoc">Palette doc to fill.</param>
        /// <param name="itemType">Kind of component.</param>
        /// <param name="cmpDoc">Component to add.</param>
        /// <param name="tam">If components may keep a category other than the default one.</param>
        private void AddItemToPaletteDoc(PaletteDoc paletteDoc, PaletteItemDoc.ItemTypeEnum itemType, ComponentDoc cmpDoc, bool tam)
        {
            // Components always go under a single root code: the first existing ZENLELIX code
            // entry is reused, and otherwise a ROOT entry is created.
            Core.Data.ZENLELIXCodeDoc rootDoc;

            if (!paletteDoc.ZENLELIXCodes.GetFirst(out rootDoc))
            {
                rootDoc = new Core.Data.ZENLELIXCodeDoc();
                rootDoc.ID = "ROOT";
                paletteDoc.ZENLELIXCodes.Add(rootDoc);
            }

            // The component code is split into category and selector. When the selector is empty
            // or the price list does not know the category, the component falls back to the
            // division's default category, with the whole code as its selector. Labor and
            // equipment also fall back when tam is false and the category differs from the
            // default, so without tam they all sit under the default category.
            string defCat = Core.Data.DivType.GetDefCatForCmpItems(cmpDoc.Div);
            string cat;
            string sel;

            Core.Data.Item.ExtractCodePieces(cmpDoc.Code, out cat, out sel);

            Ixrerio.Data.PLDoc.CategoryDoc categoryDoc;

            switch (itemType)
            {
                case PaletteItemDoc.ItemTypeEnum.LaborComp:
                case PaletteItemDoc.ItemTypeEnum.EquipmentComp:
                    if (String.IsNullOrEmpty(sel) || !_plDoc.Categories.Get(cat, out categoryDoc) || (!tam && cat != defCat))
                    {
                        cat = defCat;
                        sel = cmpDoc.Code;
                    }
                    break;

                case PaletteItemDoc.ItemTypeEnum.MaterialComp:
                    if (String.IsNullOrEmpty(sel) || !_plDoc.Categories.Get(cat, out categoryDoc))
                    {
                        cat = defCat;
                        sel = cmpDoc.Code;
                    }
                    break;
            }

            Core.Data.PhaseDoc phaseDoc;

            // One phase node per category is created on first use; its description is the
            // category's Desc, or an empty string when the category is not found.
            if (!rootDoc.Phases.Get(cat, out phaseDoc))
            {
                string desc = String.Empty;

                if (_plDoc.Categories.Get(cat, out categoryDoc))
                    desc = categoryDoc.Desc;

                phaseDoc = new Core.Data.PhaseDoc();
                phaseDoc.ID = cat;
                phaseDoc.Desc = desc;
                rootDoc.Phases.Add(phaseDoc);
            }

            // Components are always listed with activity "+" and no remove option; ID and CompCode
            // both carry the component code.
            PaletteItemDoc paletteItemDoc = new PaletteItemDoc();
            paletteItemDoc.ID = cmpDoc.Code;
            paletteItemDoc.Category = cat;
            paletteItemDoc.Selector = sel;
            paletteItemDoc.Activity = "+";
            paletteItemDoc.Desc = cmpDoc.Desc;
            paletteItemDoc.HasRemove = false;
            paletteItemDoc.SketchGroup = 9501;
            paletteItemDoc.CompCode = cmpDoc.Code;
            paletteItemDoc.ItemType = itemType;

            phaseDoc.PaletteItems.Add(paletteItemDoc);
        }

        /// <summary>
        /// Adds a price list item to the palette doc, by category or by phase.
        /// </summary>
        /// <param name="paletteDoc">Palette doc to fill.</param>
        /// <param name="key">Key of the item.</param>
        /// <param name="itemDoc">Item to add.</param>
        /// <param name="byCategory">If the doc is structured by category.</param>
        /// <param name="phaseHash">Allows the phases to displayed using something other than id numbers.</param>
        [MethodCertified(Review = MethodReview.Revise007)]
        private void AddItemToPaletteDoc(PaletteDoc paletteDoc, string key, ItemDoc itemDoc, bool byCategory, Dictionary<Int32, PhaseItem> phaseHash)
        {
            // Items with no activities are skipped. The first activity supplies the displayed
            // activity and phase, and hasRemove is true when that activity is "-" or when the item
            // has a "-" activity anywhere.
            if (itemDoc == null)
                return;

            string id;
            string act;
            string cat;
            string sel;
            ItemActivityDoc activity;

            if (!itemDoc.GetFirst(out activity))
                return;

            act = activity.Act;

            bool hasRemove;
            ItemActivityDoc removeActivity;

            if (act == "-")
            {
                hasRemove = true;
            }
            else
            {
                hasRemove = itemDoc.Get("-", out removeActivity);
            }

            Core.Data.PhaseDoc phaseDoc;

            // By phase, nodes are grouped by ZENLELIX code and then by phase ID. The item ID is
            // the phase ID padded to four characters followed by the key, e.g. phase 7 and key
            // "ABC" give "7   ABC".
            if (!byCategory)
            {
                int phaseID = activity.PhaseID;
                string zenlelixCode;
                string desc;
                Core.Data.ZENLELIXCodeDoc zenlelixCodeDoc;

                id = phaseID.ToString();
                id = id.PadRight(4, ' ');
                id += key;

                // Without phaseHash, the key's category becomes the grouping code and its selector
                // becomes the phase description, and only the item that creates the phase sets it.
                // With phaseHash, items whose phase ID is absent from it are left out of the
                // palette.
                if (phaseHash == null)
                {
                    Core.Data.Item.ExtractCodePieces(key, out cat, out sel);
                    zenlelixCode = cat;
                    desc = sel;
                }
                else
                {
                    if (!phaseHash.ContainsKey(phaseID))
                        return;

                    desc = phaseHash[phaseID].Desc;
                    // phaseHash descriptions are expected to have a two-character ZENLELIX code, one
                    // separator character, and then the text. Shorter descriptions make Substring
                    // throw.
                    zenlelixCode = desc.Substring(0, 2);
                    desc = desc.Substring(3);
                }

                if (!paletteDoc.ZENLELIXCodes.Get(zenlelixCode, out zenlelixCodeDoc))
                {
                    zenlelixCodeDoc = new Core.Data.ZENLELIXCodeDoc();
                    zenlelixCodeDoc.ID = zenlelixCode;
                    paletteDoc.ZENLELIXCodes.Add(zenlelixCodeDoc);
                }

                if (!zenlelixCodeDoc.Phases.Get(phaseID.ToString(), out phaseDoc))
                {
                    phaseDoc = new Core.Data.PhaseDoc();
                    phaseDoc.ID = phaseID.ToString();
                    phaseDoc.Desc = desc;
                    zenlelixCodeDoc.Phases.Add(phaseDoc);
                }

                // A remove activity is flagged on the grouping code here and on the phase below,
                // so a parent node shows it when any child has one.
                if (hasRemove)
                    zenlelixCodeDoc.HasRemove = true;

                // In phase mode the category and selector come from the item document; in category
                // mode they come from the key.
                cat = itemDoc.Category;
                sel = itemDoc.Selector;
            }
            else
            {
                // By category, everything sits under one root code with a phase node per category,
                // as in the component overload, and the key itself is the item ID.
                Core.Data.ZENLELIXCodeDoc rootDoc;

                Core.Data.Item.ExtractCodePieces(key, out cat, out sel);
                id = key;

                if (!paletteDoc.ZENLELIXCodes.GetFirst(out rootDoc))
                {
                    rootDoc = new Core.Data.ZENLELIXCodeDoc();
                    rootDoc.ID = "ROOT";
                    paletteDoc.ZENLELIXCodes.Add(rootDoc);
                }

                if (!rootDoc.Phases.Get(cat, out phaseDoc))
                {
                    string desc = String.Empty;
                    Ixrerio.Data.PLDoc.CategoryDoc categoryDoc;

                    if (_plDoc.Categories.Get(cat, out categoryDoc))
                        desc = categoryDoc.Desc;

                    phaseDoc = new Core.Data.PhaseDoc();
                    phaseDoc.ID = cat;
                    phaseDoc.Desc = desc;
                    rootDoc.Phases.Add(phaseDoc);
                }
            }

            if (hasRemove)
                phaseDoc.HasRemove = true;

            PaletteItemDoc paletteItemDoc = new PaletteItemDoc();
            paletteItemDoc.ID = id;
            paletteItemDoc.Category = cat;
            paletteItemDoc.Selector = sel;
            paletteItemDoc.Activity = act;
            paletteItemDoc.Desc = itemDoc.Description;
            paletteItemDoc.HasRemove = hasRemove;
            paletteItemDoc.SketchGroup = itemDoc.SketchGroup;
            paletteItemDoc.ItemType = PaletteItemDoc.ItemTypeEnum.PLItem;

            phaseDoc.PaletteItems.Add(paletteItemDoc);
        }

        public PriceList()
        {
        }

        /// <summary>
        /// Wraps GetLatestPriceListAsync. The returned value is whatever the callback stored before
        /// the async call returned, and it stays null if the callback had not run by then.
        /// </summary>
        public static PriceList GetLatestPriceList(IXm8State xm8State)
        {
            PriceList value = null;

            GetLatestPriceListAsync(xm8State, delegate(PriceList valueAsync)
            {
                value = valueAsync;
            });

            return value;
        }

        /// <summary>
        /// Blocks while _mre is reset, then starts a background thread running CategorizeItems if
        /// _categorizedPlItems is still null; the categorisation result is not awaited here.
        /// </summary>
        public void LoadPLItemsTagsCache()
        {
            _mre.WaitOne(); // wait until its updated by other thread(true)        
            if (_categorizedPlItems == null)
            {
                CoreThread.Start("LoadingItems Thread", new ThreadStart(CategorizeItems));
            }
        }
        #endregion
    }
}
