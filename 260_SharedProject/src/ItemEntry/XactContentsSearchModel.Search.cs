using System.Collections.Generic;
using System.Linq;
using Core.Data.Search;
using Shared.Util;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public partial class XactContentsSearchModel
    {
        /// <summary>
        /// Starts the contents search for the query (the sub groups are watched as they are added). searchCompleted
        /// is called once: with the items of the sub group whose results are used, as 145's XactContentsModel
        /// reports them, or with none when every sub group completed without such results. A search whose
        /// token was cancelled (a newer model was made) reports nothing.
        /// </summary>
        public void StartSearch(string query, SearchCompletedDelegate searchCompleted)
        {
            _searchCompleted = searchCompleted;
            _isComplete = false;
            _xm8ItemEntryOps.RequestXactContentsSearch(query, HandleSubGroupAdded);
        }

        private void HandleSubGroupSearchCompleted(SearchResultsSet set, SearchResultsSetSubGroup subGroup)
        {
            lock (_handleSearchResultsLock)
            {
                if (_isComplete || _cancellationToken.IsCancellationRequested)
                    return;

                if (ShouldSubGroupResultsBeUsed(set, subGroup))
                {
                    var results = GetResultsFromSubGroup(subGroup) ?? new List<Jalterel.Core.Project.ISearchResultItem>();
                    var transferItemDocs = ItemSearchHelper.CreateTransferItemDocsFromSearchResultItems(results, _xm8ItemEntryOps).ToList();
                    foreach (var item in transferItemDocs)
                    {
                        _sketchOperations.UpdateEvaluatedSketchCalc(item);
                    }

                    _isComplete = true;
                    _searchCompleted?.Invoke(transferItemDocs);
                }
                else if (AllSubGroupsCompleted(set))
                {
                    _isComplete = true;
                    _searchCompleted?.Invoke(new List<TransferItemDoc>());
                }
            }
        }
    }
}
