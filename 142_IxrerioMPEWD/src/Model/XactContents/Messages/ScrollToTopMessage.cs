/*
 * Message naming one SearchPane in PaneToScroll, set once at construction and read-only
 * afterwards.
 */
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class ScrollToTopMessage
    {
        public SearchPane PaneToScroll { get; private set; }
        

        public ScrollToTopMessage(SearchPane pane)
        {     
            PaneToScroll = pane;
        }
    }
}
