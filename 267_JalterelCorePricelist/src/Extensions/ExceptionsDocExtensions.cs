/*
 * Copies an exceptions document and picks which exception applies to a category and selector.
 * GetFromException walks every exception and keeps those whose item for the category passes the
 * selector test. When several pass, it resolves between them with IsExceptionMoreRestrictive.
 * IsTaxInList parses a comma-separated selector list and wildcard-matches each entry against the
 * given category and selector.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ExceptionsDocExtensions
    {
        public static void CopyTo(this IExceptionsDoc source, IExceptionsDoc dest)
        {
            dest.Name = source.Name;
            dest.TaxDefault = source.TaxDefault;
            // Clearing first makes the copy replace the destination's items rather than add to
            // them.
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var newDoc = dest.CreateItem();
                item.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }

        /// <summary>
        /// Returns false with a null result when cat is null or empty. A later qualifying exception
        /// replaces the current result only when IsExceptionMoreRestrictive on the current result
        /// returns true for it, so otherwise the earlier one is kept.
        /// </summary>
        public static bool GetFromException(this IExceptionsDoc doc, string cat, string sel, string categoryForRemove, out IExceptionDoc result)
        {
            result = null;
            if (string.IsNullOrEmpty(cat))
                return false;
            foreach (var facDoc in doc.Items)
            {
                var include = false;

                IExceptionItemDoc exceptionItem;
                if (facDoc.ExceptionItems.Get(cat, out exceptionItem) && exceptionItem.Category == cat)
                {
                    // Mode None includes the exception for any selector. With a non-empty list,
                    // InList includes it when sel matches an entry, and NotInList includes it when
                    // no entry matches. With an empty list, it is included only under NotInList.
                    if (exceptionItem.SelectorsToTax != SelectorsToTaxType.None)
                    {
                        if (exceptionItem.SelectorsList.Length > 0)
                        {
                            // Passing null for cat and act makes each entry be read as a bare
                            // selector pattern compared against sel, with no category split and no
                            // removal check.
                            var fIsTaxInList = IsTaxInList(exceptionItem.SelectorsList, null, sel, null, categoryForRemove);

                            if ((fIsTaxInList && exceptionItem.SelectorsToTax == SelectorsToTaxType.InList) || (!fIsTaxInList && exceptionItem.SelectorsToTax == SelectorsToTaxType.NotInList))
                                include = true;
                        }
                        else if (exceptionItem.SelectorsToTax == SelectorsToTaxType.NotInList)
                            include = true;
                    }
                    else
                        include = true;
                }

                if (include)
                {
                    if (result == null)
                        result = facDoc;
                    else if (result.IsExceptionMoreRestrictive(facDoc))
                        result = facDoc;
                }
            }

            return result != null;
        }
        /// <summary>
        /// Returns true at the first matching entry and false when none matches. When act is "-"
        /// and matchRemoveItems is false, entries are tested only on their category against
        /// categoryForRemove and the selector is ignored.
        /// </summary>
        public static bool IsTaxInList(string listText, string cat, string sel, string act, string categoryForRemove, bool matchRemoveItems = false)
        {
            listText = listText.ToUpper();

            var nStart = 0;
            var nEnd = 0;
            var nLen = listText.Length;
            // The loop ends once no comma remains. For example, "A, B" yields "A", then " B"
            // trimmed to "B", and the second IndexOf returns -1, which stops the loop.
            while (nEnd >= 0 && nStart < nLen)
            {
                nEnd = listText.IndexOf(',', nStart);

                string text;
                if (nEnd < 0)
                    text = listText.Substring(nStart);
                else
                {
                    text = listText.Substring(nStart, nEnd - nStart);
                    nStart = nEnd + 1;
                }

                text = text.Trim();
                // Empty entries from doubled or trailing commas are skipped. The continue re-tests
                // the loop condition, so an empty final entry still ends the loop.
                if (text.Length == 0)
                    continue;

                // Break out the cat and sel.
                int nSpace = text.IndexOf(' ');
                string listCat = null;
                string listSel;

                // With a category, an entry reads as "CAT SEL", and a lone word means that
                // category with selector "*". Without a category, the whole entry is the selector
                // pattern.
                if (cat != null)
                {
                    if (nSpace < 0)
                    {
                        listCat = text.Trim();
                        listSel = "*";
                    }
                    else
                    {
                        listCat = text.Substring(0, nSpace).Trim();
                        listSel = text.Substring(nSpace + 1).Trim();
                    }
                }
                else
                    listSel = text.Trim();

                // We need to see if there is a category (item code) that is stuck
                // up against the selector.

                if ((cat != null) && (listCat.Length > 3))
                {
                    // Category codes are three characters. "ABC*" becomes category "ABC" with the
                    // selector unchanged. "ABC123" becomes category "ABC" and selector "123",
                    // which replaces any selector that followed a space.
                    if (listCat[3] == '*')
                        listCat = listCat.Substring(0, 3);
                    else
                    {
                        listSel = listCat.Substring(3);
                        listCat = listCat.Substring(0, 3);
                    }
                }

                // Special check for item removal.
                if ((act != null) && (act == "-") && !matchRemoveItems)
                {
                    // In removal mode a match needs only the entry's category to match
                    // categoryForRemove.
                    if (categoryForRemove.WildcardMatch(listCat))
                        return true;
                }
                // Usually we just do a standard comparison.
                else if ((cat == null) || cat.WildcardMatch(listCat))
                {
                    // A null cat skips the category test, so only the selector pattern decides.
                    if (sel.WildcardMatch(listSel))
                        return true;
                }
            }

            // Not Found
            return false;
        }

    }
}
