/*
 * Runs a service pack wizard dialog with three pages: style choice, version selection and warning.
 * Each page has its own child presenter whose button callbacks return here. The view supplies
 * SetupControl to attach a page presenter to its control, and NavigateToControl switches the
 * ShowSP flags so only the current page shows. Express picks the newest allowed target version
 * itself, while Advanced lets the user pick one. Both end in ShowWarning, which either closes with
 * a true result or shows the warning page. Later, Cancel and No close with a false result.
 */
using System;
using System.Collections.Generic;
using Ixrerio.MP.DataTransfer.Model;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Enums;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
    public class SPWizardPresenter : PresenterDialog<SPWizardModel>
    {
        /// <summary>
        /// Each visibility flag raises a change notification so the bound view updates.
        /// NavigateToControl turns off the previous page's flag before turning on the new one.
        /// </summary>
        private bool _showWarningPic;
        public bool ShowWarningPic
        {
            get { return _showWarningPic; }
            set { _showWarningPic = value; OnChange("ShowWarningPic"); }
        }

        private bool _showSPStyle;
        public bool ShowSPStyle
        {
            get { return _showSPStyle; }
            set { _showSPStyle = value; OnChange("ShowSPStyle"); }
        }

        private bool _showSPSelect;
        public bool ShowSPSelect
        {
            get { return _showSPSelect; }
            set { _showSPSelect = value; OnChange("ShowSPSelect"); }
        }

        private bool _showSPWarning;
        public bool ShowSPWarning
        {
            get { return _showSPWarning; }
            set { _showSPWarning = value; OnChange("ShowSPWarning"); }
        }

        [NotNull]
        private string _imageIcon = "";
        [NotNull]
        public string ImageIcon
        {
            get { return _imageIcon; }
            set { _imageIcon = value; }
        }

        /// <summary>
        /// Set by the view. If it is still null when a page is set up, that page's presenter is
        /// never attached to a control.
        /// </summary>
        [CanBeNull]
        private Action<SPWizardModel.SPType> _setupControl;
        [CanBeNull]
        public Action<SPWizardModel.SPType> SetupControl
        {
            get { return _setupControl; }
            set { _setupControl = value; }
        }

        [NotNull]
        internal ProfileVersionData ProfileVersionData { get { return _model.ProfileVersionData; } }

        [CanBeNull]
        public string TargetVersion
        {
            get { return _model.TargetVersion; }
            set { _model.TargetVersion = value; }
        }

        [NotNull]
        internal IXm8State Xm8State { get { return _model.Xm8State; } }

        /// <summary>
        /// Stays None until the first navigation and then records which page flag is on.
        /// </summary>
        internal SPWizardModel.SPType CurrentControl { get; private set; }

        [NotNull]
        private SPStylePresenter _spStylePresenter;
        [NotNull]
        public SPStylePresenter SPStylePresenter
        {
            get { return _spStylePresenter; }
            set { _spStylePresenter = value; }
        }
        [CanBeNull]
        private SPSelectPresenter _spSelectPresenter;
        [CanBeNull]
        public SPSelectPresenter SPSelectPresenter
        {
            get { return _spSelectPresenter; }
            set { _spSelectPresenter = value; }
        }
        [CanBeNull]
        private SPWarningPresenter _spWarningPresenter;
        [CanBeNull]
        public SPWarningPresenter SPWarningPresenter
        {
            get { return _spWarningPresenter; }
            set { _spWarningPresenter = value; }
        }

        public SPWizardPresenter([NotNull] SPWizardModel model)
            : base(model)
        {
            CurrentControl = SPWizardModel.SPType.None;

            // Only the style page presenter is created up front. The select and warning presenters
            // are built on first use and reused afterward.
            SPStylePresenter = new SPStylePresenter(this._model.SPStyleModel);
            SPStylePresenter.SetButtonEvents(StyleExpress, StyleAdvanced, StyleLater);
        }

        public override void Initialized()
        {
            // SetupControl must be assigned before this runs, or the style page never gets its
            // presenter.
            SetupPresenterOnControl(SPWizardModel.SPType.Style);
            NavigateToControl(SPWizardModel.SPType.Style);
        }

        internal void SetupPresenterOnControl(SPWizardModel.SPType control)
        {
            if (SetupControl != null)
                SetupControl(control);
        }

        internal bool NavigateToControl(SPWizardModel.SPType control)
        {
            // Hides the previous page unless there is none yet or it is the same page. Navigating
            // to the current page therefore just keeps it shown.
            if (CurrentControl != SPWizardModel.SPType.None && CurrentControl != control)
                switch (CurrentControl)
                {
                    case SPWizardModel.SPType.Select:
                        ShowSPSelect = false;
                        break;
                    case SPWizardModel.SPType.Style:
                        ShowSPStyle = false;
                        break;
                    case SPWizardModel.SPType.Warning:
                        ShowSPWarning = false;
                        break;
                }

            CurrentControl = control;

            switch (CurrentControl)
            {
                case SPWizardModel.SPType.Select:
                    ShowSPSelect = true;
                    break;
                case SPWizardModel.SPType.Style:
                    ShowSPStyle = true;
                    break;
                case SPWizardModel.SPType.Warning:
                    ShowSPWarning = true;
                    break;
                // For None or an unlisted page, the previous page is already hidden and
                // CurrentControl is still updated. Returning false leaves every flag off and tells
                // callers to skip ShowWarningPic.
                default:
                    return false;
            }
            return true;
        }

        [CanBeNull]
        private string GetLargestPendingUpdateVersion()
        {
            InventoryRecord[] records;
            if (!_model.Xm8State.CoreTables.Inventory.GetPendingUpdates(out records))
                return null;

            string largestPending = null;

            foreach (InventoryRecord record in records)
                if (record.Target == InventoryTargetEnum.Fendanex)
                {
                    string pendingUpdateVersion = Core.Busi.VelmeRo.VelmeRoUtils.GetServicePackVersionFromInventoryRecord(record);
                    if (pendingUpdateVersion != null && VersionData.CompareVersions(pendingUpdateVersion, VersionData.CurrentVersionActualValue) > 0) // pending update is later than current version
                        if(largestPending == null || VersionData.CompareVersions(pendingUpdateVersion, largestPending) > 0)
                            largestPending = pendingUpdateVersion;
                }

            return largestPending;
        }

        private bool GetTargetVersion()
        {
            string pending = GetLargestPendingUpdateVersion();
            // TargetVersion starts empty, and the loop raises it to the largest key among the
            // allowed versions returned for the pending version.
            TargetVersion = String.Empty;

            Dictionary<string, ProfileList> largestVersions = ProfileVersionData.GetLargestServicePackActualVersions(pending);

            foreach (KeyValuePair<string, ProfileList> pair in largestVersions)
                if (VersionData.CompareVersions(pair.Key, TargetVersion) > 0)
                    TargetVersion = pair.Key;

            // If no candidate replaced the empty start, the user is warned and the false result
            // stops Express on the style page.
            if (String.IsNullOrEmpty(TargetVersion))
            {
                SendWarning(RS.NO_INSTALLED_PROFILES_ALLOWED_ON_NEWER_VERSION);
                return false;
            }

            return true;
        }

        private bool NeedWarning([CanBeNull]out string warning, [CanBeNull]out string question)
        {
            // Loads the profile setup for the target version. If loading fails, an empty set is
            // used, which counts as having no target profiles installed.
            ManageProfilesData postUpdate = new ManageProfilesData(TargetVersion);
            string message;
            ActualVersionProfiles postUpdateInstalledProfiles = postUpdate.Load(_model.Xm8State, out message)
                                                        ? postUpdate.GetPostServicePackActualVersions(): new ActualVersionProfiles();

            // Post-service pack has only the target profiles installed
            if (postUpdateInstalledProfiles.Count == 1 && postUpdateInstalledProfiles.ContainsKey(TargetVersion))
            {
                // No warning is needed when only the target version's profiles remain. ShowWarning
                // then finishes as if Yes were clicked.
                warning = null;
                question = null;
                return false;
            }

            bool noTargetProfilesInstalled = !postUpdateInstalledProfiles.ContainsKey(TargetVersion);

            // Warning
            VersionDataDoc versions = CoreState.GetVersionDataDoc(this._model.Xm8State.CoreTables.Shared.SharedInstanceData);

            string app = ApplicationData.GetApplicationForDisplay();
            // Splits the target's display form at dots, and missing parts fall back to this
            // build's own major and minor numbers. Example: a display value of 7 gives major 7 and
            // the build's minor.
            string[] displayVersionSplit = VersionData.ActualVersionToDisplay(TargetVersion, versions).Split(new[] { '.' });
            string displayMajor = displayVersionSplit.Length > 0 ? displayVersionSplit[0] : BuildNo.MAJOR_VERSION;
            string displayMinor = displayVersionSplit.Length > 1 ? displayVersionSplit[1] : BuildNo.MINOR_VERSION;

            if (noTargetProfilesInstalled)
                warning = RS.SERVICE_PACK_WARNING_NO_PROFILES(
                    app,
                    displayMajor,
                    displayMinor,
                    Core.Data.Urls.GetURL(UrlEnum.SERVICE_PACK_SWITCHING_GUIDE, UrlPrefixEnum.Help));
            else
            {
                // build up profile list
                KeyList profileList = new KeyList();
                // Gathers profile names from every version other than the target, keeping each
                // name once.
                foreach (KeyValuePair<string, ProfileList> pair in postUpdateInstalledProfiles)
                    if (pair.Key != TargetVersion)
                        foreach (string profileInfo in pair.Value.Values)
                            profileList.AddIfNotExists(profileInfo);

                string concatenatedList = String.Empty;

                // Each name is followed by an RTF paragraph break, so the list shows one profile
                // per line in the RTF warning text.
                foreach (string name in profileList)
                    concatenatedList = concatenatedList + (name + "\\par\r\n");

                warning = RS.SERVICE_PACK_WARNING_SOME_PROFILES(
                    app,
                    displayMajor,
                    displayMinor,
                    concatenatedList,
                    Core.Data.Urls.GetURL(UrlEnum.SERVICE_PACK_SWITCHING_GUIDE, UrlPrefixEnum.Help));
            }

            question = RS.SERVICE_PACK_WARNING_QUESTION(
                app,
                displayMajor,
                displayMinor);

            return true;
        }

        /// <summary>
        /// When no warning is needed, this finishes at once through WarningYes. Otherwise the
        /// warning presenter is built on the first call only, using that call's warning and
        /// question, and later calls reuse it as it is.
        /// </summary>
        private void ShowWarning()
        {
            string warning;
            string question;
            
            if (!NeedWarning(out warning, out question))
            {
                WarningYes();
                return;
            }

            if (SPWarningPresenter == null)
            {
                _model.SPWarningModel = new SPWarningModel(warning, question);
                SPWarningPresenter = new SPWarningPresenter(_model.SPWarningModel);
                SPWarningPresenter.SetButtonEvents(WarningYes, WarningNo);
                SetupPresenterOnControl(SPWizardModel.SPType.Warning);
            }

            // The warning picture is turned on only when the page switch succeeds.
            if (NavigateToControl(SPWizardModel.SPType.Warning))
                ShowWarningPic = true;
        }

        internal void StyleExpress()
        {
            if (!GetTargetVersion())
                return;

            ShowWarning();
        }
        /// <summary>
        /// On first use, builds the select page from the allowed versions, each with its display
        /// text and translated profile names mapped to stored names. If there are no versions, the
        /// user is warned and stays on the style page. Later calls just navigate back to the page
        /// that already exists.
        /// </summary>
        internal void StyleAdvanced()
        {
            // for setting up the SPSelect Presenter and View
            if (SPSelectPresenter == null)
            {
                string pending = GetLargestPendingUpdateVersion();
                Dictionary<string, ProfileList> largestVersions = ProfileVersionData.GetLargestServicePackActualVersions(pending);

                List<SPVersion> spVersions = new List<SPVersion>();

                foreach (KeyValuePair<string, ProfileList> pair in largestVersions)
                {
                    SPVersion spVersion = new SPVersion(pair.Key, ProfileVersionData.StoredOrActualToDisplay(pair.Key, null));
                    foreach (KeyValuePair<int, string> profilePair in pair.Value)
                        spVersion.Profiles.Add(Language.GetTranslatedProfileName(profilePair.Value), profilePair.Value);

                    spVersions.Add(spVersion);
                }

                if (spVersions.Count == 0)
                {
                    SendWarning(RS.NO_INSTALLED_PROFILES_ALLOWED_ON_NEWER_VERSION);
                    return;
                }

                _model.SPSelectModel = new SPSelectModel(spVersions);
                SPSelectPresenter = new SPSelectPresenter(_model.SPSelectModel);

                SPSelectPresenter.SetButtonEvents(TargetVersionBack, TargetVersionNext, TargetVersionCancel);
                SetupPresenterOnControl(SPWizardModel.SPType.Select);
            }

            if (NavigateToControl(SPWizardModel.SPType.Select))
                ShowWarningPic = false;
        }   
        /// <summary>
        /// Warns that the update was put off, then closes with a false result.
        /// </summary>
        internal void StyleLater()
        {
            SendWarning(RS.APPLY_LATER_CLICKED);
            DialogResult = false;
            CloseWindow();
        }

        internal void WarningYes()
        {
            DialogResult = true;
            CloseWindow();
        }
        internal void WarningNo()
        {
            DialogResult = false;
            CloseWindow();
        }

        /// <summary>
        /// Takes the version picked on the select page and goes on to ShowWarning, skipping
        /// GetTargetVersion. SelectedVersion must be set before Next is clicked.
        /// </summary>
        internal void TargetVersionNext()
        {
            TargetVersion = SPSelectPresenter.SelectedVersion.Version;
            ShowWarning();
        }
        /// <summary>
        /// Goes back to the style page. The select presenter is kept, so a later Advanced click
        /// shows the same page again.
        /// </summary>
        internal void TargetVersionBack()
        {
            if (NavigateToControl(SPWizardModel.SPType.Style))
                ShowWarningPic = false;
        }
        /// <summary>
        /// Same outcome as StyleLater, except that the dialog result is set before the warning is
        /// sent.
        /// </summary>
        internal void TargetVersionCancel()
        {
            DialogResult = false;
            SendWarning(RS.APPLY_LATER_CLICKED);
            CloseWindow();
        }
    }
}
