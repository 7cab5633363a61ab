/*
 * Suggestion backed by a palette search result. Category and selector are read from the wrapped
 * result's palette item on every access. Code, description and unit price are settable properties
 * that the constructor leaves unset. ToString returns the description.
 */
namespace Ixrerio.Busi.Search
{
    using Core.Data.Search;
    using Core.Sys;

    using Interfaces;

    public class PlSuggestResult : ISuggestResult
    {
        [NotNull]
        public string Category
        {
            get { return PLSuggestResult.PaletteItem.Category; }
        }

        [NotNull]
        public string Selector
        {
            get { return PLSuggestResult.PaletteItem.Selector; }
        }

        [NotNull]
        public string Code { get; set; }

        [NotNull]
        public string Description { get; set; }

        public double UnitPrice { get; set; }

        public PaletteSearchResult PLSuggestResult { get; private set; }

        public PlSuggestResult(PaletteSearchResult psr)
        {
            PLSuggestResult = psr;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
