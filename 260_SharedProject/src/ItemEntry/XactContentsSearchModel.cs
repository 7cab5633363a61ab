using Core.Interface.ITables;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Shared.Logging;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Talks to the current xact xml models and performs contents search (WSCRS and local contents)
    /// </summary>
    public partial class XactContentsSearchModel
    {
        /// <summary>
        /// Called by the application when a search completes with the list of results it returned
        /// </summary>
        public delegate void SearchCompletedDelegate(List<TransferItemDoc> transferItemDocs);

        private readonly global::Xm8Operations.IXm8ItemEntryOperations _xm8ItemEntryOps;
        private readonly global::Xm8Operations.IXm8EstimateOperations _xm8EstOps;
        private readonly global::Xm8Operations.ISketchOperations _sketchOperations;
        private readonly CancellationToken _cancellationToken;
        private readonly object _handleSearchResultsLock;
        private SearchCompletedDelegate _searchCompleted;
        private bool _isComplete;

        /// <summary>
        /// Initializes a new instance of the <see cref="XactContentsSearchModel"/> class
        /// </summary>
        /// <param name="xm8ItemEntryOps">The xm 8 item entry ops.</param>
        /// <param name="estimateOps">The estimate ops.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="sketchOperations">The sketch ops.</param>
        public XactContentsSearchModel(global::Xm8Operations.IXm8ItemEntryOperations xm8ItemEntryOps, global::Xm8Operations.IXm8EstimateOperations estimateOps, global::Xm8Operations.ISketchOperations sketchOperations, CancellationToken cancellationToken)
        {
            _xm8ItemEntryOps = xm8ItemEntryOps;
            _xm8EstOps = estimateOps;
            _sketchOperations = sketchOperations;
            _cancellationToken = cancellationToken;
            // The lock object is created once here so every thread handling search results locks
            // on the same instance.
            _handleSearchResultsLock = new object();

            //need to init the search engine for contents searches
            InternetConnection.Current.HasPreferredConnection = true;
            // Both search engines are initialised with the estimate state before any search is
            // prepared, so contents and MIL searches see the current estimate.
            Ixrerio.Busi.Search.SearchProcessor.Init(_xm8EstOps.Xm8State.CoreTables);
            Core.Busi.XCMil.GlobalXCMILSearch.Initialize(_xm8EstOps.Xm8State);
        }
        
        /// <summary>
        /// Subscribes to search completion of contents and MIL sub groups
        /// </summary>
        /// <param name="set">The set.</param>
        /// <param name="subGroup">The sub group.</param>
        private void HandleSubGroupAdded(SearchResultsSet set, SearchResultsSetSubGroup subGroup)
        {
            var searchType = subGroup.SearchType;
            // Only MIL and contents sub groups are watched; other search types never reach the
            // completion handling.
            if (searchType == SearchType.MIL || searchType == SearchType.XactContents)
            {
                // The handler is declared before it is assigned so the lambda can refer to itself
                // and unsubscribe after the first completion, so a sub group is reported at most
                // once.
                SearchGroupCompletedHandler handler = null;
                handler = (setSubGroup, searchName, resultCount, xOfYResults) =>
                {
                    setSubGroup.SearchCompleted -= handler;
                    HandleSubGroupSearchCompleted(set, setSubGroup);
                };
                subGroup.SearchCompleted += handler;
            }
        }
        
        /// <summary>
        /// Gets the results from sub group.
        /// </summary>
        /// <param name="subGroup">The sub group.</param>
        /// <returns>The <see cref="List{ISearchResultItem}"/></returns>
        private List<ISearchResultItem> GetResultsFromSubGroup(SearchResultsSetSubGroup subGroup)
        {
            List<ISearchResultItem> results;
            // Contents results come pre-combined, while MIL results are copied out of the result
            // set; a MIL group with no result set, or any other type, yields an empty list rather
            // than null.
            if (subGroup.SearchType == SearchType.XactContents)
                results = subGroup.XactContentsCombinedResults?.Cast<ISearchResultItem>().ToList();
            else if (subGroup.SearchType == SearchType.MIL && (subGroup.MILResultsSet != null))
                results = subGroup.MILResultsSet.Items.ToList();
            else 
                results = new List<ISearchResultItem>();

            return results;
        }

        /// <summary>
        /// Should use the sub group results if the type is XACTCONTS or MIL with no XACTCONTS found
        /// </summary>
        /// <param name="set">The set.</param>
        /// <param name="subGroup">The sub group.</param>
        /// <returns>The <see cref="bool"/></returns>
        private bool ShouldSubGroupResultsBeUsed(SearchResultsSet set, SearchResultsSetSubGroup subGroup)
        {
            // MIL results act only as a fallback: once the set holds a contents sub group, MIL
            // results are ignored even if they finish first.
            return subGroup.SearchType == SearchType.XactContents || (subGroup.SearchType == SearchType.MIL && !set.ContainsSubGroup(SearchType.XactContents));
        }

        private bool AllSubGroupsCompleted(SearchResultsSet set)
        {
            // A set with no groups counts as complete, since the loop never runs.
            for (int groupIndex = 0; groupIndex < set.Count; groupIndex++)
            {
                var resSetGroup = set.GetGroup(groupIndex);
                if (!resSetGroup.IsComplete)
                    return false;
            }

            return true;
        }
    }
}
