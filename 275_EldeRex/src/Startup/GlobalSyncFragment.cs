/*
 * Drives the global-profile sync step of the login wizard on top of SyncFragment. StartSync resets
 * the bar and starts a sync only when none is running, and UpdateProgress copies the percentage
 * onto the progress bar. A successful sync records the flag in Preferences and then tells the
 * wizard listener, if one is set, that this step is done.
 */
namespace EldeRex.Startup
{
    using AndroidShared;
    using Android.Views;
    using Shared.Logging;
    using Shared.Res;

    public class GlobalSyncFragment : SyncFragment
    {
        protected override string HeaderTitle => RS.SYNCING_DATA;

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.GlobalSync);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.GlobalSync);
        }

        protected override void OnSuccessfulSync()
        {
            // The flag is written before the listener runs, so anything the listener starts
            // already sees global data as synced.
            Preferences.Instance.GlobalDataSynced = true;

            if (LoginWizardChildListener != null)
            {
                LoginWizardChildListener.OnFinishGlobalSync();
            }
        }

        protected override void StartSync()
        {
            if (_syncViewModel.SyncInProgress == false)
            {
                UpdateProgress(0);
                _syncViewModel.SyncGlobalProfile();
            }
        }

        protected override void UpdateProgress(int percentage, string profileCode = null)
        {
            // profileCode is ignored here; only the overall percentage is shown.
            ProgressBar.Progress = percentage;
        }
    }
}
