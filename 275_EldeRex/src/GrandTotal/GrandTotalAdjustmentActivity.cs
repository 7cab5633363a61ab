/*
 * Runs the grand-total adjustment screen. It builds a GrandTotalAdjustmentModel from the current
 * project's estimate data and shows a comparable-estimates fragment. When the user may adjust the
 * grand total, it also shows an adjustment fragment inside a bottom sheet. If static
 * initialization is not ready, creation waits: the saved state is kept in the intent, an
 * initialization activity is started, and FinishCreate runs from OnActivityResult. Fragments reach
 * the model through GTAModel, and changes from the adjustment fragment are passed on to the
 * comparable fragment. Unsaved edits survive recreation through the bundle, and leaving by Back or
 * Up saves the model and finishes.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Shared;
using Shared.Logging;
using Shared.Project;
using Shared.Res;
using Shared.Util;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace EldeRex.GrandTotal
{
    /// <summary>
    /// StateAlwaysHidden keeps the soft keyboard closed when the screen opens, even though the
    /// adjustment fragment contains editable fields.
    /// </summary>
    [Activity(Label = "GrandTotalAdjustmentActivity", WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class GrandTotalAdjustmentActivity : XactActivity, IGrandTotalAdustmentModel, GrandTotalAdjustmentFragment.IOnGrandTotalChangedListener
    {
        /// <summary>
        /// Shared prefix for every fragment tag and bundle key below, so they are unique within the
        /// fragment manager and the saved-state bundle.
        /// </summary>
        private const string Activity_Package = "com.fendanex.jalterel.GrandTotalAdjustmentActivity";
#pragma warning disable 414
        private const string ComparableAndCalculationFragmentTag = Activity_Package + ".ComparableAndCalculationFragment";
        private const string GrandTotalAdjustmentFragmentTag = Activity_Package + ".GrandTotalAdjustmentFragment";
        private const string ComparableEstimateKey = Activity_Package + ".ComparableEstimateKey";
        private const string GrandTotalAmountKey = Activity_Package + ".GrandTotalAmountKey";
        private const string ConfirmDiscardChangesDialogTag = Activity_Package + ".ConfirmDiscardChangesDialog";
#pragma warning restore 414

        /// <summary>
        /// Null until FinishCreate runs SetUpModel, so GTAModel can return null to fragments that
        /// start before initialization finishes.
        /// </summary>
        private Shared.Project.GrandTotalAdjustmentModel _grandTotalModel;
        public GrandTotalAdjustmentModel GTAModel
        {
            get { return _grandTotalModel; }
        }

        private Toolbar _toolbar;

        private ComparableAndCalculationFragment _comparableAndCalculationFragment;

        /// <summary>
        /// Stays null when the layout has no grand_total_title_frame view, and is only configured
        /// when the user can adjust the grand total.
        /// </summary>
        private BottomSheetBehavior _bottomSheetBehavior;
        private View _bottomSheet;
        private GrandTotalAdjustmentFragment _totalAdjustmentsFragment;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When statics are not ready, base gets null so the fragment manager restores no
            // fragments before a model exists; the real bundle travels through the intent instead.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);
            SetContentView(Resource.Layout.GrandTotalAdjustmentActivity);

            _toolbar = FindViewById<Toolbar>(Resource.Id.ToolbarID);
            _toolbar.SetTitleTextAppearance(this, Resource.Style.ToolbarTitle);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            if (UserRightsUtil.CanAdjustGrandTotal)
            {
                SupportActionBar.Title = RS.GTA;
            }
            else
            {
                SupportActionBar.Title = RS.GRAND_TOTAL_SUMMARY;
            }

            // Three outcomes: finish now, defer until the initialization activity returns, or
            // neither, which leaves the model and fragments unset.
            if (InitializationHelper.AreStaticsReady())
            {
                FinishCreate(savedInstanceState);
            }
            else if (InitializationHelper.ShouldStartInitialization())
            {
                // The bundle is stored on this activity's own Intent so that OnActivityResult can
                // hand it to FinishCreate later.
                Intent.PutExtra(SavedStateKey, savedInstanceState);
                var intent = new Intent(this, typeof (InitializationActivity));
                EstimateKeyUtil.CopyEstimateKey(Intent, intent, EstimateKeyUtil.EstimateKeyUtilKey);
                StartActivityForResult(intent, InitializationRequestCode);
            }
        }

        private void FinishCreate(Bundle savedInstanceState)
        {
            // Removes the stored bundle once it has been consumed, so it cannot be replayed later.
            Intent.RemoveExtra(SavedStateKey);
            // The model is built before the fragments are added or reused, because the adjustment
            // fragment reads GTAModel in its OnStart.
            SetUpModel(savedInstanceState);

            // After recreation, the fragment manager may already hold the fragment under its tag;
            // a new one is added only when none is found.
            _comparableAndCalculationFragment =
                SupportFragmentManager.FindFragmentByTag(ComparableAndCalculationFragmentTag) as
                    ComparableAndCalculationFragment;
            if (_comparableAndCalculationFragment == null)
            {
                _comparableAndCalculationFragment = new ComparableAndCalculationFragment();
                SupportFragmentManager.BeginTransaction()
                    .Add(Resource.Id.ComparableEstimatesAndCalculationsFrame, _comparableAndCalculationFragment, ComparableAndCalculationFragmentTag)
                    .Commit();
            }

            _totalAdjustmentsFragment =
                (GrandTotalAdjustmentFragment)SupportFragmentManager.FindFragmentByTag(GrandTotalAdjustmentFragmentTag);
            // The adjustment fragment exists only for users who can adjust the grand total;
            // otherwise the field stays null.
            if (_totalAdjustmentsFragment == null && UserRightsUtil.CanAdjustGrandTotal)
            {
                _totalAdjustmentsFragment = new GrandTotalAdjustmentFragment();
                SupportFragmentManager.BeginTransaction().Add(Resource.Id.GrandTotalAdjustmentFrame, _totalAdjustmentsFragment, GrandTotalAdjustmentFragmentTag).Commit();
            }

            _bottomSheet = FindViewById(Resource.Id.grand_total_title_frame);
            // The fragment is non-null here because the same CanAdjustGrandTotal check created or
            // found it above.
            if (_bottomSheet != null && UserRightsUtil.CanAdjustGrandTotal)
            {
                _totalAdjustmentsFragment.OnGrandTotalClick = OnGrandTotalClick;
                _totalAdjustmentsFragment.OnPeakClick = OnPeakClick;

                _bottomSheetBehavior = BottomSheetBehavior.From(_bottomSheet);
                // Collapsed height is close_height plus grand_total_bottom_extra_height, so the
                // sheet's header stays visible while collapsed.
                _bottomSheetBehavior.PeekHeight = Resources.GetDimensionPixelSize(Resource.Dimension.close_height) + Resources.GetDimensionPixelSize(Resource.Dimension.grand_total_bottom_extra_height);
                // Collapsing disables editing, expanding enables it, and the slide offset fades
                // the increment and decrement buttons.
                _bottomSheetBehavior.SetBottomSheetCallback(
                    new GrandTotalBottomSheetCallback(
                        _totalAdjustmentsFragment.DisableGrandTotal, 
                        _totalAdjustmentsFragment.EnableGrandTotal, 
                        _totalAdjustmentsFragment.SetDecrementIncrementAlpha));
            }
            // Account for grand total locked
            if (!UserRightsUtil.CanAdjustGrandTotal)
            {
                FindViewById(Resource.Id.GrandTotalAdjustmentFrame).Visibility = ViewStates.Gone;
                if (_bottomSheet != null)
                {
                    _bottomSheet.Visibility = ViewStates.Gone;
                    // With the sheet hidden, a zero peek height and zero padding on the comparable
                    // frame give it the whole screen.
                    _bottomSheetBehavior = BottomSheetBehavior.From(_bottomSheet);
                    _bottomSheetBehavior.PeekHeight = 0;
                    FindViewById(Resource.Id.ComparableEstimatesAndCalculationsFrame).SetPadding(0, 0, 0, 0);
                }
                else
                {
                    // Layout variant without a bottom sheet, so the fragment container itself is
                    // hidden.
                    FindViewById(Resource.Id.grand_total_adjustment_fragment).Visibility = ViewStates.Gone;
                }
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // resultCode is not checked, so FinishCreate runs with the stored bundle whatever the
            // initialization activity returned.
            if (requestCode == InitializationRequestCode)
            {
                FinishCreate(Intent.GetBundleExtra(SavedStateKey));
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Re-syncs the fragment with the sheet on every resume: expanded enables input,
            // otherwise the buttons get alpha 0 and input is disabled.
            if (_bottomSheet != null && UserRightsUtil.CanAdjustGrandTotal)
            {
                if (_bottomSheetBehavior.State == BottomSheetBehavior.StateExpanded)
                {
                    _totalAdjustmentsFragment.EnableGrandTotal();
                }
                else
                {
                    _totalAdjustmentsFragment.SetDecrementIncrementAlpha(0);
                    _totalAdjustmentsFragment.DisableGrandTotal();
                }
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // Values are written only when the model reports changes; otherwise SetUpModel
            // rebuilds everything from the project's estimate data.
            if (_grandTotalModel != null && _grandTotalModel.IsChanged)
            {
                outState.PutString(ComparableEstimateKey, JsonConvert.SerializeObject(_grandTotalModel.GetComparableEstimates()));
                outState.PutDouble(GrandTotalAmountKey, _grandTotalModel.AdjustedGrandTotal);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.GTA);
        }

        protected override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.GTA);
        }

        /// <summary>
        /// Adapts BottomSheetBehavior callbacks to three delegates; any of them may be null.
        /// </summary>
        private class GrandTotalBottomSheetCallback : BottomSheetBehavior.BottomSheetCallback
        {
            private readonly Action _onCollapse;
            private readonly Action _onExpand;
            private readonly Action<float> _onSlide;

            public GrandTotalBottomSheetCallback(Action onCollapse, Action onExpand, Action<float> onSlide)
            {
                _onCollapse = onCollapse;
                _onExpand = onExpand;
                _onSlide = onSlide;
            }

            /// <summary>
            /// Between collapsed and expanded, slideOffset runs from 0 to 1, and this value is used
            /// directly as the buttons' alpha.
            /// </summary>
            public override void OnSlide(View bottomSheet, float slideOffset)
            {
                _onSlide?.Invoke(slideOffset);
            }

            /// <summary>
            /// Only collapsed and expanded are acted on; dragging, settling and hidden states are
            /// ignored.
            /// </summary>
            public override void OnStateChanged(View bottomSheet, int newState)
            {
                if (newState == BottomSheetBehavior.StateCollapsed)
                {
                    _onCollapse?.Invoke();
                }
                else if (newState == BottomSheetBehavior.StateExpanded)
                {
                    _onExpand?.Invoke();
                }
            }
        }

        /// <summary>
        /// An expanded sheet is collapsed first, but SaveAndExit still runs, so a single press
        /// always leaves the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            if (_bottomSheetBehavior?.State == BottomSheetBehavior.StateExpanded)
            {
                CloseBottomSheet();
            }
            SaveAndExit();
        }

        /// <summary>
        /// The toolbar Up button saves and finishes like Back; other menu items go to the base
        /// class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                SaveAndExit();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Called by the adjustment fragment after it writes a new total to the model, so the
        /// comparable fragment can refresh.
        /// </summary>
        public void OnGrandTotalChanged()
        {
            _comparableAndCalculationFragment?.GrandTotalValueChanged();
        }

        /// <summary>
        /// Always starts from the project's estimate data and then overlays any saved comparables
        /// and adjusted total, in that order.
        /// </summary>
        private void SetUpModel(Bundle savedInstanceState)
        {
            _grandTotalModel = new Shared.Project.GrandTotalAdjustmentModel(ModelManager.CurrentProjectModel.EstimateData);

            if (savedInstanceState != null)
            {
                if (savedInstanceState.ContainsKey(ComparableEstimateKey))
                {
                    var comparableList =
                        JsonConvert.DeserializeObject<List<ComparableEstimate>>(
                            savedInstanceState.GetString(ComparableEstimateKey));
                    _grandTotalModel.SetComparableEstimates(comparableList);
                }

                if (savedInstanceState.ContainsKey(GrandTotalAmountKey))
                {
                    _grandTotalModel.SetAdjustedGrandTotalAmt(savedInstanceState.GetDouble(GrandTotalAmountKey));
                    OnGrandTotalChanged();
                }
            }
        }

        private void OpenBottomSheet()
        {
            _bottomSheetBehavior.State = BottomSheetBehavior.StateExpanded;
        }

        private void CloseBottomSheet()
        {
            _bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
        }

        private void OnDialogButtonPressed(XactDialogFragment sender, int buttonId)
        {
            sender.OnXactDialogButton -= OnDialogButtonPressed;

            if (buttonId == XactDialogFragment.DialogEventPositiveButton)
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Persists the model's grand-total values before finishing.
        /// </summary>
        private void SaveAndExit()
        {
            _grandTotalModel.SaveGrandTotalValues();
            Finish();
        }

        /// <summary>
        /// A tap on the total opens a collapsed sheet and is ignored in any other state.
        /// </summary>
        private void OnGrandTotalClick(View v)
        {
            if (_bottomSheetBehavior.State == BottomSheetBehavior.StateCollapsed)
            {
                OpenBottomSheet();
            }
        }

        /// <summary>
        /// Toggles between expanded and collapsed; taps while dragging or settling do nothing.
        /// </summary>
        private void OnPeakClick(View v)
        {
            switch (_bottomSheetBehavior.State)
            {
                case BottomSheetBehavior.StateExpanded:
                    CloseBottomSheet();
                    break;
                case BottomSheetBehavior.StateCollapsed:
                    OpenBottomSheet();
                    break;
            }
        }
    }
}
