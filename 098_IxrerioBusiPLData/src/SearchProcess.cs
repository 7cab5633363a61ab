/*
 * Searches a price-list document for a set of search strings and collects each matching element
 * together with the fields that matched. Execute first counts every element the enabled allow
 * flags cover, then walks the item tree, components, supporting events, categories, burden taxes,
 * labor-component burdens, jurisdictions and the price-list info in that fixed order. For each
 * element, a Test method turns stored codes and texts into display form and passes every field,
 * and amounts when a numeric string is present, through Test. Test builds up a SearchInstance and
 * per-string found flags, and StringsMeetCriteria makes the final decision. Each checked element
 * advances a shared counter and may call the progress callback, whose out flag stops the whole
 * walk.
 */
using System;
using System.Linq;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using T = Ixrerio.Interface.ITables;
using RS = Ixrerio.Data.Res.RS;
using SalesTaxesDoc = Ixrerio.Data.PLDoc.SalesTaxesDoc;


namespace Ixrerio.Busi.PLData
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SearchProcess
    {
        readonly PriceList _pl;
        /// <summary>
        /// Progress is reported each time the checked-element count is an exact multiple of this
        /// value. It is an int divisor in a modulus, so it must be nonzero. With 100 and 250
        /// elements to check, the callback fires at 100 and 200 only.
        /// </summary>
        readonly int _granularityOfNotify;
        /// <summary>
        /// Converts stored codes, selectors, descriptions and definitions into the display text
        /// that is actually searched and shown as identifiers.
        /// </summary>
        readonly Translator _translator;

        /// <summary>
        /// Starts empty. Assign through StringsToSearch rather than mutating the set in place, so
        /// that _searchingForNum is recomputed.
        /// </summary>
        SearchStrings _stringsToSearch = new SearchStrings();
        /// <summary>
        /// Chooses how StringsMeetCriteria combines per-field hits. The default, Or, accepts an
        /// element when any one string matched.
        /// </summary>
        SearchStringCriteria _searchStringCriteria = SearchStringCriteria.Or;
        /// <summary>
        /// Partial by default. Test passes Whole as the whole-word flag to the string-containment
        /// check.
        /// </summary>
        WordCriteria _wordCriteria = WordCriteria.Partial;

        // set at beginning of search (Execute() method)
        SearchResults _searchResults;
        /// <summary>
        /// May be null. Then no progress is reported, and because _abort is only set through this
        /// callback, the search always runs to the end.
        /// </summary>
        SearchProgressNotify _notifyFunc;
        /// <summary>
        /// Set only through the callback's out parameter and reset by Execute. Each loop checks it
        /// after every element and returns early, and Execute skips the remaining sections.
        /// </summary>
        bool _abort;
        /// <summary>
        /// True when at least one search string converts to a number. It gates every numeric field
        /// test, so prices and rates are not computed or compared for text-only searches.
        /// </summary>
        bool _searchingForNum;

        #region Allow Search Variables

        /// <summary>
        /// Every flag starts true. Each flag gates one kind of element in both GetSearchCount and
        /// the matching Search method, so a new flag must be honoured in both places, or the
        /// progress total will not equal the elements checked.
        /// </summary>
        bool _allowSearchPL = true;
        bool _allowSearchBurdenTax = true;
        bool _allowSearchLaborComponentBurdens = true;
        bool _allowSearchSalesTax = true;
        bool _allowSearchSalesTaxItemList = true;
        bool _allowSearchJuris = true;
        bool _allowSearchCategory = true;
        bool _allowSearchCmpMat = true;
        bool _allowSearchCmpLab = true;
        bool _allowSearchCmpEqu = true;
        bool _allowSearchSptMat = true;
        bool _allowSearchSptLab = true;
        bool _allowSearchSptEqu = true;
        bool _allowSearchHeader = true;
        bool _allowSearchHeaderActivity = true;
        bool _allowSearchItem = true;
        bool _allowSearchItemActivity = true;

        #endregion

        #region Constructors

        /// <summary>
        /// The price list supplies the document (PLDoc) and the computed prices. Search settings
        /// are applied through the properties afterwards and before Execute.
        /// </summary>
        public SearchProcess(PriceList pl, int granularityOfNotify, Translator translator)
        {
            _pl = pl;
            _granularityOfNotify = granularityOfNotify;
            _translator = translator;
        }
        #endregion

        #region Properties

        public SearchStrings StringsToSearch
        {
            get
            {
                return _stringsToSearch;
            }
            // Replaces the whole set and rescans it. For example, with strings "PIPE" and "12.5",
            // if the second reports _convertableToNum, the flag becomes true, so numeric fields
            // are tested as well.
            set
            {
                _stringsToSearch = value;

                // Reset first so that a new text-only set clears a flag left by an earlier numeric
                // set.
                _searchingForNum = false;
                for (int i = _stringsToSearch.Count, j = 0; j < i; j++)
                {
                    if (_stringsToSearch.GetSearchInfo(j)._convertableToNum)
                    {
                        _searchingForNum = true;
                    }
                }
            }
        }
        /// <summary>
        /// Read by both Test and StringsMeetCriteria during Execute. Changing it mid-search would
        /// mix the two modes.
        /// </summary>
        public SearchStringCriteria SearchStringCriteria
        {
            get
            {
                return _searchStringCriteria;
            }
            set
            {
                _searchStringCriteria = value;
            }
        }
        public WordCriteria WordCriteria
        {
            get
            {
                return _wordCriteria;
            }
            set
            {
                _wordCriteria = value;
            }
        }

        #region Allow Search Properties

        public bool AllowSearchPL
        {
            get
            {
                return _allowSearchPL;
            }
            set
            {
                _allowSearchPL = value;
            }
        }
        public bool AllowSearchBurdenTax
        {
            get
            {
                return _allowSearchBurdenTax;
            }
            set
            {
                _allowSearchBurdenTax = value;
            }
        }
        /// <summary>
        /// Labor components are counted and walked a second time for this flag, separately from
        /// AllowSearchCmpLab, so both flags together count each labor component twice.
        /// </summary>
        public bool AllowSearchLaborComponentBurdens
        {
            get
            {
                return _allowSearchLaborComponentBurdens;
            }
            set
            {
                _allowSearchLaborComponentBurdens = value;
            }
        }
        public bool AllowSearchSalesTax
        {
            get
            {
                return _allowSearchSalesTax;
            }
            set
            {
                _allowSearchSalesTax = value;
            }
        }
        /// <summary>
        /// Together with AllowSearchJuris and AllowSearchSalesTax, this flag decides whether the
        /// jurisdictions document is counted at all.
        /// </summary>
        public bool AllowSearchSalesTaxItemList
        {
            get
            {
                return _allowSearchSalesTaxItemList;
            }
            set
            {
                _allowSearchSalesTaxItemList = value;
            }
        }
        public bool AllowSearchJuris
        {
            get
            {
                return _allowSearchJuris;
            }
            set
            {
                _allowSearchJuris = value;
            }
        }
        public bool AllowSearchCategory
        {
            get
            {
                return _allowSearchCategory;
            }
            set
            {
                _allowSearchCategory = value;
            }
        }
        public bool AllowSearchCmpMat
        {
            get
            {
                return _allowSearchCmpMat;
            }
            set
            {
                _allowSearchCmpMat = value;
            }
        }
        public bool AllowSearchCmpLab
        {
            get
            {
                return _allowSearchCmpLab;
            }
            set
            {
                _allowSearchCmpLab = value;
            }
        }
        public bool AllowSearchCmpEqu
        {
            get
            {
                return _allowSearchCmpEqu;
            }
            set
            {
                _allowSearchCmpEqu = value;
            }
        }
        public bool AllowSearchSptMat
        {
            get
            {
                return _allowSearchSptMat;
            }
            set
            {
                _allowSearchSptMat = value;
            }
        }
        public bool AllowSearchSptLab
        {
            get
            {
                return _allowSearchSptLab;
            }
            set
            {
                _allowSearchSptLab = value;
            }
        }
        public bool AllowSearchSptEqu
        {
            get
            {
                return _allowSearchSptEqu;
            }
            set
            {
                _allowSearchSptEqu = value;
            }
        }
        public bool AllowSearchHeader
        {
            get
            {
                return _allowSearchHeader;
            }
            set
            {
                _allowSearchHeader = value;
            }
        }
        public bool AllowSearchHeaderActivity
        {
            get
            {
                return _allowSearchHeaderActivity;
            }
            set
            {
                _allowSearchHeaderActivity = value;
            }
        }
        public bool AllowSearchItem
        {
            get
            {
                return _allowSearchItem;
            }
            set
            {
                _allowSearchItem = value;
            }
        }
        public bool AllowSearchItemActivity
        {
            get
            {
                return _allowSearchItemActivity;
            }
            set
            {
                _allowSearchItemActivity = value;
            }
        }

        #endregion

        #endregion

        #region Main

        /// <summary>
        /// Runs one complete search and returns a new SearchResults. Each call replaces the
        /// results, callback and abort flag of any earlier run, so results from a previous call are
        /// not modified.
        /// </summary>
        public SearchResults Execute(SearchProgressNotify notifyFunc)
        {
            _searchResults = new SearchResults();
            // The total is fixed before any element is visited, so a caller can show progress as
            // elements checked out of this total.
            _searchResults._totalElementsToCheck = GetSearchCount();

            _notifyFunc = notifyFunc;
            // Cleared so that an abort from a previous run does not stop this one immediately.
            _abort = false;

            // Sections run in a fixed order, and each later stage is skipped once the callback has
            // requested an abort, so partial results from the stages already done are still
            // returned.
            SearchItems();

            if (!_abort)
            {
                SearchComponents();
            }
            if (!_abort)
            {
                SearchSupportingEvents();
            }
            if (!_abort)
            {
                SearchCategories();
            }
            if (!_abort)
            {
                SearchBurdenTaxes();
            }
            if (!_abort)
            {
                SearchLaborComponentBurdens();
            }
            if (!_abort)
            {
                SearchJurisdictions();
            }
            if (!_abort)
            {
                SearchPLInfo();
            }
            // On abort, this holds the matches found so far, and its checked count is below the
            // precomputed total.
            return _searchResults;
        }
        #region Size

        /// <summary>
        /// Mirrors the visiting rules of the Search methods, one unit per IncrementElementsChecked
        /// call: each enabled list adds its element count, and the price-list info adds 1.
        /// </summary>
        int GetSearchCount()
        {
            int result = 0;

            // count item tree
            ItemTreeDoc itemTree = _pl.PLDoc.ItemTree;
            ItemsDoc items = itemTree.Items;
            // The item tree is always walked for counting. Its per-flag checks are inside the
            // recursive overload, so with all four item and header flags off it contributes 0.
            result += GetSearchCount(items);

            if (_allowSearchCmpMat) result += _pl.PLDoc.Components.MaterialComponents.Count;
            // Labor components are read once here but may be added twice, once for the component
            // search and once for the burden search, matching the two separate walks in Execute.
            if (_allowSearchCmpLab || _allowSearchLaborComponentBurdens)
            {
                int laborComponentCount = _pl.PLDoc.Components.LaborComponents.Count;
                if (_allowSearchCmpLab) result += laborComponentCount;
                if (_allowSearchLaborComponentBurdens) result += laborComponentCount;
            }

            if (_allowSearchCmpEqu) result += _pl.PLDoc.Components.EquipmentComponents.Count;
            if (_allowSearchSptMat) result += _pl.PLDoc.SupportingEvents.MaterialSupportingEvents.Count;
            if (_allowSearchSptLab) result += _pl.PLDoc.SupportingEvents.LaborSupportingEvents.Count;
            if (_allowSearchSptEqu) result += _pl.PLDoc.SupportingEvents.EquipmentSupportingEvents.Count;
            if (_allowSearchCategory) result += _pl.PLDoc.Categories.Count;
            if (_allowSearchBurdenTax) result += _pl.PLDoc.BurdenTaxes.Count;
            // Jurisdictions, their sales taxes and the sales-tax item lists share one document, so
            // any of the three flags causes the nested count.
            if (_allowSearchJuris || _allowSearchSalesTax || _allowSearchSalesTaxItemList) result += GetSearchCount(_pl.PLDoc.Jurisdictions);
            // The price-list info is a single element and is checked once.
            if (_allowSearchPL) result += 1;

            return result;
        }
        /// <summary>
        /// Counts recursively. Every header adds itself and its activities according to the flags,
        /// then its own items document. Every direct item adds itself and its activities. For
        /// example, one header with 2 activities holding 3 items with 1 activity each gives 1 + 2 +
        /// 3 + 3 = 9 with all flags on.
        /// </summary>
        int GetSearchCount(ItemsDoc items)
        {

            int result = 0;

            HeaderDoc header;
            if (items.GetFirst(out header))
            {
                do
                {
                    if (_allowSearchHeader) result++;
                    if (_allowSearchHeaderActivity) result += header.ActivitiesCount;
                    // The recursion is unconditional, because items under a header are counted
                    // even when header flags are off, just as SearchItems always descends.
                    result += GetSearchCount(header.Items);
                }
                while (items.GetNext(ref header));
            }

            ItemDoc item;
            // GetFirst is overloaded on the out type, so the same items document yields its
            // headers or its direct items depending on the variable passed.
            if (items.GetFirst(out item))
            {
                do
                {
                    if (_allowSearchItem) result++;
                    if (_allowSearchItemActivity) result += item.ActivitiesCount;
                }
                while (items.GetNext(ref item));
            }

            return result;
        }
        /// <summary>
        /// Each jurisdiction adds 1 if AllowSearchJuris is set, plus its sales-tax count if
        /// AllowSearchSalesTax is set. Item lists are counted once for the whole document, not per
        /// jurisdiction.
        /// </summary>
        int GetSearchCount(JurisdictionsDoc jurs)
        {

            int result = 0;

            JurisdictionDoc jur;
            if (jurs.GetFirst(out jur))
            {
                do
                {
                    if (_allowSearchJuris) result++;
                    if (_allowSearchSalesTax) result += jur.SalesTaxes.Count;
                }
                while (jurs.GetNext(ref jur));
            }

            if (_allowSearchSalesTaxItemList)
            {
                result += jurs.SalesTaxItemLists.Count;
            }

            return result;
        }
        #endregion
        #endregion

        #region Items

        /// <summary>
        /// Walks the item tree only if at least one of the four item or header flags is on.
        /// Otherwise the whole tree, including nested headers, is skipped.
        /// </summary>
        void SearchItems()
        {
            if (AllowSearchHeader
                || AllowSearchHeaderActivity
                || AllowSearchItem
                || AllowSearchItemActivity)
            {
                ItemTreeDoc itemTree = _pl.PLDoc.ItemTree;
                ItemsDoc items = itemTree.Items;

                SearchItems(items);
            }
        }
        /// <summary>
        /// Visits the direct items of this level first, then each header followed by its nested
        /// items. Every loop returns as soon as _abort is set, so an abort deep in the tree unwinds
        /// through every level without visiting more elements.
        /// </summary>
        void SearchItems(ItemsDoc items)
        {
            // search items
            ItemDoc item;
            // SearchItem is entered if either item flag is on, and it checks each flag again, so
            // items and their activities can be searched independently.
            if (AllowSearchItem || AllowSearchItemActivity)
            {
                if (items.GetFirst(out item))
                {
                    do
                    {
                        SearchItem(item);
                        if (_abort) return;
                    }
                    while (items.GetNext(ref item));
                }
            }

            // search headers
            HeaderDoc header;
            // Headers are iterated even when header flags are off, because their nested items may
            // still need searching.
            if (items.GetFirst(out header))
            {
                do
                {
                    if (AllowSearchHeader
                        || AllowSearchHeaderActivity)
                    {
                        SearchHeader(header);
                        if (_abort) return;
                    }

                    // Recursion into the header's own items document, so arbitrarily deep header
                    // nesting is covered.
                    SearchItems(header.Items);
                    if (_abort) return;
                }
                while (items.GetNext(ref header));
            }
        }
        /// <summary>
        /// Tests the header itself, then its activities, each under its own flag. A hit is shown by
        /// the category description from the translator and keeps a reference to the header
        /// document.
        /// </summary>
        void SearchHeader(HeaderDoc header)
        {
            SearchInstance searchInstance;
            if (AllowSearchHeader)
            {
                if (TestHeader(header, out searchInstance))
                {
                    searchInstance._type = PLInstanceType.Header;
                    string desc = header.Name;
                    string displayDesc = _translator.CatDescFromDisplay(header.Category, desc);
                    searchInstance._displayIdentifier = displayDesc;
                    searchInstance._doc = header;
                    _searchResults.Add(searchInstance);
                }
                // Counted whether or not the header matched, which keeps the checked count in line
                // with GetSearchCount.
                _searchResults.IncrementElementsChecked();
                if (_notifyFunc != null
                    && _searchResults.ElementsChecked % _granularityOfNotify == 0)
                {
                    // Header progress is reported with PLInstanceType.Item, the same type that
                    // item and activity progress use.
                    _notifyFunc(PLInstanceType.Item, _searchResults, out _abort);
                }
                if (_abort) return;
            }

            // Activities are reached through the header's own GetFirst and GetNext overloads for
            // ItemActivityDoc.
            if (AllowSearchHeaderActivity)
            {
                ItemActivityDoc itemAct;
                if (header.GetFirst(out itemAct))
                {
                    do
                    {
                        SearchHeaderAct(header, itemAct);
                        if (_abort) return;
                    }
                    while (header.GetNext(ref itemAct));
                }
            }
        }
        /// <summary>
        /// The header's display name is tested under the Name field, and then the fields it shares
        /// with items are tested into the same instance and found array, so a hit in either part
        /// counts toward the same criteria.
        /// </summary>
        bool TestHeader(HeaderDoc header, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string cat = header.Category;
            string desc = header.Name;
            string displayDesc = _translator.CatDescToDisplay(cat, desc);
            // The return value is ignored here. Only the accumulated instance and found flags
            // matter, and TestItemHeaderShared makes the final decision.
            Test(displayDesc, ref searchInstance, PLSearchField.Name, ref stringFound);

            // A HeaderDoc is passed where an ItemDoc is expected, so the category, selector,
            // description, definition notes and graphic tests all read the header through that
            // parameter.
            return TestItemHeaderShared(header, ref searchInstance, ref stringFound);
        }

        /// <summary>
        /// Tests the item under AllowSearchItem, then each of its activities under
        /// AllowSearchItemActivity. When both are on, an item and its activities each produce their
        /// own result.
        /// </summary>
        void SearchItem(ItemDoc item)
        {
            SearchInstance searchInstance;
            if (AllowSearchItem)
            {
                if (TestItem(item, out searchInstance))
                {
                    searchInstance._type = PLInstanceType.Item;
                    string cat = item.Category;
                    string sel = item.Selector;
                    string displayCat = _translator.CatCodeToDisplay(cat);
                    string displaySel = _translator.SelCodeToDisplay(cat, sel);
                    // The identifier is the display category and selector separated by a space,
                    // for example "CAT SEL".
                    searchInstance._displayIdentifier = displayCat + " " + displaySel;
                    searchInstance._doc = item;
                    _searchResults.Add(searchInstance);
                }
                _searchResults.IncrementElementsChecked();
                if (_notifyFunc != null
                    && _searchResults.ElementsChecked % _granularityOfNotify == 0)
                {
                    _notifyFunc(PLInstanceType.Item, _searchResults, out _abort);
                }
                if (_abort) return;
            }

            // If the callback aborted at the item itself, the method has already returned, so no
            // activity of that item is checked.
            ItemActivityDoc itemAct;
            if (AllowSearchItemActivity)
            {
                if (item.GetFirst(out itemAct))
                {
                    do
                    {
                        SearchItemAct(item, itemAct);
                        if (_abort) return;
                    }
                    while (item.GetNext(ref itemAct));
                }
            }
        }
        /// <summary>
        /// Tests category and selector, the calculation, the default activity price when numeric,
        /// and then the shared fields, all into one instance.
        /// </summary>
        bool TestItem(ItemDoc item, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string rCat = item.Category;
            string rSel = item.Selector;

            string displayCat = _translator.CatCodeToDisplay(rCat);
            string displaySel = _translator.SelCodeToDisplay(rCat, rSel);

            // Tried in order and stops at the first hit: category alone, then selector alone (also
            // recorded as Cat), and only if neither matched, the two joined with no separator
            // under CatSel. For example, category "AB" and selector "12" with search "B1" match
            // only through "AB12".
            if (!Test(displayCat, ref searchInstance, PLSearchField.Cat, ref stringFound))
            {
                if (!Test(displaySel, ref searchInstance, PLSearchField.Cat, ref stringFound))
                {
                    Test(displayCat + displaySel, ref searchInstance, PLSearchField.CatSel, ref stringFound);
                }
            }

            string rCalc = item.Calculation;
            string displayCalc = _translator.CalcToDisplay(rCalc);
            Test(displayCalc, ref searchInstance, PLSearchField.Calc, ref stringFound);

            // The default activity price is only computed when a numeric search string exists.
            if (_searchingForNum)
            {
                Test(_pl.GetDefaultActivityPrice(item), ref searchInstance, PLSearchField.Amount, ref stringFound);
            }

            return TestItemHeaderShared(item, ref searchInstance, ref stringFound);
        }
        /// <summary>
        /// Every activity is checked and counted once. A hit is identified as category, selector
        /// and activity in display form separated by spaces.
        /// </summary>
        void SearchItemAct(ItemDoc item, ItemActivityDoc itemAct)
        {
            SearchInstance searchInstance;
            if (TestItemAct(item.Category, item.Selector, itemAct, out searchInstance))
            {
                searchInstance._type = PLInstanceType.ItemActivity;
                string rCat = item.Category;
                string rSel = item.Selector;
                string rAct = itemAct.Act;
                string displayCat = _translator.CatCodeToDisplay(rCat);
                string displaySel = _translator.SelCodeToDisplay(rCat, rSel);
                string displayAct = _translator.ActCodeToDisplay(rAct);
                searchInstance._displayIdentifier = displayCat + " " + displaySel + " " + displayAct;
                searchInstance._doc = itemAct;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                // Does not return on abort itself. The loop in SearchItem checks _abort right
                // after this call.
                _notifyFunc(PLInstanceType.Item, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Header activities use the header's category with an empty selector for translating their
        /// definitions.
        /// </summary>
        void SearchHeaderAct(HeaderDoc header, ItemActivityDoc itemAct)
        {
            SearchInstance searchInstance;
            // An empty selector is passed because a header has none. The translator then resolves
            // the definitions from category and activity alone.
            if (TestItemAct(header.Category, "", itemAct, out searchInstance))
            {
                searchInstance._type = PLInstanceType.HeaderActivity;
                string name = header.Name;
                string rAct = itemAct.Act;
                string displayCat = _translator.CatDescFromDisplay(header.Category, name);
                string displayAct = _translator.ActCodeToDisplay(rAct);
                // Category description and activity text are joined directly, with no space
                // between them, unlike the item activity identifier.
                searchInstance._displayIdentifier = displayCat + displayAct;
                searchInstance._doc = itemAct;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.Item, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Tests the six definition texts of an activity, translated with category, selector and
        /// activity code, and when numeric, its full price breakdown. Each field is tested
        /// separately, so one search string may be found in several of them.
        /// </summary>
        bool TestItemAct(string realCat, string realSel, ItemActivityDoc itemAct, out SearchInstance searchInstance)
        {
            string rAct = itemAct.Act;

            searchInstance = null;
            bool[] stringFound = null;

            string rDefnNotes = itemAct.DefinitionNotes;
            string rDefnIncluded = itemAct.DefinitionIncluded;
            string rDefnExcluded = itemAct.DefinitionExcluded;
            string rDefnQuality = itemAct.DefinitionQuality;
            string rDefnReference = itemAct.DefinitionReference;
            string rDefnGreen = itemAct.DefinitionGreen;

            // All translations are done before any test, even if an earlier field would already
            // satisfy the Or criterion.
            string displayDefnNotes = _translator.ItemActDefnNotesToDisplay(realCat, realSel, rAct, rDefnNotes);
            string displayDefnIncluded = _translator.ItemActDefnIncludedToDisplay(realCat, realSel, rAct, rDefnIncluded);
            string displayDefnExcluded = _translator.ItemActDefnExcludedToDisplay(realCat, realSel, rAct, rDefnExcluded);
            string displayDefnQuality = _translator.ItemActDefnQualityToDisplay(realCat, realSel, rAct, rDefnQuality);
            string displayDefnReference = _translator.ItemActDefnReferenceToDisplay(realCat, realSel, rAct, rDefnReference);
            string displayDefnGreen = _translator.ItemActDefnGreenToDisplay(realCat, realSel, rAct, rDefnGreen);

            Test(displayDefnNotes, ref searchInstance, PLSearchField.DefinitionNotes, ref stringFound);
            Test(displayDefnIncluded, ref searchInstance, PLSearchField.DefinitionIncluded, ref stringFound);
            Test(displayDefnExcluded, ref searchInstance, PLSearchField.DefinitionExcluded, ref stringFound);
            Test(displayDefnQuality, ref searchInstance, PLSearchField.DefinitionQuality, ref stringFound);
            Test(displayDefnReference, ref searchInstance, PLSearchField.DefinitionReference, ref stringFound);
            Test(displayDefnGreen, ref searchInstance, PLSearchField.DefinitionGreen, ref stringFound);


            // Labor, material, equipment and total amounts come from the price list's computed
            // activity prices, not from raw stored fields. A numeric string matches if it equals
            // any one of them.
            if (_searchingForNum)
            {
                ItemActivityPrices prices = _pl.GetItemActivityPrices(itemAct);

                Test(prices.LaborBase, ref searchInstance, PLSearchField.LaborBase, ref stringFound);
                Test(prices.LaborMarkup, ref searchInstance, PLSearchField.LaborMarkup, ref stringFound);
                Test(prices.LaborBurden, ref searchInstance, PLSearchField.LaborBurden, ref stringFound);
                Test(prices.Labor, ref searchInstance, PLSearchField.LaborTotal, ref stringFound);
                Test(prices.MaterialCS, ref searchInstance, PLSearchField.MatCS, ref stringFound);
                Test(prices.MaterialNCS, ref searchInstance, PLSearchField.MatNCS, ref stringFound);
                Test(prices.Material, ref searchInstance, PLSearchField.MatTotal, ref stringFound);
                Test(prices.Equipment, ref searchInstance, PLSearchField.Equipment, ref stringFound);
                Test(prices.Total, ref searchInstance, PLSearchField.Amount, ref stringFound);
            }

            // Decides the match from whatever the six text tests and optional nine amount tests
            // have accumulated.
            return StringsMeetCriteria(searchInstance, stringFound);
        }
        /// <summary>
        /// Adds the description, definition notes and definition graphic to an instance and found
        /// array that the caller may already have started, then applies the criteria to the
        /// combined result.
        /// </summary>
        bool TestItemHeaderShared(ItemDoc item, ref SearchInstance searchInstance, ref bool[] stringFound)
        {
            string rCat = item.Category;
            string rSel = item.Selector;
            string rDesc = item.Description;
            string rDefinitionNotes = item.DefinitionNotes;

            string displayDesc = _translator.ItemDescToDisplay(rCat, rSel, rDesc);
            string displayDefnNotes = _translator.ItemDefnNotesToDisplay(rCat, rSel, rDefinitionNotes);

            Test(displayDesc, ref searchInstance, PLSearchField.Desc, ref stringFound);
            Test(displayDefnNotes, ref searchInstance, PLSearchField.DefinitionNotes, ref stringFound);


            // The graphic value is tested as stored, without translation, so a reference to a
            // graphic can be found by its stored text.
            Test(item.DefinitionGraphic, ref searchInstance, PLSearchField.DefinitionGraphic, ref stringFound);


            return StringsMeetCriteria(searchInstance, stringFound);
        }

        #endregion

        #region Components

        /// <summary>
        /// Material, labor and equipment components are searched in that order under their own
        /// flags. An abort in one skips the rest.
        /// </summary>
        void SearchComponents()
        {
            if (AllowSearchCmpMat)
            {
                // material comp
                SearchMaterialComponents(_pl.PLDoc.Components.MaterialComponents);
                if (_abort) return;
            }

            if (AllowSearchCmpLab)
            {
                // labor comp
                SearchLaborComponents(_pl.PLDoc.Components.LaborComponents);
                if (_abort) return;
            }

            if (AllowSearchCmpEqu)
            {
                // equipment comp
                SearchEquipmentComponents(_pl.PLDoc.Components.EquipmentComponents);
            }
        }
        /// <summary>
        /// Walks the material components in document order and stops at the first abort.
        /// </summary>
        void SearchMaterialComponents(MaterialComponentsDoc matCmps)
        {
            MaterialComponentDoc matCmp;
            if (matCmps.GetFirst(out matCmp))
            {
                do
                {
                    SearchMaterialComponent(matCmp);
                    if (_abort) return;
                }
                while (matCmps.GetNext(ref matCmp));
            }
        }
        /// <summary>
        /// The flag is checked again here. It controls both the test and the counting, which
        /// GetSearchCount does only under the same flag.
        /// </summary>
        void SearchMaterialComponent(MaterialComponentDoc matCmp)
        {
            if (AllowSearchCmpMat)
            {
                SearchInstance searchInstance;
                if (TestMaterialComponent(matCmp, out searchInstance))
                {
                    searchInstance._type = PLInstanceType.CmpMat;
                    string cmpCode = matCmp.Code;
                    string displayCode = _translator.CmpCodeToDisplay("M", cmpCode);
                    searchInstance._displayIdentifier = displayCode;
                    searchInstance._doc = matCmp;
                    _searchResults.Add(searchInstance);
                }
                _searchResults.IncrementElementsChecked();
                if (_notifyFunc != null
                    && _searchResults.ElementsChecked % _granularityOfNotify == 0)
                {
                    _notifyFunc(PLInstanceType.CmpMat, _searchResults, out _abort);
                }
            }
        }
        /// <summary>
        /// Component code and description are translated with type letter "M", and the unit price
        /// is compared when numeric.
        /// </summary>
        bool TestMaterialComponent(MaterialComponentDoc matCmp, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string rCode = matCmp.Code;
            string rDesc = matCmp.Desc;

            string displayCode = _translator.CmpCodeToDisplay("M", rCode);
            string displayDesc = _translator.CmpDescToDisplay("M", rCode, rDesc);


            Test(displayCode, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(displayDesc, ref searchInstance, PLSearchField.Desc, ref stringFound);

            if (_searchingForNum)
            {
                // Only a boxed double can match numerically in Test, so this comparison depends on
                // UnitPrice being a double.
                Test(matCmp.UnitPrice, ref searchInstance, PLSearchField.Amount, ref stringFound);
            }
            return StringsMeetCriteria(searchInstance, stringFound);
        }
        /// <summary>
        /// Walks the labor components for the CmpLab search. The same list is walked again later
        /// for labor-component burdens.
        /// </summary>
        void SearchLaborComponents(LaborComponentsDoc labCmps)
        {
            LaborComponentDoc labCmp;
            if (labCmps.GetFirst(out labCmp))
            {
                do
                {
                    SearchLaborComponent(labCmp);
                    if (_abort) return;
                }
                while (labCmps.GetNext(ref labCmp));
            }
        }
        /// <summary>
        /// Every labor component is tested and counted. A hit is identified by its translated code
        /// with type letter "L".
        /// </summary>
        void SearchLaborComponent(LaborComponentDoc labCmp)
        {
            SearchInstance searchInstance;
            if (TestLaborComponent(labCmp, out searchInstance))
            {
                searchInstance._type = PLInstanceType.CmpLab;
                string cmpCode = labCmp.Code;

                string displayCode = _translator.CmpCodeToDisplay("L", cmpCode);
                searchInstance._displayIdentifier = displayCode;

                searchInstance._doc = labCmp;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.CmpLab, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Tests code, description and the BSC description as text, then base, markup, burden,
        /// their sum and the BSC quantity as numbers.
        /// </summary>
        bool TestLaborComponent(LaborComponentDoc labCmp, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string rCode = labCmp.Code;
            string rDesc = labCmp.Desc;
            string rBSCDesc = labCmp.BSCDesc;

            string displayCode = _translator.CmpCodeToDisplay("L", rCode);
            string displayDesc = _translator.CmpDescToDisplay("L", rCode, rDesc);
            string displayBSCDesc = _translator.CmpBSCDescToDisplay(rCode, rBSCDesc);

            Test(displayCode, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(displayDesc, ref searchInstance, PLSearchField.Desc, ref stringFound);
            Test(displayBSCDesc, ref searchInstance, PLSearchField.BSCDesc, ref stringFound);

            if (_searchingForNum)
            {
                // Burden is computed by the price list from the component, while base and markup
                // are read directly.
                double labBase = labCmp.LabBase;
                double labMarkup = labCmp.LabMarkup;
                double labBurden = _pl.GetLaborBurden(labCmp);
                // The total is the plain sum of the three parts. With base 20, markup 5 and burden
                // 3, a search for "28" matches this total under the Amount field.
                double labTotal = labBase + labMarkup + labBurden;
                Test(labBase, ref searchInstance, PLSearchField.LaborBase, ref stringFound);
                Test(labMarkup, ref searchInstance, PLSearchField.LaborMarkup, ref stringFound);
                Test(labBurden, ref searchInstance, PLSearchField.LaborBurden, ref stringFound);
                Test(labTotal, ref searchInstance, PLSearchField.Amount, ref stringFound);
                Test(labCmp.BSCQty, ref searchInstance, PLSearchField.BSCQty, ref stringFound);
            }

            return StringsMeetCriteria(searchInstance, stringFound);

        }
        /// <summary>
        /// Walks the equipment components in document order and stops at the first abort.
        /// </summary>
        void SearchEquipmentComponents(EquipmentComponentsDoc equCmps)
        {
            EquipmentComponentDoc equCmp;
            if (equCmps.GetFirst(out equCmp))
            {
                do
                {
                    SearchEquipmentComponent(equCmp);
                    if (_abort) return;
                }
                while (equCmps.GetNext(ref equCmp));
            }
        }
        /// <summary>
        /// Every equipment component is tested and counted. A hit is identified by its translated
        /// code with type letter "E".
        /// </summary>
        void SearchEquipmentComponent(EquipmentComponentDoc equCmp)
        {
            SearchInstance searchInstance;
            if (TestEquipmentComponent(equCmp, out searchInstance))
            {
                searchInstance._type = PLInstanceType.CmpEqu;
                string cmpCode = equCmp.Code;
                string displayCode = _translator.CmpCodeToDisplay("E", cmpCode);
                searchInstance._displayIdentifier = displayCode;
                searchInstance._doc = equCmp;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.CmpEqu, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Code and description are translated with type letter "E", and the unit price is compared
        /// when numeric.
        /// </summary>
        bool TestEquipmentComponent(EquipmentComponentDoc equCmp, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string rCode = equCmp.Code;
            string rDesc = equCmp.Desc;

            string displayCode = _translator.CmpCodeToDisplay("E", rCode);
            string displayDesc = _translator.CmpDescToDisplay("E", rCode, rDesc);

            Test(displayCode, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(displayDesc, ref searchInstance, PLSearchField.Desc, ref stringFound);

            if (_searchingForNum)
            {
                Test(equCmp.UnitPrice, ref searchInstance, PLSearchField.Amount, ref stringFound);
            }

            return StringsMeetCriteria(searchInstance, stringFound);
        }

        #endregion

        #region SupportingEvents

        /// <summary>
        /// Material, labor and equipment supporting events are searched in that order under their
        /// own flags. An abort in one skips the rest.
        /// </summary>
        void SearchSupportingEvents()
        {
            if (AllowSearchSptMat)
            {
                // material supporting events
                SearchMaterialSupportingEvents(_pl.PLDoc.SupportingEvents.MaterialSupportingEvents);
                if (_abort) return;
            }

            if (AllowSearchSptLab)
            {
                // labor supporting events
                SearchLaborSupportingEvents(_pl.PLDoc.SupportingEvents.LaborSupportingEvents);
                if (_abort) return;
            }

            if (AllowSearchSptEqu)
            {
                // equipment supporting events
                SearchEquipmentSupportingEvents(_pl.PLDoc.SupportingEvents.EquipmentSupportingEvents);
            }
        }
        /// <summary>
        /// Walks the material supporting events and stops at the first abort.
        /// </summary>
        void SearchMaterialSupportingEvents(MaterialSupportingEventsDoc matSpts)
        {

            MaterialSupportingEventDoc matSpt;
            if (matSpts.GetFirst(out matSpt))
            {
                do
                {
                    SearchMaterialSupportingEvent(matSpt);
                    if (_abort) return;
                }
                while (matSpts.GetNext(ref matSpt));
            }

        }
        /// <summary>
        /// Every material supporting event is tested and counted. A hit is identified by its
        /// translated code with letter "M".
        /// </summary>
        void SearchMaterialSupportingEvent(MaterialSupportingEventDoc matSpt)
        {
            SearchInstance searchInstance;
            if (TestMaterialSupportingEvent(matSpt, out searchInstance))
            {
                searchInstance._type = PLInstanceType.SptMat;
                string rCode = matSpt.Code;
                string displayCode = _translator.SptCodeToDisplay("M", rCode);

                searchInstance._displayIdentifier = displayCode;
                searchInstance._doc = matSpt;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.SptMat, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Code and description are translated with letter "M", and the rate is compared when
        /// numeric.
        /// </summary>
        bool TestMaterialSupportingEvent(MaterialSupportingEventDoc matSpt, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string rCode = matSpt.Code;
            string rDesc = matSpt.Desc;
            string displayCode = _translator.SptCodeToDisplay("M", rCode);
            string displayDesc = _translator.SptDescToDisplay("M", rCode, rDesc);


            Test(displayCode, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(displayDesc, ref searchInstance, PLSearchField.Desc, ref stringFound);

            if (_searchingForNum)
            {
                Test(matSpt.Rate, ref searchInstance, PLSearchField.Rate, ref stringFound);
            }

            return StringsMeetCriteria(searchInstance, stringFound);
        }
        /// <summary>
        /// Walks the labor supporting events and stops at the first abort.
        /// </summary>
        void SearchLaborSupportingEvents(LaborSupportingEventsDoc labSpts)
        {

            LaborSupportingEventDoc labSpt;
            if (labSpts.GetFirst(out labSpt))
            {
                do
                {
                    SearchLaborSupportingEvent(labSpt);
                    if (_abort) return;
                }
                while (labSpts.GetNext(ref labSpt));
            }
        }
        /// <summary>
        /// Every labor supporting event is tested and counted. A hit is identified by its
        /// translated code with letter "L".
        /// </summary>
        void SearchLaborSupportingEvent(LaborSupportingEventDoc labSpt)
        {

            SearchInstance searchInstance;
            if (TestLaborSupportingEvent(labSpt, out searchInstance))
            {
                searchInstance._type = PLInstanceType.SptLab;
                string rCode = labSpt.Code;
                string displayCode = _translator.SptCodeToDisplay("L", rCode);

                searchInstance._displayIdentifier = displayCode;
                searchInstance._doc = labSpt;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.SptLab, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Tests the code, the labor description and rest description, each translated through
        /// SptLaborDescToDisplay, and when numeric the rate, rest rate and total rate. Each amount
        /// is recorded under its own field.
        /// </summary>
        bool TestLaborSupportingEvent(LaborSupportingEventDoc labSpt, out SearchInstance searchInstance)
        {

            searchInstance = null;
            bool[] stringFound = null;

            string rCode = labSpt.Code;
            string rDesc = labSpt.Desc;
            string rRestDesc = labSpt.RestDesc;

            string displayCode = _translator.SptCodeToDisplay("L", rCode);
            string displayDesc = _translator.SptLaborDescToDisplay(rCode, rDesc);
            string displayRestDesc = _translator.SptLaborDescToDisplay(rCode, rRestDesc);
            string displayTotalDesc = _translator.SptLaborDescToDisplay(rCode, rRestDesc);

            Test(displayCode, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(displayDesc, ref searchInstance, PLSearchField.Desc, ref stringFound);
            Test(displayRestDesc, ref searchInstance, PLSearchField.RestDesc, ref stringFound);
            Test(displayTotalDesc, ref searchInstance, PLSearchField.TotalDesc, ref stringFound);

            if (_searchingForNum)
            {
                Test(labSpt.Rate, ref searchInstance, PLSearchField.Rate, ref stringFound);
                Test(labSpt.RestRate, ref searchInstance, PLSearchField.RestRate, ref stringFound);
                Test(labSpt.TotalRate, ref searchInstance, PLSearchField.TotalRate, ref stringFound);
            }

            return StringsMeetCriteria(searchInstance, stringFound);
        }
        /// <summary>
        /// Walks the equipment supporting events and stops at the first abort.
        /// </summary>
        void SearchEquipmentSupportingEvents(EquipmentSupportingEventsDoc equSpts)
        {

            EquipmentSupportingEventDoc equSpt;
            if (equSpts.GetFirst(out equSpt))
            {
                do
                {
                    SearchEquipmentSupportingEvent(equSpt);
                    if (_abort) return;
                }
                while (equSpts.GetNext(ref equSpt));
            }
        }
        /// <summary>
        /// Every equipment supporting event is tested and counted.
        /// </summary>
        void SearchEquipmentSupportingEvent(EquipmentSupportingEventDoc equSpt)
        {

            SearchInstance searchInstance;
            if (TestEquipmentSupportingEvent(equSpt, out searchInstance))
            {
                searchInstance._type = PLInstanceType.SptEqu;
                // The identifier is the stored code as it is, while the test compares the code
                // translated with letter "E".
                string displayCode = equSpt.Code;

                searchInstance._displayIdentifier = displayCode;
                searchInstance._doc = equSpt;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.SptEqu, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Code and description are translated with letter "E", and the rate is compared when
        /// numeric.
        /// </summary>
        bool TestEquipmentSupportingEvent(EquipmentSupportingEventDoc equSpt, out SearchInstance searchInstance)
        {

            searchInstance = null;
            bool[] stringFound = null;

            string rCode = equSpt.Code;
            string rDesc = equSpt.Desc;

            string displayCode = _translator.SptCodeToDisplay("E", rCode);
            string displayDesc = _translator.SptDescToDisplay("E", rCode, rDesc);


            Test(displayCode, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(displayDesc, ref searchInstance, PLSearchField.Desc, ref stringFound);

            if (_searchingForNum)
            {
                Test(equSpt.Rate, ref searchInstance, PLSearchField.Rate, ref stringFound);
            }

            return StringsMeetCriteria(searchInstance, stringFound);
        }


        #endregion

        #region Categories

        /// <summary>
        /// Walks all categories under AllowSearchCategory and stops at the first abort.
        /// </summary>
        void SearchCategories()
        {
            if (AllowSearchCategory)
            {
                CategoriesDoc cats = _pl.PLDoc.Categories;
                CategoryDoc cat;
                if (cats.GetFirst(out cat))
                {
                    do
                    {
                        SearchCategory(cat);
                        if (_abort) return;
                    }
                    while (cats.GetNext(ref cat));
                }
            }
        }
        /// <summary>
        /// Every category is tested and counted. A hit is identified by its display code.
        /// </summary>
        void SearchCategory(CategoryDoc cat)
        {
            SearchInstance searchInstance;
            if (TestCategory(cat, out searchInstance))
            {
                searchInstance._type = PLInstanceType.Category;
                string cCode = cat.Code;
                string displayCode = _translator.CatCodeToDisplay(cCode);
                searchInstance._displayIdentifier = displayCode;
                searchInstance._doc = cat;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.Category, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Tests the category code and description, and when numeric its three distribution
        /// percentages for material, labor and equipment, each under its own field.
        /// </summary>
        bool TestCategory(CategoryDoc cat, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string cCode = cat.Code;
            string cDesc = cat.Desc;

            string displayCode = _translator.CatCodeToDisplay(cCode);
            string displayDesc = _translator.CatDescToDisplay(cCode, cDesc);

            Test(displayCode, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(displayDesc, ref searchInstance, PLSearchField.Desc, ref stringFound);

            if (_searchingForNum)
            {
                Test(cat.MatDistPercent, ref searchInstance, PLSearchField.MatDist, ref stringFound);
                Test(cat.LabDistPercent, ref searchInstance, PLSearchField.LabDist, ref stringFound);
                Test(cat.EquDistPercent, ref searchInstance, PLSearchField.EquDist, ref stringFound);

            }

            return StringsMeetCriteria(searchInstance, stringFound);
        }

        #endregion

        #region BurdenTaxes

        /// <summary>
        /// Walks all burden taxes under AllowSearchBurdenTax and stops at the first abort.
        /// </summary>
        void SearchBurdenTaxes()
        {
            if (AllowSearchBurdenTax)
            {
                BurdenTaxesDoc bts = _pl.PLDoc.BurdenTaxes;
                BurdenTaxDoc bt;
                if (bts.GetFirst(out bt))
                {
                    do
                    {
                        SearchBurdenTax(bt);
                        if (_abort) return;
                    }
                    while (bts.GetNext(ref bt));
                }
            }
        }
        /// <summary>
        /// Every burden tax is tested and counted. Its Type is both the searched code and, in
        /// display form, the identifier.
        /// </summary>
        void SearchBurdenTax(BurdenTaxDoc bt)
        {
            SearchInstance searchInstance;
            if (TestBurdenTax(bt, out searchInstance))
            {
                searchInstance._type = PLInstanceType.BurdenTax;
                string btCode = bt.Type;
                string displayCode = _translator.BurdenTaxDescToDisplay(btCode);
                searchInstance._displayIdentifier = displayCode;
                searchInstance._doc = bt;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.BurdenTax, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Only the translated type text is tested, plus the rate when numeric.
        /// </summary>
        bool TestBurdenTax(BurdenTaxDoc bt, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string rType = bt.Type;
            string displayCode = _translator.BurdenTaxDescToDisplay(rType);
            Test(displayCode, ref searchInstance, PLSearchField.Code, ref stringFound);

            if (_searchingForNum)
            {
                Test(bt.Rate, ref searchInstance, PLSearchField.Rate, ref stringFound);
            }

            return StringsMeetCriteria(searchInstance, stringFound);
        }

        #endregion

        #region Labor-Component Burdens

        /// <summary>
        /// Second walk over the labor components, producing LaborComponentBurdens results that are
        /// separate from the CmpLab results of the same component.
        /// </summary>
        void SearchLaborComponentBurdens()
        {
            if (AllowSearchLaborComponentBurdens)
            {
                LaborComponentsDoc labCmps = _pl.PLDoc.Components.LaborComponents;
                LaborComponentDoc labCmp;
                if (labCmps.GetFirst(out labCmp))
                {
                    do
                    {
                        SearchLaborComponentBurdens(labCmp);
                        if (_abort) return;
                    }
                    while (labCmps.GetNext(ref labCmp));
                }
            }
        }
        /// <summary>
        /// Every labor component is tested and counted again under this flag, and a hit is
        /// identified by the same "L" display code as in the component search.
        /// </summary>
        void SearchLaborComponentBurdens(LaborComponentDoc labCmp)
        {

            SearchInstance searchInstance;
            if (TestLaborComponentBurdens(labCmp, out searchInstance))
            {
                searchInstance._type = PLInstanceType.LaborComponentBurdens;
                string cmpCode = labCmp.Code;

                string displayCode = _translator.CmpCodeToDisplay("L", cmpCode);
                searchInstance._displayIdentifier = displayCode;

                searchInstance._doc = labCmp;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.LaborComponentBurdens, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Tests code and description like the component search, but its numeric fields are the
        /// fringe-benefit, workers' compensation and general-liability figures rather than the
        /// labor prices.
        /// </summary>
        bool TestLaborComponentBurdens(LaborComponentDoc labCmp, out SearchInstance searchInstance)
        {

            searchInstance = null;
            bool[] stringFound = null;

            string rCode = labCmp.Code;
            string rDesc = labCmp.Desc;

            string displayCode = _translator.CmpCodeToDisplay("L", rCode);
            string displayDesc = _translator.CmpDescToDisplay("L", rCode, rDesc);

            Test(displayCode, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(displayDesc, ref searchInstance, PLSearchField.Desc, ref stringFound);

            // Each of the four values is matched separately. A search for a percentage must equal
            // the stored figure, not a derived amount.
            if (_searchingForNum)
            {
                Test(labCmp.FringeBenefitsPercent, ref searchInstance, PLSearchField.FBPercent, ref stringFound);
                Test(labCmp.FringeBenefitsAmount, ref searchInstance, PLSearchField.FBAmount, ref stringFound);
                Test(labCmp.WorkersCompAmount, ref searchInstance, PLSearchField.WCAmount, ref stringFound);
                Test(labCmp.GeneralLiabilityPercent, ref searchInstance, PLSearchField.GLPercent, ref stringFound);
            }

            return StringsMeetCriteria(searchInstance, stringFound);

        }

        #endregion

        #region Jurisdictions

        /// <summary>
        /// Item lists are searched first, then jurisdictions with their sales taxes. An abort
        /// during the lists skips the jurisdictions.
        /// </summary>
        void SearchJurisdictions()
        {
            // The item lists belong to the jurisdictions document as a whole, so they are visited
            // once rather than for each jurisdiction.
            if (AllowSearchSalesTaxItemList)
            {
                SearchSalesTaxItemLists();
                if (_abort) return;
            }

            if (AllowSearchJuris
                || AllowSearchSalesTax)
            {
                SearchJurisdictionList();
            }
        }
        /// <summary>
        /// Walks every sales-tax item list and stops at the first abort.
        /// </summary>
        void SearchSalesTaxItemLists()
        {

            SalesTaxItemListsDoc stLists = _pl.PLDoc.Jurisdictions.SalesTaxItemLists;
            SalesTaxItemListDoc stList;
            if (stLists.GetFirst(out stList))
            {
                do
                {
                    SearchSalesTaxItemList(stList);
                    if (_abort) return;
                }
                while (stLists.GetNext(ref stList));
            }
        }
        /// <summary>
        /// Every list is tested and counted. Its Name is used directly as the identifier.
        /// </summary>
        void SearchSalesTaxItemList(SalesTaxItemListDoc stList)
        {

            SearchInstance searchInstance;
            if (TestSalesTaxItemList(stList, out searchInstance))
            {
                searchInstance._type = PLInstanceType.SalesTaxItemList;
                string displayIdentifier = stList.Name;

                searchInstance._displayIdentifier = displayIdentifier;
                searchInstance._doc = stList;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.SalesTaxItemList, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Name and Contents are tested as stored, without translation, under the Code and Desc
        /// fields.
        /// </summary>
        bool TestSalesTaxItemList(SalesTaxItemListDoc stList, out SearchInstance searchInstance)
        {

            searchInstance = null;
            bool[] stringFound = null;

            Test(stList.Name, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(stList.Contents, ref searchInstance, PLSearchField.Desc, ref stringFound);

            return StringsMeetCriteria(searchInstance, stringFound);

        }
        /// <summary>
        /// Visits each jurisdiction and stops at the first abort. Whether the jurisdiction itself,
        /// its sales taxes, or both are tested is decided in SearchJurisdiction.
        /// </summary>
        void SearchJurisdictionList()
        {
            JurisdictionsDoc juris = _pl.PLDoc.Jurisdictions;
    
            JurisdictionDoc jur;
            if (juris.GetFirst(out jur))
            {
                do
                {
                    SearchJurisdiction(jur);
                    if (_abort) return;
                }
                while (juris.GetNext(ref jur));
            }
        }
        /// <summary>
        /// Tests the jurisdiction under AllowSearchJuris, then its sales taxes under
        /// AllowSearchSalesTax, so sales taxes can be searched with jurisdictions off.
        /// </summary>
        void SearchJurisdiction(JurisdictionDoc jur)
        {
            if (AllowSearchJuris)
            {
                SearchInstance searchInstance;
                if (TestJurisdiction(jur, out searchInstance))
                {
                    searchInstance._type = PLInstanceType.Juris;
                    string curNum = jur.Name;

                    searchInstance._displayIdentifier = curNum;
                    searchInstance._doc = jur;
                    _searchResults.Add(searchInstance);
                }
                _searchResults.IncrementElementsChecked();
                if (_notifyFunc != null
                    && _searchResults.ElementsChecked % _granularityOfNotify == 0)
                {
                    _notifyFunc(PLInstanceType.Juris, _searchResults, out _abort);
                }
                // Returning here on abort prevents this jurisdiction's sales taxes from being
                // checked.
                if (_abort) return;
            }

            if (AllowSearchSalesTax)
            {
                SearchSalesTaxes(jur);
            }
        }
        /// <summary>
        /// Only the jurisdiction name is tested, as stored.
        /// </summary>
        bool TestJurisdiction(JurisdictionDoc jur, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string rCode = jur.Name;

            Test(rCode, ref searchInstance, PLSearchField.Code, ref stringFound);

            return StringsMeetCriteria(searchInstance, stringFound);
        }

        /// <summary>
        /// Walks one jurisdiction's sales taxes and stops at the first abort.
        /// </summary>
        void SearchSalesTaxes(JurisdictionDoc jur)
        {

            SalesTaxesDoc salesTaxes = jur.SalesTaxes;
            Ixrerio.Data.PLDoc.SalesTaxDoc salesTax;
            if (salesTaxes.GetFirst(out salesTax))
            {
                do
                {
                    SearchSalesTax(salesTax);
                    if (_abort) return;
                }
                while (salesTaxes.GetNext(ref salesTax));
            }
        }
        /// <summary>
        /// Every sales tax is tested and counted. The stored Type, untranslated, is the identifier.
        /// </summary>
        void SearchSalesTax(Ixrerio.Data.PLDoc.SalesTaxDoc salesTax)
        {
            SearchInstance searchInstance;
            if (TestSalesTax(salesTax, out searchInstance))
            {
                searchInstance._type = PLInstanceType.SalesTax;
                string rType = salesTax.Type;

                string displayIdentifier = rType;
                searchInstance._displayIdentifier = displayIdentifier;
                searchInstance._doc = salesTax;
                _searchResults.Add(searchInstance);
            }
            _searchResults.IncrementElementsChecked();
            if (_notifyFunc != null
                && _searchResults.ElementsChecked % _granularityOfNotify == 0)
            {
                _notifyFunc(PLInstanceType.SalesTax, _searchResults, out _abort);
            }
        }
        /// <summary>
        /// Tests the translated type and base, the Result value as given, and the rate when
        /// numeric.
        /// </summary>
        bool TestSalesTax(Ixrerio.Data.PLDoc.SalesTaxDoc salesTax, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            string rType = salesTax.Type;
            string rBase = salesTax.Base;
            string displayType = _translator.SalesTaxDescToDisplay(rType);
            string displayBase = _translator.SalesTaxBaseToDisplay(rBase);

            Test(displayType, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(displayBase, ref searchInstance, PLSearchField.Base, ref stringFound);
            // Result goes through the generic Test, so it matches as text only if it is a string,
            // or numerically only if it is a double.
            Test(salesTax.Result, ref searchInstance, PLSearchField.Result, ref stringFound);

            if (_searchingForNum)
            {
                Test(salesTax.Rate, ref searchInstance, PLSearchField.Rate, ref stringFound);
            }

            return StringsMeetCriteria(searchInstance, stringFound);
        }

        #endregion

        #region PLInfo

        /// <summary>
        /// The price-list info is one element, tested under AllowSearchPL and counted once.
        /// </summary>
        void SearchPLInfo()
        {
            if (AllowSearchPL)
            {
                SearchInstance searchInstance;
                if (TestPLInfo(_pl.PLDoc.PLInfo, out searchInstance))
                {
                    searchInstance._type = PLInstanceType.PL;
                    // A fixed resource string identifies this hit, since there is only one info
                    // record.
                    searchInstance._displayIdentifier = RS.PLDC_PL_INFO;
                    searchInstance._doc = _pl.PLDoc.PLInfo;
                    _searchResults.Add(searchInstance);
                }
                _searchResults.IncrementElementsChecked();
                if (_notifyFunc != null
                    && _searchResults.ElementsChecked % _granularityOfNotify == 0)
                {
                    _notifyFunc(PLInstanceType.PL, _searchResults, out _abort);
                }
            }
        }
        /// <summary>
        /// Tests the name, description and note as stored, under the Code, Desc and Note fields.
        /// </summary>
        bool TestPLInfo(PLInfoDoc plInfo, out SearchInstance searchInstance)
        {
            searchInstance = null;
            bool[] stringFound = null;

            Test(plInfo.Name, ref searchInstance, PLSearchField.Code, ref stringFound);
            Test(plInfo.Desc, ref searchInstance, PLSearchField.Desc, ref stringFound);
            Test(plInfo.Note, ref searchInstance, PLSearchField.Note, ref stringFound);

            return StringsMeetCriteria(searchInstance, stringFound);
        }

        #endregion

        /// <summary>
        /// Makes the final decision after all Test calls for one element. Outside MatchAll, a
        /// non-null instance implies stringFound was allocated, because Test creates both only on a
        /// hit.
        /// </summary>
        bool StringsMeetCriteria(SearchInstance searchInstance, bool[] stringFound)
        {
            // MatchAll accepts every element. Test gives such elements an instance with no field
            // instances.
            if (_searchStringCriteria == SearchStringCriteria.MatchAll)
            {
                return true;
            }
            else
            {
                // No field matched any string, so the element is rejected under any other
                // criterion.
                if (searchInstance == null)
                {
                    return false;
                }
                else
                {
                    // At least one field held at least one string, which is enough for Or.
                    if (_searchStringCriteria == SearchStringCriteria.Or)
                    {
                        return true;
                    }
                    else
                    {
                        // Under any remaining criterion, every search string must have been found
                        // in some field of this element. For strings "PIPE" and "COPPER", PIPE in
                        // the description and COPPER in the notes gives [true, true] and a match,
                        // while PIPE alone gives [true, false] and a rejection.
                        for (int i = stringFound.Length, j = 0; j < i; j++)
                        {
                            if (!stringFound[j])
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                }
            }
        }
        /// <summary>
        /// Compares one field value with every search string and, on any hit, adds a
        /// SearchFieldInstance to the element's instance and marks the matched strings in
        /// stringFound. It returns true if this field matched. Values that are null or of any type
        /// other than string or double never match.
        /// </summary>
        bool Test(object obj, ref SearchInstance searchInstance, PLSearchField searchField, ref bool[] stringFound)
        {

            // Under MatchAll, the first call creates an empty instance and returns true before
            // scanning. Later calls see the same empty instance and return early too, so no field
            // is ever scanned or recorded.
            if (_searchStringCriteria == SearchStringCriteria.MatchAll)
            {
                if (searchInstance == null)
                {
                    searchInstance = new SearchInstance();
                }
                // Under MatchAll this is always reached with no field instances, because nothing
                // below runs and adds one in that mode.
                if (searchInstance._fieldInstances.Count == 0)
                {
                    return true;
                }
            }

            FoundStrings fs = null;
            // The string branch tests every search string against the text. The double branch
            // tests only the strings that convert to a number.
            if (obj is string)
            {
                string displayDesc = (string)obj;
                // Only the field text is upper-cased. Each search string is passed to the
                // containment check as stored.
                string uppDisplayDesc = displayDesc.ToUpper();

                for (int i = _stringsToSearch.Count, j = 0; j < i; j++)
                {
                    string curString = _stringsToSearch[j];

                    // The third argument requests whole-word matching when WordCriteria is Whole
                    // and partial matching otherwise.
                    if (SysString.StringContainsString(uppDisplayDesc, curString, _wordCriteria == WordCriteria.Whole))
                    {
                        if (fs == null)
                        {
                            fs = new FoundStrings();
                        }
                        fs.Add(curString);

                        if (stringFound == null)
                        {
                            // Allocated on the first hit for this element, sized to the current
                            // string count, and then shared by every later Test call for the
                            // element through the ref parameter.
                            stringFound = new bool[i];
                        }
                        stringFound[j] = true;
                    }
                }
            }
            else if (obj is double)
            {
                // A field of type double is compared with the parsed value of each numeric search
                // string, not with its text.
                double num = (double)obj;
                for (int i = _stringsToSearch.Count, j = 0; j < i; j++)
                {
                    SearchInfo si = _stringsToSearch.GetSearchInfo(j);
                    if (si._convertableToNum)
                    {
                        // A result of 0 from CompareDoubles is taken as equality between the
                        // search value and the field.
                        if (SysMath.CompareDoubles(si._num, num) == 0)
                        {
                            string curString = _stringsToSearch[j];

                            if (fs == null)
                            {
                                fs = new FoundStrings();
                            }
                            fs.Add(curString);

                            if (stringFound == null)
                            {
                                stringFound = new bool[i];
                            }
                            stringFound[j] = true;
                        }
                    }
                }
            }

            // One SearchFieldInstance is recorded per matching field, listing every string found
            // in it. Fields with no hits leave the instance untouched.
            if (fs != null)
            {
                if (searchInstance == null)
                {
                    searchInstance = new SearchInstance();
                }
                SearchFieldInstance sfi = new SearchFieldInstance();
                sfi._searchStringsFound = fs;
                sfi._field = searchField;
                // The field's contents are stored as obj.ToString(), so a double is kept in its
                // default formatted form.
                sfi._fieldContents = obj.ToString();

                searchInstance._fieldInstances.Add(sfi);

                return true;
            }
            else
            {
                return false;
            }

        }


    }
}
