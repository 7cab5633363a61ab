/*
 * Holds search result items as an XML container element and exposes them through
 * ISearchResultItems as an IList of the interface type. The list wrapper is built on first access
 * and released by DestroySubElements, and CreateItem supplies new empty items for callers to fill
 * and add.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data
{
    /// <summary>
    /// Interfaces methods and properties for working with the MIL_SEARCH_RESULT_ITEMS XML Container
    /// class.
    /// </summary>
    [Serializable]
    public class SearchResultItems : XactDocContainer<SearchResultItem>, ISerializable, ISearchResultItems, ICollectionDoc<ISearchResultItem>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_ITEM_INFOS");
        private static readonly XMLTag TOTAL_COUNT = XMLTagStrings.GetTag("TOTAL_COUNT");

        public SearchResultItems() : base(TAG_ID) { }
        public SearchResultItems(XactDoc parent) : base(parent, TAG_ID) { }

        void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        } 

        #region ISearchResultItems members

        public System.Collections.Generic.IList<ISearchResultItem> Items
        {
            get
            {
                if (_searchResultItems == null)
                {
                    // The list wraps this container; it is created once and reused until
                    // DestroySubElements clears it.
                    _searchResultItems = new XactDocList<ISearchResultItem, SearchResultItem>(this);
                }
                return _searchResultItems;
            }
        }
        private XactDocList<ISearchResultItem, SearchResultItem> _searchResultItems = null;

        public Jalterel.Core.Project.ISearchResultItem CreateItem()
        {
            // Returns a new item that is not yet in Items; the caller must add it to the list to
            // make it part of this container.
            return new SearchResultItem();
        }

        protected override void DestroySubElements()
        {
            _searchResultItems = null;
        }
        
        #endregion
    }
}
