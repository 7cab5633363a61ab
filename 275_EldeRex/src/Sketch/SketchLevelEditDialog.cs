/*
 * Shows a dialog for entering a level's name and elevation, either for a new level placed above or
 * below an existing one or for editing an existing level. The static factories fill in the state
 * before the dialog is shown. Initialize then binds the controls and sets the starting elevation.
 * The measurement and tri-state callbacks keep _elevation current until Save. Save validates the
 * name, copies the entries into _level, passes it to the listener, tells the host about the
 * selected groups and dismisses the dialog. The save handler is attached in OnResume and detached
 * when instance state is saved or after a successful save.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Sketch.Interface;
using Sketch.Utils;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using Ixrerio.Data.ProjDoc;
using Shared.Res;

namespace EldeRex.Sketch
{
    public class SketchLevelEditDialog : XactDialogFragment,
         VelroFenTriStateControlListener, XactMeasurementControl.VelroFenMeasurementListener
    {
        const string DialogId = "EldeRex.controls.SketchLevelEditDialog";
        /// <summary>
        /// Bundle key under which the above/below choice is kept across a state save.
        /// </summary>
        const string LevelAbove = "EldeRex.controls.SketchLevelEditDialog.LevelAbove";

        XactEditText _nameEdit;
        XactMeasurementControl _elevationEdit;
        /// <summary>
        /// When true, the insert-position control is hidden and _shouldAddAbove is forced to true.
        /// </summary>
        bool _hideInsertPosition = false;

        ISketchLevelEditDialogListener _listener;
        double _elevation = 0;
        XactTriStateControl _levelInsertPosition;
        double _elevationAbove = 0;
        double _elevationBelow = 0;
        LevelPropData _level;
        LevelPropData _prevLevel;
        bool _isNewLevel;
        /// <summary>
        /// A new level goes above the previous one when the choice is hidden; otherwise it follows
        /// the first option of the tri-state control.
        /// </summary>
        bool _shouldAddAbove { get { return _hideInsertPosition || _levelInsertPosition.Option1Selected; } }
        InputMethodManager _imm;
        /// <summary>
        /// Written only by OnSaveInstanceState on this instance and read by Initialize; the
        /// framework's savedInstanceState bundle is not used for this.
        /// </summary>
        Bundle savedDialogState;
        IOnSketchSelectionChangedListener _onSketchSelectionChangeListener;

        SketchLevelEditDialog()
        {
        }

        SketchLevelEditDialog(string title) : base(2131427674, title, RS.SAVE, RS.CANCEL)
        {
        }

        /// <summary>
        /// Precomputes both candidate elevations from the previous level. For example, a previous
        /// elevation of 10 with an increment of 8 gives 18 above and 2 below.
        /// </summary>
        public static SketchLevelEditDialog CreateForAdding(LevelPropData prevLevel,
            ISketchLevelEditDialogListener listener, bool hideInsertPosition = false)
        {
            // The default elevation step depends on whether the current project uses metric units.
            var dimDef = DimDefs.GetDimDef(((ProjectDoc)ModelManager.CurrentProjectModel.EstimateData.EstimateDoc).Info.IsMetric);
            SketchLevelEditDialog dlg = new SketchLevelEditDialog(RS.ADD_LEVEL);
            dlg._isNewLevel = true;
            dlg._elevationAbove = prevLevel.Elevation + dimDef.DefaultElevationInc;
            dlg._elevationBelow = prevLevel.Elevation - dimDef.DefaultElevationInc;
            dlg._prevLevel = prevLevel;
            dlg._listener = listener;
            dlg._hideInsertPosition = hideInsertPosition;
            return dlg;
        }
        /// <summary>
        /// For edits the title is the level's name, the insert choice is hidden and the above/below
        /// elevations stay unused at zero.
        /// </summary>
        public static SketchLevelEditDialog CreateForEditing(LevelPropData level, ISketchLevelEditDialogListener listener)
        {
            SketchLevelEditDialog dlg = new SketchLevelEditDialog(level.Name);
            dlg._level = level;
            dlg._elevationAbove = 0;
            dlg._elevationBelow = 0;
            dlg._listener = listener;
            dlg._hideInsertPosition = true;
            return dlg;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            // Save must not close the dialog on its own, so that a failed validation keeps it
            // open; OnSaveButtonClicked calls Dismiss itself.
            DismissOnPositiveButton = false;
            _nameEdit = view.FindViewById<XactEditText>(2131231435);
            _nameEdit.Title = RS.LEVEL_NAME;
            _elevationEdit = view.FindViewById<XactMeasurementControl>(2131231837);
            _levelInsertPosition = view.FindViewById<XactTriStateControl>(2131231433);
            if (_prevLevel != null && _prevLevel.Name != null)
                _levelInsertPosition.Title = _prevLevel.Name;
            _levelInsertPosition.Option1Text = RS.SKPROPDEF_RELATION_ABOVE;
            _levelInsertPosition.Option2Text = RS.SKPROPDEF_RELATION_BELOW;

            // Defaults to "above" when there is no saved state or the key is absent.
            _levelInsertPosition.Option1Selected = savedDialogState == null || savedDialogState.GetBoolean(LevelAbove, true);
            _levelInsertPosition.Option2Selected = !_levelInsertPosition.Option1Selected;
            _levelInsertPosition.SetListener(this);

            if (!_isNewLevel || _hideInsertPosition)
            {
                _levelInsertPosition.Visibility = ViewStates.Gone;
            }
            if (_level != null)
            {
                _nameEdit.Text = _level.Name;
                SetElevationProperty(_level.Elevation);
            }
            else
            {
                // A new level starts at the above or below elevation, and a placeholder level with
                // ID -1 is created; CaptureLevelPropData fills in its name, code and elevation at
                // save time.
                SetElevationProperty(_shouldAddAbove ? _elevationAbove : _elevationBelow);

                _level = new LevelPropData()
                {
                    ID = -1,
                    Name = null,
                    Code = null,
                    Elevation = Elevation
                };
            }
            // Forces the soft keyboard open so the name can be typed at once.
            _imm = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
            _imm.ShowSoftInput(_nameEdit, ShowFlags.Forced);
            _nameEdit.RequestFocus();

            AdjustDialogWidth(false);
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            _onSketchSelectionChangeListener = context as IOnSketchSelectionChangedListener;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Removing the handler before adding it keeps repeated resumes from subscribing it
            // more than once.
            OnXactDialogButton -= OnSaveButtonClicked;
            OnXactDialogButton += OnSaveButtonClicked;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Copies the current entries into _level and unhooks the save handler, which OnResume
            // attaches again.
            CaptureLevelPropData();
            OnXactDialogButton -= OnSaveButtonClicked;
            savedDialogState = new Bundle();
            savedDialogState.PutBoolean(LevelAbove, _levelInsertPosition.Option1Selected);
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _onSketchSelectionChangeListener = null;
        }

        /// <summary>
        /// Re-initializes the measurement control each time, so the shown value and _elevation are
        /// both reset, and registers this dialog for changes again.
        /// </summary>
        void SetElevationProperty(double elevation)
        {
            var isMetric = ((ProjectDoc)ModelManager.CurrentProjectModel.EstimateData.EstimateDoc).Info.IsMetric;
            _elevation = elevation;
            _elevationEdit.Init(elevation, isMetric, RS.ELEVATION);
            _elevationEdit.SetOnMeasurementChangedListener(this);
        }

        public void CloseAnyOpenSubDialogs()
        {
            // Makes the measurement control commit any pending input and close.
            if (_elevationEdit != null) { _elevationEdit.SaveAndClose(); }
        }

        LevelPropData CaptureLevelPropData()
        {
            _level.Name = _nameEdit.Text;
            // The code is derived from the name together with the level's ID, which is -1 for a
            // level not yet saved.
            _level.Code = _listener.GenUniqueLevelCodeFromName(_level.Name, _level.ID);
            _level.Elevation = Elevation;
            return _level;
        }

        double Elevation { get { return _elevation; } }

        public void OnSaveButtonClicked(XactDialogFragment sender, int buttonId)
        {
            // Other buttons only hide the keyboard; a failed validation leaves the dialog open
            // with the keyboard up.
            if (buttonId == DialogEventPositiveButton)
            {
                if (ValidateLevel() && _listener != null)
                {
                    if (_isNewLevel)
                        _listener.SaveNewLevel(CaptureLevelPropData(), _shouldAddAbove);
                    else
                        _listener.SaveEditedLevel(CaptureLevelPropData());
                    // The host context is notified only if it implements the selection interface,
                    // receiving the groups selected after the save.
                    _onSketchSelectionChangeListener?.OnSketchSelectionChanged(ModelManager.CurrentProjectModel.SketchOperations.GetSelectedGroups());
                    sender.OnXactDialogButton -= OnSaveButtonClicked;
                    HideKeyboard();
                    Dismiss();
                }
            }
            else
            {
                HideKeyboard();
            }

        }

        void HideKeyboard()
        {
            _imm.HideSoftInputFromWindow(_nameEdit.WindowToken, 0);
        }

        bool ValidateLevel()
        {
            // Names made only of whitespace count as empty.
            if ((_nameEdit.Text.Trim().Length == 0))
            {
                UiDisplayUtil.MakeCenteredToast(Activity, RS.ENTER_LEVEL_NAME, ToastLength.Short).Show();
                _nameEdit.RequestFocus();
                return false;
            }
            return true;
        }

        #region XactMeasurement delegate calls

        public void OnMeasurementChanged(XactMeasurementControl measurementControl, double newMeasurement)
        {
            // Keeps the value that Elevation returns in step with the user's edits.
            _elevation = newMeasurement;
        }
        #endregion

        #region XactTriStateControl interface

        /// <summary>
        /// Switching position replaces any typed elevation with the precomputed above or below
        /// value.
        /// </summary>
        public void OnChange(XactTriStateControl sender)
        {
            if (sender == _levelInsertPosition)
            {
                if (_levelInsertPosition.Option1Selected)
                {
                    SetElevationProperty(_elevationAbove);
                }
                else if (_levelInsertPosition.Option2Selected)
                {
                    SetElevationProperty(_elevationBelow);
                }
            }
        }
        #endregion
    }
}
