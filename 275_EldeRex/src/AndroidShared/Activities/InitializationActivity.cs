/*
 * Shows a start screen that cannot be left with Back while an initialization service runs, and
 * closes it when the work reports success. Each resume does one of three things: reattach a
 * restored error dialog, enqueue the service, or finish at once when static data is already ready.
 * It then registers a local receiver for the done broadcast, which OnPause removes. A failed
 * result shows an error dialog whose OK button closes every activity in the task's affinity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using Shared.Res;

namespace EldeRex.AndroidShared.Activities
{
    [Activity(Label = "InitializationActivity")]
    public class InitializationActivity : AppCompatActivity, VelroFenBroadcastReceiverListener
    {
        private const string ErrorInitializingDatabaseDialogTag = "ErrorInitializingDatabaseDialogTag";

        XactBroadcastReceiver _receiver;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Layout_Initialize);

            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Get existing fragment if rotated
            if (SupportFragmentManager.FindFragmentByTag(ErrorInitializingDatabaseDialogTag) is XactMessageDialogFragment fragment)
            {
                fragment.OnPositiveButton = (_) => FinishAffinity();
                return;
            }
            else if (InitializationHelper.ShouldStartInitialization())
            {
                SetupAndStartService();
            }
            else if (InitializationHelper.AreStaticsReady())
            {
                Finish();
            }

            // Reached on every other path, including the one that just called Finish. Paired with
            // OnPause, this means broadcasts are received only while this screen is in front.
            LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, new IntentFilter("InitializationServiceDone"));
        }

        protected override void OnPause()
        {
            base.OnPause();

            LocalBroadcastManager.GetInstance(this).UnregisterReceiver(_receiver);
        }

        public override void OnBackPressed()
        {
            // Nothing here. We want to disable back behavior on this view.
            // This only exists to cause the Back behavior in the app to be disabled.
        }

        private void SetupAndStartService()
        {
            var intent = new Intent(this, typeof(InitializationService));
            // Carries the estimate key extra over to the service intent.
            EstimateKeyUtil.CopyEstimateKey(Intent, intent, "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");

            InitializationService.EnqueueWork(this, intent);
        }

        private void ShowDatabaseInitializationFailedDialog()
        {
            var fragment = XactMessageDialogFragment.CreateDismissing(null, RS.INIT_DB_ERROR, RS.OK, null, null, null, false);
            fragment.OnPositiveButton = (_) => FinishAffinity();
            fragment.Show(SupportFragmentManager, ErrorInitializingDatabaseDialogTag);
        }

        public void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == "InitializationServiceDone")
            {
                // A missing result extra defaults to true and counts as success.
                if (intent.GetBooleanExtra("InitializationServiceResult", true))
                {
                    Finish();
                }
                else
                {
                    ShowDatabaseInitializationFailedDialog();
                }
            }
        }
    }
}
