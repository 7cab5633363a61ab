/*
 * Holds the editable state of one company header document for an add or edit dialog, exposing the
 * wrapped CompanyHeaderDoc's Code, Name, Info and Image as normalized properties. The constructor
 * picks add mode (a fresh document) or edit mode (the given document, its original code kept, and
 * a read-only flag when the profile is not in the allowed list). It then fills the profile combo
 * box source and, in edit mode, reloads the stored document asynchronously. Callers can check for
 * code collisions through the async count queries before calling AddUpdate, which serializes the
 * document and writes it. Outcomes come back through the ErrorWithAddUpdate, AddUpdateSuccess and
 * DataChanged callbacks.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Core.Busi;
using Core.Data;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;

using Shared.Data;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    /// <remarks>
    /// This model does not have any UI behavior code in it.  UI behavior code should be kept out of the model.
    /// </remarks>
    public class CompanyHeaderModel
    {
        /// <summary>
        /// Replaced by a new object when the stored copy loads in GotHeader, so a reference taken
        /// earlier from CompanyHeader no longer points at the model's document once DataChanged
        /// fires.
        /// </summary>
        private Ixrerio.Data.CompanyHeaderDoc _companyHeader;

        /// <summary>
        /// Invoked when serializing or storing the document fails; see AddUpdateComplete.
        /// </summary>
        public Action ErrorWithAddUpdate { get; set; }
        public Action AddUpdateSuccess { get; set; }
        /// <summary>
        /// Raised after a successful save and again after the stored document has been reloaded in
        /// edit mode.
        /// </summary>
        public Action DataChanged { get; set; }

        public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// Code the document had when edit mode began. AddUpdate uses it as the lookup key so a
        /// changed code still targets the existing record, and CodeAlreadyExistsAsync uses it to
        /// ignore the record's own code.
        /// </summary>
        internal string OrigEditCode { get; set; }
        /// <summary>
        /// Set only in the constructor: true when an existing document was passed in.
        /// </summary>
        internal bool IsEdit { get; private set; }

        public string ProfileCode { get; set; }

        /// <summary>
        /// Accepts only uppercase letters, digits and underscores; the empty string also matches
        /// because of the star quantifier.
        /// </summary>
        private const string CODE_REGEX = "^[A-Z0-9_]*$";
        private readonly Regex _codeRegex = new Regex(CODE_REGEX);

        /// <summary>
        /// Profile codes the user may edit in. HasMultipleProfiles and the combo box treat null and
        /// empty alike as no list, but for ReadOnly only null skips the check, so an empty list
        /// makes every edited header read-only.
        /// </summary>
        private readonly List<string> _profilesAllowingEdit;
        internal readonly List<string> Errors = new List<string>();

        /// <summary>
        /// Maps profile code to display name for the profile selector; cleared and rebuilt by
        /// SetupComboBoxItemSource.
        /// </summary>
        public readonly Dictionary<string, string> ComboBoxItemsSource = new Dictionary<string, string>();

        public readonly IXm8State State;

        /// <summary>
        /// Assigned only in edit mode; add mode leaves it false.
        /// </summary>
        public readonly bool ReadOnly;

        public int CodeMaxLen { get { return 32; } }
        /// <summary>
        /// 7 lines times 62 characters gives 434 characters.
        /// </summary>
        public int InfoMaxCharacters { get { return InfoMaxLines * 62; } }
        public int NameMaxLen { get { return 80; } }
        public int InfoMaxLines { get { return 7; } }

        public string Title
        {
            get
            {
                return IsEdit ? RS.PROJ_UI_EDIT_CH : RS.PROJ_UI_ADD_CH;
            }
        }


        public string Code
        {
            get { return _companyHeader.Code; }
            set
            {
                // Input is uppercased before validation, so "ab_1" is stored as "AB_1". A value
                // with any other character, such as "A-B", is ignored and the previous code kept.
                // Null becomes the empty string, which the pattern accepts.
                var code = (value ?? "").ToUpper();
                if (_codeRegex.IsMatch(code))
                {
                    _companyHeader.Code = code;
                }
            }
        }

        public string Name
        {
            get { return _companyHeader.Name; }
            set { _companyHeader.Name = value ?? ""; }
        }

        public bool HasMultipleProfiles
        {
            // Also true for a single allowed profile, since it only tests that the list is
            // non-empty.
            get { return _profilesAllowingEdit != null && _profilesAllowingEdit.Count > 0; }
        }

        public string Info
        {
            get { return _companyHeader.Info; }
            set { _companyHeader.Info = value ?? ""; }
        }

        public byte[] Image
        {
            get { return _companyHeader.Image; }
            set { _companyHeader.Image = value; }
        }
        
        [NotNull]
        public CompanyHeaderDoc CompanyHeader
        {
            get { return _companyHeader; }
        }

        /// <summary>
        /// Reports true when a header with the current Code exists under the global state's
        /// profile. In edit mode a match is ignored while Code still equals OrigEditCode, so the
        /// record being edited does not collide with itself.
        /// </summary>
        public void CodeAlreadyExistsAsync(Action<bool> onComplete)
        {
            IXm8State xm8State = GlobalXm8StateWrapper.Xm8State;
            var filter = new CompanyHeaderFilter(xm8State.Instance, xm8State.UserXid, true, xm8State.ProfileCode, false, this.Code);
            const int options = 1;

            State.Xm8Tables.CompanyHeader.CountAsync(filter, options, count =>
            {
                SysAction.RunAction(onComplete, count > 0 && (!IsEdit || this.Code != this.OrigEditCode));
            });
        }

        /// <summary>
        /// Requests the stored document for the given profile and code under the current user's
        /// record; the answer arrives in GotHeader.
        /// </summary>
        private void GetCompanyHeader(string profile, string code)
        {
            IXm8State xm8State = GlobalXm8StateWrapper.Xm8State;
            var key = new CompanyHeaderKey(xm8State.Instance, xm8State.UserRecord.Xid, profile, code);

            State.Xm8Tables.CompanyHeader.GetAsync(key, GotHeader);
        }

        private void GotHeader(bool success, CompanyHeaderDocData headerData)
        {
            // A failed lookup, or bytes that do not load, leaves the current _companyHeader
            // untouched and raises nothing.
            byte[] data = success ? headerData.DocBytes : null;
            var companyHeader = new CompanyHeaderDoc();
            if (data != null && companyHeader.Load(data, true))
            {
                _companyHeader = companyHeader;

                if (DataChanged !=null) DataChanged(); //XAC-11927
            }
        }

        /// <summary>
        /// In read-only mode only the selected profile is listed. Otherwise each allowed profile is
        /// listed under its translated name, and the one whose name sorts first becomes the
        /// default. Entries in the allowed list must be distinct, because Dictionary.Add throws on
        /// a repeated key.
        /// </summary>
        private void SetupComboBoxItemSource([CanBeNull] string selectedProfileCode)
        {
            ComboBoxItemsSource.Clear();
            
            ProfileMethods profileMethods = State.CoreTables.ProfileMethods;
            string defaultSelectionProfile = null;
            string defaultSelectionProfileName = null;

            string selectedProfileName = null;

            if (ReadOnly && selectedProfileCode != null)
            {
                selectedProfileName = profileMethods.GetProfileName(selectedProfileCode);
                ComboBoxItemsSource.Add(selectedProfileCode, Language.GetTranslatedProfileName(selectedProfileName));
            }
            else if (_profilesAllowingEdit != null && _profilesAllowingEdit.Count > 0)
            {
                foreach (string entry in _profilesAllowingEdit)
                {
                    if (entry != null)
                    {
                        // for each allowed profile, add it to the combobox
                        string profileName = Language.GetTranslatedProfileName(profileMethods.GetProfileName(entry));

                        ComboBoxItemsSource.Add(entry, profileName); 

                        // pick the sort-order-least profile as the default
                        if (defaultSelectionProfileName == null || String.Compare(profileName, defaultSelectionProfileName) < 0)
                        {
                            defaultSelectionProfileName = profileName;
                            defaultSelectionProfile = entry;
                        }

                        if (entry == selectedProfileCode)
                        {
                            selectedProfileName = profileName;
                        }
                    }
                }
            }

            // special case: for new Company headers, there may be a currently selected profile that was never
            // on the _profilesAllowingEdit list - so include it in the combo box too.
            if (selectedProfileName == null && selectedProfileCode != null)
            {
                // No translated name was found, so the raw code is shown as its own display name.
                selectedProfileName = selectedProfileCode;
                ComboBoxItemsSource.Add(selectedProfileCode, selectedProfileName);

                if (defaultSelectionProfileName == null||String.Compare(selectedProfileName, defaultSelectionProfileName) < 0)
                {
                    defaultSelectionProfileName = selectedProfileName;
                    defaultSelectionProfile = selectedProfileCode;
                }
            }

            // special case: we picked a default profile but it's not the same as the selected profile (XAC-11466)
            if (selectedProfileName == null && defaultSelectionProfile!=null)
            {
                ProfileCode = defaultSelectionProfile;
            }
        }

        /// <summary>
        /// Unlike CodeAlreadyExistsAsync, this counts under the model's ProfileCode rather than the
        /// global state's, and it reports any match, including the record being edited.
        /// </summary>
        internal void CodeUsedAsync(string code, Action<bool> onComplete)
        {
            IXm8State xm8State = GlobalXm8StateWrapper.Xm8State;
            var filter = new CompanyHeaderFilter(xm8State.Instance, xm8State.UserXid, true, ProfileCode, false, code);
            const int options = 1;

            State.Xm8Tables.CompanyHeader.CountAsync(filter, options, count =>
            {
                SysAction.RunAction(onComplete, count > 0);
            });
        }


        /// <summary>
        /// Saves under the global state's profile, not the model's ProfileCode. If serialization
        /// fails, it reports failure through AddUpdateComplete without touching the table.
        /// </summary>
        public void AddUpdate()
        {
            IXm8State xm8State = GlobalXm8StateWrapper.Xm8State;
            var docData = new CompanyHeaderDocData();
            docData.Profile = xm8State.ProfileCode;
            docData.Xid = 0;
            docData.Instance = xm8State.Instance;
            docData.Code = _companyHeader.Code;
            docData.Name = _companyHeader.Name;
            if (!CompanyHeaderDoc.Save(_companyHeader, ref docData.DocBytes))
            {
                AddUpdateComplete(false);
                return;
            }

            // In edit mode the key uses OrigEditCode while docData carries the new code, so
            // renaming "OLD" to "NEW" writes "NEW" to the record found under "OLD".
            string lookUpCode = (IsEdit && !String.IsNullOrEmpty(OrigEditCode) ? OrigEditCode : _companyHeader.Code);
            var key = new CompanyHeaderKey(xm8State.Instance, 0, xm8State.ProfileCode, lookUpCode);
            State.Xm8Tables.CompanyHeader.AddOrUpdateAsync(null, key, docData, AddUpdateComplete);
        }

        /// <summary>
        /// Success fires AddUpdateSuccess before DataChanged; failure fires only
        /// ErrorWithAddUpdate. Each callback is skipped when unset.
        /// </summary>
        private void AddUpdateComplete(bool success)
        {
            if (success)
            {
                if (AddUpdateSuccess != null) AddUpdateSuccess();

                // notify anyone that hooked up to this callback
                if (DataChanged != null) DataChanged();
            }
            else
            {
                if (ErrorWithAddUpdate != null) ErrorWithAddUpdate();
            }
        }

        public delegate bool CompanyHeaderCodeExistsDelegate(string profileCode, string code);
        internal event Action ErrorsOccurred;
        /// <summary>
        /// Appends the message to Errors before notifying, so ErrorsOccurred subscribers see the
        /// whole accumulated list.
        /// </summary>
        private void ShowError(string error)
        {
            Errors.Add(error);
            if (ErrorsOccurred != null)
                ErrorsOccurred();
        }

        /// <summary>
        /// Add-mode constructor: starts a new header under the state's current profile with no
        /// document.
        /// </summary>
        public CompanyHeaderModel(IXm8State state, List<string> profilesAllowingEdit)
            : this(state.ProfileCode, null, state, profilesAllowingEdit)
        {
        }

        /// <summary>
        /// A null doc selects add mode and a non-null doc selects edit mode.
        /// </summary>
        public CompanyHeaderModel(string profileCode, CompanyHeaderDoc doc, IXm8State state, List<string> profilesAllowingEdit)
        {
            // State and the allowed list must be set first, because SetupComboBoxItemSource reads
            // both.
            this.State = state;
            _profilesAllowingEdit = profilesAllowingEdit;
            ProfileCode = profileCode;

            if (doc == null)
            {
                IsEdit = false;
                _companyHeader = new CompanyHeaderDoc();
                SetupComboBoxItemSource(profileCode);
            }
            else
            {
                IsEdit = true;
                _companyHeader = doc;

                OrigEditCode = _companyHeader.Code;

                // Computed before SetupComboBoxItemSource, which reads ReadOnly to decide between
                // showing one profile and showing the whole list.
                ReadOnly = (profilesAllowingEdit != null && !profilesAllowingEdit.Contains(profileCode));

                SetupComboBoxItemSource(profileCode);
                // When the stored copy arrives, it replaces doc and raises DataChanged.
                GetCompanyHeader(ProfileCode, OrigEditCode);
            }
        }

    }
}
