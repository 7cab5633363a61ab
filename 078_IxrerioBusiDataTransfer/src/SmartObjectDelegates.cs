/*
 * Holds the optional callbacks run after smart objects are accepted, together with the connection
 * results and progress delegates they share. OnAfterAccept and OnAfterAcceptOne call a callback
 * only when one is assigned. ConnectionDelegates and ShuttingDown read straight through to
 * ConnectionResults. Reset forwards only to ConnectionResults.Reset, so the assigned callbacks
 * stay in place.
 */
using Core.Busi.XactNet;
using Core.Sys;

namespace Ixrerio.Busi.DataTransfer
{
    public class SmartObjectDelegates
    {
        public readonly ConnectionResults ConnectionResults = new ConnectionResults();
        public readonly DynamicProgressDelegates DynamicProgressDelegates = new DynamicProgressDelegates();
        public AfterAcceptHandler AfterAcceptFunction; // delegates defined at bottom of source file
        public AfterAcceptOneHandler AfterAcceptOneFunction; // delegates defined at bottom of source file

        public ConnectionDelegates ConnectionDelegates
        {
            get { return ConnectionResults.ConnectionDelegates; }
        }

        public bool ShuttingDown
        {
            get { return ConnectionResults.ShuttingDown; }
        }

        public void OnAfterAccept(SmartObjectResults soResults)
        {
            if (AfterAcceptFunction != null)
                AfterAcceptFunction(soResults);
        }

        /// <summary>
        /// With no handler assigned, the object counts as accepted: reason comes back null and the
        /// result is true.
        /// </summary>
        public bool OnAfterAcceptOne(PostAcceptSmartObjectArgs args, out string reason)
        {
            if (AfterAcceptOneFunction != null)
                return AfterAcceptOneFunction(args, out reason);
            reason = null;
            return true;
        }

        public void Reset()
        {
            ConnectionResults.Reset();
        }

        //=== Delegates
        public delegate void AfterAcceptHandler(SmartObjectResults soResults);

        public delegate bool AfterAcceptOneHandler(PostAcceptSmartObjectArgs args, out string reason);
    }
}
