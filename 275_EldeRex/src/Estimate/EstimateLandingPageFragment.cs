/*
 * Presents the choice between the sketch estimate view and the list estimate view, and can store
 * that choice as the user's default. Every option's title, description and button route into
 * OnClick. OnClick optionally writes the default to Preferences and then reports the choice to the
 * hosting context through IEstimateViewSelectionListener. A PriceListHelper is rebuilt in OnStart,
 * consulted in OnResume and on list clicks, and disposed in OnStop. Android runs OnStart before
 * OnResume, so the helper exists by the time it is used. A list click can be taken over by the
 * helper, in which case nothing is saved or reported.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Interop;
using Shared.Logging;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Project;
using EldeRex.ClaimInfo.Pricing;
using JetBrains.Annotations;

namespace EldeRex.Estimate
{
    public class EstimateLandingPageFragment : BaseEditProjectFragment, View.IOnClickListener
    {
        public const string FragmentTag = "EstimateLandingPageFragment";

        #region Instance Fields
        private SwitchCompat _defaultViewSwitch;
        /// <summary>
        /// Assigned in OnAttach; stays null when the host context does not implement the interface,
        /// which is why every call through it uses ?. to skip it.
        /// </summary>
        private IEstimateViewSelectionListener _listener;
        /// <summary>
        /// Lives from OnStart to OnStop; a fresh instance is created on each start because the
        /// previous one was disposed on stop.
        /// </summary>
        private PriceListHelper _priceListHelper;
        #endregion

        #region Lifecycle
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view
            // itself.
            View view = inflater.Inflate(Resource.Layout.EstimateLandingPageFragment, container, false);

            AppCompatTextView sketchViewTitle = view.FindViewById<AppCompatTextView>(Resource.Id.SketchViewButtonTitle);
            sketchViewTitle.Text = RS.SKETCH;
            // The fragment is the click listener for all six clickable views, so OnClick tells
            // them apart only by view Id.
            sketchViewTitle.SetOnClickListener(this);

            AppCompatTextView sketchViewDescription = view.FindViewById<AppCompatTextView>(Resource.Id.SketchViewButtonDescription);
            sketchViewDescription.Text = RS.THE_TRADITIONAL_SKETCH_VIEW_MAKES_IT_EASY;
            sketchViewDescription.SetOnClickListener(this);

            AppCompatTextView listViewTitle = view.FindViewById<AppCompatTextView>(Resource.Id.ListBtnTitle);
            listViewTitle.Text = RS.LIST_VIEW;
            listViewTitle.SetOnClickListener(this);

            AppCompatTextView listViewDescription = view.FindViewById<AppCompatTextView>(Resource.Id.ListBtnDescription);
            listViewDescription.Text = RS.THE_LIST_VIEW_BYPASSES_THE_FLOORPLAN;
            listViewDescription.SetOnClickListener(this);

            _defaultViewSwitch = view.FindViewById<SwitchCompat>(Resource.Id.DefaultBtnSwitch);
            _defaultViewSwitch.Text = RS.MAKE_THIS_MY_DEFAULT_ESTIMATE_VIEW;

            View sketchBtn = view.FindViewById(Resource.Id.SketchViewBtn);
            sketchBtn.SetOnClickListener(this);

            View listBtn = view.FindViewById(Resource.Id.ListViewBtn);
            listBtn.SetOnClickListener(this);

            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // The as-cast yields null instead of throwing when the host does not implement the
            // listener.
            _listener = context as IEstimateViewSelectionListener;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Depends on OnStart having created _priceListHelper, which the Android lifecycle
            // guarantees before OnResume.
            _priceListHelper.FixPriceListMissingDialogIfNeeded();
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.EstimateSelection);

            var viewModel = Activity.GetViewModel<PriceListViewModel>();
            // Paired with Dispose in OnStop, so each visible period of the fragment gets its own
            // helper.
            _priceListHelper = new PriceListHelper(this, Activity.SupportFragmentManager, Activity, viewModel);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.EstimateSelection);
            _priceListHelper.Dispose();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Writes nothing when the switch is off, so an earlier stored default survives an
        /// unchecked selection.
        /// </summary>
        private void SaveDefaultViewIfNeeded(bool defaultViewChecked, bool isListView)
        {
            if (defaultViewChecked)
            {
                Preferences.Instance.DefaultChosenSketchViewIsListView = isListView;

                // record which estimation mode the user has chosen.
                var mode = isListView ? EstimationMode.ListView : EstimationMode.Sketch;
                ProjectLogger.UserSetEstimationModeAsDefault(mode);
            }
        }

        #endregion

        #region Base Class Functions

        /// <summary>
        /// Estimates the landing pages title
        /// </summary>
        public override string Title
        {
            get { return RS.ESTIMATE; }
        }

        /// <summary>
        /// Gets the Tag of the current fragment.
        /// </summary>
        /// <value>The tag.</value>
        public override string Tag
        {
            get { return FragmentTag; }
        }

        /// <summary>
        /// Called when fragment should save the data.
        /// </summary>
        public override void SaveData()
        {
        }

        /// <summary>
        /// Gets the content description res identifier.
        /// </summary>
        /// <value>The content description res identifier.</value>
        public override int ContentDescriptionResId
        {
            get { return Resource.String.EstimateLandingContentDescription; }
        }

        /// <summary>
        /// Called when fragment should load data.
        /// </summary>
        protected override void LoadData()
        {
        }
        #endregion

        public void OnClick([NotNull]View v)
        {
            // The switch state is read once, so the saved default and the flag written at the end
            // always agree.
            var isChecked = _defaultViewSwitch.Checked;
            switch (v.Id)
            {
                case Resource.Id.SketchViewButtonTitle:
                case Resource.Id.SketchViewButtonDescription:
                case Resource.Id.SketchViewBtn:
                    SaveDefaultViewIfNeeded(isChecked, isListView: false);
                    _listener?.EstimateViewSelected(SelectedEstimateView.Sketch, switchToEstimateView: true);
                    break;
                case Resource.Id.ListBtnTitle:
                case Resource.Id.ListBtnDescription:
                case Resource.Id.ListViewBtn:
                    // When the helper takes over (it returns true), the method exits before saving
                    // a default, notifying the listener or updating
                    // HasDefaultSketchViewPreference.
                    if (_priceListHelper.HandlePriceListSelectionIfNeeded())
                    {
                        return;
                    }

                    SaveDefaultViewIfNeeded(isChecked, isListView: true);
                    _listener?.EstimateViewSelected(SelectedEstimateView.ListView, switchToEstimateView: true);
                    break;
            }

            // Runs after either successful selection; an unchecked switch clears the flag but
            // leaves DefaultChosenSketchViewIsListView as it was.
            Preferences.Instance.HasDefaultSketchViewPreference = isChecked;
        }
    }
}
