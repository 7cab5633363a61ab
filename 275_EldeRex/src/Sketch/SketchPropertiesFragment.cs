using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Text;

using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;

using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.UI.Logic;

using Shared.Logging;
using Shared.Extensions;
using Shared.Project.SketchProperties;
using Shared.Res;
using View = Android.Views.View;

namespace EldeRex.Sketch
{
    public class SketchPropertiesFragment : BaseEditProjectFragment, VelroFenSpinnerListener, VelroFenTextViewListener, VelroFenCheckBoxListener, VelroFenEditTextFocusListener, ISketchSubPropertiesDialogListener,
                                            IMeasurementPickerDialogListener, IBackButtonListener, VelroFenEditTextWithButtonListener,
                                            VelroFenEditTextWithButtonFocusListener, VelroFenTextViewWithOptionsListener
    {
        const int OptionLock = 0;

        // Fragment tag for adding the fragment to an Activity
        public const string FragmentTag = "EldeRex.sketchdroid.SketchPropertiesView";

        // Fragment tags for dialogs
        const string ErrorDialogTag = FragmentTag + ".ErrorDialog";
        const string LoadPropertiesDialogTag = FragmentTag + ".LoadPropertiesDialog";
        const string GroupNameChooserDialogTag = FragmentTag + ".GroupNameChooserDialog";

        // data source specific to this fragment
        private SketchPropertiesModel _sketchPropertiesModel = null;
        private SketchPropertiesLoader _loader = null;

        private WorkspaceController _controller;
        private global::Sketch.Busi.Selections _currentSelections;

        private LinearLayout _root;

        /// <summary>
        /// Used for the dialog listener that is implemented by this fragment!
        /// </summary>
        private string _sketchSubPropertiesDialogTag;
        private string _measurementPickerDialogTag;
        private bool _isAddAllVariables;
        private XactEditText _groupCodeView;
        private PropID _subPropertyDlgPropID;

        public ShowSketchEditDelegate ShowEdit { get; set; }
        public HandlePropertyChangeDelegate OnPropertyEdit { get; set; }

        protected override void LoadData()
        {
            // With nothing selected there is nothing to edit, so the screen closes itself instead
            // of loading.
            if (_currentSelections == null)
            {
                OnBackButton();
                return;
            }

            // A new loader is built on every call, so each reload reads current property values.
            // The error callback and edit handler are wired again to the new model.
            _loader = new SketchPropertiesLoader(Activity, _isAddAllVariables);
            _sketchPropertiesModel = _loader.SketchPropertiesModel;
            _sketchPropertiesModel.Error = new Action<string>(ShowErrorDialog);
            OnPropertyEdit = AfterPropertyValueChange;

            LoadProperties();
        }

        /// <summary>
        /// Runs after every edit made through a view or dialog on this screen. The model is
        /// notified once before the views are saved, so any group code it regenerates can be copied
        /// into the group code field first. It is notified again after SaveProperties, so it also
        /// sees the values every view has just written back.
        /// </summary>
        private void AfterPropertyValueChange(Property property)
        {
            _sketchPropertiesModel.PropertyChanged(property);
            UpdateGroupingCodeIfNeeded();
            SaveProperties();
            _sketchPropertiesModel.PropertyChanged(property);
        }

        private void UpdateGroupingCodeIfNeeded()
        {
            if (_groupCodeView != null)
            {
                var groupCodeProperty = _groupCodeView.Prop;
                // The field holds a string and the property value is an object, so this only
                // matches when Value is a string with the same text. Any other value type always
                // leads to the field being rewritten.
                bool oldGrpCodeMatchesNewGenCode = _groupCodeView.Text.Equals(groupCodeProperty.Value);
                if (!oldGrpCodeMatchesNewGenCode)
                    _groupCodeView.Text = groupCodeProperty.Value.ToString();
            }
        }

        public override void SaveData()
        {
            SaveProperties();
        }

        public override string Title
        {
            get { return string.Empty; }
        }

        public override int ContentDescriptionResId
        {
            get { return Resource.String.contentdescription_activity_sketchpropertymenu; }
        }

        public override string Tag
        {
            get { return SketchPropertiesFragment.FragmentTag; }
        }

        #region IBackButtonListener

        public bool OnBackButton()
        {
            ((Android.App.Activity)Activity)?.OnBackPressed();

            // The keyboard is hidden explicitly, because leaving while a text field has focus
            // would otherwise keep it open.
            var imm = (Android.Views.InputMethods.InputMethodManager)(Activity.GetSystemService(global::Android.Content.Context.InputMethodService));
            imm.HideSoftInputFromWindow(_root.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);

            return true;
        }

        #endregion

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.SketchProperties);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.SketchProperties);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Dismissed on pause so the loading spinner does not outlive the visible screen.
            HideLoadPropertiesProgressDialog();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.sketch_properties, container, false);

            _root = view.FindViewById<LinearLayout>(Resource.Id.sketchpropertiesview_layout_containerholder);

            _controller = EldeRex.AndroidShared.ModelManager.CurrentProjectModel.WorkspaceController;
            this._currentSelections = _controller.GetSelections();

            // Cleared so nothing from an earlier view instance is reused. LoadData creates the
            // loader that the rest of the fragment relies on.
            _loader = null;
            return view;
        }

        /// <summary>
        /// General never gets a section on this screen (the Symbols and Labels groups of the other
        /// version have no counterpart in PROP_GROUP_ID).
        /// </summary>
        private static bool IsValidPropertyCategory(PROP_GROUP_ID category)
        {
            return category != PROP_GROUP_ID.GENERAL;
        }

        private void ShowErrorDialog(string message)
        {
            Activity.RunOnUiThread(() =>
            {
                var dialog = XactMessageDialogFragment.CreateDismissing(RS.ERROR, message, RS.OK, null, null, null);
                dialog.Show(FragmentManager, ErrorDialogTag);
            });
        }

        private void CreateMeasurementProperty(Property property, ViewGroup sectionContent)
        {
            var view = _loader.CreateTextViewWithOptions(property, true, this);
            var lockState = GetLockState(property);
            // The options strip starts hidden. The view itself controls when it appears.
            view.GetOptions().Visibility = ViewStates.Gone;
            // The lock option is only added for lockable properties, because GetLockState returns
            // -1 for the rest.
            if (lockState > -1)
                view.GetOptions().Add(OptionLock, property.LockState.ToggleDisplayString(), lockState);
            view.HandleChange = OnPropertyEdit;

            sectionContent.AddView(view);
        }

        private void CreateMeasurementWithOptProperty(Property property, ViewGroup sectionContent)
        {
            // Only properties whose value really is MeasureWithOpt get a view. Any other value
            // type is silently skipped.
            if (property.ValueType == typeof(MeasureWithOpt))
            {
                var view = _loader.CreateSpinnerMeasureWithOpt(property, this);
                sectionContent.AddView(view);
            }
        }

        private void CreateYesNoProperty(Property property, ViewGroup sectionContent)
        {
            var view = _loader.CreateCheckBox(property, this);
            view.HandleChange = OnPropertyEdit;
            sectionContent.AddView(view);
        }

        private void CreateSpinnerProperty(Property property, ViewGroup sectionContent)
        {
            var view = _loader.CreateSpinner(property, this);
            sectionContent.AddView(view);
        }

        private void CreateTextProperty(Property property, ViewGroup sectionContent)
        {
            if (property.SubGroup != PropSubGroupID.None)
            {
                var subPropertyView = _loader.CreateTextView(property, false, this);
                subPropertyView.Clickable = true;
                subPropertyView.HandleChange = OnPropertyEdit;
                sectionContent.AddView(subPropertyView);
            }
            else if (property.IsVariable)
            {
                var variableView = _loader.CreateTextView(property, false, null);
                variableView.Clickable = false;
                sectionContent.AddView(variableView);
            }
            else if (property.ID == PropID.GroupCode)
            {
                // Group codes are limited to 12 characters, forced to upper case, and filtered by
                // GroupCodeInputFilter as they are typed.
                IInputFilter[] filters = { new InputFilterLengthFilter(12),
                                           new InputFilterAllCaps(),
                                           new GroupCodeInputFilter() };
                _groupCodeView = _loader.CreateEditText(property, filters, this, InputTypes.ClassText);
                _groupCodeView.HandleChange = OnPropertyEdit;
                sectionContent.AddView(_groupCodeView);
            }
            else if (property.ID == PropID.Name)
            {
                var nameView = _loader.CreateEditTextWithButton(property, null, this, this);
                nameView.ContentDescription = Resources.GetString(Resource.String.contentdescription_activity_sketchpropgroupname);
                // If the fragment is rebuilt while the group name chooser is still open, that
                // dialog survives in the FragmentManager. Its selection handler is attached again
                // so the chosen name still reaches this field.
                var nameListDialog = FragmentManager.FindFragmentByTag(GroupNameChooserDialogTag) as XactChoiceDialogFragment;
                if (nameListDialog != null)
                {
                    AttachListenerToNameDialog(nameListDialog, nameView);
                }
                nameView.HandleChange = OnPropertyEdit;
                sectionContent.AddView(nameView);
            }
#if false // No version of PropID holds an on-site notes property.
            else if (property.ID == PropID.ONSITE_NOTES)
            {
                var view = _loader.CreateTextView(property, false, this);
                view.Clickable = true;
                sectionContent.AddView(view);
            }
#endif
            else
            {
                var commentView = _loader.CreateEditText(property, null, this, InputTypes.ClassText);
                commentView.HandleChange = OnPropertyEdit;
                sectionContent.AddView(commentView);
            }
        }

        /// <summary>
        /// Each call adds another handler to the dialog's event. Both callers pass either a newly
        /// created dialog or one restored from the FragmentManager.
        /// </summary>
        private void AttachListenerToNameDialog(XactChoiceDialogFragment nameListDialog, XactEditTextWithButton nameView)
        {
            nameListDialog.OnXactChoiceSelected +=
                (XactChoiceDialogFragment sender, int selectedIndex, string selectedValue) =>
                {
                    // An empty selection leaves the typed name in place. The name is still
                    // compared and saved below.
                    if (!string.IsNullOrEmpty(selectedValue))
                    {
                        nameView.Text = selectedValue;
                    }
                    PropID propId = (PropID)nameView.GetTag(EldeRex.AndroidShared.Utilities.XactControlUtilities.PropIDKey, null);
                    Property property = _loader.GetProperty(propId);
                    if (!nameView.Text.Equals(property.Value))
                    {
                        // A blank group code is filled with the chosen group name before the edit
                        // is saved, so the group always ends up with some code.
                        if (string.IsNullOrEmpty(_groupCodeView.Text))
                        {
                            _groupCodeView.Text = nameView.Text;
                        }
                        property.Value = nameView.Text;
                        OnPropertyEdit?.Invoke(property);
                    }
                };
        }

        private void CreateDefaultProperty(Property property, ViewGroup sectionContent)
        {
            var view = _loader.CreateTextView(property, false, this);
            view.HandleChange = OnPropertyEdit;
            sectionContent.AddView(view);
        }

        private void ShowLoadPropertiesProgressDialog(string message)
        {
            if (IsAdded && LoadPropertiesDlg == null)
            {
                var dialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel,
                                                               message, 0, false);
                dialog.Show(FragmentManager, LoadPropertiesDialogTag);

                // Forces the show transaction to run now, so LoadPropertiesDlg can find the dialog
                // by its tag straight away.
                FragmentManager.ExecutePendingTransactions();
            }
        }

        private void HideLoadPropertiesProgressDialog()
        {
            if (LoadPropertiesDlg != null)
            {
                LoadPropertiesDlg.Dismiss();
            }
        }

        /// <summary>
        /// Looked up by tag each time rather than held in a field, so a dialog restored by the
        /// FragmentManager is still found.
        /// </summary>
        private XactProgressDialogFragment LoadPropertiesDlg
        {
            get { return FragmentManager.FindFragmentByTag(LoadPropertiesDialogTag) as XactProgressDialogFragment; }
        }

        /// <summary>
        /// Rebuilds every section from scratch. Each category's properties are fetched off the UI
        /// thread, and all view work is posted back with RunOnUiThread. Being async void, callers
        /// are not told when it finishes, and any exception surfaces on the synchronization
        /// context.
        /// </summary>
        private async void LoadProperties()
        {
            LinearLayout sectionContent;
            int initialPropertyCount;
            LinearLayout childSection;

            Activity.RunOnUiThread(() =>
            {
                ShowLoadPropertiesProgressDialog(RS.MOBILE_LOADING);
                // Clearing first means a reload started by LoadData after an edit never stacks a
                // second copy of the sections.
                _root.RemoveAllViews();
            });

            var categories = _loader.Categories;
            var inflater = LayoutInflater.From(Activity);

            foreach (var category in categories)
            {
                if ( IsValidPropertyCategory(category) )
                {

                    childSection = (LinearLayout)inflater.Inflate(Resource.Layout.main_content_section_container, _root, false);
                    var sectionHeader = childSection.FindViewById<XactSectionHeader>(Resource.Id.mainview_maincontent_sectionheader);
                    sectionHeader.Text = category.DisplayString();
                    sectionContent = (LinearLayout)childSection.FindViewById(Resource.Id.mainview_maincontent_sectioncontent);
                    // The section layout may already hold views. Its child count is recorded here
                    // so the section is only shown if at least one property view was added to it.
                    initialPropertyCount = sectionContent.ChildCount;

                    // The header text doubles as the section's view tag. It is used to find and
                    // replace an older copy of the same section, and to remove the PromptUser
                    // section below.
                    childSection.Tag = sectionHeader.Text;

                    // The property query runs on a worker thread. After the await, the fragment
                    // may have been detached, which the next check handles.
                    var properties = await Task.Run(() =>
                    {
                        return _loader.GetPropertiesByCategory(category);
                    });

                    // Stops building once the fragment is no longer attached, because Activity and
                    // FragmentManager cannot be relied on after that.
                    if (!IsAdded)
                        return;

                    foreach (var property in properties)
                    {
                        // Null and hidden properties get no view at all.
                        if (property != null && property.Visible)
                        {
                            switch (property.PropType)
                            {
                                // The all-variables entry shares the text path. CreateTextProperty
                                // renders it as a clickable text view.
                                case PROP_TYPE.ALL_VARS:
                                    Activity.RunOnUiThread(() =>
                                    {
                                        CreateTextProperty(property, sectionContent);
                                    });
                                    break;
                                case PROP_TYPE.MEASURE:
                                    Activity.RunOnUiThread(() =>
                                    {
                                        CreateMeasurementProperty(property, sectionContent);
                                    });
                                    break;
                                case PROP_TYPE.MEASURE_W_OPT:
                                    Activity.RunOnUiThread(() =>
                                    {
                                        CreateMeasurementWithOptProperty(property, sectionContent);
                                    });
                                    break;
                                case PROP_TYPE.YESNO:
                                    Activity.RunOnUiThread(() =>
                                    {
                                        CreateYesNoProperty(property, sectionContent);
                                    });
                                    break;
                                case PROP_TYPE.OPTION:
                                    Activity.RunOnUiThread(() =>
                                    {
                                        CreateSpinnerProperty(property, sectionContent);
                                    });
                                    break;
                                case PROP_TYPE.TEXT:
                                case PROP_TYPE.GROUP_NAME:
                                    Activity.RunOnUiThread(() =>
                                    {
                                        CreateTextProperty(property, sectionContent);
                                    });
                                    break;
                                default:
                                    Activity.RunOnUiThread(() =>
                                    {
                                        CreateDefaultProperty(property, sectionContent);
                                    });
                                    break;
                            }
                        }

                    }

                    Activity.RunOnUiThread(() =>
                    {
                        // Sections with no visible properties are never attached, so empty
                        // categories do not show a bare header.
                        if (sectionContent.ChildCount > initialPropertyCount)
                        {
                            // Any section with the same tag is replaced rather than duplicated.
                            var oldView = _root.FindViewWithTag(childSection.Tag);
                            if (oldView != null)
                            {
                                _root.RemoveView(oldView);
                            }
                            _root.AddView(childSection);
                            _root.Invalidate();
                        }
                    });
                }
            }

            Activity.RunOnUiThread(() =>
            {
                // When the all-variables listing is shown, the PromptUser section is dropped.
                // RemoveView with null does nothing if that section was never added.
#if false // No version of PROP_GROUP_ID holds a PromptUser group.
                if (_isAddAllVariables)
                {
                    var promptUser = _root.FindViewWithTag(PROP_GROUP_ID.PromptUser.DisplayString());
                    _root.RemoveView(promptUser);
                }
#endif
            });

            Activity.RunOnUiThread(() =>
            {
                HideLoadPropertiesProgressDialog();
            });
        }

        /// <summary>
        /// Returns the drawable id of the lock icon, or -1 when the property is neither Locked
        /// nor Unlocked. For example, a Locked property in the RedLight state resolves to
        /// ic_red_lock, and an Unlocked one in any other state resolves to ic_grey_unlock.
        /// GetIdentifier yields 0 if no drawable has that name.
        /// </summary>
        public int GetLockState(Property p)
        {
            int iconResource = -1;
            if (p.LockState == LockOptions.Locked || p.LockState == LockOptions.Unlocked)
            {
                string iconSuffix = (p.LockState == LockOptions.Locked ? "lock" : "unlock");
                string iconPrefix;
                if (p.State == PropState.Invalid)
                {
                    iconPrefix = "red";
                }
                else if (p.State == PropState.AutoAdjust)
                {
                    iconPrefix = "green";
                }
                else
                {
                    iconPrefix = "grey";
                }
                var resourceName = string.Format("ic_{0}_{1}", iconPrefix, iconSuffix);
                // Ex: if resourceName=ic_red_unlock => R.drawable.ic_red_unlock
                iconResource = Activity.Resources.GetIdentifier(resourceName, "drawable", Activity.PackageName);
            }
            return iconResource;
        }

        private void ShowSubPropertiesDialog(PropID propId, string propUIName)
        {
            // Remembered so that OnDone can report the right property after the dialog edits it.
            _subPropertyDlgPropID = propId;
            var dialog = EldeRex.Sketch.SketchSubPropertiesDialog.Create(propId, propUIName);
            dialog.Listener = this;
            dialog.PropertyChangeDelegate = OnPropertyEdit;
            _sketchSubPropertiesDialogTag = dialog.UniqueStringId;
            DialogFragmentPresenter.Show(FragmentManager, _sketchSubPropertiesDialogTag, dialog);
        }

        #region ISketchSubPropertiesDialogListener

        void ISketchSubPropertiesDialogListener.OnDone()
        {
            // The dialog is dismissed first. The parent property is then pushed through the normal
            // edit path, and the screen is rebuilt to show values the sub-properties may have
            // changed.
            DialogFragmentPresenter.Dismiss(FragmentManager, _sketchSubPropertiesDialogTag);

            OnPropertyEdit?.Invoke(_loader.GetProperty(_subPropertyDlgPropID));

            LoadData();
        }

        #endregion

        #region IMeasurementPickerDialogListener

        void IMeasurementPickerDialogListener.OnDone(int callerId, MeasurementPickerDialogData data)
        {
            // The dialog's caller id is the PropID cast to int, as set where the picker is
            // created.
            Property property = _loader.GetProperty((PropID)callerId);
            property.Value = data.Value;
            DialogFragmentPresenter.Dismiss(FragmentManager, _measurementPickerDialogTag);
            OnPropertyEdit?.Invoke(property);
            LoadData();
        }

        void IMeasurementPickerDialogListener.OnCancel(int callerId)
        {
            DialogFragmentPresenter.Dismiss(FragmentManager, _measurementPickerDialogTag);
        }
        #endregion

        #region VelroFenSpinnerListener

        void VelroFenSpinnerListener.OnItemSelected(XactSpinner view, string value, int position)
        {
            PropID propId = (PropID)view.GetTag(XactControlUtilities.PropIDKey, null);
            Property property = _loader.GetProperty(propId);
            Dictionary<string, object> userValuesByDisplayString = (Dictionary<string, object>)view.GetTag(XactControlUtilities.PropValuesKey, new Dictionary<string, object>());

            // A spinner with no value map has no choices tied to property values, so selecting in
            // it changes nothing.
            if (userValuesByDisplayString.Count == 0)
            {
                return;
            }
            // A change is only detected against the stored value mapped from the display string,
            // not against the display string itself. Reselecting the current choice therefore
            // causes no save or reload.
            var selectionHasChanged = (property.Value == null && value != null) ||
                                       (property.Value != null && !property.Value.Equals(userValuesByDisplayString[value]));
            if (userValuesByDisplayString.ContainsKey(value) && selectionHasChanged)
            {
                property.Value = userValuesByDisplayString[value];
                OnPropertyEdit?.Invoke(property);
                LoadData();
            }
        }

        void VelroFenSpinnerListener.OnDeselected(XactSpinner view)
        {
        }

        #endregion

        #region VelroFenTextViewListener

        void VelroFenTextViewListener.OnClick(XactTextView view)
        {
            PropID propId = (PropID)view.GetTag(XactControlUtilities.PropIDKey, null);
            Property property = _loader.GetProperty(propId);
            if (property.PropType == PROP_TYPE.MEASURE || property.PropType == PROP_TYPE.MEASURE_W_OPT)
            {
                MeasurementPickerDialogData data = new MeasurementPickerDialogData(property);
                // The PropID is passed as the caller id so OnDone can find the property again.
                MeasurementPickerDialog dialog = MeasurementPickerDialog.Create((int)view.GetTag(XactControlUtilities.PropIDKey, null), data);
                dialog.SetListener(this);
                _measurementPickerDialogTag = dialog.UniqueStringId;
                EldeRex.AndroidShared.Utilities.DialogFragmentPresenter.Show(FragmentManager, _measurementPickerDialogTag, dialog);
            }
            else if (property.PropType == PROP_TYPE.ALL_VARS)
            {
                // Switches the next load into all-variables mode. The flag is never cleared in
                // this class, so later reloads keep it.
                _isAddAllVariables = true;
                LoadData();
            }
            else
            {
                ShowSubPropertiesDialog(property.ID, property.UIName);
            }

        }

        #endregion
        #region VelroFenTextViewWithOptionsListener

        public void OnClick(XactTextViewWithOptions view)
        {
            PropID propId = (PropID)view.GetTag(XactControlUtilities.PropIDKey, null);
            Property property = _loader.GetProperty(propId);
            if (property.PropType == PROP_TYPE.MEASURE || property.PropType == PROP_TYPE.MEASURE_W_OPT || property.PropType == PROP_TYPE.ALL_VARS)
            {
                MeasurementPickerDialogData data = new MeasurementPickerDialogData(property);
                MeasurementPickerDialog dialog = MeasurementPickerDialog.Create((int)view.GetTag(XactControlUtilities.PropIDKey, null), data);
                dialog.SetListener(this);
                _measurementPickerDialogTag = dialog.UniqueStringId;
                EldeRex.AndroidShared.Utilities.DialogFragmentPresenter.Show(FragmentManager, _measurementPickerDialogTag, dialog);
            }
            else
            {
                ShowSubPropertiesDialog(property.ID, property.UIName);
            }
        }

        public void OnOptionClick(XactTextViewWithOptions view, int id)
        {
            if (id == OptionLock)
            {
                PropID propId = (PropID)view.GetTag(XactControlUtilities.PropIDKey, null);
                Property property = _loader.GetProperty(propId);
                // Toggles only between Locked and Unlocked. The option exists only for
                // properties that GetLockState reported as lockable.
                property.LockState = (property.LockState == LockOptions.Locked ? LockOptions.Unlocked : LockOptions.Locked);
                // Marks the change as coming from this grid and clears the multiple-value-edited
                // flag before the edit is saved.
                property.ChangedByGrid = true;
                property.MultipleValueEdited = false;
                OnPropertyEdit?.Invoke(property);
                //Properly refresh the fragment
                LoadData();
            }
        }
        #endregion
        #region VelroFenEditTextFocusListener
        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            this.OnFocusChange(sender, hasFocus, sender.Text);
        }
        #endregion

        #region VelroFenEditTextWithButtonFocusListener
        public void OnFocusChange(XactEditTextWithButton sender, bool hasFocus)
        {
            this.OnFocusChange(sender, hasFocus, sender.Text);
        }
        #endregion
        /// <summary>
        /// Saves a text field only when it loses focus and its text differs from the stored value.
        /// Properties no longer known to the loader are ignored.
        /// </summary>
        public void OnFocusChange(XactControl sender, bool hasFocus, string text)
        {
            if (!hasFocus)
            {
                PropID propId = (PropID)sender.GetTag(XactControlUtilities.PropIDKey, null);
                Property property = _loader.GetProperty(propId);
                if (property == null)
                {
                    return;
                }

                if (!text.Equals(property.Value))
                {
                    // An emptied group code is not saved. The field is reset to the stored code
                    // instead.
                    if (string.IsNullOrEmpty(text) && propId == PropID.GroupCode)
                    {
                        _groupCodeView.Text = property.Value.ToString();
                    }
                    else
                    {
                        property.Value = text;
                        if (OnPropertyEdit != null)
                        {
                            OnPropertyEdit(property);
                        }
                    }
                }
            }
        }

        #region VelroFenEditTextWithButtonListener

        public void OnButtonClick(XactEditTextWithButton view)
        {
            List<string> groupNames = _sketchPropertiesModel.GetGroupNames();
            // FindIndex gives -1 when the current text is not one of the known names, and that
            // index is passed on as the initial selection.
            int selectedIndex = groupNames.FindIndex(value => value == view.Text);
            var dialog = XactChoiceDialogFragment.Create(null, groupNames.ToArray(),
                                                         selectedIndex);
            AttachListenerToNameDialog(dialog, view);
            dialog.Show(FragmentManager, GroupNameChooserDialogTag);
        }

        #endregion

        #region VelroFenCheckBoxListener

        public void OnClick(XactCheckBox view)
        {
            PropID propId = (PropID)view.GetTag(XactControlUtilities.PropIDKey, null);
            Property property = _loader.GetProperty(propId);
            // Convert.ToBoolean treats a null value as false, so the first check of an unset
            // property counts as a change.
            if (view.Checked != Convert.ToBoolean(property.Value))
            {
                property.Value = view.Checked;
                OnPropertyEdit?.Invoke(property);
                // Switching abbreviated variable names flips the loader flag and refreshes its
                // data before the reload, so the new names are shown.
                if (view.Prop.ID == PropID.SHOW_ABBREVIATED_NAMES)
                {
                    _loader.ShowAbbrevVariables = !_loader.ShowAbbrevVariables;
                    _loader.RefreshData(new List<Property>());
                }

                LoadData();
            }
        }

        #endregion

        #region "ABSTRACTS"

        /// <summary>
        /// Walks each section's content container and asks every view that implements
        /// ISavablePropertyView to write its value back to its property. Views of other types are
        /// skipped.
        /// </summary>
        public void SaveProperties()
        {
            for (int i = 0; i < _root.ChildCount; i++)
            {
                var childSectionView = _root.GetChildAt(i) as ViewGroup;

                if (childSectionView != null)
                {
                    var childSectionContent = childSectionView.FindViewById<LinearLayout>(Resource.Id.mainview_maincontent_sectioncontent);

                    if (childSectionContent != null)
                    {
                        for (int j = 0; j < childSectionContent.ChildCount; j++)
                        {
                            var savable = childSectionContent.GetChildAt(j) as ISavablePropertyView;
                            if (savable != null)
                            {
                                savable.SaveProperty();
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region "PRIVATE STATIC"

        /// <summary>
        /// Returns true only when more than one object is selected and the selected roofs mix the
        /// two families: Manual, FromLine, FromCenterLine, FromCenterPoint or MultiPitch on one
        /// side, and Gable or Hip on the other. It returns as soon as both have been seen. Other
        /// roof types and objects that are not roofs never count.
        /// </summary>
        private static bool IsMultipleRoofTypesSelected(Base[] objs)
        {
            if (objs != null && objs.Length > 1)
            {
                bool mansardFound = false;
                bool hipGablFound = false;
                foreach (Base selctedObj in objs)
                {
                    if (selctedObj.IsA(TypeID.Roof2))
                    {
                        Roof2 roof = (Roof2)selctedObj;
                        switch (roof.RoofType)
                        {
                            case RoofType.Manual:
#if false // Roof types no version of RoofType holds.
                            case RoofType.FromLine:
                            case RoofType.FromCenterLine:
                            case RoofType.FromCenterPoint:
#endif
                            case RoofType.MultipleSlope:
                                mansardFound = true;
                                if (hipGablFound)
                                {
                                    return true;
                                }
                                break;
                            case RoofType.Gable:
                            case RoofType.Hip:
                                hipGablFound = true;
                                if (mansardFound)
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                }
            }
            return false;
        }
        #endregion "PRIVATE STATIC"
    }
}
