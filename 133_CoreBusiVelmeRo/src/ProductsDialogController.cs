using Core.Data;
using Core.Data.Res;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Core.Busi.VelmeRo {
    #region ProductsDialogController { Code }
    public class ProductsDialogController {
        public VoidDelegate ShowProductsDialog;

        public delegate void ShowUsersFormFunction(string appName, LicenseCounts licenses, bool useSetup, int? setupNumberOfInstalls, Action<bool> onComplete);
        public ShowUsersFormFunction ShowUsersFormHandler;

        public delegate void ShowYesNoMessageFunction(string question, string detail, bool defaultYes, Action<bool> onComplete);
        public ShowYesNoMessageFunction ShowYesNoMessageHandler;

        [NotNull]
        public readonly InstallData InstallData;
        [NotNull]
        private readonly ManageProfilesData _mpData;
        private readonly bool _isLargestStandardVersion;

        // vars passed through from constructor
        [NotNull]
        private readonly string _profilesToInstall;
        private readonly bool _allowZeroLicenses;
        private readonly bool _velmeRo;

        // internal vars
        [NotNull]
        private CheckBoxTreeNode _treeData = new CheckBoxTreeNode(
            id: -1,
            name: "-1",
            header: "Profiles"
            );
        /// <summary>
        /// -1 means no root node exists yet. ProfileRoot then returns null, and profile lookups see
        /// an empty set.
        /// </summary>
        private int _profileRootID = -1;

        // This is the output of the process. Tells the caller if they should continue, stop, or do something else.
        private InstallReturnState _returnState;
        // This will be populated if something goes wrong, it is purely for logging and has no functional use in the program
        public string Reason { get; private set; }

        public ProductsDialogController(
                bool velmeRo, 
                [NotNull] string profilesToInstall, 
                bool allowZeroLicenses, 
                [NotNull] InstallData installData, 
                [NotNull] ManageProfilesData mpData,
                bool isLargestStandardVersion
            ) {
            _velmeRo = velmeRo;
            UseSetup = !string.IsNullOrEmpty(profilesToInstall);
            _profilesToInstall = profilesToInstall;
            _allowZeroLicenses = allowZeroLicenses;
            InstallData = installData;
            _mpData = mpData;
            _isLargestStandardVersion = isLargestStandardVersion;
        }

        public InstallReturnState ReturnState { get { return _returnState; } set { _returnState = value; } }
        public bool VelmeRo { get { return _velmeRo; } }
        public bool UseSetup { get; private set; }

        [NotNull]
        public CheckBoxTreeNode TreeData { get { return _treeData; } }

        [CanBeNull]
        private CheckBoxTreeNode ProfileRoot {
            get {
                if (_profileRootID >= 0) {
                    foreach (CheckBoxTreeNode child in TreeData.NodeItems) {
                        // Matches on Name (the ID text) rather than Header, because the header
                        // gets a license count appended.
                        if (child.Name.Equals("" + _profileRootID)) {
                            return child;
                        }
                    }
                }
                return null;
            }
        }


        //-----------------------------------------------------------------------
        // UpdateDesiredProfiles
        //     If actual profile versions are different than what we need, 
        //     we may nee to adjest what we want.  Returns false if the
        //     desired changes can't be saved.
        //-----------------------------------------------------------------------
        private void UpdateDesiredProfiles([NotNull] ICoreState coreState, [NotNull] Action<bool> onComplete) {
            SysSortedList<string, KeyList> needsConfirm;
            DesiredProfileVersionsDoc desiredDoc = _mpData.GetDesiredProfilesDoc(out needsConfirm);
            // Installed forms are ignored in this comparison, so only desired-version changes
            // trigger a save.
            if (desiredDoc.SameAs(_mpData.LastDesired, false)) {
                SysAction.RunAction(onComplete, true);
                return;
            }

            if (needsConfirm == null) {
                // The save runs without waiting for it, and its result is not used. Completion
                // reports success at once.
                _mpData.SaveDesiredProfileChangesAsync(desiredDoc, coreState.CoreTables.Shared.SharedInstanceData, result => { });
                SysAction.RunAction(onComplete, true);
                return;
            }

            // The save happens whatever the user answers. The answer becomes the result, and false
            // makes ShowDialogIfNeeded fail.
            ConfirmIfNeeded(needsConfirm, false, result2 => {
                _mpData.SaveDesiredProfileChangesAsync(desiredDoc, coreState.CoreTables.Shared.SharedInstanceData, result => { });
                SysAction.RunAction(onComplete, result2);
            });
        }

        public void ConfirmIfNeeded([NotNull] SysSortedList<string, KeyList> needsConfirm, bool confirmOKOnly, Action<bool> onComplete) {
            // While service packing, or with nothing to confirm, no question is asked.
            if (ServicePackData.IsServicePacking || needsConfirm.Count == 0) {
                SysAction.RunAction(onComplete, true);
                return;
            }

            StringBuilder sb = new StringBuilder();
            foreach (string version in needsConfirm.Keys) {
                sb.Append(RS.PROFILES_NOT_AVAILABLE_VERSION(version ?? string.Empty));
                foreach (string profileName in needsConfirm[version]) {
                    sb.AppendFormat("- {0}\n", profileName);
                }
            }

            // With confirmOKOnly, the message text is built but never shown, and the result is
            // always true.
            if (confirmOKOnly) {
                SysAction.RunAction(onComplete, true);
                return;
            }

            ShowYesNoMessageSafeCall(
                message: RS.PROFILES_NOT_AVAILABLE + RS.PROFILES_NOT_AVAILABLE_CONTINUE,
                detail: sb.ToString().TrimEnd('\n'),
                defaultResult: true,
                onComplete: result => {
                    SysAction.RunAction(onComplete, result);
                }
            );
        }

        private void ShowYesNoMessageSafeCall([NotNull] string message, [CanBeNull] string detail, bool defaultResult, Action<bool> onComplete) {
            ShowYesNoMessageFunction show = ShowYesNoMessageHandler;
            if (show == null) {
                SysAction.RunAction(onComplete, defaultResult);
                return;
            }

            // The question is always shown with Yes as the default. defaultResult only applies
            // when no handler is set.
            show(message, detail, true, result => {
                SysAction.RunAction(onComplete, result);
            });
        }

        //-----------------------------------------------------------------------
        // ShowDialogIfNeeded
        //     The part of the product select that checks for silent mode,
        //     and determines whether we need to show the dialog
        //-----------------------------------------------------------------------
        public void ShowDialogIfNeeded(int? setupNumberOfInstalls, [NotNull] ICoreState coreState, Action onNotShown) {
            bool useSetup = UseSetup;

            // Desired profile versions are settled before the tree is built. If that fails, no
            // dialog is shown and Failure is returned.
            UpdateDesiredProfiles(coreState, delegate(bool result) {
                if (result == false) {
                    Reason =
                        "Could not update desired profiles";
                    _returnState = InstallReturnState.Failure;
                    SysAction.RunAction(onNotShown);
                }
                else {
                    AddItemsToTree(setupNumberOfInstalls);
                    // Without setup values, installed Jalterel profiles become the initial
                    // selection before the dialog is shown.
                    Action more = () => {
                        UseSetup = useSetup;
                        if (useSetup) {
                            ShowProductsDialogSafeCall();
                            return;
                        }

                        List<string> profileNames = new List<string>();
                        coreState.CoreTables.GetInstalledProfileRecsAsync(ApplicationEnum.Jalterel, true, false,
                            delegate(ObservableCollection<JoinedProfileRecord> recs) {
                                foreach (JoinedProfileRecord rec in recs) {
                                    profileNames.Add(Language.GetTranslatedProfileName(rec.Profile.Name ?? string.Empty));
                                }

                                // An empty list is not passed on, since that would uncheck every
                                // profile.
                                if (profileNames.Count > 0) {
                                    List<string> notfound; int found;
                                    SetProfilesToInstall(profileNames.ToArray(), out notfound, out found);
                                }
                                ShowProductsDialogSafeCall();
                            }
                        );
                    };

                    // Setup values that fully validate skip the dialog. A failed validation logs
                    // in silent mode and still shows the dialog.
                    if (IsSetupComplete()) {
                        ValidateAll((result2, reason) => {
                            if (result2) {
                                SysAction.RunAction(onNotShown);
                            }
                            else {
                                Reason = reason;
                                if (ApplicationData.Silent) {
                                    Log.WriteLog(LogLevel.Warning, reason);
                                }
                                SysAction.RunAction(more);
                            }
                        });
                        return;
                    }

                    SysAction.RunAction(more);
                }
            });
        }

        private void ShowProductsDialogSafeCall() {
            VoidDelegate show = ShowProductsDialog;
            if (show != null) {
                show();
            }
        }


        //-----------------------------------------------------------------------
        // IsSetupComplete
        //     Previous to supporting defaults from our setup executable,
        //     2008 had stored the order of profiles to install as a command line
        //     switch in the shortcut, and the number of licenses per profile
        //     as bitflags in the registry.
        //     There is some code in case the switch gets stripped from the
        //     shortcut, or the registry entries were messed with, so that we can
        //     dynamically add licenses as needed, ensure never getting less than
        //     0, or more than 1..5
        //-----------------------------------------------------------------------
        private bool IsSetupComplete() {
            // Clears UseSetup so the setup values are applied only once. ShowDialogIfNeeded
            // captures the flag first and restores it before the dialog is shown.
            if (UseSetup) {
                UseSetup = false;

                bool result = true;
                if (string.IsNullOrEmpty(_profilesToInstall)) {
                    Reason = "Profiles to install not specified";
                    result = false;
                }
                else {
                    // Empty entries are dropped, so "A,,B" requests two profiles and "," requests
                    // none.
                    string[] profilesToInstall = _profilesToInstall.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    List<string> notfound; int found;
                    SetProfilesToInstall(profilesToInstall, out notfound, out found);

                    // Any unknown name fails setup, even if others matched. found == 0 is then
                    // split on whether a root exists, to give a clearer reason.
                    if (notfound.Count > 0) {
                        Reason = string.Format("The following profiles are not available to be installed: {0}", string.Join(",", notfound.ToArray()));
                        result = false;
                    }
                    else if (found == 0) {
                        if (ProfileRoot == null) {
                            Reason = string.Format("No product available to install");
                        }
                        else {
                            Reason = string.Format("None of the following profiles are available to be installed: {0}", string.Join(",", profilesToInstall));
                        }
                        result = false;
                    }
                }

                // Success records the selection immediately and marks interactive mode, so the
                // dialog can be skipped.
                if (result) {
                    SetSelectionsFromNodes();
                    _returnState = InstallReturnState.InteractiveMode;
                }
                return result;
            }
            return false;
        }

        // The purpose of this function is to:
        //    A: mark profile items in the tree checked or not, for whether they are wanted
        //    B: to make sure the profiles we want are all there, so profiles not showing in a list can still be installed
        public void SetProfilesToInstall([NotNull] string[] profileNamesOrCodes, [NotNull] out List<string> notFound, out int numChecked) {
            notFound = new List<string>();
            numChecked = 0;

            // We need to map all of the tree nodes to hashcode, so that later we can uncheck ones that don't match a profile
            Dictionary<string, CheckBoxTreeNode> profileHeaderToNode = new Dictionary<string, CheckBoxTreeNode>(); // lower profile header to node
            if (ProfileRoot != null) {
                foreach (CheckBoxTreeNode item in ProfileRoot.NodeItems) {
                    string header = item.Header.ToLower();
                    // Headers are compared lowercase, and the first node wins on a duplicate
                    // header.
                    if (!profileHeaderToNode.ContainsKey(header)) {
                        profileHeaderToNode.Add(header, item);
                    }
                }
            }

            // special handling for ALL check-all menu option
            if (profileNamesOrCodes.Length == 1 && string.Compare(profileNamesOrCodes[0], "ALL", StringComparison.InvariantCultureIgnoreCase) == 0) {
                numChecked = profileHeaderToNode.Count;
                return;
            }

            // First we transpose the profile names given into names matching the db and the tree
            Dictionary<string, string> wantedProfilesToHeader = new Dictionary<string, string>(); // lower profile header to wanted header
            foreach (string profile in profileNamesOrCodes) {
                string name = _mpData.GetProfileName(profile);
                // An empty or "XX" lookup falls back to the given text, so names and codes can
                // both be passed.
                if (string.IsNullOrEmpty(name) || name == "XX") {
                    name = profile ?? string.Empty;
                }
                name = Language.GetTranslatedProfileName(name);

                string header = name.ToLower();
                if (!wantedProfilesToHeader.ContainsKey(header)) {
                    wantedProfilesToHeader.Add(header, name);
                }
                if (!profileHeaderToNode.ContainsKey(header)) {
                    // notFound holds the caller's original text, not the translated name.
                    notFound.Add(profile);
                }
            }

            // find everything we want that is in the tree already
            foreach (KeyValuePair<string, CheckBoxTreeNode> kvp in profileHeaderToNode) {
                // Nodes not requested are unchecked. Requested ones are left as they are, so
                // numChecked counts matches, not nodes made checked here.
                if (!wantedProfilesToHeader.ContainsKey(kvp.Key ?? string.Empty)) {
                    UncheckItem(kvp.Value);
                }
                else {
                    ++numChecked;
                }
            }

        }

        //-----------------------------------------------------------------------
        // ValidateAll
        //     When the user tries to check our "OK" button, this decides
        //     whether to let them or not.
        //-----------------------------------------------------------------------
        public void ValidateAll(Action<bool, string> onComplete) {
            Action<Action<bool, string>> more = (onComplete2) => {
                // Blocked when installing the app and no checked top-level item has a license, or
                // zero licenses are not allowed.
                if (!InstallData.InstallNewProfiles && !UsesLicenses()) {
                    SysAction.RunAction(onComplete2, false, RS.NO_LICENSES);
                    return;
                }

                SetSelectionsFromNodes();
                _returnState = InstallReturnState.InteractiveMode;
                SysAction.RunAction(onComplete2, true, null);
            };

            // special check for JALTEREL app, but no profiles, ask to (maybe) install profiles
            if (IsProductSelected(InstallData.AppID) && !IsAnyProfileSelected()) {
                string appName = InstallData.AppName;
                string error = RS.NO_JALTEREL_PROFILES_SELECTED(appName, appName);
                string msg = string.Format("{0} {1} {2}",
                    error,
                    RS.JALTEREL_REQUIRES_PROFILES(appName, appName),
                    RS.INSTALL_APPLICATION_ONLY
                );

                ShowYesNoMessageSafeCall(
                    message: msg,
                    detail: null,
                    defaultResult: false,
                    onComplete: result => {
                        if (result == false) {
                            SysAction.RunAction(onComplete, false, error);
                            return;
                        }

                        more(onComplete);
                    }
                );
            }
            else {
                more(onComplete);
            }
        }

        public void UpdateParents(bool check) {
            foreach (CheckBoxTreeNode node in _treeData.NodeItems) {
                if (node.Name.Equals("" + _profileRootID)) {
                    bool isAnyItemMarked = IsAnyItemMarked(node);
                    // Also corrects an indeterminate (null) state. IsCheckedNoChildren sets the
                    // root without pushing the value down to its profiles.
                    if (node.IsChecked != isAnyItemMarked || !node.IsChecked.HasValue) {
                        node.IsCheckedNoChildren = isAnyItemMarked;
                    }
                }
            }
        }

        //-------------------------------------------------------------------
        // CleanUp
        //    Remove EventHandlers in preparation for the object being garbage collected.
        //-------------------------------------------------------------------
        public void CleanUp() {
            foreach (CheckBoxTreeNode node in _treeData.NodeItems) {
                if (node.Name.Equals("" + _profileRootID) && node.NodeItems != null) {
                    foreach (CheckBoxTreeNode profile in node.NodeItems) {
                        if (profile != null)
                            profile.CheckedChanged -= UpdateParents;
                    }
                }
            }
        }

        //-----------------------------------------------------------------------
        // AddItemsToTree
        //     And we need to do a lot in order to get all our information to
        //     the tree (based on what we have in InstallData).  In particular,
        //     we specify the sequence number for all profiles, and we check
        //     them based on the licenses we have.
        //-----------------------------------------------------------------------
        private void AddItemsToTree(int? setupNumberOfInstalls) {
            List<SharedProfileRecord> recs = new List<SharedProfileRecord>();
            BuildRecordList(recs, InstallData.ProductList);                     // select recs
            SortRecordList(recs);                                               // sort recs
            BuildTreeList(recs);                                                // build tree recs
            CheckAllItems(setupNumberOfInstalls);                               // check requested recs
        }

        //-----------------------------------------------------------------------
        // BuildRecordList
        //     Puts the profiles we want to show in a list, to be processed by
        //     BuildTreeList.
        //-----------------------------------------------------------------------
        private void BuildRecordList([NotNull] List<SharedProfileRecord> recs, [NotNull] ProductList prodList) {
            foreach (ProductData product in prodList) {
                // Products not allowed in this release, or without a shared record, never reach
                // the tree.
                if (!AllowedInThisVersion(product.SuiteID)) {
                    continue;
                }

                SharedProfileRecord rec;
                if (!_mpData.SharedRecs.TryGetValue(product.SuiteID, out rec)) {
                    continue;
                }
                // Only Jalterel, VelmeRo and XactRxCE records appear in the tree. The listed
                // apps are hidden, and any other application is shown.
                switch (rec.Application) {
                    case ApplicationEnum.TransporterSync:
                        continue;
                    case ApplicationEnum.Jalterel:
                        // intentionally DO show products
                        break;
                    case ApplicationEnum.XactNet:
                        // intentionally DO show products
                        break;
                    case ApplicationEnum.XactRxCE:
                        // intentionally DO show profiles
                        break;

                    case ApplicationEnum.VelmeRoAdmin:
                        continue;
                    case ApplicationEnum.EnvoyDesktop:
                        continue;
                    case ApplicationEnum.Contractor:
                        continue;
                    case ApplicationEnum.FormGen:
                        continue;
                    case ApplicationEnum.XNA:
                        continue;
                    case ApplicationEnum.XactContents:
                        continue;
                    case ApplicationEnum.LordeVex:
                        continue;
                    case ApplicationEnum.AltaBex:
                        continue;
                    case ApplicationEnum.XactMobile:
                        continue;
                }

                recs.Add(rec);
            }
        }

        private void SortRecordList([NotNull] List<SharedProfileRecord> recs) {
            SysSortedList<string, SharedProfileRecord> tmpRecs = new SysSortedList<string, SharedProfileRecord>();
            SharedProfileRecord systemProfile = null;
            // The system profile is pulled out and put first, so BuildTreeList creates the root
            // node before any profile needs a parent. The rest are ordered by profile name.
            foreach (SharedProfileRecord rec in recs) {
                if (rec.IsSystemProfile) {
                    systemProfile = rec;
                }
                else {
                    string key = _mpData.GetProfileName(rec.Code);
                    // Two records resolving to the same profile name cannot share a sorted key, so
                    // the whole build stops with an exception.
                    if (tmpRecs.ContainsKey(key)) {
                        throw new Exception(string.Format("Key Code has two '{0}' profiles on it", key));
                    }

                    tmpRecs.Add(key, rec);
                }
            }

            recs.Clear();
            recs.AddRange(tmpRecs.Values);
            if (systemProfile != null) {
                recs.Insert(0, systemProfile);
            }
        }

        //-----------------------------------------------------------------------
        // BuildTreeList
        //     Puts the profiles that we want to show into a tree, where they get
        //     displayed as multi-level (2) treeview.
        //-----------------------------------------------------------------------
        private void BuildTreeList([NotNull] List<SharedProfileRecord> recs) {
            int id = InstallData.AppID;
            string name = InstallData.AppName;
            CheckBoxTreeNode rootNode = null;

            foreach (SharedProfileRecord rec in recs) {
                // Only the Jalterel system profile becomes the root node. Every other record
                // becomes a profile node under it.
                bool skipStandardProfile = false;
                switch (rec.Application) {
                    case ApplicationEnum.Jalterel:
                        if (rec.IsSystemProfile) {
                            _profileRootID = id;
                            // Node Name is the ID as text. ProfileRoot and the Name comparisons
                            // elsewhere find the root by this string.
                            rootNode = new CheckBoxTreeNode(id, id.ToString(), name) {IsExpanded = true};
                            _treeData.NodeItems.Add((TreeNodeController)rootNode);
                            _treeData.IsExpanded = true;
                            CheckItem(rootNode);
                            skipStandardProfile = true;
                        }
                        break;
                }

                if (!skipStandardProfile) {
                    string profileCode = _mpData.GetProfileName(rec.Code);
                    string profileName = Language.GetTranslatedProfileName(profileCode ?? string.Empty);
                    CheckBoxTreeNode profile = new CheckBoxTreeNode(rec.ID, profileCode, profileName) {IsExpanded = true};

                    InstalledStoredVersions installed;
                    // A profile already installed at the current stored version is shown but
                    // cannot be toggled.
                    if (_mpData.InstalledProfiles.TryGetValue(rec.ID, out installed) && installed.ContainsKey(VersionData.CurrentVersionStoredValue)) {
                        profile.IsEnabled = false;
                    }

                    // A profile seen while no root exists is built and checked but attached
                    // nowhere, so it is never shown or selected.
                    if (rootNode != null) {
                        rootNode.NodeItems.Add((TreeNodeController)profile);
                    }
                    CheckItem(profile);
                    // Each profile re-evaluates the root's check state when toggled. CleanUp
                    // removes this handler.
                    profile.CheckedChanged += UpdateParents;
                }
            }
        }

        private void CheckAllItems(int? setupNumberOfInstalls) {
            foreach (CheckBoxTreeNode node in _treeData.NodeItems) {
                if (node.Name.Equals("" + _profileRootID)) {
                    CheckProfiles(node, setupNumberOfInstalls);
                }
                else {
                    CheckItem(node);
                }
            }
        }

        private bool SetLicenses([NotNull] ProductData prodData, int? setupNumberOfInstalls) {
            // Assignment order: none available assigns zero, unlimited assigns unlimited, and a
            // non-workstation or exactly one available takes a single license. Only a workstation
            // with several licenses asks the user for a count.
            LicenseCount totalAvailable = prodData.Licenses.Unassigned;
            if (totalAvailable.IsZero) {
                prodData.Licenses.SetAssigned(LicenseCount.Zero);
            }
            else if (totalAvailable.IsUnlimited) {
                // If they have a license, take one!
                prodData.Licenses.SetAssigned(LicenseCount.Unlimited);
            }
            else if (!ApplicationData.IsWorkStation || totalAvailable.IsOne) {
                // If they have a license, take one!
                prodData.Licenses.SetAssigned(LicenseCount.One);
            }
            else {
                ShowUsersFormFunction show = ShowUsersFormHandler;
                if (show != null) {
                    string appName = InstallData.AppName;
                    LicenseCounts licenses = prodData.Licenses;
                    bool useSetup = UseSetup;
                    int? howmany = setupNumberOfInstalls;
                    show(appName, licenses, useSetup, howmany, result => {
                        if (result == false) {
                            _returnState = InstallReturnState.Cancel;
                        }
                    });
                }
                // This reads _returnState as it stands when the handler returns. A cancel reported
                // synchronously gives false here; a later callback only changes ReturnState. A
                // null handler leaves the licenses unchanged and returns true unless an earlier
                // cancel was recorded.
                return _returnState != InstallReturnState.Cancel;
            }
            return true;
        }

        private void CheckProfiles([NotNull] CheckBoxTreeNode root, int? setupNumberOfInstalls) {
            CheckItem(root);
            CheckBoxTreeNode node = root;
            if (IsProduct(node)) {
                ProductList list = InstallData.ProductList;
                int index = list.Find(node.ID);
                ProductData prodData = list[index];

                // When installing only new profiles, the app takes no license. Otherwise, a
                // declined license prompt unchecks the app node.
                if (InstallData.InstallNewProfiles) {
                    prodData.Licenses.SetAssigned(LicenseCount.Zero);
                }
                else if (!SetLicenses(prodData, setupNumberOfInstalls)) {
                    UncheckItem(node);
                }

                string text = InstallData.AppName;
                // The header is rebuilt from AppName each time, so the count suffix never doubles.
                AppendInstallCount(ref text, prodData.Licenses.Assigned);
                node.Header = text;
            }

            foreach (CheckBoxTreeNode child in root.NodeItems) {
                if (child != null) {
                    CheckItem(child);
                }
            }
        }

        private void UncheckItem([NotNull] CheckBoxTreeNode item) {
            item.IsChecked = false;
            if (IsProduct(item)) {
                ProductList list = InstallData.ProductList;
                int index = list.Find(item.ID);
                ProductData prodData = list[index];
                prodData.Licenses.SetAssigned(LicenseCount.Zero);
                // remove the install count from text
                string text = item.Header;
                // Strips from the last '(' on, removing the suffix added by AppendInstallCount. A
                // '(' at index 0 is kept. For example, "App (3 Licenses)" becomes "App ".
                int start = text.LastIndexOf('(');
                if (start > 0) {
                    text = text.Substring(0, start);
                }
                item.Header = text;
            }
        }

        private static void CheckItem([NotNull] CheckBoxTreeNode item) {
            item.IsChecked = true;
        }

        private static void AppendInstallCount([NotNull] ref string text, [NotNull] LicenseCount licenses) {
            // For example, a count of 3 gives " (3 " + RS.LICENSES + ")". Unlimited uses
            // RS.UNLIMITED, and a count of one uses RS.LICENSE.
            string countText = licenses.IsUnlimited ? RS.UNLIMITED : licenses.Value.ToString();
            string licenseText = licenses.IsOne ? RS.LICENSE : RS.LICENSES;
            text += " (" + countText + " " + licenseText + ")";
        }

        /// <summary>
        /// Products are exactly the top-level nodes. Profiles sit one level down.
        /// </summary>
        private bool IsProduct([NotNull] CheckBoxTreeNode item) {
            return _treeData.NodeItems.Contains(item);
        }

        public bool IsAnyItemMarked() {
            foreach (CheckBoxTreeNode item in _treeData.NodeItems) {
                if (item != null && IsItemChecked(item)) {
                    return true;
                }
            }
            return false;
        }
        public bool IsAnyItemMarked(CheckBoxTreeNode parent) {
            foreach (CheckBoxTreeNode item in parent.NodeItems) {
                if (item != null && IsItemChecked(item)) {
                    return true;
                }
            }
            return false;
        }

        private static bool IsItemChecked([NotNull] CheckBoxTreeNode item) {
            return item.IsChecked.GetValueOrDefault(false);
        }

        private bool IsProductSelected(int appID) {
            string name = appID.ToString();
            foreach (CheckBoxTreeNode item in _treeData.NodeItems) {
                if (item.Name.Equals(name)) {
                    return IsItemChecked(item);
                }

                foreach (CheckBoxTreeNode child in item.NodeItems) {
                    if (child.Name.Equals(name)) {
                        // A matching child returns the parent's check state, not the child's.
                        return IsItemChecked(item);
                    }
                }
            }
            return false;
        }

        private bool IsAnyProfileSelected() {
            if (ProfileRoot != null) {
                foreach (CheckBoxTreeNode profile in ProfileRoot.NodeItems) {
                    if (IsItemChecked(profile)) {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool ItemUsesLicenses([NotNull] CheckBoxTreeNode item) {
            ProductList list = InstallData.ProductList;
            int index = list.Find(item.ID);
            ProductData prodData = list[index];
            // Any assigned license counts, or none at all when zero licenses are allowed.
            return (prodData.Licenses.Assigned.AtLeastOne || _allowZeroLicenses);
        }

        private bool UsesLicenses() {
            foreach (CheckBoxTreeNode item in _treeData.NodeItems) {
                bool check = IsItemChecked(item);
                if (check && ItemUsesLicenses(item)) {
                    return true;
                }
            }
            return false;
        }

        private void ProcessProfiles([NotNull] CheckBoxTreeNode node) {
            ProductList list = InstallData.ProductList;
            foreach (CheckBoxTreeNode item in node.NodeItems) {
                if (IsItemChecked(item)) {
                    int index = list.Find(item.ID);
                    ProductData prodData = list[index];
                    // Profiles are passed as non-app selections (false), with the app's assigned
                    // count looked up by each profile's own ID.
                    if (AllowedInThisVersion(prodData.SuiteID)) {
                        InstallData.SelectionList.Add(item.ID, prodData.Licenses.Assigned, false);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the selection from scratch each time. The app node contributes itself unless
        /// only new profiles are being installed, plus its checked profiles. Every other top-level
        /// node contributes itself only.
        /// </summary>
        private void SetSelectionsFromNodes() {
            InstallData.SelectionList.Clear();
            string name = InstallData.AppID.ToString();
            foreach (CheckBoxTreeNode node in _treeData.NodeItems) {
                if (node.Name.Equals(name)) {
                    if (!InstallData.InstallNewProfiles) {
                        SetSelectionForNode(node, true);
                    }
                    ProcessProfiles(node);
                }
                else {
                    SetSelectionForNode(node, false);
                }
            }
        }

        private void SetSelectionForNode([NotNull] CheckBoxTreeNode node, bool mustHaveAtLeastOne) {
            if (!IsItemChecked(node)) {
                return;
            }

            ProductList list = InstallData.ProductList;
            int index = list.Find(node.ID);
            // The node may have no product entry, such as a tree node not in ProductList, so -1 is
            // skipped here. The other Find callers index directly.
            if (index == -1) {
                return;
            }
            ProductData prodData = list[index];
            LicenseCount licenses = prodData.Licenses.Assigned;

            if (_allowZeroLicenses) {
                mustHaveAtLeastOne = false;
            }
            // Nodes that must have a license are skipped when none is assigned, unless zero
            // licenses are allowed, which clears that requirement above.
            if (mustHaveAtLeastOne && !licenses.AtLeastOne) {
                return;
            }
            if (!AllowedInThisVersion(prodData.SuiteID)) {
                return;
            }

            // A zero assignment is recorded as Unlimited unless zero licenses are allowed. For
            // example, an app node with 0 assigned and _allowZeroLicenses false is added with
            // Unlimited.
            InstallData.SelectionList.Add(node.ID, licenses.IsZero && !_allowZeroLicenses ? LicenseCount.Unlimited : licenses, true);
        }

        private bool AllowedInThisVersion(int id) {
            // With no shared records, or an id without a record, nothing is filtered. Unknown ids
            // count as allowed.
            if (_mpData.SharedRecs == null) {
                return true;
            }

            SharedProfileRecord srec;
            if (!_mpData.SharedRecs.TryGetValue(id, out srec) || srec == null) {
                return true;
            }

            // Missing docs become empty ones, so a profile with no version doc takes the
            // zero-count branch.
            ProfileVersionDoc pvDoc = _mpData.CurrentAllowed.GetProfileVersionDoc(id) ?? new ProfileVersionDoc();
            AllowedVersionsDoc avd = pvDoc.AllowedVersions ?? new AllowedVersionsDoc();
            AllowedVersionDoc avDoc;

            // Code "00" is the application record itself. Non-Jalterel apps and the app record
            // are allowed when no allowed versions are listed, or when the running version's
            // actual value is among them.
            if (srec.Application != ApplicationEnum.Jalterel || srec.Code == "00") {
                // it's an app and not jalterel, or it's xact itself
                return avd.Count == 0 || avd.Get(VersionData.CurrentVersionActualValue, out avDoc);
            }

            // it's an jalterel profile
            if (VersionData.IsHistoricalVersion) {
                // we are running a number version major. if the profile can be converted, allow installing
                string moveTo = _mpData.GetMoveToStoredVersion(id);
                if (moveTo != null) {
                    return moveTo == VersionData.CurrentVersionStoredValue;
                }
            }

            // Number of allowed versions decides the rule. None listed: only the largest standard
            // version may install it. One listed: only that version. Several: the user's desired
            // version wins, then Current.
            switch (avd.Count) {
                case 0:
                    return _isLargestStandardVersion;

                case 1:
                    // Only one version can have this profile, yes or no
                    return avd.Get(VersionData.CurrentVersionActualValue, out avDoc);

                default:
                    {
                        // No need to default to Current if it's in there
                        // Convert from stored to actual
                        string version = _mpData.LastDesired.GetDesiredVersion(id);
                        if (!string.IsNullOrEmpty(version)) {
                            string storedVersion = _mpData.StoredToActualVersion(version);
                            if (avd.Get(storedVersion, out avDoc)) {
                                // User wants it
                                return version == VersionData.CurrentVersionStoredValue;
                            }
                        }
                        
                        // If Current is in here, and they wanted out-of-date versions, they would have
                        // been handled above, so we can assume they wanted Current
                        if (avd.Get(VersionData.CurrentVersionActualValue, out avDoc)) {
                            // At a future date, we may want to install a version that is different than
                            // the "Current" version, so we need to check if some other form is installed
                            // with this version
                            InstalledStoredVersions siDoc; // form is installed for 
                            if (_mpData.InstalledProfiles.TryGetValue(id, out siDoc) && siDoc != null) {
                                foreach (InstalledProfileRecord instForm in siDoc.Values) {
                                    if (instForm == null) {
                                        continue;
                                    }
                                    if (instForm.IsCurrent && instForm.Version != VersionData.CurrentVersionStoredValue) {
                                        // need our dialog for confirmation
                                        return false;
                                    }
                                }
                            }
                            return true;
                        }
                        
                        // If we get here, the profile is not available in this segment
                        return false;
                    }
            }
        }
    }
    #endregion

}
