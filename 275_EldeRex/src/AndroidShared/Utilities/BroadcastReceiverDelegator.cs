using Android.App;
using Android.Content;
using System;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// Broadcast Receiver that forwards received intents to a handler action.
    /// </summary>
    public class BroadcastReceiverDelegator : BroadcastReceiver
    {
        /// <summary>
        /// Not readonly, so Dispose can drop the handler reference.
        /// </summary>
        private Action<Intent> _handler;
        private readonly bool _removeSticky;

        /// <summary>
        /// Builds a <see cref="BroadcastReceiverDelegator"/>.
        /// </summary>
        /// <param name="handler">The handler to be run on a BroadcastReciever.OnReceive method.</param>
        /// <param name="removeSticky">if set to <c>true</c> the sticky broadcast is removed before the handler action, so it is no longer sticky.</param>
        public BroadcastReceiverDelegator(Action<Intent> handler, bool removeSticky)
        {
            _handler = handler;
            _removeSticky = removeSticky;
        }

        /// <summary>
        /// Called when the BroadcastReceiver is receiving an Intent broadcast.
        /// </summary>
        /// <param name="context">The Context in which the receiver is running.</param>
        /// <param name="intent">The Intent being received.</param>
        public override void OnReceive(Context context, Intent intent)
        {
            // The sticky copy is removed before the handler runs. A receiver registered later
            // therefore does not get the same intent again.
            if (_removeSticky)
            {
                Application.Context.RemoveStickyBroadcast(intent);
            }

            // After disposal the handler is null, and a late broadcast is silently ignored.
            _handler?.Invoke(intent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releasing the managed delegate breaks the reference from the Java peer to
                // whatever the handler captured.
                _handler = null;
            }
            base.Dispose(disposing);
        }
    }
}
