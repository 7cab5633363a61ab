/*
 * Container of FactorItemFilterDoc children under FACTOR_ITEM_FILTERS, with lookups that walk the
 * children in their stored order.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    /// <summary>
    /// A Factor Item Filters Doc. Consists of named filters that the factor window knows how deal with
    /// </summary>
    public class FactorItemFiltersDoc : XactDocContainer<FactorItemFilterDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FACTOR_ITEM_FILTERS");

        public FactorItemFiltersDoc() : base(TAG_NAME)
        {
        }

        public FactorItemFiltersDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        public FactorItemFiltersDoc([NotNull]FactorItemFiltersDoc peer) : base(peer)
        {
        }

        [CanBeNull]
        public FactorItemFilterDoc GetDefault()
        {
            // Returns the first child with IsDefault set, or null when none has it. If several are
            // marked, only the earliest counts.
            return this.FirstOrDefault( child => child.IsDefault );
        }

        public List<string> ToList()
        {
            // Names come back in child order, with empty or duplicate names kept as they are.
            List<string> filterNames = new List<string>();
            foreach (FactorItemFilterDoc child in this)
            {
                filterNames.Add(child.Name);
            }
            return filterNames;
        }

        public string GetFilterByName(string name)
        {
            foreach (FactorItemFilterDoc child in this)
            {
                // Matching uses string ==, so it is exact and case-sensitive, and the first
                // matching child wins.
                if (child.Name == name)
                    return child.Filter;
            }
            // Returns an empty string rather than null when no name matches, so callers cannot
            // tell a missing filter from one whose Filter is empty.
            return string.Empty;
        }
    }
}
