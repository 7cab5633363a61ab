/*
 * Plain data holder for one auto-suggest selection: category and selector codes, their display
 * forms, a selector description and a unit price. It performs no validation or formatting.
 */
namespace Ixrerio.Busi.Search
{
    using Core.Sys;

    public class PlAutoSuggestSelectorResult
    {
        /// <summary>
        /// XC format
        /// </summary>
        [NotNull]
        public string Category { get; set; }

        /// <summary>
        /// Display format:
        /// Option-Firexting to::2::Option Firexting
        /// </summary>
        [NotNull]
        public string DisplayCategory { get; set; }

        /// <summary>
        /// XC format
        /// </summary>
        [NotNull]
        public string Selector { get; set; }

        /// <summary>
        /// Display format:
        /// Option-Firexting to::2::Option Firexting
        /// </summary>
        [NotNull]
        public string DisplaySelector { get; set; }

        [NotNull]
        public string SelectorDescription { get; set; }

        public double UnitPrice { get; set; }

        /// <summary>
        /// Allows the object to be built by setting its properties one at a time.
        /// </summary>
        public PlAutoSuggestSelectorResult()
        {
        }

        /// <summary>
        /// Stores each argument unchanged in the matching property; nothing is checked, trimmed or
        /// converted between the code and display forms.
        /// </summary>
        public PlAutoSuggestSelectorResult([NotNull]string category, [NotNull]string displayCategory, [NotNull]string selector, [NotNull]string displaySelector, [NotNull]string selectorDescription, double unitPrice)
        {
            Category = category;
            DisplayCategory = displayCategory;
            Selector = selector;
            DisplaySelector = displaySelector;
            SelectorDescription = selectorDescription;
            UnitPrice = unitPrice;
        }
    }
}
