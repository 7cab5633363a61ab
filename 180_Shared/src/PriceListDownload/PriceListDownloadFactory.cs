/*
 * Creates the search and reference-data objects for a price list, each over the one database path
 * given at construction and scoped by the caller's price list code. Every call returns a new
 * instance.
 */
using System.IO;
using iOS_Shared;
using Shared.Data;
using Shared.ItemSearch;
using Shared.ItemSearch.Lucene;
using Shared.Managers;
using Shared.Util;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload
{
    public class PriceListDownloadFactory : IPriceListDownloadFactory
    {
        string _databasePath;

        public PriceListDownloadFactory(string databasePath)
        {
            _databasePath = databasePath;
        }

        public IItemSearch ItemSearchDatabase(string priceListCode, string culture, bool contentsItemsOnly = false)
        {
            var preferences = FactoryManager.PreferenceFactory.Create();

            // These are static settings on LuceneSearch, so every call resets all three from the
            // ShowCatSel preference before the new instance is built, and the change reaches other
            // LuceneSearch instances too.
            LuceneSearch.useCat = preferences.ShowCatSel;
            LuceneSearch.useSel = preferences.ShowCatSel;
            LuceneSearch.useCatSel = preferences.ShowCatSel;

            return new LuceneSearch(_databasePath, priceListCode, culture, RegionUtil.IsGlobal, contentsItemsOnly);
        }

        public IReferenceItems ReferenceItemsDatabase(string priceListCode)
        {
            return new ReferenceItems(_databasePath, priceListCode);
        }

        public IRelatedItems RelatedItemsDatabase(string priceListCode)
        {
            return new RelatedItems(_databasePath, priceListCode);
        }
    }
}
