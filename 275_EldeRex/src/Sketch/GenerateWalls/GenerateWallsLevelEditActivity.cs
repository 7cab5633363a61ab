/*
 * Lets the user edit one building level's name, joist height and ceiling height, then returns the
 * edited level to the screen that launched it. The caller builds the launch intent with the static
 * factory, passing the level as JSON, the names already taken and the row position. Field values
 * go into `_data` through `SaveData` on pause and on back. `OnSaveInstanceState` serializes that
 * snapshot, and `OnCreate` prefers it over the intent's copy. Height fields open a measurement
 * picker, whose `OnDone` writes the chosen value back into the matching field. On back, the name
 * is validated, and only a valid level is returned with `Result.Ok`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json;
using Shared.Logging;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using Jalterel.Core.ResourceStrings.Data;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Utilities;
using Ixdalor.Helpers;
using AppCompatToolbar = Android.Support.V7.Widget.Toolbar;
using Res = Shared.Res.RS;
using RSSketch = Sketch.Data.Res.RS;
using EldeRex.AndroidShared.Controls;
using Android.App;
using IMenuItem = Android.Views.IMenuItem;

namespace EldeRex.Sketch.GenerateWalls
{
    [Activity(Label="GenerateWallsLevelEditActivity")]
    public class GenerateWallsLevelEditActivity : AppCompatActivity,
        VelroFenTextViewListener, VelroFenEditTextFocusListener, IMeasurementPickerDialogListener, VelroFenEditTextEditorActionListener
    {
        /// <summary>
        /// Prefix for every bundle key, so the extras read here do not clash with keys from other
        /// screens.
        /// </summary>
        private const string ActivityTag = ".GenerateWallsLevelEditActivity";
        private const string BundleLevelNamesList = ActivityTag + "LevelNamesList";
        /// <summary>
        /// Public so the caller can read the edited level, and its row position, from the result
        /// intent.
        /// </summary>
        public const string BundleLevelData = ActivityTag + "LevelData";
        public const string BundleLevelPosition = ActivityTag + "LevelPosition";
        public const string BundleIsLevelNew = ActivityTag + "IsNewLevel";

        private XactEditText _levelName;
        private XactTextView _joistHeight, _ceilingHeight;

        private GenerateWallsHelper _helper;

        private List<string> _levelNamesInUse;
        private LevelData _data;

        /// <summary>
        /// Serializes the name list and the level as JSON strings, because the intent carries them
        /// only as string extras. The position is not used here except to be echoed back in the
        /// result; `isNewLevel` only controls initial focus and the keyboard.
        /// </summary>
        public static Intent GetGenerateWallsLevelEditIntent(Context context, List<string> levelNames, LevelData data, 
            int position, bool isNewLevel)
        {
            var intent = new Intent(context, typeof(GenerateWallsLevelEditActivity));
            intent.PutExtra(BundleLevelNamesList, JsonConvert.SerializeObject(levelNames));
            intent.PutExtra(BundleLevelData, JsonConvert.SerializeObject(data));
            intent.PutExtra(BundleLevelPosition, position);
            intent.PutExtra(BundleIsLevelNew, isNewLevel);
 
            return intent;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When the statics are not ready, null is passed so that saved fragment state is not
            // restored into an activity that finishes straight away.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);
            SetContentView(Resource.Layout.GenerateWallsLevelEdit);

            if (InitializationHelper.AreStaticsReady() == false)
            {
                Finish();
                return;
            }

            _levelNamesInUse = JsonConvert.DeserializeObject<List<string>>(
                Intent.GetStringExtra(BundleLevelNamesList));
            // Saved state wins over the launch intent, so edits made before a recreation are not
            // lost.
            var levelData = savedInstanceState != null &&
                            savedInstanceState.ContainsKey(BundleLevelData)
                ? savedInstanceState.GetString(BundleLevelData)
                : Intent.GetStringExtra(BundleLevelData);
            _data = JsonConvert.DeserializeObject<LevelData>(levelData);

            WorkspaceController workspace = ModelManager.CurrentProjectModel.WorkspaceController;
            _helper = new GenerateWallsHelper(workspace, SysCore.GetUserPrefs(workspace.StateVars));

            InitializeViews();

            var isNewLevel = Intent.GetBooleanExtra(BundleIsLevelNew, false);
            // Only on first creation of a new level, and only if the name field really took focus,
            // is the name selected and the keyboard opened.
            if (savedInstanceState == null && isNewLevel && _levelName.RequestFocus())
            {
                _levelName.EditText.SelectAll();

                // The delay is necessary, since the activity isn't visible yet. Without the delay
                // the soft keyboard wouldn't be opened.
                _levelName.PostDelayed(() =>
                {
                    var imm = (InputMethodManager) GetSystemService(InputMethodService);
                    imm.ShowSoftInput(_levelName.EditText, ShowFlags.Implicit);
                }, 100);
            }

            // After a recreation, a picker dialog found under this tag is reconnected to this
            // instance, so its `OnDone` reaches the live fields.
            if (SupportFragmentManager.FindFragmentByTag("MeasurementPickerDialog") is
                MeasurementPickerDialog dialog)
            {
                dialog.SetListener(this);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow takes the same save-and-validate path as the back key.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
            return true;
        }

        protected override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.GenerateWallsLevelEdit);
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Rebuilds `_data` from the fields whenever the screen is left, so the saved state
            // holds what was typed.
            SaveData();
        }

        protected override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.GenerateWallsLevelEdit);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString(BundleLevelData, JsonConvert.SerializeObject(_data));
        }

        public override void OnBackPressed()
        {
            // The data is saved first, so validation sees the current trimmed name. If validation
            // fails, an error shows on the field and the activity stays open, because
            // `base.OnBackPressed` is skipped.
            SaveData();
            if (ValidateLevelName())
            {
                Intent data = CreateSaveData();
                SetResult(Android.App.Result.Ok, data);
                base.OnBackPressed();
            }
        }

        private void InitializeViews()
        {
            AppCompatToolbar toolbar = FindViewById<AppCompatToolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.Title = _data.LevelName;

            _levelName = FindViewById<XactEditText>(Resource.Id.level_name);
            _levelName.Text = _data.LevelName;
            _levelName.SetFocusListener(this);
            _levelName.AddOnEditorActionListener(this);

            _joistHeight = FindViewById<XactTextView>(Resource.Id.joist_height);
            _joistHeight.SetListener(this);
            _joistHeight.Text = _helper.MakeString(_data.JoistHeight);

            _ceilingHeight = FindViewById<XactTextView>(Resource.Id.ceiling_height);
            _ceilingHeight.SetListener(this);
            _ceilingHeight.Text = _helper.MakeString(_data.CeilingHeight);
        }

        /// <summary>
        /// Rejects an empty name, or one equal to any entry in `_levelNamesInUse`. The comparison
        /// is exact, so "Level 1" and "level 1" both pass.
        /// </summary>
        private bool ValidateLevelName()
        {
            if (string.IsNullOrEmpty(_data.LevelName))
            {
                _levelName.ShowError(Res.EMPTY_LEVEL_NAME);
                return false;
            }
            else if (_levelNamesInUse.Any(levelData => levelData == _data.LevelName))
            {
                _levelName.ShowError(RSSketch.NAME_ALREADY_USED);
                return false;
            }
            return true;
        }

        private void SaveData()
        {
            // The name is trimmed, so a name of only spaces becomes empty and fails validation.
            string levelName = _levelName.Text.Trim();
            double joistHeight = _helper.GetJoistHeightInSKU(_joistHeight.Text);
            double ceilingHeight = _helper.GetCeilingHeightInSKU(_ceilingHeight.Text);

            // The constructor takes the ceiling height before the joist height, which is the
            // reverse of the order in which they are read above.
            _data = new LevelData(levelName, ceilingHeight, joistHeight);
        }

        private Intent CreateSaveData()
        {
            var intent = new Intent();
            intent.PutExtra(BundleLevelData, JsonConvert.SerializeObject(_data));
            // Echoes the launch position, or -1 if none was given, so the caller knows which row
            // to replace.
            intent.PutExtra(BundleLevelPosition, Intent.GetIntExtra(BundleLevelPosition, -1));
            return intent;
        }

        private void OnCeilingHeightClickHandler(XactTextView view)
        {
            // The displayed text is parsed back into a value, so the picker opens at what the
            // field currently shows.
            double ceilingHeight = _helper.GetCeilingHeightInSKU(view.Text);
            Property property = new Property(PropID.Height, ceilingHeight, _helper.IsMetric);

            // The picker is bounded by the helper's minimum and maximum ceiling heights; the third
            // value is passed to `SetRange` as given.
            property.SetRange(_helper.MinCeilingHeight, _helper.MaxCeilingHeight, 1524d);

            ShowMeasurementPickerDialog(property, view.Id);
        }

        private void OnJoistHeightClickHandler(XactTextView view)
        {
            double joistHeight = _helper.GetJoistHeightInSKU(view.Text);
            Property property = new Property(PropID.Height, joistHeight, _helper.IsMetric);

            // The joist height may range from zero up to the helper's maximum ceiling height.
            property.SetRange(0d, _helper.MaxCeilingHeight, 127d);

            ShowMeasurementPickerDialog(property, view.Id);
        }

        /// <summary>
        /// The caller's view Id travels with the dialog and comes back in `OnDone` and `OnCancel`,
        /// which is how the result finds its field.
        /// </summary>
        private void ShowMeasurementPickerDialog(Property property, int callerId)
        {
            var data = new MeasurementPickerDialogData(property);
            MeasurementPickerDialog pickerDialog = MeasurementPickerDialog.Create(callerId, data);

            pickerDialog.SetListener(this);
            pickerDialog.Show(SupportFragmentManager, pickerDialog.UniqueStringId);
        }

        /// <summary>
        /// Copies the typed name into the toolbar title and hides the soft keyboard if any view has
        /// focus.
        /// </summary>
        private void EditFocusChanged()
        {
            SupportActionBar.Title = _levelName.Text;
            if (CurrentFocus != null)
            {
                UiDisplayUtil.CloseSoftKeyboard(this, CurrentFocus);
            }
        }

        #region VelroFenTextViewListener

        public void OnClick(XactTextView view)
        {
            // Closes the keyboard before the picker opens. Dispatch below is by view reference, so
            // other views do nothing more.
            EditFocusChanged();

            if (view == _ceilingHeight)
            {
                OnCeilingHeightClickHandler(view);
            }
            else if (view == _joistHeight)
            {
                OnJoistHeightClickHandler(view);
            }
        }
        #endregion VelroFenTextViewListener

        #region VelroFenEditTextFocusListener

        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            if (sender == _levelName)
            {
                EditFocusChanged();
            }
        }
        #endregion VelroFenEditTextFocusListener

        #region VelroFenEditTextEditorActionListener

        public void OnEditorAction(VelroFenEditText sender, [GeneratedEnum] ImeAction actionId)
        {
            if (sender == _levelName)
            {
                EditFocusChanged();
            }
        }
        #endregion VelroFenEditTextEditorActionListener

        #region IMeasurementPickerDialogListener

        /// <summary>
        /// Only the matching field's text changes. `_data` picks it up at the next `SaveData`.
        /// </summary>
        public void OnDone(int callerId, MeasurementPickerDialogData data)
        {
            if (_joistHeight.Id == callerId)
            {
                _joistHeight.Text = _helper.MakeString(data.Value);
            }
            else if (_ceilingHeight.Id == callerId)
            {
                _ceilingHeight.Text = _helper.MakeString(data.Value);
            }
        }

        /// <summary>
        /// Cancelling leaves the field at its previous value.
        /// </summary>
        public void OnCancel(int callerId) {}
        #endregion IMeasurementPickerDialogListener
    }
}
