/*
 * Serializable XactDoc for a MIL_SEARCH_RESULT element. It exposes a SearchResults child
 * collection that is created on first read with this document as its owner.
 */
using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [Serializable]
    public class MILSearchResult : XactDoc, ISerializable
    {
        #region Private Static Fields

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_SEARCH_RESULT");

        private static readonly XMLTag MATCH_BRAND = XMLTagStrings.GetTag("match_brand");
        private static readonly XMLTag MATCH_BRAND_COUNT = XMLTagStrings.GetTag("match_brand_count");
        private static readonly XMLTag MATCH_BRAND_FAMILY = XMLTagStrings.GetTag("match_brand_family");
        private static readonly XMLTag MATCH_BRAND_FAMILY_COUNT = XMLTagStrings.GetTag("match_brand_family_count");

        #endregion


        #region Private Instance Fields

        private SearchResultItems _searchResults;
        private FeatureInfos _featureResults;

        #endregion


        #region Constructors

        public MILSearchResult() : base(TAG_ID) { }

        #endregion


        #region Public Instance Properties

        /// <summary>
        /// Cached after the first read, so callers share one SearchResultItems until
        /// DestroySubElements resets it.
        /// </summary>
        [NotNull]
        public SearchResultItems SearchResults => _searchResults ?? (_searchResults = new SearchResultItems(this));

        #endregion


        #region Overrides

        /// <summary>
        /// The base cleanup runs first, then both cached children are dropped so that SearchResults
        /// builds a new collection on its next read.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            _searchResults = null;
            _featureResults = null;
        }

        #endregion
    }
}
