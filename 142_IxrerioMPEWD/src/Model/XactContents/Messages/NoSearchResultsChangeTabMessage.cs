/*
 * Message naming the SearchPane whose search found nothing; the pane is fixed at construction.
 */
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class NoSearchResultsChangeTabMessage
    {
        public SearchPane PaneWithNoResults { get; private set; }

        public NoSearchResultsChangeTabMessage(SearchPane paneWithNoResults)
        {
            PaneWithNoResults = paneWithNoResults;
        }
    }
}
