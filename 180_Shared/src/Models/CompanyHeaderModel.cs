/*
 * Backs the add and edit form for one company header document. A null document means a new header;
 * otherwise the constructor keeps the original code, works out ReadOnly from the editable profiles
 * and starts an async load that later replaces the document and raises DataChanged. The properties
 * map form fields onto the document, with Code forced to upper case and checked, and the profile
 * combo box is built from the editable profiles. Async checks ask whether a code is taken, and
 * AddUpdate saves the serialized document and reports the result through the success, error and
 * data-changed actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Ixrerio.Busi.Extensions;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    public class CompanyHeaderModel
    {
        /// <summary>
        /// Raised when saving fails; on success AddUpdateSuccess and then DataChanged are raised
        /// instead.
        /// </summary>
        public System.Action ErrorWithAddUpdate { get; set; }
        public System.Action AddUpdateSuccess { get; set; }

        /// <summary>
        /// Raised after a successful save and after the async load replaces the document.
        /// </summary>
        public System.Action DataChanged { get; set; }
        public bool DialogAccepted { get; internal set; }

        public string ProfileCode { get; set; }
        /// <summary>
        /// The code the header had when editing began; saves use it as the key, so renaming an
        /// existing header updates that record.
        /// </summary>
        internal string OrigEditCode { get; set; }
        /// <summary>
        /// Filled by ShowError, which raises ErrorsOccurred after each addition.
        /// </summary>
        internal readonly List<string> Errors = new List<string>();

        internal event Action ErrorsOccurred;

        internal bool IsEdit { get; private set; }
        public readonly IXm8State State;
        public readonly Dictionary<string, string> ComboBoxItemsSource = new Dictionary<string, string>();
        /// <summary>
        /// Set only in the edit path; true when a profile list is given and does not contain the
        /// header's profile, and always false for a new header.
        /// </summary>
        public readonly bool ReadOnly;
        /// <summary>
        /// Upper-case letters, digits and underscores only; the empty string also matches.
        /// </summary>
        private const string CODE_REGEX = "^[A-Z0-9_]*$";
        private readonly Regex _codeRegex = new Regex(CODE_REGEX);
        private CompanyHeaderDoc _companyHeader;
        private readonly List<string> _profilesAllowingEdit;

        /// <summary>
        /// Creates a new, empty header for the state's current profile.
        /// </summary>
        public CompanyHeaderModel(IXm8State state, List<string> profilesAllowingEdit) : this(state.ProfileCode, null, state, profilesAllowingEdit)
        {
        }
        
        public CompanyHeaderModel(string profileCode, CompanyHeaderDoc doc, IXm8State state, List<string> profilesAllowingEdit)
        {
            State = state;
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
                // ReadOnly must be known before the combo box is built, because a read-only view
                // lists only this profile.
                ReadOnly = profilesAllowingEdit != null && !profilesAllowingEdit.Contains(profileCode);
                SetupComboBoxItemSource(profileCode);
                // The load is asynchronous, so the passed-in document stays in use until GotHeader
                // replaces it.
                GetCompanyHeader(ProfileCode, OrigEditCode);
            }

        }

        public int CodeMaxLen => 32;

        /// <summary>
        /// 7 lines of 62 characters give 434.
        /// </summary>
        public int InfoMaxCharacters => InfoMaxLines * 62;

        public int NameMaxLen => 80;

        public int InfoMaxLines => 7;

        public string Title => IsEdit ? RS.PROJ_UI_EDIT_CH : RS.PROJ_UI_ADD_CH;

        public string Code
        {
            get { return _companyHeader.Code; }
            set
            {
                // The value is upper-cased before the check, and one that fails is dropped,
                // leaving the old code. "ab_1" becomes "AB_1", but "ab-1" is ignored because of
                // the hyphen, and null becomes "", which passes.
                var codeUpper = (value ?? "").ToUpper();
                if (_codeRegex.IsMatch(codeUpper))
                {
                    _companyHeader.Code = codeUpper;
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
            get
            {
                // True whenever a non-empty editable profile list was supplied, including a list
                // with a single entry.
                return _profilesAllowingEdit != null && _profilesAllowingEdit.Count > 0;
            }
        }

        /// <summary>
        /// 62 per line (estimated as some characters are wider than others) & up to 7 lines.
        /// </summary>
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

        /// <summary>
        /// When creating a new Company Header, same as that passed into the constructor. when editing an existing company header, will be the loaded model.
        /// </summary>
        public CompanyHeaderDoc CompanyHeader
        {
            [NotNull]
            get { return _companyHeader; }
        }

        /// <summary>
        /// Asynchronously executes the callback with an indication of if the code exists in this profile.
        /// </summary>

        public void CodeAlreadyExistsAsync(Action<bool> onComplete)
        {
            var xm8State = Data.GlobalXm8StateWrapper.Xm8State;
            // Looks up the state's current profile, not the ProfileCode property, and asks for at
            // most one match.
            var filter = new CompanyHeaderFilter(xm8State.Instance, xm8State.UserXid, true, xm8State.ProfileCode, false, Code);
            // A match counts only when adding, or when the code was changed from the original;
            // editing "MAIN" without renaming it reports false although the record exists.
            State.Xm8Tables.CompanyHeader.CountAsync(filter, 1, count => SysAction.RunAction(onComplete, count > 0 && (!IsEdit || Code != OrigEditCode)));
        }

        private void GetCompanyHeader(string profile, string code)
        {
            var xm8State = Data.GlobalXm8StateWrapper.Xm8State;
            // The load key uses the user's Xid, while AddUpdate saves with Xid 0.
            var key = new CompanyHeaderKey(xm8State.Instance, xm8State.UserRecord.Xid, profile, code);
            // Asynchronously get the whole document
            State.Xm8Tables.CompanyHeader.GetAsync(key, GotHeader);
        }

        /// <summary>
        /// Builds a profile code to translated name map and keeps the profile whose translated name
        /// sorts first as the default. With A named "Zeta" and B named "Alpha", B becomes the
        /// default.
        /// </summary>
        private void SetupComboBoxItemSource([CanBeNull] string selectedProfileCode)
        {
            ComboBoxItemsSource.Clear();
            var profileTable = State.CoreTables.ProfileMethods;

            string defaultCode = null;
            string defaultTranslated = null;
            string selectedTranslated = null;

            // Either we are in read only mode, and are looking at a single profile, or we are 
            // in read write mode and we can look at multiple profiles.
            if (ReadOnly == true && selectedProfileCode != null)
            {
                var non_translated = profileTable.GetProfileName(selectedProfileCode);
                
                selectedTranslated = non_translated;
                // A read-only view shows only the header's own profile.
                ComboBoxItemsSource.Add(selectedProfileCode, Core.Data.Language.GetTranslatedProfileName(non_translated));
            }
            else if (_profilesAllowingEdit != null && _profilesAllowingEdit.Count > 0)
            {
                // With read-write mode, we need to iterate over the list of all of the profiles to get
                // the indices right.
                foreach (var profileCode in _profilesAllowingEdit)
                {
                    if (profileCode != null)
                    {
                        var non_translated = profileTable.GetProfileName(profileCode);
                        var translated = Core.Data.Language.GetTranslatedProfileName(non_translated);

                        ComboBoxItemsSource.Add(profileCode, translated);
                        if (defaultTranslated == null ||
                            System.String.Compare(translated, defaultTranslated) < 0)
                        {
                            defaultTranslated = translated;
                            defaultCode = profileCode;
                        }

                        if (profileCode == selectedProfileCode)
                        {
                            selectedTranslated = translated;
                        }
                    }
                }

            }

            // If we haven't found our profile code yet, then this header is from a foreign profile and not 
            // in our standards table.  We should still allow the user to view and edit the foreign header.
            if (selectedTranslated == null && selectedProfileCode != null)
            {
                selectedTranslated = selectedProfileCode;
                ComboBoxItemsSource.Add(selectedProfileCode, selectedTranslated);

                if (defaultTranslated == null ||
                    System.String.Compare(selectedTranslated, defaultTranslated) < 0)
                {
                    defaultTranslated = selectedTranslated;
                    defaultCode = selectedProfileCode;
                }
            }
            
            // Final check, if the profile wasn't found above, set to the default first
            // selected profile code.
            if (selectedTranslated == null && defaultCode != null)
            {
                ProfileCode = defaultCode;
            }
        }

        /// <summary>
        /// Code is used by another company header.
        /// </summary>
        internal void CodeUsedAsync(string code, Action<bool> onComplete)
        {
            var xm8State = Data.GlobalXm8StateWrapper.Xm8State;
            var filter = new CompanyHeaderFilter(xm8State.Instance, xm8State.UserXid, true, this.ProfileCode, false, code);
            State.Xm8Tables.CompanyHeader.CountAsync(filter, 1, count => SysAction.RunAction(onComplete, count > 0));
        }

        public void AddUpdate()
        {
            var xm8State = Data.GlobalXm8StateWrapper.Xm8State;

            var key = new CompanyHeaderDocData();
            key.Instance = xm8State.Instance;
            // Saved as a shared header: Xid 0 under the state's current profile.
            key.Xid = 0;
            key.Profile = xm8State.ProfileCode;

            key.Code = _companyHeader.Code;
            key.Name = _companyHeader.Name;

            // If serialization fails, failure is reported at once and the table is not touched.
            if (!XactDoc.Save(_companyHeader, ref key.DocBytes))
            {
                AddUpdateComplete(false);
                return;
            }
            
            // When editing, the original code is the key, so the stored record under the old code
            // is the one updated even if Code was changed.
            string code = (IsEdit && !string.IsNullOrEmpty(OrigEditCode)) ? OrigEditCode : _companyHeader.Code;
            var key2 = new CompanyHeaderKey(xm8State.Instance, 0, xm8State.ProfileCode, code);
            State.Xm8Tables.CompanyHeader.AddOrUpdateAsync(profileIfAdd: null, key: key2, value: key, onComplete: AddUpdateComplete);
            
        }

        private void GotHeader(bool success, CompanyHeaderDocData data)
        {
            // A failed lookup or a document that does not load leaves the current header in place
            // and raises no DataChanged.
            byte[] bytes = success ? data.DocBytes : null;

            var header = new CompanyHeaderDoc();
            if (bytes == null || !header.Load(bytes, true))
            {
                return;
            }
            _companyHeader = header;
            DataChanged?.Invoke();
        }

        private void AddUpdateComplete(bool success)
        {
            if (success)
            {
                AddUpdateSuccess?.Invoke();
                DataChanged?.Invoke();
            }
            else
            {
                ErrorWithAddUpdate?.Invoke();
            }
        }

        private void ShowError(string error)
        {
            Errors.Add(error);
            ErrorsOccurred?.Invoke();
        }

        public delegate bool CompanyHeaderCodeExistsDelegate(string profileCode, string code);
    }
}
