/*
 * Pairs a palette item found by a search with two flags, MatchingCode and IsContents; being a
 * struct, it is copied by value on assignment.
 */
namespace Core.Data.Search
{
    using Core.Sys;
    using System;

    [Serializable]
    public struct PaletteSearchResult
    {
        public PaletteItemDoc PaletteItem;
        public bool MatchingCode;
        public bool IsContents;

        public PaletteSearchResult(PaletteItemDoc itemDoc, bool matchingCode, bool isContents)
        {
            this.PaletteItem = itemDoc;
            this.MatchingCode = matchingCode;
            this.IsContents = isContents;
        }
    }
}
