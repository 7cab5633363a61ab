/*
 * Loads a price list, filters it by purchased suite IDs and by user-defined filter documents,
 * stores and fetches those filter documents, and raises ContentsRemap for items picked by material
 * flags or category rules. PLFilterData keeps one PriceList in _pl. The lazy PL property,
 * GetPricelist and both async loaders all write it, so whichever ran last decides what later calls
 * see. Every filter document handed out passes through PrepPLFilterXML, which refilters and
 * rereads documents whose Version is 1 or lower. Async paths chain callbacks: name or profiles,
 * then first code, then the document, then the filtering.
 */
using System;

using System.Collections.Generic;




using Core.Data;

using Core.Interface.ITables;

using Core.Sys;



using Ixrerio.Data.PLDoc;

using Ixrerio.Interface.ITables;



namespace Ixrerio.Busi.PL

{
    /// <summary>
    /// One remap rule: a category name plus an optional selector list. A null or empty Sels matches
    /// every selector in the category, and an entry ending in "*" matches by prefix (see
    /// ContentsRemapCatSelsContains).
    /// </summary>
    public class ContentsRemapCatSels

    {

        private string _cat;

        private List<string> _sels;



        public ContentsRemapCatSels()

        {

            _cat = "";

            _sels = null;

        }



        public ContentsRemapCatSels(string cat)

        {

            _cat = cat;

            _sels = null;

        }



        public ContentsRemapCatSels(string cat, List<string> sels)

        {

            _cat = cat;

            _sels = sels;

        }



        public string Cat

        {

            get { return _cat; }

            set { _cat = value; }

        }



        public List<string> Sels

        {

            get { return _sels; }

            set { _sels = value; }

        }

    }



    /// <summary>
    /// Raises ContentsRemap with the item, its last examined "+" activity and the phase document
    /// for each item that the remap rules select.
    /// </summary>
    public class PLFilterData

    {

        public event ContentsRemap ContentsRemap;



        private readonly IXm8State _xm8State;

        private readonly IPriceListFilter _plFilterTable;

        private readonly string _plName;



        /// <summary>
        /// Shared cache for the loaded price list. PL fills it lazily, GetPricelist and
        /// GetPriceListAsync replace it, and the remap methods read it.
        /// </summary>
        private PriceList _pl;



        /// <summary>
        /// Binds the filter table once here, so every filter CRUD call in this class goes to that
        /// one table instance.
        /// </summary>
        public PLFilterData(IXm8State xm8State, string plName)

        {

            _xm8State = xm8State;

            _plName = plName;

            _plFilterTable = _xm8State.Xm8Tables.PriceListFilter;

        }



        /// <summary>
        /// The profile list that GetFirstCode uses to pick a default price list when no name was
        /// given.
        /// </summary>
        private List<string> PriceListProfileFilter

        {

            get { return _xm8State.GetPriceListProfiles(true); }

        }



        public PriceList PL

        {

            get

            {

                // A failed SelectDoc returns null and leaves _pl unset, so the next read tries the
                // load again.
                if (_pl == null)

                {

                    Ixrerio.Interface.ITables.IPriceList plTable = _xm8State.Xm8Tables.PriceList;



                    // If no PL specified then get the first one in the list.

                    if (!plTable.SelectDoc(_plName ?? plTable.GetFirstCode(PriceListProfileFilter), out PLDoc doc, out string error))

                        return null;



                    _pl = new PriceList(doc);



                    // Only non-online builds are cut down to the purchased suite IDs. Online
                    // builds keep the unfiltered list.
                    if (BuildType.Online == BuildOnlineEnum.NotOnline)

                        _pl.FilterPricelist(CoreStateBase.GetPurchasedMILSuiteIDs(_xm8State.CoreTables), null, null);

                }



                return _pl;

            }

        }



        /// <summary>
        /// Unlike PL, this reloads on every call and overwrites the cached _pl. An empty fileName
        /// uses the table (named or first-in-profile), and any other value loads that file
        /// directly.
        /// </summary>
        public PriceList GetPricelist(bool filtered, string fileName)

        {

            PLDoc doc;

            // If no file specified then get the first one in the list.

            if (string.IsNullOrEmpty(fileName))

            {

                Ixrerio.Interface.ITables.IPriceList plTable = _xm8State.Xm8Tables.PriceList;

                if (!plTable.SelectDoc(_plName ?? plTable.GetFirstCode(PriceListProfileFilter), out doc, out _))

                    return null;

            }

            else

            {

                doc = new();

                doc.Load(fileName, null);

            }



            _pl = new PriceList(doc);



            // With filtered false, null is passed instead of the suite IDs. The list still goes
            // through FilterPricelist but without the purchase restriction.
            if (BuildType.Online == BuildOnlineEnum.NotOnline)

                _pl.FilterPricelist(filtered ? CoreStateBase.GetPurchasedMILSuiteIDs(_xm8State.CoreTables) : null, null, null);



            return _pl;

        }



        /// <summary>
        /// Builds a map of material component ID to its contents flags from the current price list,
        /// then runs the remap with it. Duplicate IDs would make Dictionary.Add throw.
        /// </summary>
        public void DoContentsRemap(bool contentsOnly, PLFilterPhaseDoc phaseDoc, List<ContentsRemapCatSels> additionalCategories, List<ContentsRemapCatSels> excludedCategories)

        {

            var matHash = new Dictionary<int, string[]>();



            if (PL.PLDoc.Components.MaterialComponents.GetFirst(out MaterialComponentDoc matDoc))

            {

                do

                {

                    matHash.Add(matDoc.ID, matDoc.GetContentsFlag());

                } while (PL.PLDoc.Components.MaterialComponents.GetNext(ref matDoc));

            }



            DoContentsRemap(matHash, contentsOnly, phaseDoc, additionalCategories, excludedCategories);

        }



        /// <summary>
        /// Checks each item for a material flagged "104" on any "+" activity, then fires the event.
        /// In contentsOnly mode, flagged items are picked. Otherwise, unflagged items whose
        /// category and selector match additionalCategories are picked. In both modes, matches in
        /// excludedCategories are dropped.
        /// </summary>
        public void DoContentsRemap(Dictionary<int, string[]> matHash, bool contentsOnly, PLFilterPhaseDoc phaseDoc, List<ContentsRemapCatSels> additionalCategories, List<ContentsRemapCatSels> excludedCategories)

        {

            List<string> items = PL.GetCompleteItemList();



            for (int i = 0; i < items.Count; i++)

            {

                ItemDoc itemDoc = PL.GetItem(items[i]);

                if (itemDoc is null)

                    continue;



                // Is this item affected by remap rules.

                bool containsFlagged = false;



                // First look for Contents on the + activity

                if (itemDoc.Get("+", out ItemActivityDoc plusActivity))

                {

                    do

                    {

                        // Walks the activity's material assemblies by index until
                        // GetNthMaterialAssemblyRaw returns false.
                        for (int j = 0; PL.GetNthMaterialAssemblyRaw(plusActivity, j, out AssemblyContents regAC); j++)

                        {

                            int matID = ComponentDoc.GetIDFromStrippedStringID(regAC.component);

                            // A material that is missing from matHash counts as having no flags.
                            string[] matFlags = matHash.ContainsKey(matID) ? matHash[matID] : new string[0];

                            foreach (string flag in matFlags)

                            {

                                if (flag == "104")

                                {

                                    containsFlagged = true;

                                    // This exits only the flag scan. Later assemblies and
                                    // activities are still walked, but containsFlagged stays true
                                    // once set.
                                    break;

                                }

                            }

                        }

                    } while (itemDoc.GetNext(ref plusActivity));

                }



                string cat = itemDoc.Category;

                string sel = itemDoc.Selector;



                // && binds tighter than ||, so this reads (contentsOnly && flagged) ||
                // (!contentsOnly && !flagged && inAdditional). For example, a flagged item with
                // contentsOnly false is never remapped, even when its category is listed.
                if (contentsOnly && containsFlagged ||

                    (!contentsOnly && !containsFlagged && ContentsRemapCatSelsContains(additionalCategories, cat, sel)))

                {

                    // Remove if in the exception list.

                    if (!ContentsRemapCatSelsContains(excludedCategories, cat, sel))

                        ContentsRemap?.Invoke(itemDoc, plusActivity, phaseDoc);

                }

            }

        }



        /// <summary>
        /// Category names compare case-insensitively, but selectors compare case-sensitively. For
        /// example, the rule {Cat "abc", Sels ["X1*"]} matches an item with category "ABC" and
        /// selector "X12", but not one with selector "x12". If a category matches but none of its
        /// selectors do, the search moves on to later entries.
        /// </summary>
        private static bool ContentsRemapCatSelsContains(List<ContentsRemapCatSels> list, string itemCat, string itemSel)

        {

            // A null rule list matches nothing, so passing null for the exclusions excludes no
            // item.
            if (list == null)

                return false;



            foreach (ContentsRemapCatSels crcs in list)

            {

                if (string.Compare(crcs.Cat, itemCat, true) == 0)

                {

                    List<string> sels = crcs.Sels;

                    if (sels is null || sels.Count == 0)

                        return true;



                    foreach (string aSel in sels)

                    {

                        if (aSel == itemSel)

                            return true;



                        if (aSel.EndsWith("*"))

                        {

                            // Strips the trailing "*". For example, "AB*" becomes "AB", which also
                            // matches the selector "AB" itself.
                            string selTrunk = aSel.Remove(aSel.Length - 1);

                            if (itemSel.StartsWith(selTrunk))

                                return true;

                        }

                    }

                }

            }



            return false;

        }



        public PaletteDoc GetPhasesXML(bool byCategory)

        {

            // Returns null when no price list could be loaded.
            return PL?.GetPaletteData(byCategory, _xm8State.PhaseHash);

        }



        public List<PlFilterInfo> GetCustomPlFilterList()

        {

            List<PriceListFilterSelectionItem> items = _plFilterTable.GetSelectionItems(null);



            return CreatePlFilterList(items);

        }



        /// <summary>
        /// A null item source gives an empty list. _isSet is left at its default of false on every
        /// entry.
        /// </summary>
        private static List<PlFilterInfo> CreatePlFilterList(IEnumerable<PriceListFilterSelectionItem> items)

        {

            var plFilterInfos = new List<PlFilterInfo>();



            if (items != null)

            {

                foreach (PriceListFilterSelectionItem plFilterSelectionItem in items)

                {

                    var plFilterInfo = new PlFilterInfo

                    {

                        _plFilterName = plFilterSelectionItem.Name,

                        _isSysPlFilter = plFilterSelectionItem.IsSystem

                    };

                    plFilterInfos.Add(plFilterInfo);

                }

            }



            return plFilterInfos;

        }



        public void SaveCustomPlFilter(PLFilterDoc customPlFilterXml)

        {

            // Stamps the modification time before the write. An existing name is updated in place,
            // and any other name is added.
            customPlFilterXml.LastModified = new XWDateTime(true);

            if (_plFilterTable.Exists(customPlFilterXml.Name))

                _plFilterTable.Update(customPlFilterXml.Name, customPlFilterXml);

            else

                _plFilterTable.Add(customPlFilterXml);

        }



        public void DeleteCustomPlFilter(string plFilterName)

        {

            _plFilterTable.Delete(plFilterName);

        }



        /// <summary>
        /// Passed as the update callback to PriceList.FilterPricelist so that a refiltered document
        /// gets written back to the table.
        /// </summary>
        private void UpdatePLFilter(PLFilterDoc plFilterDoc)

        {

            plFilterDoc.LastModified = new XWDateTime(true);

            _xm8State.Xm8Tables.PriceListFilter.Update(plFilterDoc.Name, plFilterDoc);

        }



        public PLFilterDoc GetCustomPlFilterXML(string plFilterName)

        {

            if (_plFilterTable.Get(plFilterName, out PLFilterDoc doc))

                return PrepPLFilterXML(plFilterName, doc);



            return null;

        }



        /// <summary>
        /// Documents at Version 1 or lower are run through the price list filter, which can save an
        /// updated copy through UpdatePLFilter. The document is then read again from the table. A
        /// reread result still at Version 0 or lower gives null, and null is also returned when no
        /// price list is available.
        /// </summary>
        private PLFilterDoc PrepPLFilterXML(string plFilterName, PLFilterDoc doc)

        {

            if (doc is not null)

            {

                if (doc.Version <= 1)

                {

                    if (PL == null)

                        return null;



                    PL.FilterPricelist(CoreStateBase.GetPurchasedMILSuiteIDs(_xm8State.CoreTables), doc, UpdatePLFilter);

                    if (_plFilterTable.Get(plFilterName, out doc))

                    {

                        if (doc.Version <= 0)

                            return null;

                    }

                }



                return doc;

            }



            return null;

        }



        // Filter it according to pl filter settings

        public void FilterPricelist(PriceList pl, PLFilterData plFilterData, string selectedFilters)

        {

            // No completion callback is passed, so the caller gets no signal when filtering has
            // finished.
            FilterPriceListAsync(pl, plFilterData, selectedFilters, null);

        }



        public void FilterPricelist(PriceList pl, PLFilterDoc plFilterDoc)

        {

            FilterPriceListAsync(pl, plFilterDoc, null);

        }



        public bool IsNameAvailable(string name)

        {

            return !_plFilterTable.Exists(name);

        }



        #region Async Methods



        /// <summary>
        /// Reports true when the name is not yet in the table, the inverse of the existence result.
        /// </summary>
        public void IsNameAvailableAsync(string name, Action<bool> onComplete)

        {

            _plFilterTable.ExistsAsync(name, exists =>

            {

                onComplete?.Invoke(!exists);

            });

        }



        public void GetCustomPlFilterXMLAsync(string plFilterName, Action<PLFilterDoc> onComplete)

        {

            // Without a callback there is nothing to deliver, so the table is not queried.
            if (onComplete is null)

                return;



            _plFilterTable.GetAsync(plFilterName, (success, bytes) =>

            {

                PLFilterDoc latestDoc = new();

                // A null or unloadable payload is replaced by a fresh blank document, which still
                // goes through PrepPLFilterXML.
                if (bytes is null || !latestDoc.Load(bytes, null))

                    latestDoc = new();



                onComplete(PrepPLFilterXML(plFilterName, latestDoc));

            });

        }



        public void GetListOfCustomPLFilterXMLAsync(string[] plFilterNames, Action<IEnumerable<PLFilterDoc>> onComplete)

        {

            if (onComplete is null)

                return;



            _plFilterTable.GetListAsync(plFilterNames, byteArrays =>

            {

                var plFilterDocs = new List<PLFilterDoc>();



                if (byteArrays is not null)

                {

                    PLFilterDoc latestDoc;

                    // Null payloads and documents that fail to load are skipped, so the result can
                    // hold fewer documents than names were asked for. Each document is prepped
                    // under its own stored Name.
                    foreach (byte[] bytes in byteArrays)

                    {

                        if (bytes is not null)

                        {

                            latestDoc = new();

                            if (latestDoc.Load(bytes, null))

                                plFilterDocs.Add(PrepPLFilterXML(latestDoc.Name, latestDoc));

                        }

                    }

                }



                onComplete(plFilterDocs);

            });

        }



        public void GetPhasesXMLAsync(bool byCategory, Action<PaletteDoc> onComplete)

        {

            GetPriceListAsync(pl => onComplete?.Invoke(pl?.GetPaletteData(byCategory, _xm8State.PhaseHash)));

        }



        public void GetPriceListAsync(Action<PriceList> onComplete)

        {

            // A cached list is returned at once, with no reload, even if it came from GetPricelist
            // with a file.
            if (_pl is not null)

            {

                onComplete?.Invoke(_pl);

                return;

            }



            Ixrerio.Interface.ITables.IPriceList plTable = _xm8State.Xm8Tables.PriceList;



            if (!string.IsNullOrEmpty(_plName))

            {

                GetPriceListAsync(_plName, onComplete);

                return;

            }



            // No PL specified, so get the first one in the list.

            _xm8State.GetPriceListProfilesAsync(true, profiles =>

            {

                // Resolves the profiles, then the first matching code, then loads that code
                // through the private overload.
                plTable.GetFirstCodeAsync(new List<string>(profiles), code =>

                {

                    GetPriceListAsync(code, onComplete);

                });

            });

        }



        /// <summary>
        /// For example, online gives [Advanced, Custom]. Offline without contents gives [Advanced,
        /// Cost]. Offline with contents gives [Advanced, Cost, Custom, ContentsOnly].
        /// </summary>
        public static List<PLFilterTypeEnum> GetStandardPLFilterTypes(bool isXactContentsOnline, bool hasContents)

        {

            var plFilterTypes = new List<PLFilterTypeEnum>();



            plFilterTypes.Add(PLFilterTypeEnum.Advanced);

            if (isXactContentsOnline)

                plFilterTypes.Add(PLFilterTypeEnum.Custom);

            else

            {

                plFilterTypes.Add(PLFilterTypeEnum.Cost);

                if (hasContents)

                {

                    plFilterTypes.Add(PLFilterTypeEnum.Custom);

                    plFilterTypes.Add(PLFilterTypeEnum.ContentsOnly);

                }

            }



            return plFilterTypes;

        }



        public void GetCustomPlFilterListAsync(List<PLFilterTypeEnum> types, Action<List<PlFilterInfo>> onComplete)

        {

            _plFilterTable.GetSelectionItemsAsync(types, items =>

            {

                onComplete?.Invoke(CreatePlFilterList(items));

            });

        }



        private void GetPriceListAsync(string plName, Action<PriceList> onComplete)

        {

            Ixrerio.Interface.ITables.IPriceList plTable = _xm8State.Xm8Tables.PriceList;

            plTable.SelectDocAsync(plName, (doc, error) =>

            {

                // On error, _pl is left as it was (possibly null) and that value is still passed
                // to onComplete.
                if (string.IsNullOrEmpty(error))

                {

                    _pl = new PriceList(doc);



                    // onComplete is invoked right after this ID request starts, not from inside
                    // its callback.
                    if (BuildType.Online == BuildOnlineEnum.NotOnline)

                        CoreStateBase.GetPurchasedMILSuiteIDsAsync(_xm8State.CoreTables, ids => _pl.FilterPricelist(ids, null, null));

                }



                onComplete?.Invoke(_pl);

            });

        }



        public void SaveCustomPlFilterAsync([NotNull] PLFilterDoc customPlFilterXml, Action<bool> onComplete)

        {

            customPlFilterXml.LastModified = new XWDateTime(true);



            PLFilterDocData docData = new();

            // A document that cannot be converted reports false without touching the table.
            if (!docData.FromDoc(customPlFilterXml))

            {

                onComplete?.Invoke(false);

                return;

            }



            _plFilterTable.AddOrUpdateAsync(customPlFilterXml.Name, docData, onComplete);

        }



        public void DeleteCustomPlFilterAsync(string plFilterName, Action<bool> onComplete)

        {

            _plFilterTable.DeleteAsync(plFilterName, onComplete);

        }



        public void DoContentsRemapAsync(bool contentsOnly, PLFilterPhaseDoc phaseDoc, List<ContentsRemapCatSels> additionalCategories, List<ContentsRemapCatSels> excludedCategories, Action onComplete)

        {

            if (_pl is null)

            {

                // Loads the price list first, then calls itself again to do the remap against the
                // new cache.
                GetPriceListAsync(_ => DoContentsRemapAsync(contentsOnly, phaseDoc, additionalCategories, excludedCategories, onComplete));

                return;

            }



            DoContentsRemap(contentsOnly, phaseDoc, additionalCategories, excludedCategories);

            onComplete?.Invoke();

        }



        public void DoContentsRemapAsync(Dictionary<int, string[]> matHash, bool contentsOnly, PLFilterPhaseDoc phaseDoc, List<ContentsRemapCatSels> additionalCategories, List<ContentsRemapCatSels> excludedCategories, Action onComplete)

        {

            if (_pl is null)

            {

                GetPriceListAsync(_ => DoContentsRemapAsync(matHash, contentsOnly, phaseDoc, additionalCategories, excludedCategories, onComplete));

                return;

            }



            DoContentsRemap(matHash, contentsOnly, phaseDoc, additionalCategories, excludedCategories);

            onComplete?.Invoke();

        }



        public void FilterPriceListAsync(PriceList pl, PLFilterData plFilterData, string selectedFilters, Action<PriceList, string> onComplete)

        {

            // Filter names are comma-separated and are not trimmed. An empty string gives no
            // names, so combinedDoc stays null.
            string[] plFilterNames = string.IsNullOrEmpty(selectedFilters) ? new string[0] : selectedFilters.Split(',');



            GetListOfCustomPLFilterXMLAsync(plFilterNames, docs =>

            {

                PLFilterDoc combinedDoc = null;



                // The first document is copied, and each later one is merged into that copy, so
                // the stored documents are not modified.
                foreach (PLFilterDoc doc in docs)

                {

                    if (combinedDoc is null)

                        combinedDoc = new PLFilterDoc(doc);

                    else

                        PLFilterDoc.CombineFilterDocs(ref combinedDoc, new PLFilterDoc(doc));

                }



                FilterPriceListAsync(pl, combinedDoc, onComplete);

            });

        }



        public void FilterPriceListAsync(PriceList pl, PLFilterDoc plFilterDoc, Action<PriceList, string> onComplete)

        {

            CoreStateBase.GetPurchasedMILSuiteIDsAsync(_xm8State.CoreTables, milSuites =>

            {

                // Gets the purchased suite IDs, then filters the list. Documents that need
                // rewriting are saved through UpdatePLFilterAsync, and the caller gets the list
                // with an empty message.
                pl.FilterPricelistAsync(milSuites, plFilterDoc, UpdatePLFilterAsync, () =>

                {

                    onComplete?.Invoke(pl, string.Empty);

                });

            });

        }



        private void UpdatePLFilterAsync([NotNull] PLFilterDoc plFilterDoc, Action onComplete)

        {

            plFilterDoc.LastModified = new XWDateTime(true);



            PLFilterDocData docData = new();

            if (!docData.FromDoc(plFilterDoc))

            {

                // The completion callback runs whether the conversion or the save succeeds, so
                // callers cannot tell if the write happened.
                onComplete?.Invoke();

                return;

            }



            _xm8State.Xm8Tables.PriceListFilter.AddOrUpdateAsync(plFilterDoc.Name, docData, success =>

            {

                onComplete?.Invoke();

            });

        }



        #endregion

    }

}
