/*
 * Wraps a search result item as a suggestion. Description and unit price are read once, at
 * construction. Category and selector are read from the wrapped item on every access, so only
 * those two follow later changes to the item.
 */
namespace Ixrerio.Busi.Search
{
    using Core.Data;
    using Core.Sys;

    using Interfaces;

    public class MILSuggestResult : ISuggestResult
    {
        [NotNull]
        public string Description { get; private set; }

        [NotNull]
        public string Category
        {
            get { return SearchResultItem.Category; }
        }

        [NotNull]
        public string Selector
        {
            get { return SearchResultItem.Selector; }
        }

        [NotNull]
        public SearchResultItem SearchResultItem { get; private set; }

        public double UnitPrice { get; private set; }

        /// <summary>
        /// The item must not be null, because its description and price are read here.
        /// </summary>
        public MILSuggestResult([NotNull] SearchResultItem sri)
        {
            Description = sri.Description;
            UnitPrice = sri.Price;
            SearchResultItem = sri;
        }

        /// <summary>
        /// Returns the description captured at construction, so lists show that text.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
