/*
 * Message naming the SearchPane to switch to in Tab, set once at construction.
 */
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class SwitchToTabMessage
    {
        public SearchPane Tab { get; private set; }

        public SwitchToTabMessage(SearchPane pane)
        {      
            Tab = pane;
        }
    }
}
