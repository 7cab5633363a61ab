/*
 * Hosts the project-editing fragments in one container, switching among them by string tag and
 * rebuilding them after rotation or process death. On creation it reuses a retained view-manager
 * factory and picks a start fragment. If the static data isn't ready yet, it stashes the saved
 * state in the Intent until LaunchFragmentFromDeath finishes the setup. The back button can go
 * through a Wi-Fi bypass prompt whose chosen action is kept in _handler. Wi-Fi bypasses granted by
 * child fragments are revoked in OnStop. The activity also relays tax-jurisdiction, price-list,
 * permission and activity results to the current fragment, and it keeps the pricing dialog display
 * counts through a tracker that is saved in the instance state.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Views.Animations;

using Android.Support.V7.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V4.App;

using Android.Content;
using Android.Support.V4.Widget;

using Ixrerio.Interface.ITables;

using Shared.Res;
using Shared.Logging;
using Shared.Networking;
using Shared.Managers;

using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;

using EldeRex.Required;
using EldeRex.ClaimInfo.Pricing;
using EldeRex.ClaimInfo.Pricing.TaxJurisdiction;
using EldeRex.ClaimInfo.Insured;
using EldeRex.ClaimInfo.Personnel;
using EldeRex.ClaimInfo.Coverages;
using EldeRex.ClaimInfo.Loss;
using EldeRex.ClaimInfo.LaborMinimums;
using EldeRex.ClaimInfo.Addons;
using EldeRex.ClaimInfo.Dates;
using EldeRex.ClaimInfo.Notes;
using EldeRex.ClaimInfo.TypeOfEstimate;
using EldeRex.ClaimInfo.CDM;


using EldeRex.Photos;
using EldeRex.Forms;
using EldeRex.Contacts;

using EldeRex.Documents;
using EldeRex.Documents.ReportText;
using EldeRex.Estimate;


namespace EldeRex.AndroidShared.Project
{
    [Activity( Label = "", WindowSoftInputMode = SoftInput.AdjustPan|SoftInput.StateAlwaysHidden)]
    public class EditProjectActivity : BaseEditProjectActivity, 
                                       Required.RequiredInfoFragment.IOnWifiBypassActive, 
                                       Documents.BaseDocumentsFragment.IOnDocumentsWifiBypassActive, 
                                       IOnPriceListWifiBypassActive,
                                       IPricingPresenterDialogController, 
                                       IPermissionHost,
                                       ClaimInfo.LaborMinimums.LaborMinFragment.IEditSwitcherListener,
                                       IPriceListLoadListener,
                                       IActionBarTitleUpdater,
                                       IStateViewManagerProvider,
                                       TaxJurisdictionFragment.IOnTaxJurisdictionChangedListener,
                                       IEditProjectFragmentChanger,
                                       ICoverageNavigatorProvider
    {
        private enum WifiBypassHandler
        {
            BackButtonSave,
            HomeSave
        }

        private const string ActivityPackage = "com.fendanex.jalterel.EditProjectActivity";
        public const string EstimateClosingResultFlag = ActivityPackage + ".EstimateIsClosing";
        private const string IsPostRotationKey = ActivityPackage + ".IsPostRotation";
        private const string DialogTrackerBundle = ActivityPackage + ".PricingPresenterDialogTracker";
        public const string StartFragment = ActivityPackage + ".StartFragment";
        private const string ProjectHeadlessFragmentTag = "ProjectHeadlessFragment";

        /// <summary>
        /// When true, OnStop clears the connection's Wi-Fi-only bypass. OnCheckBypassWifiHandler
        /// and the three reset callbacks set it.
        /// </summary>
        private bool _resetWifiBypass;
        /// <summary>
        /// Remembers which action to run after the asynchronous Wi-Fi prompt, because the prompt's
        /// callback only reports whether to continue.
        /// </summary>
        private WifiBypassHandler _handler;

        private IStateViewManagerFactory _viewManagerFactory;

        private Android.Support.V7.Widget.Toolbar _toolbar;

        private PricingPresenterDialogTracker _pricingPresenterDlgTracker;
        private CoverageNavigator _coverageNavigator;

		protected override void OnCreate (Bundle savedInstanceState)
		{
            // The factory returned by OnRetainCustomNonConfigurationInstance before a rotation is
            // reused. It is only built when the static data is ready, because it reads the current
            // project model.
            if (InitializationHelper.AreStaticsReady())
            {
                _viewManagerFactory = LastCustomNonConfigurationInstance as IStateViewManagerFactory ??
                    new StateViewManagerFactory(ModelManager.CurrentProjectModel, Preferences.Instance);
            }
			
            base.OnCreate (savedInstanceState);
            _resetWifiBypass = false;

            _pricingPresenterDlgTracker = new PricingPresenterDialogTracker();
            _coverageNavigator = new CoverageNavigator(this);

			_toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>( Resource.Id.toolbar );
            _toolbar.SetTitleTextAppearance(this, Resource.Style.TitleTextAppearance);
            _toolbar.NavigationIcon = ContextCompat.GetDrawable(this, Resource.Drawable.back_button).Mutate();

			SetSupportActionBar( _toolbar );
			SupportActionBar.SetDisplayHomeAsUpEnabled( true );
			SupportActionBar.SetHomeButtonEnabled( true );

            CreateDrawerToggle(_toolbar, this);


            if (InitializationHelper.AreStaticsReady())
            {
                FinishCreate(savedInstanceState);
            }
            else
            {
                // With the static data missing, the saved state is parked under SavedStateKey, and
                // LaunchFragmentFromDeath later feeds it back into FinishCreate.
                Intent.PutExtra(SavedStateKey, savedInstanceState);
            }
		}

        protected override void OnRestart()
        {
            base.OnRestart();
            // After a restart, if the current tag no longer resolves to a BaseEditProjectFragment
            // in the manager, the fragment is loaded again from its tag.
            if(!(SupportFragmentManager.FindFragmentByTag(CurrentFragmentTag) is BaseEditProjectFragment))
            {
                NotifyFragmentChange(CurrentFragmentTag);
            }
        }

        private void FinishCreate(Bundle savedInstanceState)
        {
            // The factory may still be null here when OnCreate ran without the static data.
            if (_viewManagerFactory == null)
            {
                _viewManagerFactory = new StateViewManagerFactory(ModelManager.CurrentProjectModel, Preferences.Instance);
            }

            if (savedInstanceState != null)
            {
                var dialogBundle = savedInstanceState.GetBundle(DialogTrackerBundle);
                PricingPresenterDialogTracker.RestoreMeFromBundle(dialogBundle);
            }

            // A saved state means recreation, so the fragment under the remembered tag is shown
            // again. A fresh launch with no current tag uses the StartFragment extra, or the
            // required-info screen as a first-time load when that extra is missing.
            if (savedInstanceState != null)
            {
                NotifyFragmentChange(CurrentFragmentTag);
            }
            else if (CurrentFragmentTag == null)
            {
                if (Intent.GetStringExtra(StartFragment) == null)
                {
                    NotifyFragmentChange("EldeRex.insuredinfo.RequiredInfoFragment", isFirstTime: true);
                }
                else
                {
                    NotifyFragmentChange(Intent.GetStringExtra(StartFragment));
                }
            }

            LoadData(savedInstanceState);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // The flag written here marks the next creation as following a configuration change.
            // The pricing dialog tracker is bundled so its counts survive the change.
            outState.PutBoolean(IsPostRotationKey, true);
            outState.PutBundle(DialogTrackerBundle, PricingPresenterDialogTracker.BundleMe());
        }


        protected override void OnResume()
        {
            base.OnResume();

            // A tax jurisdiction dialog restored by the fragment manager gets this activity set
            // again as its listener, so its change callback reaches the current instance.
            var taxJurisdictionFragment = SupportFragmentManager.FindFragmentByTag("TaxJurisdictionFragment")
                as TaxJurisdictionFragment;

            if (taxJurisdictionFragment != null)
                taxJurisdictionFragment.OnTaxJurisdictionChangedListener = this;
        }

        protected override void OnStop()
        {
            base.OnStop();

            // The bypass granted through the Wi-Fi prompt, or one granted by a child fragment,
            // lasts only until the activity stops.
            if (_resetWifiBypass)
            {
                FactoryManager.NetworkConnectionStateFactory.Create().CanBypassWifiOnly = false;
            }
        }

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.main, menu);

            // Hide menu options until details are determined
            menu.FindItem(Resource.Id.menu_header).SetVisible(false);
            menu.FindItem(Resource.Id.menu_totals).SetVisible(false);

            return true;
        } 

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			return base.OnOptionsItemSelected( item );
		}

		public override void OnBackPressed()
		{
            base.OnBackPressed();

            var backButtonListener = CurrentFragment as IBackButtonListener;

            // If the current fragment handles the back press itself and returns true, the Wi-Fi
            // check and the save path are skipped.
            if (backButtonListener != null)
            {
                bool isFragmentListening = backButtonListener.OnBackButton();
                if (isFragmentListening)
                {
                    return;
                }
            }

            var projectModel = ModelManager.CurrentProjectModel;
            CheckNetworkWiFi(WifiBypassHandler.BackButtonSave);
		}

        public override Java.Lang.Object OnRetainCustomNonConfigurationInstance()
        {
            // The returned factory comes back as LastCustomNonConfigurationInstance in the next
            // OnCreate, keeping view-manager state across rotation.
            return _viewManagerFactory as Java.Lang.Object;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
			base.OnActivityResult(requestCode, resultCode, data);

			// The result code is passed on as an int to the current fragment, so screens such as
			// the tax jurisdiction picker receive their results. When no current fragment exists,
			// nothing is forwarded.
			CurrentFragment?.OnActivityResult (requestCode, (int)resultCode, data);
        }

        public override void LaunchFragmentFromDeath()
        {
            base.LaunchFragmentFromDeath();
            // Completes the deferred setup from OnCreate using the state that was parked in the
            // Intent.
            FinishCreate(Intent.GetBundleExtra(SavedStateKey));
        }

        private void CheckNetworkWiFi(WifiBypassHandler handlerName)
        {
            // The handler is stored before prompting, because OnCheckBypassWifiHandler receives
            // only the user's answer and must look up the action here.
            _handler = handlerName;

            // When no bypass is needed, the action runs at once without a prompt.
            if(NetworkConnectionState.Instance.WifiBypassNeeded())
            {
                NetworkConnectionState.Instance.PromptForWifiBypass(SupportFragmentManager,
                    OnCheckBypassWifiHandler);        
            }
            else
            {
                RunHandler(handlerName);
            }
        }

        public void OnCheckBypassWifiHandler(bool okToContinue, Bundle callbackData = null)
        {
            if (okToContinue)
            {
                // Accepting the bypass sets the flag, so OnStop turns CanBypassWifiOnly off again.
                _resetWifiBypass = true;
                RunHandler(_handler);
            }
            else
            {
                RunCancelHandler(_handler);
            }
        }

        private void RunCancelHandler(WifiBypassHandler handlerName)
        {
            switch (handlerName)
            {
                case WifiBypassHandler.BackButtonSave:
                    base.OnBackPressed();
                    break;

                case WifiBypassHandler.HomeSave:
                    Finish();
                    break;
            }
        }

        private void RunHandler(WifiBypassHandler handlerName)
        {
            switch (handlerName)
            {
                // BackButtonSave runs the base back navigation, and HomeSave finishes the
                // activity.
                case WifiBypassHandler.BackButtonSave:
                    base.OnBackPressed();
                    break;

                case WifiBypassHandler.HomeSave:
                    Finish();
                    break;
            }
        }

        public void UpdateActionBarTitle()
        {
            // Called by BaseEditProjectFragment.OnActivityCreated. Nothing changes when the
            // current tag doesn't resolve to a BaseEditProjectFragment.
            var currentFragment = SupportFragmentManager.FindFragmentByTag(CurrentFragmentTag) as BaseEditProjectFragment;
            if (currentFragment != null)
            {
                UpdateActionBarTitle(currentFragment);
            }
        }

        private void UpdateActionBarTitle(BaseEditProjectFragment fragment)
        {
            if (fragment != null)
            {
                // The fragment's Title is prefixed with RS.SPACER. The toolbar's accessibility
                // description comes from the fragment's ContentDescriptionResId.
                SupportActionBar.Title = RS.SPACER + fragment.Title;
                _toolbar.ContentDescription = Resources.GetString(fragment.ContentDescriptionResId);
            }
        }

        #region Wifi Resets

        /// <summary>
        /// Each of these three callbacks comes from a different fragment interface, and all of them
        /// arm the same OnStop reset.
        /// </summary>
        public void ResetWifiBypassOnStop()
        {
            _resetWifiBypass = true;
        }

        public void DocumentResetWifiBypassOnStop()
        {
            _resetWifiBypass = true;
        }

        public void PriceListResetWifiBypassOnStop()
        {
            _resetWifiBypass = true;
        }

        #endregion wifi resets

        /// <summary>
        /// Some owned tags, such as PhotoEditFragment and ContactEdit, have no case in
        /// GetNewFragment. They can only be shown through the NotifyFragmentChange overload that
        /// takes an instance, or by being found already in the fragment manager.
        /// </summary>
        public static bool OwnsFragment(string fragmentTag)
        {
            switch (fragmentTag)
            {
                case "EldeRex.insuredinfo.RequiredInfoFragment":
                case "EldeRex.insuredinfo.InsuredFragment":
                case "EldeRex.insuredinfo.DatesFragment":
                case "EldeRex.insuredinfo.PersonnelFragment":
                case "EldeRex.insuredinfo.NotesFragment":
                case "EldeRex.lossinfo.PersonnelFragment":
                case "EldeRex.insuredinfo.CoverageFragment":
                case "PricingFragment":
                case "EldeRex.fragments.LaborMinFragment":
                case "EldeRex.insuredinfo.AddonsFragment":
                case "EldeRex.insuredinfo.ReportTextFragment":
                case "EldeRex.insuredinfo.TypeOfEstimateFragment":
                case "EldeRex.insuredinfo.CDMFragment":
                case "EldeRex.reports.ReportsFragment":
                case "EldeRex.insuredinfo.PhotosEntryFragment":
                case "FormsListFragment":
                case "PhotoEditFragment":
                case "EldeRex.CoverageLoss.SublimitFragment":
                case "EldeRex.documents.AttachmentsFragment":
                case "ContactManager":
                case "ContactEdit":
                case "EstimateLandingPageFragment":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// For these tags the drawer indicator is turned off, so the toolbar shows the back_button
        /// icon set in OnCreate instead of the drawer toggle.
        /// </summary>
        private static bool FragmentUsesBackArrow(string fragmentTag)
        {
            switch (fragmentTag)
            {
                case "PhotoEditFragment":
                case "CoverageEditDialog":
                case "ContactEdit":
                case "EldeRex.CoverageLoss.SublimitFragment":
                case "EldeRex.CoverageLoss.EditSublimitFragment":
                    return true;
                default:
                    return false;
            }
        }

        #region IPricingPresenterDialogController
        public bool OKToDisplayDialog(EventMsgPricingPresenter.DialogTagType tagType)
        {
            // Each dialog type has a remaining-display count held by the tracker. DialogShown
            // decrements it, and ResetDisplaysRemaining restores it.
            return PricingPresenterDialogTracker.DialogCanBeDisplayed(tagType);
        }

        public void DialogShown(EventMsgPricingPresenter.DialogTagType tagType)
        {
            PricingPresenterDialogTracker.DecrementDisplayCount(tagType);
        }

        public void ResetDisplaysRemaining(EventMsgPricingPresenter.DialogTagType tagType)
        {
            PricingPresenterDialogTracker.ResetDisplaysRemaining(tagType);
        }

        public bool DetectedDeviceRotation()
        {
            // Reports the tracker's rotation flag, so the pricing presenter can tell a recreation
            // apart from a first display.
            return PricingPresenterDialogTracker.DeviceHasRotated;
        }

        public bool IsTaxJurisdictionSelected()
        {
            return PricingPresenterDialogTracker.TaxJurisdictionSelected;
        }

        public void EnableTaxJurisdictionSelected()
        {
            PricingPresenterDialogTracker.TaxJurisdictionSelected = true;
        }

        public void DisableTaxJurisdictionSelected()
        {
            PricingPresenterDialogTracker.TaxJurisdictionSelected = false;
        }

        private PricingPresenterDialogTracker PricingPresenterDialogTracker
        {
            get { return _pricingPresenterDlgTracker; }
        }
        #endregion


        private BaseEditProjectFragment CurrentFragment
        {
            // Returns null when no fragment is registered under the current tag, or when that
            // fragment isn't a BaseEditProjectFragment.
            get { return SupportFragmentManager.FindFragmentByTag(CurrentFragmentTag) as BaseEditProjectFragment; }
        }

        protected override int LayoutResource
        {
            get { return Resource.Layout.activity_edit_project; }
        }

        public CoverageNavigator CoverageNavigator
        {
            get
            {
                // The navigator is rebuilt on demand if it is ever null, so callers always get an
                // instance bound to this activity.
                if (_coverageNavigator == null)
                {
                    _coverageNavigator = new CoverageNavigator(this);
                }
                return _coverageNavigator;
            }
        }

        public void NotifyEditTaxJurisdiction()
        {
            // Small screens open a full activity for result, and that result reaches the current
            // fragment through OnActivityResult. Other screens show a dialog under the tag
            // "TaxJurisdictionFragment", which OnResume and OnTaxJurisdictionChanged use to find
            // it again.
            if (Preferences.Instance.SmallScreen)
            {
                var taxIntent = new Intent(this, typeof(TaxJurisdictionActivity));
                StartActivityForResult(taxIntent, 84);
            }
            else
            {
                var taxJurisdictionFragment = TaxJurisdictionFragment.Create();
                taxJurisdictionFragment.OnTaxJurisdictionChangedListener = this;

                taxJurisdictionFragment.Show(SupportFragmentManager, "TaxJurisdictionFragment");
            }
        }

        public void NotifyFragmentChange(string newTag, int enterAnim = 0, int exitAnim = 0, bool isFirstTime = false)
        {
            // The tag is updated first because LoadCurrentFragment and GetNewFragment read
            // CurrentFragmentTag rather than a parameter. An existing fragment under the tag is
            // reused, and null leads to a new one.
            CurrentFragmentTag = newTag;

            var baseFragment = SupportFragmentManager.FindFragmentByTag(CurrentFragmentTag) as BaseEditProjectFragment;
            LoadCurrentFragment(baseFragment, enterAnim, exitAnim, isFirstTime);
        }

        public void NotifyFragmentChange(BaseEditProjectFragment fragment, int enterAnim = 0, int exitAnim = 0)
        {
            // The caller's instance is used as is, and its Tag becomes the current tag, so this
            // overload also works for tags GetNewFragment can't build.
            CurrentFragmentTag = fragment.Tag;
            LoadCurrentFragment(fragment, enterAnim, exitAnim);
        }

        private void LoadCurrentFragment(BaseEditProjectFragment fragment, int enterAnim = 0, int exitAnim = 0, bool isFirstTime = false)
        {
            if (fragment == null)
                fragment = GetNewFragment(CurrentFragmentTag);

            // The drawer indicator is set per tag. Opening PhotoEditFragment, for example,
            // disables it and shows the back arrow.
            DrawerToggle.DrawerIndicatorEnabled = !FragmentUsesBackArrow(CurrentFragmentTag);
            SetActivityTitleContentDescription(fragment.Title);

            // FlexibleUI 
            // If the actionbar doesn't have a Title but The Current Fragment tells us we should have
            // one, then put something in.
            if (string.IsNullOrEmpty(SupportActionBar.Title))
                UpdateActionBarTitle(fragment);

            // The fragment is placed in the single container under the current tag, which is the
            // key later used by CurrentFragment and by OnRestart.
            LoadFragment(fragment, Resource.Id.frame_layout_container, CurrentFragmentTag, enterAnim, exitAnim, isFirstTime);

            // The labor minimums screen reports its edit mode back here, so OnChangeEditMode can
            // swap between the drawer toggle and the back arrow.
            if( CurrentFragmentTag == "EldeRex.fragments.LaborMinFragment" )
                (fragment as LaborMinFragment)?.SetEditSwitcherListener( this );
        }

        private static BaseEditProjectFragment GetNewFragment(string tag)
        {
            // A null tag falls back to the required-info screen. A tag with no case below throws
            // InvalidOperationException. Some tags name a different class, for example
            // "EldeRex.lossinfo.PersonnelFragment" builds a LossInfoFragment.
            if (tag == null)
                tag = "EldeRex.insuredinfo.RequiredInfoFragment";

            if (tag == "EldeRex.insuredinfo.RequiredInfoFragment")
                return new RequiredInfoFragment();

            if (tag == "EldeRex.insuredinfo.InsuredFragment")
                return new InsuredFragment();

            if (tag == "EldeRex.insuredinfo.DatesFragment")
                return new DatesFragment();

            if (tag == "EldeRex.insuredinfo.PersonnelFragment")
                return new PersonnelFragment();

            if (tag == "EldeRex.insuredinfo.NotesFragment")
                return new NotesFragment();

            if (tag == "EldeRex.lossinfo.PersonnelFragment")
                return new LossInfoFragment();

            if (tag == "EldeRex.insuredinfo.CoverageFragment")
                return new CoverageFragment();

            if (tag == "EldeRex.CoverageLoss.SublimitFragment")
                return new SublimitFragment();

            if (tag == "PricingFragment")
                return new PricingFragment();

            if (tag == "EldeRex.fragments.LaborMinFragment")
                return new LaborMinFragment();

            if (tag == "EldeRex.insuredinfo.AddonsFragment")
                return new AddonsFragment();

            if (tag == "EldeRex.insuredinfo.ReportTextFragment")
                return new ReportTextFragment();

            if (tag == "EldeRex.insuredinfo.PhotosEntryFragment")
                return new PhotosEntryFragment();

            if (tag == "EldeRex.reports.ReportsFragment")
                return new ReportsFragment();

            if (tag == "EldeRex.insuredinfo.TypeOfEstimateFragment")
                return new TypeOfEstimateFragment();

            if (tag == "EldeRex.insuredinfo.CDMFragment")
                return new CDMFragment();

            if (tag == "FormsListFragment")
                return new FormsListFragment();

            if (tag == "EldeRex.documents.AttachmentsFragment")
                return new AttachmentsFragment();

            if (tag == "ContactManager")
                return new ContactManagerFragment();

            if (tag == "EstimateLandingPageFragment")
                return new EstimateLandingPageFragment();

            throw new InvalidOperationException(string.Format("Invalid Fragment Tag in EditProjectActivity.GetFragment(): {0}", tag));
        }

        #region IPermissionHost

        /// <summary>
        /// Broadcasts the permission results via LocalBroadcastManager
        /// </summary>
        private void BroadcastResults(int requestCode, string[] permissions, Permission[] grantResults)
        {
            var results = new XactPermissionResults(requestCode, permissions, grantResults);
            // The results are sent as a local broadcast, so whichever fragment requested the
            // permission can pick them up without the activity knowing which one it was.
            LocalBroadcastManager.GetInstance(this).SendBroadcast(results.ToIntent());
        }

        public AppCompatActivity GetHostActivity()
        {
            return this;
        }

        public void PermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // We've to broadcast results from this point, because this activity is not aware of the requesting fragment else.
            BroadcastResults(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// This handles requestPermissons() on android API 23+ (Marshmallow)
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // The platform callback and the PermissionsResult interface method both lead to the
            // same broadcast.
            BroadcastResults(requestCode, permissions, grantResults);
        }
        #endregion

        #region LaborMinFragment.IEditSwitcherListener

        public void OnChangeEditMode(bool editMode)
        {
            // While the labor minimums screen is in edit mode the drawer indicator is hidden, and
            // it returns when edit mode ends.
            DrawerToggle.DrawerIndicatorEnabled = !editMode;
        }
        #endregion


        #region IPriceListLoadListener
        /// <summary>
        /// Forwarded only when the current fragment also implements IPriceListLoadListener, and
        /// otherwise dropped.
        /// </summary>
        void IPriceListLoadListener.PriceListLoaded(PriceListKey plKey, bool isCheckPoint)
        {
            (CurrentFragment as IPriceListLoadListener)?.PriceListLoaded(plKey, isCheckPoint);
        }
        #endregion

	    public IStateViewManager GetViewManager(ViewManagerType viewManagerType)
	    {
	        // The factory is null until OnCreate or FinishCreate has built it, so a call before
	        // setup finishes throws a NullReferenceException.
	        return _viewManagerFactory.CreateViewManager(viewManagerType);
	    }

        /// <summary>
        /// The dialog is dismissed first, if it is showing, and then the new jurisdiction goes to
        /// the current fragment when that fragment listens for it.
        /// </summary>
        public void OnTaxJurisdictionChanged(string taxJurisdiction)
        {
            (SupportFragmentManager.FindFragmentByTag("TaxJurisdictionFragment") as Android.Support.V4.App.DialogFragment)?.Dismiss();
            (CurrentFragment as TaxJurisdictionFragment.IOnTaxJurisdictionChangedListener)?.OnTaxJurisdictionChanged(taxJurisdiction);
        }
    }
        
}
