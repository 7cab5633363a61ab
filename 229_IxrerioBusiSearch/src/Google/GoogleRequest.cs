/*
 * Runs a Google shopping search and turns its Atom XML response into search result items. The URL
 * comes from GoogleHelper in non-JSON form. GetResultsFromResponse parses the document and stores
 * the OpenSearch total and the first spelling suggestion as instance state. It then maps each
 * entry's product fields through GAtomEntry and filters them into SearchResultItem objects. The
 * stored suggestion is later copied onto the result set by OnAfterGetResultsFromResponse and into
 * the cache item built by AddToCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Ixrerio.Busi.Search.Interfaces;
using Core.Data;
using Core.Data.Search;
using Core.Sys;
using System.Web;

namespace Ixrerio.Busi.Search.Google
{
    public class GoogleRequest : HttpSearchRequest, IGoogleRequest
    {
        /// <summary>
        /// searchV1 Open Search namespace
        /// </summary>
        private XNamespace _nsOpenSearch;

        /// <summary>
        /// searchV1 Google namespace
        /// </summary>
        private XNamespace _nsS;

        /// <summary>
        /// searchV1 Atom namespace
        /// </summary>
        private XNamespace _nsAtom;

        /// <summary>
        /// True only when the last parsed response's first suggestion contained the exclusion term;
        /// AlternateText can still hold a suggestion when this is false.
        /// </summary>
        public bool HasSpellCheck { get; protected set; }

        public string AlternateText { get; protected set; }

        public override SearchType Type
        {
            get { return SearchType.Google; }
        }

        #region Constructors

        /// <summary>
        /// These namespaces qualify every element lookup below; an element in any other namespace
        /// is not matched by the Descendants queries.
        /// </summary>
        public GoogleRequest()
        {
            _nsOpenSearch = @"http://a9.com/-/spec/opensearchrss/1.0/";
            _nsS = "http://www.google.com/shopping/api/schemas/2010";
            _nsAtom = "http://www.w3.org/2005/Atom";
        }

        #endregion

        public override SearchResultItems GetResultsFromResponse(
            string response,
            int displayedResultsCount,
            SearchOptions searchOptions,
            out bool enoughResultsFound,
            out int totalResults)
        {
            // enoughResultsFound is always true here. A null or empty response returns an empty
            // set with a total of zero.
            SearchResultItems resultItems = new SearchResultItems();
            enoughResultsFound = true;
            totalResults = 0;

            if (string.IsNullOrEmpty(response))
            {
                return resultItems;
            }

            // XDocument.Parse throws on malformed XML, and this method does not catch it.
            XDocument xNewDoc = XDocument.Parse(response);

            totalResults = GetTotalResults(xNewDoc);

            string alternateSpellText;
            // Each parsed response replaces the spelling state, so a later call overwrites the
            // previous suggestion.
            HasSpellCheck = CheckHasSpellCheck(xNewDoc, out alternateSpellText);
            AlternateText = alternateSpellText;

            // Each Atom entry yields its product elements. Descendants then gathers every nested
            // element under them, not just direct children, and GetGAtomEntry filters these by
            // local name.
            var entries = from e in xNewDoc.Descendants(_nsAtom + "entry")
                          select e.Elements(_nsS + "product");

            foreach (IEnumerable<XElement> productElements in entries)
            {
                if (productElements == null)
                {
                    continue;
                }

                IEnumerable<XElement> descendants = productElements.Descendants();
                if (descendants == null)
                {
                    continue;
                }

                GAtomEntry entry = GetGAtomEntry(descendants);
                // GetResultItem returns null for rejected entries, which are skipped, so the
                // returned count can be lower than the number of entries.
                SearchResultItem item = GetResultItem(entry);

                if (item != null)
                {
                    resultItems.Add(item);
                }
            }

            return resultItems;
        }

        [NotNull]
        private static GAtomEntry GetGAtomEntry([NotNull] IEnumerable<XElement> productChildElements)
        {
            GAtomEntry entry = new GAtomEntry();

            foreach (XElement child in productChildElements)
            {
                if (child == null)
                {
                    continue;
                }

                // Only the local name is compared, so a product field's namespace is ignored here.
                string name = child.Name.LocalName;
                string value = child.Value;

                if (name == GAtomEntry.VENDOR)
                {
                    entry.addAttribute(GAtomEntry.VENDOR, value);
                }
                else if (name == GAtomEntry.UPDATED)
                {
                    entry.addAttribute(GAtomEntry.UPDATED, value);
                }
                else if (name == GAtomEntry.TITLE)
                {
                    entry.addAttribute(GAtomEntry.TITLE, value);
                }
                else if (name == GAtomEntry.LINK)
                {
                    entry.addAttribute(GAtomEntry.LINK, value);
                }
                else if (name == GAtomEntry.BRAND)
                {
                    entry.addAttribute(GAtomEntry.BRAND, value);
                }
                else if (name == GAtomEntry.PRICE)
                {
                    entry.addAttribute(GAtomEntry.PRICE, value);
                }
                else if (name == GAtomEntry.IMAGE_LINK)
                {
                    // The image link comes from the element's first attribute rather than its
                    // text; an element with no attribute records no image link.
                    XAttribute attr = child.FirstAttribute;

                    if (attr != null)
                    {
                        entry.addAttribute(GAtomEntry.IMAGE_LINK, attr.Value);
                    }
                }
            }

            return entry;
        }

        /// <summary>
        /// Check we have a 'spell check result' in our result
        /// </summary>
        private bool CheckHasSpellCheck([NotNull] XDocument xNewDoc, out string alternateText)
        {
            alternateText = string.Empty;

            IEnumerable<string> suggestions = from e in xNewDoc.Descendants(_nsS + "suggestion")
                                              select e.Value;

            // Only the first suggestion counts. If it is samsng tv followed by the exclusion term,
            // the text before the term, samsng tv, is kept and true is returned. A suggestion
            // without the term is kept whole, but false is returned.
            string firstSuggestion = suggestions.FirstOrDefault();
            if (firstSuggestion != null)
            {
                int index = firstSuggestion.IndexOf(" -ebay", StringComparison.Ordinal);

                if (index != -1)
                {
                    alternateText = firstSuggestion.Substring(0, index);
                    return true;
                }
                else
                {
                    alternateText = firstSuggestion;
                }
            }

            return false;
        }

        /// <summary>
        /// Get the expected total amount of search results
        /// </summary>
        private int GetTotalResults([NotNull] XDocument xNewDoc)
        {
            int totalResults = 0;

            IEnumerable<string> results = from e in xNewDoc.Descendants(_nsOpenSearch + "totalResults")
                                          select e.Value;

            // Only the first totalResults element is read. A missing or non-numeric value gives 0,
            // because TryParse sets its out value to zero on failure.
            string total = results.FirstOrDefault();
            if (total != null)
            {
                int nTotal;
                int.TryParse(total, out nTotal);
                totalResults = nTotal;
            }

            return totalResults;
        }

        protected override void InitUrl()
        {
            // Always requests the Atom form, to match the XML parsing in GetResultsFromResponse.
            Url = GoogleHelper.GetUrl(false, _query);
        }

        protected override void OnAfterGetResultsFromResponse(WebItemResultSet webItemResults)
        {
            base.OnAfterGetResultsFromResponse(webItemResults);

            // The text is copied only when HasSpellCheck is true, so a suggestion without the
            // exclusion term never reaches the result set here.
            if (HasSpellCheck)
            {
                webItemResults.AlternateSpellText = AlternateText;
            }
        }

        /// <summary>
        /// Get the result item from the atom entry
        /// </summary>
        [CanBeNull]
        private SearchResultItem GetResultItem([CanBeNull] GAtomEntry entry)
        {
            if (entry == null)
            {
                return null;
            }

            double dPrice;
            // An unparseable price leaves dPrice at 0, and the range check below rejects that.
            double.TryParse(entry.GetAttribute(GAtomEntry.PRICE), out dPrice);

            string description = entry.GetAttribute(GAtomEntry.TITLE);

            // An item is kept only when its price is strictly between 0 and 1,000,000 and its
            // title passes ContainsOffensiveResult. A price of 0 or 1000000, or a missing price,
            // yields null.
            if ((dPrice > 0) && (dPrice < 1000000) && !ContainsOffensiveResult(description))
            {
                SearchResultItem item = new SearchResultItem
                    {
                        Description = description,
                        Price = SysMath.Round(dPrice, 2)
                    };

                DateTime dtPriceDate;
                // When the updated value does not parse, the XWDateTime(true) constructor is used
                // instead.
                if (DateTime.TryParse(entry.GetAttribute(GAtomEntry.UPDATED), out dtPriceDate))
                {
                    item.PriceDate = new XWDateTime(dtPriceDate);
                }
                else
                {
                    item.PriceDate = new XWDateTime(true);
                }

                item.Manufacturer = entry.GetAttribute(GAtomEntry.BRAND);
                item.Vendor = entry.GetAttribute(GAtomEntry.VENDOR);
                item.Source = SearchResultItem.SourceEnum.Google;
                // The link is HTML-decoded, so an entity such as &amp; inside the product URL
                // becomes a plain &.
                item.URL = HttpUtility.HtmlDecode(entry.GetAttribute(GAtomEntry.LINK));
                item.ImageURL = entry.GetAttribute(GAtomEntry.IMAGE_LINK);

                // Every Google item gets the same category and selector from GetUSRMISCCatSel.
                SearchProcessor.CatSel catSel = GetUSRMISCCatSel();
                item.Category = catSel.cat;
                item.Selector = catSel.sel;

                return item;
            }

            return null;
        }

        protected override void AddToCache(
            string key,
            SearchResultItems items,
            int totalResults,
            bool enoughResultsFound)
        {
            // The cache item carries AlternateText from the last parse, even when HasSpellCheck is
            // false.
            OnTryAddToCache(key, new GoogleRequestCacheItem(items, totalResults, this.AlternateText), enoughResultsFound);
        }
    }
}
