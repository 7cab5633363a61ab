/*
 * Shows a preference screen for marking an estimate as a supplement or a correction, choosing a
 * reason for that type and toggling onsite inspection, all backed by the SupplementCorrectionModel
 * taken from ModelManager. OnCreatePreferences loads the model, resolves the controls by key and
 * then fills them, so the model must exist before the display step reads it. User changes come
 * back through the radio-group and preference-change callbacks and are written straight into the
 * model. Each radio change refreshes visibility and rebuilds the options menu, so the save item
 * follows the model's ReasonSet. Save or home finishes the host activity with Ok or Canceled.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Preferences;
using Android.Views;
using Shared.Res;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using System;
using System.Linq;
using Android.App;
using Java.Lang;
using Shared.Models;

namespace EldeRex.ProjectLists.SupplementCorrection
{
    public class SupplementCorrectionFragment : PreferenceFragmentCompat,
        RadioButtonGroupPreference.IOnRadioButtonGroupChangedListener,
        Preference.IOnPreferenceChangeListener
    {
        public const string FragmentTag = "SupplementCorrectionFragment";

        private const string EstKeyKey = "EstKey";

        private RadioButtonGroupPreference _projectTypeGroup;
        private RadioButtonGroupPreference _supplementReasonGroup;
        private RadioButtonGroupPreference _correctionReasonGroup;
        private SwitchPreferenceCompat _onsiteInspectionSwitch;

        private SupplementCorrectionModel _model;

        /// <summary>
        /// Stores the estimate key in the arguments bundle as a serialized string, so it stays with
        /// the fragment when the framework recreates it.
        /// </summary>
        public static SupplementCorrectionFragment Create(EstimatePrimaryKey estKey)
        {
            var fragment = new SupplementCorrectionFragment();
            var args = new Bundle();
            args.PutString(EstKeyKey, estKey.SerializeEstKey());
            fragment.Arguments = args;
            return fragment;
        }

        /// <summary>
        /// The keys must match the preference resource added in OnCreatePreferences, and that
        /// resource must be added first; otherwise FindPreference returns null and these fields
        /// stay null.
        /// </summary>
        private void InitViewReferences()
        {
            _projectTypeGroup = ( RadioButtonGroupPreference ) PreferenceScreen.FindPreference( "project_type_group" );
            _supplementReasonGroup =
                ( RadioButtonGroupPreference ) PreferenceScreen.FindPreference( "supplement_reason_group" );
            _correctionReasonGroup =
                ( RadioButtonGroupPreference ) PreferenceScreen.FindPreference( "correction_reason_group" );
            _onsiteInspectionSwitch = ( SwitchPreferenceCompat ) PreferenceScreen.FindPreference( "onsite_inspection" );
        }

        /// <summary>
        /// Needs _model to be loaded already. The type group disallows deselection, so a checked
        /// type can't be cleared. The reason groups allow it, and the change handler turns a
        /// cleared reason into an empty string.
        /// </summary>
        private void InitViewDisplays()
        {
            _projectTypeGroup.AllowDeselection = false;
            _projectTypeGroup.Title = RS.TYPE;
            _projectTypeGroup.RadioButtonGroupChangedListener = this;
            _projectTypeGroup.AddPreference( RS.SUPPLEMENT );
            _projectTypeGroup.AddPreference( RS.CORRECTION );
            _projectTypeGroup.GetRadioButtonWithTitle( RS.SUPPLEMENT ).Checked = _model.Supplement;
            _projectTypeGroup.GetRadioButtonWithTitle( RS.CORRECTION ).Checked = _model.Corrected;

            _supplementReasonGroup.AllowDeselection = true;
            _supplementReasonGroup.Title = RS.LBL_REASONS;
            _supplementReasonGroup.RadioButtonGroupChangedListener = this;

            // A reason starts checked only when it equals the model's stored SuppReason, so if the
            // stored reason matches none of them, no button starts checked.
            foreach ( string reasonString in _model.ReasonsSupp )
            {
                _supplementReasonGroup.AddPreference( reasonString );
                if ( _model.SuppReason == reasonString )
                {
                    _supplementReasonGroup.GetRadioButtonWithTitle( reasonString ).Checked = true;
                }
            }

            _correctionReasonGroup.AllowDeselection = true;
            _correctionReasonGroup.Title = RS.LBL_REASONS;
            _correctionReasonGroup.RadioButtonGroupChangedListener = this;

            foreach ( string reasonString in _model.ReasonsCorr )
            {
                _correctionReasonGroup.AddPreference( reasonString );
                if ( _model.CorrReason == reasonString )
                {
                    _correctionReasonGroup.GetRadioButtonWithTitle( reasonString ).Checked = true;
                }
            }

            _onsiteInspectionSwitch.Title = RS.ONSITE_INSPECTION;
            _onsiteInspectionSwitch.OnPreferenceChangeListener = this;
            _onsiteInspectionSwitch.Checked = _model.OnSiteInspection;

            // Runs last, so the groups the model disables are hidden and any reason loaded as
            // checked in them is unchecked.
            RefreshVisibilityAndSelection();
        }

        /// <summary>
        /// Turns all three sections on. Reasons are filled only when both lists are empty, so a
        /// model that already holds either list keeps it and SetReasons is not called again.
        /// </summary>
        private void LoadModelData()
        {
            _model = ModelManager.SupplementCorrectionModel;
            _model.ShowSuppCorr = true;
            _model.ShowReasons = true;
            _model.ShowOnsite = true;

            if ( !_model.ReasonsSupp.Any() && !_model.ReasonsCorr.Any() )
            {
                _model.SetReasons();
            }
        }

        public override void OnCreatePreferences( Bundle savedInstanceState, string rootKey )
        {
            AddPreferencesFromResource( 2131427697 );

            LoadModelData();

            InitViewReferences();
            InitViewDisplays();

            // Without this flag the fragment would not receive the options-menu callbacks below,
            // and the save item would never appear.
            HasOptionsMenu = true;
        }

        public override void OnCreateOptionsMenu( IMenu menu, MenuInflater inflater )
        {
            base.OnCreateOptionsMenu( menu, inflater );
            inflater.Inflate( 2131492894, menu );
        }

        public override void OnPrepareOptionsMenu( IMenu menu )
        {
            base.OnPrepareOptionsMenu( menu );
            var saveItem = menu.FindItem(2131230920);
            saveItem.SetTitle(RS.SAVE);

            // Save is usable only once the model reports a reason. A disabled item gets icon alpha
            // 178 of 255, about 70% opacity, so it looks dimmed.
            if ( _model.ReasonSet )
            {
                saveItem.SetEnabled( true );
                saveItem.Icon.Alpha = 255;
            }
            else
            {
                saveItem.SetEnabled( false );
                saveItem.Icon.Alpha = 178;
            }
        }

        public override bool OnOptionsItemSelected( IMenuItem item )
        {
            int itemId = item.ItemId;
            // The first id finishes as canceled; the save id finishes with Ok. Any other item goes
            // to the base class.
            if ( itemId == 16908332 )
            {
                FinishWithResult( false );

                return true;
            }

            if ( itemId == 2131230920 )
            {
                FinishWithResult( true );

                return true;
            }

            return base.OnOptionsItemSelected( item );
        }

        public void OnRadioButtonGroupChanged( RadioButtonGroupPreference rbGroupPref, RadioButtonPreference rbPref )
        {
            // Type changes are handled only when a button becomes checked, so the uncheck event
            // from the other button does nothing. Both flags are read back from the buttons, and a
            // title that isn't found counts as false.
            if ( rbGroupPref == _projectTypeGroup && rbPref.Checked )
            {
                _model.Supplement = _projectTypeGroup.GetRadioButtonWithTitle( RS.SUPPLEMENT )?.Checked ?? false;
                _model.Corrected = _projectTypeGroup.GetRadioButtonWithTitle( RS.CORRECTION )?.Checked ?? false;

                RefreshVisibilityAndSelection();
            }
            else if ( rbGroupPref == _correctionReasonGroup )
            {
                // Unchecking the selected reason stores an empty string. For example, deselecting
                // the checked correction reason clears CorrReason.
                _model.CorrReason = rbPref.Checked
                    ? rbPref.Title
                    : string.Empty;
            }
            else if ( rbGroupPref == _supplementReasonGroup )
            {
                _model.SuppReason = rbPref.Checked
                    ? rbPref.Title
                    : string.Empty;
            }

            // Rebuilds the menu after every group change, so OnPrepareOptionsMenu checks ReasonSet
            // again and enables or disables save.
            Activity.InvalidateOptionsMenu();
        }

        public bool OnPreferenceChange( Preference preference, Java.Lang.Object newValue )
        {
            if ( preference == _onsiteInspectionSwitch )
            {
                // A switch preference reports its new value as a boxed Java boolean. Returning
                // true below lets the switch apply the change to its own checked state.
                _model.OnSiteInspection = ( ( Java.Lang.Boolean ) newValue ).BooleanValue();
            }

            return true;
        }

        /// <summary>
        /// Hiding the onsite switch also clears both the switch and the model flag, so an
        /// inspection can't stay set while hidden. For example, picking a type whose OnSiteEnabled
        /// is false resets OnSiteInspection to false.
        /// </summary>
        private void RefreshVisibilityAndSelection()
        {
            _supplementReasonGroup.Visible = _model.SuppReasonsEnabled;

            _onsiteInspectionSwitch.Visible = _model.OnSiteEnabled;
            if ( !_onsiteInspectionSwitch.Visible )
            {
                _onsiteInspectionSwitch.Checked = false;
                _model.OnSiteInspection = false;
            }

            SetReasonsVisibilityAndSelection( _supplementReasonGroup, _model.SuppReasonsEnabled );

            _correctionReasonGroup.Visible = _model.CorrReasonsEnabled;
            SetReasonsVisibilityAndSelection( _correctionReasonGroup, _model.CorrReasonsEnabled );
        }

        /// <summary>
        /// Only unchecks: in a hidden group every checked button is cleared, while a visible group
        /// keeps its selection unchanged.
        /// </summary>
        private void SetReasonsVisibilityAndSelection( RadioButtonGroupPreference rbGroup, bool visible )
        {
            for ( int i = 0; i < rbGroup.PreferenceCount; ++i )
            {
                if ( rbGroup.GetPreference( i ) is RadioButtonPreference rbPref &&
                     rbPref.Checked && !visible )
                {
                    rbPref.Checked = false;
                }
            }
        }

        /// <summary>
        /// Ok returns the activity's own intent as result data; Canceled returns none. The activity
        /// finishes in both cases.
        /// </summary>
        private void FinishWithResult( bool saved )
        {
            if ( saved )
            {
                Activity.SetResult( Result.Ok, Activity.Intent );
            }
            else
            {
                Activity.SetResult( Result.Canceled );
            }

            Activity.Finish();
        }
    }
}
