using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using Sketch.Busi;
using Sketch.Sys;
using Sketch.UI.Logic;
using Sketch.CoreEnumerations;
using Jalterel.Core.Project;
using Shared.Extensions;
using Sketch.Interface;
using Sketch.Data.Res;
using Shared.Project.SketchDimensioning;
using Shared.Res;
using Shared.Util;
using Shared.Project.SketchProperties;
using Ixrerio.Data.ProjDoc;
using EldeRex.AndroidShared.Utilities;
using View = Android.Views.View;
using RS = Shared.Res.RS;

namespace EldeRex.Sketch.DimensionDialogs
{
    public abstract class SketchDimensionDialogFragment : XactDialogFragment, VelroFenEditTextWithButtonListener,
        VelroFenSpinnerListener, VelroFenTextViewListener, IMeasurementPickerDialogListener, ITextWatcher
    {
        #region Constants

        public const string FragmentTag = "com.fendanex.jalterel.SketchDimensionDialog";
        private const string GroupNameKey = "com.fendanex.jalterel.SketchDimensionDialog.GroupName";
        private const string SavedValuesBundleKey = "com.fendanex.jalterel.SketchDimensionDialog.SavedValuesBundle";
        public const string GroupTypeKey = "com.fendanex.jalterel.SketchDimensionDialog.GroupType";
        private const string TypeKey = "com.fendanex.jalterel.SketchDimensionDialog.Type";
        private const string GroupNameChooserDialogTag = "com.fendanex.jalterel.SketchDimensionDialog.GroupNameChooserDialog";
        protected const string DimensionTypeKey = "com.fendanex.jalterel.SketchDimensionDialog.SketchDimensionType";
        private const string PickerDialogTag = "EldeRex.sketchdroid.PickerDialog";
        private const string AutoAddKey = "AutoAddValue";
        private const string PropKey = "Prop";
        private const string CallerKey = "CallerId";

        #endregion
        
        #region Variables

        private ViewGroup _container;
        protected XactSpinner _dimensionType;
        protected XactEditTextWithButton _groupName;
        protected ImageView _imageView;
        protected ViewGroup _dimensions;
        protected SketchDimensioningModel _model;
        protected XactSpinner _roomType;
        protected SketchPropertiesLoader _loader;
        private Dictionary<int, XactTextView> _controls = new Dictionary<int, XactTextView>();

        #endregion

        #region Properties

        protected int SelectedDimensionPageIndex
        {
            // Before the spinner exists the first page is used.
            get { return _dimensionType == null ? 0 : _dimensionType.GetSelectedItemPosition(); }
        }

        public string GroupName
        {
            get { return _model.GroupingName; }
        }

        public MeasurementPickerDialog PickerDlg
        {
            get { return FragmentManager.FindFragmentByTag(PickerDialogTag) as MeasurementPickerDialog; }
        }

        public bool IsMetric
        {
            get { return ((ProjectDoc)ModelManager.CurrentProjectModel.EstimateData.EstimateDoc).Info.IsMetric; }
        }

        #endregion

        #region Constructors

        public SketchDimensionDialogFragment() { }

        protected SketchDimensionDialogFragment(string title)
            : base(Resource.Layout.FragmentDialog, title, RS.SAVE, RS.CANCEL, null)
        { }

        #endregion

        #region Abstract Methods

        protected abstract void SaveDimensionObject(int index);

        #endregion

        #region AndroidShared.Dialog.DialogViewController.DialogFragmentSubType Implementation

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            AdjustDialogWidth(false);
            _container = view.FindViewById<ViewGroup>(Resource.Id.xactTitledDialogCustomViewContainer);
            _groupName = view.FindViewById<XactEditTextWithButton>(Resource.Id.xactDimensionGroupName);
            _groupName.SetListener(this);
            _dimensionType = view.FindViewById<XactSpinner>(Resource.Id.xactDimensionsType);
            _dimensionType.SetListener(this);
            _imageView = view.FindViewById<ImageView>(Resource.Id.xactDimensionImage);
            _dimensions = view.FindViewById<LinearLayout>(Resource.Id.xactDimensions);
            var type = (DimensionDialogType)Arguments.GetInt(DimensionTypeKey, -1);
            LoadModel(type);
            LoadDataIntoView(type, savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            // A chooser still shown after recreation lost its handler with the old fragment, so it
            // is attached again here and removed in OnPause.
            var xf = FragmentManager.FindFragmentByTag(GroupNameChooserDialogTag);
            if (xf != null)
                (xf as XactChoiceDialogFragment).OnXactChoiceSelected += HandleOnGroupNameSelected;

            if (_roomType != null)
            {
                // The text watcher is attached after a post so that setting the restored group
                // name during Initialize does not trigger the room type auto-pick; OnPause removes
                // it again so it is never added twice.
                _groupName.Post(() => _groupName.EditText.AddTextChangedListener(this));

            }
        }

        public override void OnPause()
        {
            base.OnPause();
            var xf = FragmentManager.FindFragmentByTag(GroupNameChooserDialogTag);
            if (xf != null)
                (xf as XactChoiceDialogFragment).OnXactChoiceSelected -= HandleOnGroupNameSelected;

            if (_roomType != null)
            {
                _groupName.EditText.RemoveTextChangedListener(this);
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString(GroupNameKey, _groupName.Text);
            outState.PutBundle(SavedValuesBundleKey, SaveValuesFromModel());
            outState.PutInt(GroupTypeKey, SelectedDimensionPageIndex);
            if (_roomType != null)
            {
                outState.PutString(TypeKey, _roomType.GetSelectedItem());
            }
        }

        #endregion

        #region Private Methods

        private string GetDimensionDisplayText(bool isMetric, Property property, DimensionValue dimension)
        {
            // In metric projects roof slope is shown in whole degrees, e.g. a slope converted to
            // 26.6 displays as 27°.
            if (isMetric && dimension.Type == AutoAddValue.Slope)
                return Math.Round(SysCore.SlopeToDegree(dimension.Value)) + "°";

            return property.PropType != PROP_TYPE.TEXT
                ? PropertyUtils.PropValueAsString(property, isMetric)
                : property.Value.ToString();
        }

        private void LoadImage(DimensionPage page)
        {
            var p = "dimensioning_" + page.DimensionImage;
            // The drawable name is built from the page image name; an unknown name yields resource
            // id 0.
            var i = Resources.GetIdentifier(p, "drawable", Activity.PackageName);
            _imageView.SetImageResource(i);
        }

        protected virtual void LoadDimensionControls(DimensionPage page)
        {
            _controls.Clear();
            _dimensions.RemoveAllViews();
            var li = LayoutInflater.From(Activity);
            var defs = DimDefs.GetDimDef(IsMetric);
            var i = 0;
            foreach (var group in page.DimensionGroups)
            {
                var parent = (LinearLayout)li.Inflate(Resource.Layout.ContentSketchDimensionSubSection, _dimensions, false);
                var groupHeader = parent.FindViewById<XactSectionHeader>(Resource.Id.xactSectionDimensions);
                groupHeader.Text = $"{group.GroupName} {group.VariableId}";
                var groupContainer = (LinearLayout)parent.FindViewById(Resource.Id.xactGroupDimensions);
                var ccount = groupContainer.ChildCount;
                parent.Tag = groupHeader.Text;

                foreach (var kvp in group.DimensionValues)
                {
                    var dimension = kvp.Value;
                    Property p;
                    switch (dimension.Type)
                    {
                        case AutoAddValue.Slope:
                            p = new Property(PropID.SlopeSingle, IsMetric)
                            {
                                Value = dimension.Value,
                                Max = defs.MaxRoofSlope,
                                Min = defs.MinRoofSlope
                            };
                            break;
                        case AutoAddValue.LowerRiserCount:
                        case AutoAddValue.UpperRiserCount:
                            p = new Property(PropID.RISER_COUNT, IsMetric)
                            {
                                Value = checked((int)dimension.Value),
                                Max = defs.MaxRiserCount,
                                Min = defs.MinRiserCount
                            };
                            break;
                        default:
                            p = new Property(PropID.Height, IsMetric)
                            {
                                Value = dimension.Value,
                                Max = defs.MaxRefObjHeight,
                                Min = 0
                            };
                            break;
                    }

                    var tv = new XactTextView(Activity);
                    var lp = new LinearLayout.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.WrapContent);
                    checked
                    {
                        // Each inset is rounded to the nearest pixel, e.g. 7.6 becomes 8 after
                        // adding 0.5 and truncating.
                        lp.SetMargins(
                            (int) (Resources.GetDimension(Resource.Dimension.XactControlInsetLeft) +
                                   .5f),
                            (int) (Resources.GetDimension(Resource.Dimension.XactControlInsetTop) +
                                   .5f),
                            (int) (Resources.GetDimension(Resource.Dimension.XactControlInsetRight) +
                                   .5f),
                            (int) (Resources.GetDimension(Resource.Dimension.XactControlInsetBottom) +
                                   .5f));
                    }
                    tv.LayoutParameters = lp;
                    tv.Title = string.IsNullOrEmpty(dimension.VariableId)
                        ? dimension.Name
                        : $"{dimension.VariableId} {dimension.Name}";

#if false // No version of AutoAddValue holds a program angle, so no page carries one.
                    // The first program angle keeps a control and an index but is hidden from the
                    // user.
                    if (dimension.Type == AutoAddValue.Pgm_Angle_1)
                    {
                        tv.SetVisibility(false);
                    }
#endif

                    tv.Text = GetDimensionDisplayText(IsMetric, p, dimension);
                    groupContainer.AddView(tv);
                    tv.SetListener(this);
                    tv.SetTag(PropKey, p);
                    tv.SetTag(CallerKey, i);
                    tv.SetTag(AutoAddKey, kvp.Key);
                    // The index i counts controls across all groups on the page, so it matches the
                    // caller id given to the picker and found again in OnDone.
                    if (!_controls.ContainsKey(i))
                        _controls.Add(i, tv);
                    i = checked (i + 1);
                }

                // Groups that added no controls are skipped; an existing view with the same header
                // tag is removed first so reloading a page does not show the group twice.
                if (groupContainer.ChildCount <= ccount)
                    continue;

                var v = _dimensions.FindViewWithTag(parent.Tag);
                if (v != null)
                    _dimensions.RemoveView(v);
                _dimensions.AddView(parent);
                _dimensions.Invalidate();
            }

            // Room dialogs switch the spinner title and room type visibility to match whether the
            // chosen page is a stair shape.
            if (Arguments.GetInt(DimensionTypeKey, -1) ==
                (int) DimensionDialogType.Room)
            {
                var isStairs = IsStairs(page.Shape);

                _roomType.SetVisibility(GetIsRoomTypeVisible());
                _dimensionType.Title = isStairs ? RS.STAIRCASE_TYPE : RS.SKPROPDEF_CEILING_TYPE;
            }
        }

        protected virtual void LoadDataIntoView(DimensionDialogType type, Bundle savedInstanceState)
        {
            switch (type)
            {
                case DimensionDialogType.Roof:
                    _dimensionType.Title = RS.ROOF_TYPE;
                    break;
                case DimensionDialogType.Stair:
                    _dimensionType.Title = RS.STAIRCASE_TYPE;
                    break;
                case DimensionDialogType.Room:
                    _dimensionType.Title = RS.SKPROPDEF_CEILING_TYPE;
                    break;
            }
            
            _dimensionType.SetOptions(_model.Pages.Select(page => page.DimensionName).ToList());
            // A saved group name wins over the model's default; a null saved string also falls
            // back to the model name.
            _groupName.Text = (savedInstanceState != null
                ? savedInstanceState.GetString(GroupNameKey)
                : null) ?? _model.GroupingName;

            if (savedInstanceState != null)
            {
                // The saved page index is applied before the values are restored, and both come
                // before LoadDimensionControls so the controls show the restored values.
                _dimensionType.SetSelection(savedInstanceState.GetInt(GroupTypeKey));
                RestoreValuesToModel(savedInstanceState.GetBundle(SavedValuesBundleKey));
            }
            else if (Arguments != null
                && Arguments.ContainsKey(GroupTypeKey))
            {
                _dimensionType.SetSelection(Arguments.GetInt(GroupTypeKey));
            }

            if (type == DimensionDialogType.Room)
            {
                _roomType = (XactSpinner)_loader.CreateSpinner(_model.GroupingTypeProperty, this);
                _roomType.SetMarginsFromDimensionResources(
                    Resource.Dimension.XactControlInsetLeft,
                    Resource.Dimension.XactControlInsetTop,
                    Resource.Dimension.XactControlInsetRight,
                    Resource.Dimension.XactControlInsetBottom);

                if (savedInstanceState != null)
                {
                    _roomType.SetSelection(savedInstanceState.GetString(TypeKey));
                }

                // The room type spinner is placed directly after the group name field, e.g. a
                // field at index 2 puts the spinner at index 3.
                var index = checked(_container.IndexOfChild(_groupName) + 1);
                _container.AddView(_roomType, index);
            }

            LoadImage(_model.Pages[SelectedDimensionPageIndex]);
            LoadDimensionControls(_model.Pages[SelectedDimensionPageIndex]);
        }

        protected virtual bool GetIsRoomTypeVisible()
        {
            return !IsStairs(_model.Pages[SelectedDimensionPageIndex].Shape);
        }

        private bool HandlePropertyChanged(Property property)
        {
            return new SketchPropertiesModel(ModelManager.CurrentProjectModel.SketchOperations).PropertyChanged(property);
        }

        protected virtual void LoadModel(DimensionDialogType type)
        {
            // The model is created with no source objects; the Generate*Data call below fills its
            // pages, so the load order is model, name mappings, then data.
            _model = ModelManager.CurrentProjectModel.SketchModelFactory.CreatbrimeRelDimensioningModel(null, null);
            _model.PropertyChanged = HandlePropertyChanged;

            var wctl = ModelManager.CurrentProjectModel.WorkspaceController;
            _model.SetGroupNameMappings(wctl.IHost.GetGroupNames());

            if (type == DimensionDialogType.Room)
            {
                // Room data is built from the current selection, so an empty selection is replaced
                // by the current level before the generator runs.
                if (!wctl.GetSelections().Any())
                {
                    wctl.AddSelection(wctl.GetCurrentLevel());
                }

                _loader = new SketchPropertiesLoader(Context, false);
            }

            switch (type)
            {
                case DimensionDialogType.Roof:
                    GenerateRoofData();
                    break;
                case DimensionDialogType.Stair:
                    GenerateStairData();
                    break;
                case DimensionDialogType.Room:
                    GenerateRoomData();
                    break;
            }
        }

        protected virtual void GenerateRoofData()
        {
            DimensioningDataGenerator.AddRoofData(_model, IsMetric);
        }

        protected virtual void GenerateStairData()
        {
            DimensioningDataGenerator.AddStairData(_model, IsMetric);
        }

        protected virtual void GenerateRoomData()
        {
            DimensioningDataGenerator.AddRoomData(_model, IsMetric, false);
        }

        /// <summary>
        /// Saves a dimensions from the model into a bundle
        /// </summary>
        private Bundle SaveValuesFromModel()
        {
            var b = new Bundle();
            foreach (var p in _model.Pages)
            {
                var hb = new Bundle();

                foreach (var g in p.DimensionGroups)
                {
                    foreach (var v in g.DimensionValues.Values)
                    {
                        // Each value is keyed by its name plus variable id inside a bundle per
                        // page, so two values with the same name and id on one page share one slot
                        // and the later one wins.
                        hb.PutDouble(v.Name + v.VariableId, v.Value);
                    }
                }

                b.PutBundle(p.DimensionName, hb);
            }

            return b;
        }

        /// <summary>
        /// Restores values from a bundle back into the model
        /// </summary>
        private void RestoreValuesToModel(Bundle savedValues)
        {
            foreach (var p in _model.Pages)
            {
                // Keys must match those written by SaveValuesFromModel; a value with no saved
                // entry reads back as 0.
                var bnd = savedValues.GetBundle(p.DimensionName);

                foreach (var g in p.DimensionGroups)
                {
                    foreach (var v in g.DimensionValues.Values)
                    {
                        // The page bundle is read without a null check, so every page present at
                        // save time must still exist after restore.
                        v.Value = bnd.GetDouble(v.Name + v.VariableId);
                    }
                }
            }
        }

        protected bool IsStairs(AutoAddShape shape)
        {
            return shape == AutoAddShape.Stair ||
                   shape == AutoAddShape.StairWithLanding ||
                   shape == AutoAddShape.LShapeStair ||
                   shape == AutoAddShape.TShapeStair ||
                   shape == AutoAddShape.UShapeStair;
        }

        /// <summary>
        /// A name matches a mapping by its key or by the display string of its type, ignoring case
        /// under the current culture; the first match wins and no match gives Unknown.
        /// </summary>
        private GroupingType GetAutoPickedGroupType(string groupingName)
        {
            if (_model.GroupingNameMappings != null &&
                _model.GroupingNameMappings.Any())
            {
                // first check for localized names
                foreach (var n in from pair in _model.GroupingNameMappings
                                  select new
                                  {
                                      Name = pair.Key,
                                      Type = pair.Value,
                                  })
                {
                    // if the name matches
                    if (string.Compare(n.Name, groupingName, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        return n.Type;
                    }
                    // check for display name
                    else if (String.Compare(
                                n.Type.DisplayString(),
                                groupingName,
                                StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        return n.Type;
                    }
                }
            }

            return GroupingType.Unknown;
        }

        #endregion

        #region AndroidShared.Dialog.DialogViewController.XactDialogFragment Overrides

        protected override void OnPositiveButton(object sender, EventArgs e)
        {
            OnPositiveButton();
            if (DismissOnPositiveButton)
            {
                TriggerEvent(DialogEventPositiveButton);
                Dismiss();
            }
        }

        public override void OnPositiveButton()
        {
            if (_model != null)
            {
                _model.CurrentLevel = ModelManager.CurrentProjectModel.WorkspaceController.GetCurrentLevel();
                // An empty group name falls back to the adjusted default for the selected page
                // before the grouping type is looked up.
                _model.GroupingName = string.IsNullOrEmpty(_groupName.Text)
                    ? _model.GetAdjustedDefaultGroupNameForPage(SelectedDimensionPageIndex)
                    : _groupName.Text;
                // The grouping type is only overwritten when the name is a known grouping name, so
                // otherwise the type picked in the room type spinner stays.
                if (_model.GroupingNames.ContainsKey(_model.GroupingName))
                {
                    _model.GroupingType = _model.GroupingNames[_model.GroupingName];
                }
                SaveDimensionObject(SelectedDimensionPageIndex);
            }
        }

        #endregion

        #region DialogViewController.Views.EditTextWithListButton Members

        private void OnGroupNameListClicked()
        {
            var groupNames = _model.GetGroupNames().ToArray();
            var currentName = _groupName.Text.Trim();
            // The chooser starts on the current name if it matches case-insensitively after
            // trimming, otherwise on the first entry.
            var index = Array.FindIndex(groupNames, (option) => option.Equals(currentName, StringComparison.CurrentCultureIgnoreCase));

            var frag = XactChoiceDialogFragment.Create(null, groupNames, index == -1 ? 0 : index);
            frag.OnXactChoiceSelected += HandleOnGroupNameSelected;
            frag.Show(FragmentManager, GroupNameChooserDialogTag);
        }

        public void OnButtonClick(XactEditTextWithButton view)
        {
            if (view == _groupName)
                OnGroupNameListClicked();
        }

        private void HandleOnGroupNameSelected(XactChoiceDialogFragment sender, int selectedIndex, string selectedValue)
        {
            // The handler removes itself so a chooser that was reattached in OnResume fires only
            // once.
            sender.OnXactChoiceSelected -= HandleOnGroupNameSelected;
            if (!string.IsNullOrEmpty(selectedValue))
                _groupName.Text = selectedValue;
        }

        #endregion

        #region AndroidShared.Controls.DialogViewController.Views.VelroFenSpinnerListener Members

        public virtual void OnItemSelected(XactSpinner view, string value, int position)
        {
            if (view == _dimensionType)
            {
                LoadImage(_model.Pages[position]);
                LoadDimensionControls(_model.Pages[position]);
            }
            else if (view == _roomType && position != -1)
            {
                // The spinner's tag maps each option string to its grouping type; position -1
                // means nothing is selected.
                var vals = (Dictionary<string, object>) view.GetTag("PropValues");
                _model.GroupingType = (GroupingType) vals[value];
            }
        }

        public virtual void OnDeselected(XactSpinner view) { }

        #endregion

        #region Measurement Control Members

        void VelroFenTextViewListener.OnClick(XactTextView v)
        {
            var p = (Property) v.GetTag(PropKey);
            // Locked properties only show a prompt and never open the picker.
            if (p.LockState == LockOptions.Locked)
            {
                XactMessageDialogFragment.CreateDismissing(
                    null,
                    RS.PROPERTY_LOCKED_PROMPT,
                    RS.YES,
                    RS.NO).Show(FragmentManager, "");
                return;
            }

            // Only one picker is opened at a time, found by its tag.
            if (PickerDlg == null)
            {
                var data = new MeasurementPickerDialogData(p, v.Title);
                var dlg = MeasurementPickerDialog.Create((int)v.GetTag(CallerKey), data);
                dlg.SetListener(this);
                dlg.Show(FragmentManager, PickerDialogTag);
            }
        }

        public virtual void OnDone(int callerId, MeasurementPickerDialogData data)
        {
            var control = _controls[callerId];
            var p = (Property)control.GetTag(PropKey);
            p.Value = data.Value;

            var av = (AutoAddValue)control.GetTag(AutoAddKey);
            var dim = new DimensionValue();
            // Every group on the selected page holding this value key gets the new value, and the
            // control text is refreshed from it.
            foreach (var dimGroup in _model.Pages[SelectedDimensionPageIndex].DimensionGroups)
            {
                if (dimGroup.DimensionValues.ContainsKey(av))
                {
                    dim = dimGroup.DimensionValues[av];
                    dim.Value = data.Value;
                    control.Text = GetDimensionDisplayText(data.IsMetric, p, dim);
                }
            }

            PickerDlg.Dismiss();
        }

        void IMeasurementPickerDialogListener.OnCancel(int callerId)
        {
            PickerDlg.Dismiss();
        }

        #endregion

        #region TextWatcher Members

        public void AfterTextChanged(IEditable s)
        {
            // unused
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
            // unused
        }

        /// <summary>
        /// When the group name text changes
        /// we calculate the room type and set it.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // get the name
            var groupingName = s.ToString();
            // convert it
            var groupType = GetAutoPickedGroupType(groupingName);
            // if the group type is valid (not undefined)
            if (groupType != GroupingType.Unknown)
            {
                // Only a recognised name changes the room type; other text leaves the current
                // selection.
                _roomType.SetSelection(groupType.DisplayString());
            }
        }

        #endregion
    }
}
