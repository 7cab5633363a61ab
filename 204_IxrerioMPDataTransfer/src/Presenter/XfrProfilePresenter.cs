/*
 * Drives a profile-choice dialog. On initialization it fills the list from the model's allowed
 * profiles, converted to display names and sorted, and preselects the name in CurProfileName when
 * nothing is selected yet. Most bindable properties pass straight through to the model, so the
 * dialog and its caller share state there. Changing the selection re-evaluates the OK button,
 * which is enabled only for a non-empty selection. OK copies the selection into
 * LastProfileSelectedItem and records Result.OK, while Cancel records Result.Cancel and leaves the
 * last selection alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables; 
using Ixrerio.MP.DataTransfer.Model; 
using Core.Busi;
using Core.Sys.ButtonControllers;
using Core.MP.ViewModel;
using Core.MP.Model;
using Core.Sys;
using Core.Interface.ITables;
using RS = Core.Data.Res.RS;


namespace Ixrerio.MP.DataTransfer.Presenter
{
    public class XfrProfilePresenter : PresenterDialog<XfrProfileModel>
    {
        /// <summary>
        /// Kept as a field so SetStates can toggle it; the Cancel button is never toggled here, so
        /// it needs no reference.
        /// </summary>
        [NotNull]
        private readonly ButtonController _okButton;

        [CanBeNull]
        private string _curProfileName;

        /// <summary>Constructor</summary>
        /// <param name="model"></param>
        public XfrProfilePresenter([NotNull] XfrProfileModel model)
            : base(model)
        {
            ButtonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };

            // Whatever state the first constructor argument gives the OK button, SetStates
            // overrides it once Initialized runs.
            ButtonList.ButtonList.Add(_okButton = new ButtonController(true, RS.OK, OKClick));
            ButtonList.ButtonList.Add(new ButtonController(true, RS.CANCEL, CancelClick));
        }

        public override void Initialized()
        {
            // Order matters: LoadData may set the selection and SetStates then reads it. The
            // explicit SetStates also covers the case where LoadData never assigns the selection,
            // for example when AllowedProfiles is null.
            LoadData();
            SetStates();
        }

        #region Bindable Properties

        [NotNull]
        private string _instructions;

        [NotNull]
        public string Instructions
        {
            get { return _instructions; }
            set { _instructions = value; }
        }


        [NotNull]
        private string _windowTitle;

        [NotNull]
        internal string WindowTitle
        {
            get { return _windowTitle; }
            set { _windowTitle = value; }
        }


        [NotNull]
        private ButtonListModel _buttonList;

        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            set { _buttonList = value; }
        }


        /// <summary>
        /// Plain auto-property with no change notification; only the CurProfileName setter assigns
        /// it here.
        /// </summary>
        public bool CurrentProfileVisible { get; set; }

        [NotNull]
        public string LastProfileSelectedItem
        {
            get { return _model.LastProfileSelectedItem; }
            set { _model.LastProfileSelectedItem = value; }
        }

        [NotNull]
        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        public bool ItemOnlyChecked
        {
            get { return _model.ItemOnlyChecked; }
            set { _model.ItemOnlyChecked = value; }
        }

        public bool AllItemsOfSameProfileChecked
        {
            get { return _model.AllItemsOfSameProfileChecked; }
            set { _model.AllItemsOfSameProfileChecked = value; }
        }

        public bool AllItemsChecked
        {
            get { return _model.AllItemsChecked; }
            set { _model.AllItemsChecked = value; }
        }


        [NotNull]
        public ObservableCollection<string> ProfilesList
        {
            get { return _model.ProfilesList; }
            set { _model.ProfilesList = value; }
        }


        [NotNull]
        public string ProfileSelectedItem
        {
            get { return _model.ProfileSelectedItem; }
            set
            {
                // The model is updated first so that SetStates sees the new selection before the
                // view is notified.
                _model.ProfileSelectedItem = value;
                SetStates();
                OnChange("ProfileSelectedItem");
            }
        }

        #endregion

        #region Member properties

        [NotNull]
        public string CurrentProfile
        {
            get { return _model.CurrentProfile; }
        }

        /// <summary>
        /// Name of the profile to preselect; assigning null sets CurrentProfileVisible to false.
        /// </summary>
        [CanBeNull]
        public string CurProfileName
        {
            get { return _curProfileName; }
            set
            {
                _curProfileName = value;
                CurrentProfileVisible = _curProfileName != null;
            }
        }

        [CanBeNull]
        private IEnumerable<string> AllowedProfiles
        {
            get { return _model.AllowedProfiles; }
        }

        #endregion

        #region Event Handled

        private void LoadData()
        {
            // When AllowedProfiles is null, ProfilesList keeps whatever the model already holds
            // and no preselection happens.
            if (AllowedProfiles != null)
            {
                List<string> profileNames = new List<string>();

                foreach (string curProfile in AllowedProfiles)
                {
                    // r√©cuperer le nom de profile
                    string profileName = ProfileUtils.GetProfileName(curProfile, Xm8State.CoreTables);

                    // The current profile is only preselected when nothing is selected yet,
                    // so an existing selection is kept.
                    if (String.IsNullOrEmpty(ProfileSelectedItem))
                    {
                        // Matching compares display names, not profile codes, so CurProfileName
                        // must hold the display form for the preselection to happen.
                        if (profileName == CurProfileName)
                        {
                            ProfileSelectedItem = CurProfileName;
                        }
                    }

                    profileNames.Add(profileName);
                }

                // Sorts by current culture, ignoring case; for example {"beta", "Alpha"} becomes
                // {"Alpha", "beta"}. The selection is stored as a string, so it stays valid after
                // sorting.
                profileNames.Sort((a, b) => String.Compare(a, b, StringComparison.CurrentCultureIgnoreCase));

                // A new collection replaces the model's list instead of being filled in place.
                ProfilesList = new ObservableCollection<string>(profileNames);
            }
        }

        private void SetStates()
        {
            _okButton.IsEnabled = !String.IsNullOrEmpty(ProfileSelectedItem);
        }

        private void CancelClick()
        {
            DialogResult = false;
            _model.DialogResult = Result.Cancel;
            CloseWindow();
        }

        private void OKClick()
        {
            // Only OK persists the choice; Cancel leaves LastProfileSelectedItem at its earlier
            // value.
            LastProfileSelectedItem = ProfileSelectedItem;
            DialogResult = true;
            _model.DialogResult = Result.OK;
            CloseWindow();
        }

        #endregion
    }
}
