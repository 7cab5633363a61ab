/*
 * Backs an add-or-edit dialog for a company header: a code, name, info text and logo stored per
 * profile. Passing no document starts a new header. Passing one switches to edit mode, remembers
 * its code, decides ReadOnly from the editable profiles, and reloads the stored copy
 * asynchronously; GotHeader then swaps in that copy and raises DataChanged.
 * SetupComboBoxItemSource fills the profile selector and may change ProfileCode. AddUpdate
 * serialises the document and saves it under the profile, and AddUpdateComplete reports the
 * outcome through the assignable callbacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Interop;
using GalaSoft.MvvmLight.Command;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;

namespace Ixrerio.MP.Global.Model
{
    public class CompanyHeaderModel : IModel
    {
        #region Fields

        /// <summary>
        /// Accepts only uppercase letters, digits and underscores; the empty string also matches
        /// because of the star.
        /// </summary>
        private const string CODE_REGEX = @"^[A-Z0-9_]*$";

        private readonly Regex _codeRegex = new Regex(CODE_REGEX);

        private readonly List<string> _profilesAllowingEdit;

        public readonly Ixrerio.Interface.ITables.IXm8State State;

        /// <summary>
        /// Becomes true only in edit mode, and only when a list of editable profiles is given that
        /// lacks this profile; a null list never makes the model read-only.
        /// </summary>
        public readonly bool ReadOnly;

        /// <summary>
        /// Filled by ShowError; ErrorsOccurred tells listeners to read it.
        /// </summary>
        internal readonly List<string> Errors = new List<string>();
        public readonly Dictionary<string, string> ComboBoxItemsSource = new Dictionary<string, string>();
        private CompanyHeaderDoc _companyHeader;

        #endregion
        
        #region Events

        internal event Action ErrorsOccurred;
        public Action ErrorWithAddUpdate          { get; set; }
        public Action AddUpdateSuccess            { get; set; }
        public Action DataChanged                 { get; set; }

        #endregion

        #region Properties

        public delegate bool CompanyHeaderCodeExistsDelegate(string profileCode, string code);

        public bool DialogAccepted        { get; internal set; }
        public String ProfileCode { get; set; }
        internal string OrigEditCode      { get; set; }
        internal bool IsEdit              { get; private set; }

        #endregion

        #region Constructors

        public CompanyHeaderModel(IXm8State state, List<string> profilesAllowingEdit)
            : this(state.ProfileCode, null, state, profilesAllowingEdit)
        { }

        public CompanyHeaderModel(string profileCode, CompanyHeaderDoc doc, IXm8State state, List<string> profilesAllowingEdit)
        {
            State               = state;
            _profilesAllowingEdit = profilesAllowingEdit;
            ProfileCode = profileCode;
            if (doc == null)
            {
                IsEdit          = false;
                _companyHeader  = new CompanyHeaderDoc();

                SetupComboBoxItemSource(profileCode);
            }
            else
            {
                IsEdit          = true;
                _companyHeader  = doc;
                OrigEditCode    = _companyHeader.Code;

                // ReadOnly must be set before SetupComboBoxItemSource, because that method reads
                // it to offer only this profile.
                ReadOnly = profilesAllowingEdit != null && !profilesAllowingEdit.Contains(profileCode);

                SetupComboBoxItemSource(profileCode);
                // The fetch is asynchronous, so the passed document is shown until GotHeader
                // replaces it with the stored one.
                GetCompanyHeader(ProfileCode, OrigEditCode);
            }
        }

        #endregion

        #region Model Properties
        /// <summary>
        /// The company code, all caps
        /// </summary>
        public string Code
        {
            get
            {
                return _companyHeader.Code;
            }
            set
            {
                // Input is upper-cased first, so "ab_1" becomes "AB_1" and is kept. A value such
                // as "AB-1" fails the pattern and is ignored without notice, leaving the previous
                // code in place.
                var code = (value ?? "").ToUpper();
                if (_codeRegex.IsMatch(code))
                {
                    _companyHeader.Code = code;
                }
            }
        }

        /// <summary>
        /// The company name
        /// </summary>
        public string Name
        {
            get { return _companyHeader.Name; }
            set
            {
                // Null is stored as an empty string, as in Info.
                _companyHeader.Name = value ?? "";
            }
        }

        /// <summary>
        /// Whether there are profiles that may be edited
        /// </summary>
        public bool HasMultipleProfiles
        {
            // True whenever the edit list has at least one entry, including exactly one.
            get { return _profilesAllowingEdit != null && _profilesAllowingEdit.Count > 0; }
        }


        /// <summary>
        /// Additional comment
        /// </summary>
        public string Info
        {
            get { return _companyHeader.Info; }
            set
            {
                _companyHeader.Info = value ?? "";
            }
        }

        /// <summary>
        /// Logo image
        /// </summary>
        public byte[] Image
        {
            get { return _companyHeader.Image; }
            set { _companyHeader.Image = value; }
        }

        /// <summary>
        /// Returns the doc.
        /// </summary>
        [NotNull]
        public CompanyHeaderDoc CompanyHeader
        {
            get { return _companyHeader; }
        }
        #endregion
        
        private void GetCompanyHeader(string profile, string code)
        {
            // GotHeader runs when the lookup returns.
            State.Xm8Tables.CompanyHeader.GetAsync(profile, code, GotHeader);
        }
        
        /// <summary>
        /// Rebuilds the map from profile code to display name. A read-only model lists only the
        /// selected profile. Otherwise each non-null editable profile is added with its translated
        /// name, and the method tracks both the alphabetically first name and the selected
        /// profile's name. A selected code that matched nothing is added under its raw code.
        /// ProfileCode changes only when no code was passed in and some profile was added. For
        /// example, profiles named "Beta" and "Alpha" with no code passed in select Alpha's code.
        /// </summary>
        private void SetupComboBoxItemSource([CanBeNull] string selectedProfileCode)
        {
            ComboBoxItemsSource.Clear();

            var profileMethods = State.CoreTables.ProfileMethods;

            //Create complete list of profiles for combo box
            //Save the name of the profile that will be displayed.

            string firstProfCode = null; //profile alphabetically at top of list
            string firstProfName = null;
            string selectedProfName = null;

            if (ReadOnly && selectedProfileCode != null)
            {
                //To edit this one, just add this.
                selectedProfName = profileMethods.GetProfileName(selectedProfileCode);
                ComboBoxItemsSource.Add(selectedProfileCode, Language.GetTranslatedProfileName(selectedProfName));
            }
            else if (_profilesAllowingEdit != null && _profilesAllowingEdit.Count > 0)
            {
                //Collect the ones we're allowed to edit
                foreach (var prof in _profilesAllowingEdit)
                {
                    if (prof != null)
                    {
                        string translatedName = Language.GetTranslatedProfileName(profileMethods.GetProfileName(prof));
                        // The same code appearing twice in the editable list makes Dictionary.Add
                        // throw ArgumentException.
                        ComboBoxItemsSource.Add(prof, translatedName);

                        // This two-argument string.Compare is culture-sensitive, so "first"
                        // follows the current culture's ordering.
                        if (firstProfName == null || string.Compare(translatedName, firstProfName) < 0)
                        {
                            firstProfName = translatedName;
                            firstProfCode = prof;
                        }

                        if (prof == selectedProfileCode)
                        {
                            selectedProfName = translatedName;
                        }
                    }
                }
            }

            //If the code from the call doesn't match any profiles, then add anyway
            //and make it the default.

            if (selectedProfName == null && selectedProfileCode != null)
            {
                // An unmatched code is still offered, with the code itself as its label, so it
                // stays selectable.
                selectedProfName = selectedProfileCode;
                ComboBoxItemsSource.Add(selectedProfileCode, selectedProfName);

                if (firstProfName == null || string.Compare(selectedProfName, firstProfName) < 0)
                {
                    firstProfName = selectedProfName;
                    firstProfCode = selectedProfileCode;
                }
            }

            //and select the first one in the list (if one wasn't passed with constructor)
            if (selectedProfName == null && firstProfCode != null)
            {
                ProfileCode = firstProfCode;
            }

        }
        
        /// <summary>
        /// Look up whether the specified code is used in the global code for this profile.
        /// Calls onComplete when the asynchronous DB call finishes.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="onComplete"></param>
        internal void CodeUsedAsync(string code, Action<bool> onComplete)
        {
            // Checks against the current ProfileCode, so the profile must be chosen first; the
            // answer arrives through onComplete.
            State.Xm8Tables.CompanyHeader.ExistsAsync(ProfileCode, code, onComplete);
        }

        /// <summary>
        /// Saves the header under ProfileCode. When FromDoc fails, no database call is made and the
        /// error callback runs at once.
        /// </summary>
        public void AddUpdate()
        {
            var data = new CompanyHeaderDocData();
            if (!data.FromDoc(_companyHeader))
            {
                AddUpdateComplete(false);
                return;
            }

            // In edit mode the code the record had when loaded is sent as the original. So a
            // rename from ACME to ACME2 still passes ACME; new headers use the current code.
            var origCode = IsEdit && !string.IsNullOrEmpty(OrigEditCode) ? OrigEditCode : _companyHeader.Code;

            State.Xm8Tables.CompanyHeader.AddUpdateAsync(ProfileCode, origCode, data, AddUpdateComplete);
        }

        #region Private Methods
        private void GotHeader(byte[] bytes)
        {
            var doc = new CompanyHeaderDoc();
            // A null result or a failed load keeps the current document and raises nothing.
            if (bytes == null || !doc.Load(bytes, true))
            {
                return;
            }
            _companyHeader = doc;
            if (DataChanged != null)
                DataChanged();
        }

        /// <summary>
        /// Success calls AddUpdateSuccess, then DataChanged; failure calls ErrorWithAddUpdate.
        /// Unlike in GotHeader, these are invoked without a null check, so they must be assigned
        /// before saving.
        /// </summary>
        private void AddUpdateComplete(bool success)
        {
            if (success)
            {
                AddUpdateSuccess();
                DataChanged();
            }
            else
            {
                ErrorWithAddUpdate();
            }
        }

        private void ShowError(string error)
        {
            Errors.Add(error);
            if (ErrorsOccurred != null) { ErrorsOccurred(); }
        }
        #endregion
    }
}
