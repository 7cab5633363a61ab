/*
 * Delivers messenger subscriptions on the UI thread of an activity that is held only weakly, so
 * the proxy never keeps it alive; once it is collected, messages are dropped.
 */
using System;
using Android.App;
using TinyMessenger;
using EldeRex.AndroidShared.Dialogs;

namespace EldeRex.AndroidShared.Networking
{
    public class AndroidUiTinyMessageProxy : ITinyMessageProxy
    {        
        private readonly WeakReference _activity;

        public AndroidUiTinyMessageProxy(Activity activity)
        {
            _activity = new WeakReference(activity);
        }

        public void Deliver(ITinyMessage message, ITinyMessageSubscription subscription)
        {
            if (_activity.Target is Activity activity)
            {
                activity.RunOnUiThread(() => subscription.Deliver(message));
            }
        }
    }
}
