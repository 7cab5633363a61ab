/*
 * Drives the login flow as a single-task activity that swaps one fragment at a time into
 * wizard_container. Each fragment is chosen from the LoginContext that the previous child reports
 * through ILoginWizardChildListener. Setup waits for app initialization: if statics are not ready,
 * the saved state is parked in the intent and FinishCreate runs when InitializationActivity
 * returns. The current fragment tag and a project-list flag survive recreation, and when ShowNext
 * has no fragment for a context, EndWizard decides where the app goes next. Permission results are
 * rebroadcast locally for child fragments, and a static helper wipes local user data and sync
 * queues.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Shared.Data;
using Shared.Models;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Login.ViewModels;
using EldeRex.Startup;
using Shared.Forms.Database;
using System.Collections.Generic;
using EldeRex.Startup.PropertyInsight;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.Logging;
using EldeRex.AndroidShared.Permissions;

namespace EldeRex.Login
{
    [Activity(Label = "LoginWizardActivity", LaunchMode = LaunchMode.SingleTask)]
    public class LoginWizardActivity : XactActivity, ILoginWizardChildListener, IHelpFileDownloadDialogListener, IPermissionHost
    {
        private const string ForceProjectListOnExitKey = "force_project_list_on_exit";
        private const string CurrentFragmentTagKey = "current_fragment_tag";

        private string _currentFragmentTag = null;
        /// <summary>
        /// Set once the flow reaches profiles; it makes EndWizard open the tips or project list
        /// even when this activity is not the task root.
        /// </summary>
        private bool _forceProjectListOnExit;

        private LoginViewModel _loginViewModel = null;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Passing null when statics are not ready stops the framework from restoring fragments
            // before initialization has run. The real state is applied later in FinishCreate.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

            SetContentView(Resource.Layout.wiz__activity_login_wizard);

            if(InitializationHelper.ShouldStartInitialization())
            {
                StartActivityForResult(new Intent(this, typeof(InitializationActivity)), InitializationRequestCode);
            }

            if(InitializationHelper.AreStaticsReady())
            {
                FinishCreate(savedInstanceState);
            }
            else
            {
                // Not ready? Save the state for later
                Intent.PutExtra(SavedStateKey, savedInstanceState);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if(requestCode == InitializationRequestCode)
            {
                // Completes setup with the state parked in the intent, regardless of resultCode.
                FinishCreate(Intent.GetBundleExtra(SavedStateKey));
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if(_currentFragmentTag != null)
            {
                outState.PutString(CurrentFragmentTagKey, _currentFragmentTag);
            }

            outState.PutBoolean(ForceProjectListOnExitKey, _forceProjectListOnExit);
        }

        public override void OnBackPressed()
        {
            // Back leaves the whole login flow by finishing this activity and those below it in
            // the task with the same affinity.
            FinishAffinity();
        }

        private void FinishCreate(Bundle savedInstanceState)
        {
            _loginViewModel = this.GetViewModel<LoginViewModel>();
            // LayoutFullscreen lets the layout extend behind the status bar.
            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.LayoutFullscreen);

            if(savedInstanceState == null)
            {
                StartLogin();
            }
            else
            {
                _currentFragmentTag = savedInstanceState.GetString(CurrentFragmentTagKey, null);
                _forceProjectListOnExit = savedInstanceState.GetBoolean(ForceProjectListOnExitKey, false);

                // If no fragment with the saved tag was restored, or no tag was saved, the flow
                // restarts from the view model's starting context.
                if(SupportFragmentManager.FindFragmentByTag(_currentFragmentTag) == null)
                {
                    StartLogin();
                }
            }
        }

        private void StartLogin()
        {
            LoginContext startingLoginContext = _loginViewModel.StartingContext;
            ShowNext(startingLoginContext);
        }

        private void ShowNext(LoginContext loginContext)
        {
            Android.Support.V4.App.Fragment next = null;

            switch(loginContext)
            {
                case LoginContext.Login:
                    next = new LoginFragment();
                    break;
                case LoginContext.Splash:
                    next = new LoginSplashFragment();
                    break;
                case LoginContext.Profiles:
                    // Profiles first needs global data. Without it GlobalSyncFragment runs, and
                    // OnFinishGlobalSync later shows ProfileSelectionFragment.
                    if(_loginViewModel.HasGlobalDataSynced)
                    {
                        next = new ProfileSelectionFragment();
                    }
                    else
                    {
                        next = new GlobalSyncFragment();
                    }

                    _forceProjectListOnExit = true;
                    break;
                case LoginContext.Instances:
                    next = new SelectInstanceFragment();
                    break;
            }

            // Any context without a matching case leaves next null, which ends the wizard.
            if(next == null)
            {
                EndWizard();
                return;
            }

            ShowFragment(next);
        }


        private void ShowFragment(Android.Support.V4.App.Fragment fragment)
        {
            // The tag is the class name, for example LoginSplashFragment; FinishCreate looks it up
            // after recreation.
            _currentFragmentTag = fragment.GetType().Name;

            Android.Support.V4.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.SetCustomAnimations(Resource.Animation.dialog_slide_in_up, Resource.Animation.dialog_no_slide_out);
            transaction.Replace(Resource.Id.wizard_container, fragment, _currentFragmentTag);

            // Allowing state loss lets child callbacks that arrive after OnSaveInstanceState still
            // switch fragments instead of throwing.
            transaction.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Static so it can run without this activity. If model is null, only the form database,
        /// queues and preferences are reset.
        /// </summary>
        public static async Task DeleteUserDataAsync(LoginWizardModel model)
        {
            if(model != null)
            {
                await model.DeleteUserDataAsync();
                model.ClearInstanceId();
            }

            new FormTemplatesDAO().ClearDatabase();

            IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().ClearQueue();
            IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>().ClearQueue();
            IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>().ClearQueue();
            // A failure deleting the queue is logged as a warning and does not stop the preference
            // reset below.
            try
            {
                Shared.SyncQueue.QueueInitializer.Instance.DeleteQueue();
            }
            catch(Exception ex)
            {
                IoCContainer.Instance?.Resolve<IMobileLogger>()?.LogException(ExceptionLevel.Warning, ex);
            }

            // These settings return the app to a logged-out, unsynced state with no synced
            // profiles.
            Preferences.Instance.GlobalDataSynced = false;
            Preferences.Instance.IsLoggedIn = false;
            Preferences.Instance.UserLoggedOut = true;
            Preferences.Instance.SyncedProfileCodes = new string[0];
        }

        private void EndWizard()
        {
            // When started to select an estimate, the wizard just closes and returns to the
            // caller.
            if(Intent.Action == "com.fendanex.jalterel.intent.action.SELECT_ESTIMATE")
            {
                Finish();
            }
            else if(Intent.HasExtra(Intent.ExtraText) && Intent.Data != null)
            {
                //launched from doc viewer. Don't go to project list. Start property insight web wizard
                var pvInsightIntent = new Intent(this, typeof(PropertyInsightImportActivity));
                pvInsightIntent.PutExtras(Intent.Extras);
                pvInsightIntent.SetData(Intent.Data);
                StartActivity(pvInsightIntent);
            }
            else
            {
                // In all other cases a destination is started only when the flow passed through
                // profiles or nothing lies beneath this activity. Otherwise finishing simply
                // reveals the previous screen.
                if(_forceProjectListOnExit || IsTaskRoot)
                {
                    // Tips come first when the last viewed tips version is below 4. A value of 3
                    // opens TipsActivity flagged as a new update or install; 4 opens the project
                    // list.
                    if(Preferences.Instance.LastViewedTipsVersionCode < 4)
                    {
                        Intent tipListIntent = new Intent(this, typeof(Tips.TipsActivity));
                        tipListIntent.PutExtra("new_update_or_install", true);
                        StartActivity(tipListIntent);
                    }
                    else
                    {
                        StartActivity(new Intent(this, typeof(ProjectLists.ProjectListActivity)));
                    }
                }
            }

            // Zero means no enter animation; the exit uses the same slide-out animation as
            // fragment swaps.
            OverridePendingTransition(0, Resource.Animation.dialog_no_slide_out);
            Finish();
        }

        #region ILoginWizardChildListener

        void ILoginWizardChildListener.OnFinish(LoginContext loginContext)
        {
            ShowNext(loginContext);
        }

        void ILoginWizardChildListener.OnFinishGlobalSync()
        {
            ShowFragment(new ProfileSelectionFragment());
        }

        void ILoginWizardChildListener.OnFinishProfileSelection(List<ProfileItemSel> profilesToSync)
        {
            ShowFragment(ProfileSyncFragment.Create(profilesToSync));
        }

        public void ShowLoginHelp(params LoginHelpFragment.HelpSection[] sections)
        {
            // Small screens get a separate activity, so the sections travel as an int array extra.
            // Larger screens show the fragment as a dialog with the sections in its arguments.
            if(Preferences.Instance.SmallScreen)
            {
                var intent = new Intent(this, typeof(LoginHelpActivity));
                intent.PutExtra(LoginHelpFragment.ExpandedSectionsKey, sections.Cast<int>().ToArray());
                StartActivity(intent);
            }
            else
            {
                LoginHelpFragment.Create(sections).Show(SupportFragmentManager, LoginHelpFragment.FragmentTag);
            }
        }

        #endregion

        void IHelpFileDownloadDialogListener.OnDownloadFinish(string filePath)
        {
            var pdf = new PDFLauncher(this);

            pdf.Open(filePath, this);
        }

        private void BroadcastResults(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            var results = new XactPermissionResults(requestCode, permissions, grantResults);
            LocalBroadcastManager.GetInstance(this).SendBroadcast(results.ToIntent());
        }

        public AppCompatActivity GetHostActivity()
        {
            return this;
        }

        public void PermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            BroadcastResults(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Results from the system callback and from IPermissionHost.PermissionsResult both reach
        /// fragments through the same local broadcast.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            BroadcastResults(requestCode, permissions, grantResults);
        }
    }
}
