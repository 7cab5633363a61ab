/*
 * Adapts an EDPL to ILinItemSearchHelper. Each method forwards to the EDPL's ED, to
 * GoToLineNumberUtils or to DispatcherManager, and nothing is kept beyond the EDPL reference.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.Busi.EDPL;
using Core.MP.Model;
using GalaSoft.MvvmLight.Messaging;

namespace Ixrerio.MP.EW.Menu.Estimate
{

    public class LinItemSearchHelper : ILinItemSearchHelper
    {
        private readonly EDPL _edpl;

        public LinItemSearchHelper(EDPL edpl)
        {
            _edpl = edpl;
        }

        public Messenger GetMessenger()
        {
            return EstimateMessenger.GetMessenger(_edpl.ED);
        }

        public int GetGroupingIdForItem(int rowId)
        {
            return _edpl.ED.GetGroupingIDForItem(rowId);
        }

        public int GetLinIdFromItem(int lineNumber)
        {
            // Takes a line number, not a row, and returns the LIN id that ED maps it to.
            return _edpl.ED.GetLinIDFromLineNumber(lineNumber);
        }

        public bool IsValidLineNumber(int lineNumber)
        {
            return GoToLineNumberUtils.IsValidLineNumber(lineNumber, _edpl);
        }

        public void InvokeOnDispatcher(System.Action actionToInvoke)
        {
            // Queues the action and returns without running it.
            DispatcherManager.BeginInvoke(actionToInvoke);
        }
    }
}
