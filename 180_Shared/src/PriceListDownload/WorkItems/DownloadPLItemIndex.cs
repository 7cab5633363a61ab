/*
 * Download step that builds one price list's search index for one culture; the manager adds one
 * instance per culture code. The step counts as done once that culture's item-search table has
 * items. Otherwise it fetches the index and writes it through the factory's database used as
 * LuceneSearch. A preferences flag switches to a flow that downloads plain entries and builds the
 * index locally with a synonyms list.
 */
using Shared.Interfaces;
using Shared.ItemSearch;
using Shared.ItemSearch.Lucene;
using Shared.Managers;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Lucene.Index;
using Newtonsoft.Json;
using Shared.IoC;

namespace Shared.PriceListDownload.WorkItems
{
    public class DownloadPLItemIndex : IPriceListDownloadWorkItem
    {
        private const string FileExtensionType = "txt";
        private const string SynonymsTextFile = "EnglishUKSynonyms";

        public string Culture { get; private set; }
        private IPriceListDownloadFactory _factory;

        public DownloadPLItemIndex(string culture, IPriceListDownloadFactory factory)
        {
            Culture = culture;
            _factory = factory;
        }

        /// <summary>
        /// Used by the manager's completeness check; the exact negation of ShouldPerformWorkItem.
        /// </summary>
        public bool IsAnyIndexDownloaded(PriceListDownloadData downloadData)
        {
            using (var db = _factory.ItemSearchDatabase(downloadData.PLKey?.Name, Culture))
            {
                return db.PriceListHasItems();
            }
        }

        public bool ShouldPerformWorkItem(PriceListDownloadData downloadData)
        {
            using (var db = _factory.ItemSearchDatabase(downloadData.PLKey?.Name, Culture))
            {
                return !db.PriceListHasItems();
            }
        }

        public async Task<PriceListDownloadData> PerformWorkItemAsync(PriceListDownloadData downloadData, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            using (var luceneDb = _factory.ItemSearchDatabase(downloadData.PLKey?.Name, Culture) as LuceneSearch)
            {
                var preferences = FactoryManager.PreferenceFactory.Create();
                try
                {
                    if (preferences.ShouldForceUpgradeLucene)
                    {
                        // The entries come from the search index endpoint without a Lucene
                        // version. The synonyms are read through IFileReader with the name and
                        // extension constants above and parsed as a JSON list.
                        var oldSearchIndexDocs = await DownloadOldItemIndexAsync(downloadData);
                        var synonymEntries = JsonConvert.DeserializeObject<List<SynonymEntry>>(IoCContainer.Instance.Resolve<IFileReader>().ReadFile(SynonymsTextFile, FileExtensionType));
                        luceneDb.CreatePriceListTable(oldSearchIndexDocs, synonymEntries);
                        cancellationToken.ThrowIfCancellationRequested();
                        return downloadData;
                    }
                    
                    // The request passes LuceneSearch.LuceneIndexVersion along with the price list
                    // name and culture.
                    var searchIndexResult = await DownloadLuceneItemIndexAsync(downloadData);

                    // Checked after the download and before writing, so a run cancelled during the
                    // download writes no table and the step runs again on the next download.
                    cancellationToken.ThrowIfCancellationRequested();

                    luceneDb.CreatePriceListTable(searchIndexResult);

                }
                catch (NetworkTaskException)
                {
                    throw;
                }
            }

            return downloadData;
        }

        private Task<byte[]> DownloadLuceneItemIndexAsync(PriceListDownloadData downloadData)
        {
            return NetworkApi.Resolve<IPriceListApi>()
                             .Execute((api) => api.GetLuceneSearchIndex(downloadData.PLKey?.Name, LuceneSearch.LuceneIndexVersion, Culture));
        }

        private Task<List<PriceListEntry>> DownloadOldItemIndexAsync(PriceListDownloadData downloadData)
        {
            return NetworkApi.Resolve<IPriceListApi>()
                             .Execute((api) => api.GetSearchIndex(downloadData.PLKey?.Name, Culture));
        }
    }
}
