/*
 * Hosts the notifications fragment. When app statics are not ready, it starts an initialization
 * activity for a result and adds the fragment once that activity returns. A project-message action
 * returns the chosen estimate key to the caller as an OK result and closes this activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;
using Ixrerio.Interface.ITables;

namespace EldeRex.Notifications
{

    [Android.App.Activity(Label = "Activity")]
    public class NotificationsActivity : XactActivity, IOnNotificationActionListener
    {
        private const int InitializationCode = 669;
        private const string ActionEstKey = "ActionEstKey";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Passing null when statics are not ready stops the framework from restoring saved
            // fragments that would run before initialization.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

            SetContentView(Resource.Layout.activity_notifications);

            if (InitializationHelper.AreStaticsReady())
            {
                // With a saved state, the fragment manager restores the previous fragment itself,
                // so adding one here would duplicate it.
                if (savedInstanceState == null)
                {
                    FinishCreate();
                }
            }
            else if (InitializationHelper.ShouldStartInitialization())
            {
                StartActivityForResult(new Intent(this, typeof(InitializationActivity)), InitializationCode);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The fragment is added whatever result code initialization returns.
            if (requestCode == InitializationCode)
            {
                FinishCreate();
            }
        }

        public void OnProjectMessageAction(EstimateKeyPlus estKey)
        {
            Intent intent = new Intent();
            // The caller reads the key from the result intent under EstimateKeyUtilKey.
            EstimateKeyUtil.SetEstimateKey(intent, estKey, EstimateKeyUtil.EstimateKeyUtilKey);
            SetResult(Result.Ok, intent);

            Finish();
        }

        private void FinishCreate()
        {
            var fragment = new NotificationsFragment();
            Android.Support.V4.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.notifications_fragment_holder, fragment, NotificationsFragment.FragmentTag);
            transaction.Commit();
        }
    }
}
