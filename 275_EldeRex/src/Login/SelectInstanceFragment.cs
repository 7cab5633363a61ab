/*
 * Shows the instances from the shared LoginViewModel as radio items, lets the user pick one and
 * starts instance selection on confirm. The view model answers through three observables that are
 * subscribed in OnStart and removed in OnStop. A selection error shows an expired-account,
 * missing-license or generic message dialog. A change-instance request asks for confirmation and
 * then calls ChangeInstance. Login completion passes the login context to the wizard listener. A
 * progress dialog found by tag is shown before each view model call and dismissed when any of
 * these events arrives; the chosen position survives recreation, with -1 meaning none.
 */
using System;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using Shared.Logging.AnalyticsLogging;
using Shared.Models;
using Shared.Res;
using EldeRex.Login.ViewModels;
using EldeRex.Login.ViewModels.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;

namespace EldeRex.Login
{
    public class SelectInstanceFragment : Android.Support.V4.App.Fragment, IRadioItemSelectedListener, XactBottomButtonBar.VelroFenBottomButtonBarListener
    {
        private const string ChangeInstancesMessageDialogTag = "ChangeInstancesMessageDialog";
        private const string MessageDialogTag = "MessageDialog";
        /// <summary>
        /// Bundle key for the chosen position; -1 is stored when nothing was chosen.
        /// </summary>
        private const string SelectedInstancePositionTag = "SelectedInstance";
        private const string ProgressDialogTag = "ProgressDialog";
        private const string PackageNameKey = "PackageName";

        private ILoginWizardChildListener _loginWizardChildListener;
        private XactMessageDialogFragment _confirmChangeInstanceDialog;
        private int _selectedPosition;
        private XactBottomButtonBar _bottomBar;
        private LoginViewModel _loginViewModel;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set here because OnStart subscribes to its events and OnCreateView reads its
            // instance list.
            _loginViewModel = Activity.GetViewModel<LoginViewModel>();
        }

        public override void OnStart()
        {
            base.OnStart();

            // Registered with this fragment as owner and removed in OnStop, so events are handled
            // only while the fragment is started.
            _loginViewModel.OnUserInstanceSelectionError.Observe(this, HandleInstanceError);
            _loginViewModel.OnChangeInstanceRequested.Observe(this, ShowConfirmChangeInstanceDialog);
            _loginViewModel.OnLoginCompleted.Observe(this, loginContext =>
            {
                // Closes the progress shown by OnConfirmButtonClicked or OnChangeInstanceConfirm
                // before handing the login context to the wizard.
                DismissProgress();
                _loginWizardChildListener.OnFinish(loginContext);
            });
        }

        public override void OnStop()
        {
            base.OnStop();

            _loginViewModel.OnChangeInstanceRequested.RemoveObservers(this);
            _loginViewModel.OnUserInstanceSelectionError.RemoveObservers(this);
            _loginViewModel.OnLoginCompleted.RemoveObservers(this);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.SelectInstance, container, false);

            // The list, the restored selection and the item listener are set up only when the host
            // is a wizard listener.
            if (_loginWizardChildListener != null)
            {
                var instanceList = _loginViewModel.GetInstanceList();

                var logInUserAdapter = new RadioAdapter(instanceList);
                var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
                var mLayoutManager = new LinearLayoutManager(Activity);
                recyclerView.SetLayoutManager(mLayoutManager);
                recyclerView.SetAdapter(logInUserAdapter);

                // A restored bundle takes precedence over the view model; if the bundle lacks the
                // key, GetInt returns -1, meaning no selection.
                _selectedPosition = savedInstanceState != null ? 
                    savedInstanceState.GetInt(SelectedInstancePositionTag, -1) :
                    _loginViewModel.SelectedInstancePosition;

                if (_selectedPosition != -1)
                {
                    logInUserAdapter.SetItemSelected(_selectedPosition);
                    // Posted so the scroll runs after the RecyclerView has laid out its items.
                    recyclerView.Post(() => recyclerView.SmoothScrollToPosition(_selectedPosition));
                }

                logInUserAdapter.SetOnItemSelectedListener(this);
            }

            _bottomBar = view.FindViewById<XactBottomButtonBar>(Resource.Id.bottomBar);
            _bottomBar.ConfirmText = RS.NEXT;
            // For example, a restored position of 2 enables Next at once, while -1 leaves it
            // disabled until OnItemSelected runs.
            _bottomBar.ConfirmEnabled = _selectedPosition != -1;             
            _bottomBar.SetListener(this);

            var pageHeader = view.FindViewById<XactPageHeader>(Resource.Id.pageHeader);
            pageHeader.ContentDescription = Resources.GetString(Resource.String.select_instance_title);
            pageHeader.Title = RS.SELECT_INSTANCE;

            return view;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Read back in OnCreateView when the fragment is recreated.
            outState.PutInt(SelectedInstancePositionTag, _selectedPosition);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Reattaches the positive callback to a confirm dialog that the FragmentManager
            // recreated, because the callback lives on the dialog object and not in saved state.
            _confirmChangeInstanceDialog = FragmentManager
                    .FindFragmentByTag(ChangeInstancesMessageDialogTag) as XactMessageDialogFragment;

            if (_confirmChangeInstanceDialog != null)
            {
                _confirmChangeInstanceDialog.OnPositiveButton = bundle => OnChangeInstanceConfirm();
            }
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            if (context is ILoginWizardChildListener loginWizardChildListener)
            {
                _loginWizardChildListener = loginWizardChildListener;
            }
        }

        /// <summary>
        /// Triggers on instance selected in UI
        /// </summary>
        /// <param name="selectedItem">selected instance name</param>
        /// <param name="position">selected instance position</param>
        public void OnItemSelected(string selectedItem, int position)
        {
            _selectedPosition = position;
            // Any selection enables Next; OnConfirmButtonClicked later passes this position to the
            // view model.
            _bottomBar.ConfirmEnabled = true;
        }

        /// <summary>
        /// Shows dialog asking to confirm instance change
        /// </summary> 
        private void ShowConfirmChangeInstanceDialog()
        {
            DismissProgress();
            // Once created or found in OnResume, the dialog instance is reused, so its callbacks
            // are set only once.
            if (_confirmChangeInstanceDialog == null)
            {
                _confirmChangeInstanceDialog = XactMessageDialogFragment.CreateDismissing(
                    string.Empty,
                    RS.INSTANCE_CHANGE_PROMPT_MESSAGE,
                    RS.OK,
                    RS.CANCEL);

                _confirmChangeInstanceDialog.OnPositiveButton = bundle => OnChangeInstanceConfirm();
                // Cancel only dismisses the progress and makes no view model call.
                _confirmChangeInstanceDialog.OnNegativeButton = bundle => DismissProgress();
            }

            _confirmChangeInstanceDialog
                .Show(FragmentManager, ChangeInstancesMessageDialogTag);
        }

        private void OnChangeInstanceConfirm()
        {
            // The progress stays up until the view model raises another error, change request or
            // completion event.
            ShowProgress();
            _loginViewModel.ChangeInstance();
        }

        /// <summary>
        /// gets called on instance error
        /// </summary>
        /// <param name="message">error message</param>
        private void ShowErrorMessageDialog(string message)
        {
            var messageDialog = XactMessageDialogFragment.CreateDismissing(
                RS.LOGIN,
                message,
                RS.OK);

            messageDialog.Show(FragmentManager, MessageDialogTag);
        }

        /// <summary>
        /// Shows loader
        /// </summary>
        private void ShowProgress()
        {
            // Uses the state-loss-allowing variant, so the dialog can still be shown after the
            // fragment's state has been saved.
            DialogFragmentPresenter.ShowAllowingStateLoss(
                FragmentManager,
                ProgressDialogTag,
                new TransparentProgressDialog(),
                true);
        }

        /// <summary>
        /// Dismisses loader
        /// </summary>
        private void DismissProgress()
        {
            DialogFragmentPresenter.DismissAllowingStateLoss(FragmentManager, ProgressDialogTag);
        }

        private void HandleInstanceError(UserInstanceSelectionError instanceError)
        {
            DismissProgress();

            // Only LatchExpired and NoLicense get dedicated dialogs; every other status shows the
            // error's own message.
            switch (instanceError.Status)
            {
                case InstanceStatus.LatchExpired:
                    HandleAccountExpired();
                    break;
                case InstanceStatus.NoLicense:
                    HandleNoMobileLicense();
                    break;
                default:
                    ShowErrorMessageDialog(instanceError.Message);
                    break;
            }
        }

        private void HandleAccountExpired()
        {
            var accountexpirydialog = XactMessageDialogFragment.CreateDismissing(
                RS.ACCOUNT_EXPIRED,
                RS.IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE,
                RS.OK, string.Empty);

            // The special dialogs share MessageDialogTag with the generic error dialog.
            DialogFragmentPresenter
                .ShowAllowingStateLoss(FragmentManager, MessageDialogTag, accountexpirydialog, false);

            Shared.Logging.AnalyticsLogging.FeatureLogging.LoginLogger.AccountExpired();
        }

        private void HandleNoMobileLicense()
        {
            var messageDialog = XactMessageDialogFragment.CreateDismissing(
                RS.MOBILE_LICENSE_REQUIRED,
                RS.MOBILE_LICENSE_TO_PROCEED,
                RS.LEARN_MORE,
                RS.CANCEL);

            // Learn More opens the login help at the mobile license section through the wizard
            // listener.
            messageDialog.OnPositiveButton = bundle => ShowMobileLicenseExplanation();

            DialogFragmentPresenter
                .ShowAllowingStateLoss(FragmentManager, MessageDialogTag, messageDialog, false);

            Shared.Logging.AnalyticsLogging.FeatureLogging.LoginLogger.NoMobileLicense();
        }

        private void ShowMobileLicenseExplanation()
        {
            _loginWizardChildListener.ShowLoginHelp(new[] { LoginHelpFragment.HelpSection.MobileLicense });
        }

        public void OnConfirmButtonClicked()
        {
            ShowProgress();
            // The result arrives later through one of the observables subscribed in OnStart, and
            // that handler dismisses this progress.
            _loginViewModel.StartInstanceSelection(_selectedPosition);
        }

        public void OnCancelButtonClicked()
        {
            // no-op
        }
    }
}
