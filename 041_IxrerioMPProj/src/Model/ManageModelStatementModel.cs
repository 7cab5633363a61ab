using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Dialog model for adding or editing a named opening statement within a profile; names must be
    /// unique per profile and at most 32 characters.
    /// </summary>
    public class ManageModelStatementModel : Core.MP.Model.UI.Extended.RtfEditorDialogModel
    {
        #region Public Data Members
        
        public readonly IXm8State State;

        #endregion

        #region Internal Data Members

        internal bool IsEdit { get; set; }

        #endregion

        #region Private Data Members

        /// <summary>
        /// A dictionary keyed by the profile code per Allowed combo box 
        /// selectable profiles and valued by a HashSet of the names already
        /// used within a profile.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> _profileNamesToUsedNamesMap;

        private readonly Dictionary<string, string> _profileCodeToNameMap;

        private readonly List<string> _profilesAllowingEdit;

        private string SavedProfile { get; set; }

        #endregion

        #region Constructor

        /// <summary> Initializes a new instance of the <see cref="ManageModelStatementModel"/> class. </summary>
        /// <param name="state"> The state. </param>
        /// <param name="profileCodeToNameMap"> The profile code to name map. </param>
        /// <param name="profileNamesToUsedNamesMap"> A dictionary keyed by the profile code per Allowed combo box selectable profiles and valued by a HashSet of the names already used within a profile. </param>
        /// <param name="profilesAllowingEdit"> Profiles allowing edit. </param>
        public ManageModelStatementModel([Core.Sys.NotNull] IXm8State state
            , [Core.Sys.CanBeNull] Dictionary<string, string> profileCodeToNameMap
            , [Core.Sys.NotNull] Dictionary<string, HashSet<string>> profileNamesToUsedNamesMap
            , [Core.Sys.NotNull] List<string> profilesAllowingEdit)
            : this(false, string.Empty, state.ProfileCode, state, profileCodeToNameMap, profileNamesToUsedNamesMap, profilesAllowingEdit)
        {
                
        }

        /// <summary> Initializes a new instance of the <see cref="ManageModelStatementModel"/> class. </summary>
        /// <param name="statementName"> Name of the statement. </param>
        /// <param name="profileCode"> The profile code. </param>
        /// <param name="state"> The state. </param>
        /// <param name="profileCodeToNameMap"> The profile code to name map. </param>
        /// <param name="profileNamesToUsedNamesMap"> A dictionary keyed by the profile code per Allowed combo box selectable profiles and valued by a HashSet of the names already used within a profile. </param>
        /// <param name="profilesAllowingEdit"> Profiles allowing edit. </param>
        public ManageModelStatementModel(string statementName, string profileCode
            , [Core.Sys.NotNull] IXm8State state
            , [Core.Sys.CanBeNull] Dictionary<string, string> profileCodeToNameMap
            , [Core.Sys.NotNull] Dictionary<string, HashSet<string>> profileNamesToUsedNamesMap
            , [Core.Sys.NotNull] List<string> profilesAllowingEdit)
            : this(true, statementName, profileCode, state, profileCodeToNameMap, profileNamesToUsedNamesMap, profilesAllowingEdit)
        {
                
        }

        /// <summary> Initializes a new instance of the <see cref="ManageModelStatementModel"/> class. </summary>
        /// <param name="isEdit"> </param>
        /// <param name="statementName"> Name of the statement. </param>
        /// <param name="profileCode"> The profile code. </param>
        /// <param name="state"> The state. </param>
        /// <param name="profileCodeToNameMap"> The profile code to name map. </param>
        /// <param name="profileNamesToUsedNamesMap"> A dictionary keyed by the profile code per Allowed combo box selectable profiles and valued by a HashSet of the names already used within a profile. </param>
        /// <param name="profilesAllowingEdit"> Profiles allowing edit. </param>
        private ManageModelStatementModel(bool isEdit, string statementName, string profileCode
            , [Core.Sys.NotNull] IXm8State state
            , [Core.Sys.CanBeNull] Dictionary<string, string> profileCodeToNameMap
            , [Core.Sys.NotNull] Dictionary<string, HashSet<string>> profileNamesToUsedNamesMap
            , [Core.Sys.CanBeNull] List<string> profilesAllowingEdit)
            : base(isEdit ? (profilesAllowingEdit != null && !profilesAllowingEdit.Contains(profileCode)) : false, state)
        {
            State = state;
            MaxNameLength = 32;

            //Cache IsEdit for later checks on save
            IsEdit = isEdit;

            _profileNamesToUsedNamesMap = profileNamesToUsedNamesMap;
            _profileCodeToNameMap = profileCodeToNameMap;
            _profilesAllowingEdit = profilesAllowingEdit;

            //Set the initial name text + Original name
            NameText = OriginalName = statementName;
            
            //Profile can only be changed on add
            if (profileCodeToNameMap != null && profileCodeToNameMap.Count > 1)
                ComboBoxLabel = Ixrerio.Data.Res.RS.STATUSBAR_PROFILE;

            // An empty or null profile code falls back to the state's current profile for the
            // initial selection only; SavedProfile keeps the value as passed.
            string selectedProfileCode = string.IsNullOrEmpty(profileCode) ? state.ProfileCode : profileCode;

            //Cache SavedProfile
            SavedProfile = profileCode;

            if (_profileCodeToNameMap != null && selectedProfileCode != null && _profileCodeToNameMap.ContainsKey(selectedProfileCode))
                ComboBoxSelectedItem = _profileCodeToNameMap[selectedProfileCode];

            // Runs after ComboBoxSelectedItem was set above, so it may overwrite that selection
            // with the name chosen from the allowed list.
            SetupComboBoxItemSource(profileCode);
        }

        #endregion

        #region Public Properties

        public bool SaveOccurred
        {
            get { return base.SaveOccurred; }
            internal set { base.SaveOccurred = value; }
        }
        #endregion

        #region Internal Methods

        /// <summary> Queue up the ComboBox ItemsSource controlling the items selectable
        /// in the combo box based on if the drawn is adding or editing a statement
        /// Where IsEdit profiles aren't selectable. </summary>
        private void SetupComboBoxItemSource(string selectedProfileCode)
        {
            if (_profileCodeToNameMap != null)
            {
                string selectedProfileName = null;

                List<string> comboBoxItemCodes = new List<string>();

                // Only profiles in the allowed-edit list become selectable; a code with no display
                // name is shown as the code itself.
                if (_profilesAllowingEdit != null && _profilesAllowingEdit.Count > 0)
                {
                    foreach (string profileCode in _profilesAllowingEdit)
                    {
                        if (profileCode == null)
                            continue;

                        string profileName;

                        if (!_profileCodeToNameMap.TryGetValue(profileCode, out profileName))
                            profileName = profileCode;

                        comboBoxItemCodes.Add(profileName);

                        if (profileCode == selectedProfileCode)
                            selectedProfileName = profileName;
                    }
                }

                //If theres no profile names/codes because none were in _profilesAllowingEdit
                if (selectedProfileName == null && selectedProfileCode != null && (IsEdit || (_profilesAllowingEdit != null && _profilesAllowingEdit.Contains(selectedProfileCode))))
                {
                    if (!_profileCodeToNameMap.TryGetValue(selectedProfileCode, out selectedProfileName))
                        selectedProfileName = selectedProfileCode;

                    comboBoxItemCodes.Add(selectedProfileName);
                }

                // Sorting happens on display names, so the first entry picked below is
                // alphabetical, not the state's profile.
                comboBoxItemCodes.Sort(); //Sort the profile names before setting the item source

                ComboBoxItemsSource = comboBoxItemCodes;

                // With no match, the first sorted name is selected; an empty list leaves the
                // selection unchanged.
                if (selectedProfileName == null && comboBoxItemCodes.Count > 0)
                    selectedProfileName = comboBoxItemCodes[0];

                if (selectedProfileName != null)
                    ComboBoxSelectedItem = selectedProfileName; //Select something initially
            }
            
        }

        /// <summary>
        /// Reverse lookup by display name; if two codes share a name, the first pair in the
        /// dictionary wins. Returns null for an unknown name.
        /// </summary>
        private string ProfileNameToCode(string profileName)
        {
            return _profileCodeToNameMap == null ? null : _profileCodeToNameMap.Where(keyValuePair => keyValuePair.Value == profileName).Select(keyValuePair => keyValuePair.Key).FirstOrDefault();
        }

        internal bool NameIsAlreadyUsed()
        {
            // Defaulting to true blocks saving until a profile is selected; only the close button
            // stays enabled.
            bool nameIsUsed = true; //If the selected profile hasn't optimally been set yet, don't allow to add a statement (only the close button will enable at this point)

            // The map and lookups here use the selected combo box text, which is a display name,
            // while the used-names map is keyed by profile code; they only line up when a
            // profile's name equals its code. With no name map the key is the empty string.
            string selectedProfileCode = _profileCodeToNameMap == null ? string.Empty : ComboBoxSelectedItem as string;

            if (selectedProfileCode != null)
            {
                nameIsUsed = _profileNamesToUsedNamesMap.ContainsKey(selectedProfileCode) && _profileNamesToUsedNamesMap[selectedProfileCode].Contains(NameText);
            }

            //Just like the Original Name Assignment.. if the name and the old name is the same, just allow the save (because only rtf text was changed)
            if (IsEdit)
            {
                // On edit, keeping the original name is not a clash, so saving with only rtf
                // changes is allowed.
                if (nameIsUsed)
                    nameIsUsed = OriginalName != NameText;
            }

            return nameIsUsed;
        }

        public void SaveModelStatement(Action<ModelStatement> OnComplete)
        {
            // Without a name map the profile the dialog opened with is used; otherwise the chosen
            // display name is turned back into a code, which is null if not found.
            string profileCodeChosen = _profileCodeToNameMap == null ? SavedProfile : ProfileNameToCode(ComboBoxSelectedItem as string);

            // OnComplete always receives null when nothing is saved, so the caller is never left
            // waiting.
            if (ReadOnly || profileCodeChosen == null)
            {
                if (OnComplete != null)
                    OnComplete(null);

                return;
            }

            // The save runs against a copy of state switched to the chosen profile, which leaves
            // the shared state's profile untouched.
            State.ChangeProfileAsCopyAsync(profileCodeChosen, (coreState, reason) => OnChangeProfileComplete(coreState, reason, OnComplete));
        }

        private void OnChangeProfileComplete(Core.Interface.ITables.ICoreState coreState, string reason, Action<ModelStatement> OnComplete)
        {
            IXm8State xm8State = coreState as IXm8State;
            string profileCode = xm8State.ProfileCode;
            string nameFromOurModel = NameText;

            ModelStatement existingStatement = new ModelStatement { Name = OriginalName, Detail = OriginalText }; //OriginalText is the releveant rtf copied from the current statement in the editor when the dialog was displayed
            ModelStatement modifiedStatement = new ModelStatement { Name = nameFromOurModel, Detail = RtfText }; //This object has the info for the statement the user actually is creating

            IModelOpeningStatement modelOpeningStatementTable = xm8State.Xm8Tables.ModelOpeningStatement;

            // Checked again here because the profile may differ from when the dialog enabled
            // saving.
            bool nameAlreadyExistsInProfile = NameIsAlreadyUsed();

            //Perform an Edit which goes in the way of a delete/add, or just an update
            if (IsEdit && !nameAlreadyExistsInProfile)
            {
                //The name was not changed so just update
                if (existingStatement.Name == modifiedStatement.Name)
                    modelOpeningStatementTable.UpdateAsync(profileCode, existingStatement, modifiedStatement, OnComplete);
                else //The user updated the model opening statement name, and needed a delete/add
                {
                    // A rename is done as delete then add because the name identifies the row;
                    // only the add reports completion, and the delete is not awaited.
                    modelOpeningStatementTable.DeleteAsync(profileCode, existingStatement.Name, null);
                    modelOpeningStatementTable.AddAsync(profileCode, modifiedStatement, OnComplete);
                }

                return;
            }

            //Add the model opening statement
            if (!nameAlreadyExistsInProfile)
                modelOpeningStatementTable.AddAsync(profileCode, modifiedStatement, OnComplete);

        }
        #endregion

    }
}
