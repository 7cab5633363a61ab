/*
 * Exports the selected projects' property addresses to a delimited text file, starts or brings
 * forward a mapping program found through registry keys, and sends projects to PSAExport. It also
 * recomputes which commands and menu items are enabled for the current selection, and starts roof
 * or property measurement requests. The address export has two steps: CvtAddressMappingData only
 * raises ShowPropertyMapSaveForm, and the public CvtOneAddressMappingData then writes one line per
 * project into a shared file. The PSA export keeps its queue and counters in _psa fields, and each
 * async callback sends the next project. Measurement requests run a chain of callbacks: state
 * copy, provider list, note dialog, request creation, result display.
 */
namespace Ixrerio.MP.Global.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Diagnostics;
    using System.Linq;
    using System.Collections.Generic;

    using Core.Data;
    using Core.Sys;
    using Core.Win32;
    using Core.Interface.ITables;

    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Contact;
    using Ixrerio.Interface.ITables;
    using Ixrerio.Data.Res;
    using Ixrerio.Rpt.DataReports;

    using Ixrerio.Busi.EstimateData;
    using Ixrerio.MP.Global.Model;
    using Ixrerio.MP.Global.Presenter;


    public partial class ProjectSmartListViewModel : INotifyPropertyChanged, IDataSelectionProvider
    {
        /// <summary>
        ///  Description: Get address mapping data from one or more projects.
        /// </summary>
        private void CvtAddressMappingData(int cvtType)
        {
            // SelectedRows can be null; in that case the save form is never raised.
            ObservableCollection<IPagedSmartListRow> selectedProjects = this.SelectedRows;
            if (selectedProjects == null)
                return;

            // Get the last used path or the default which is the temp directory
            string trgPath = GetDefaultFileLocation(cvtType);
            // A saved folder that is empty or no longer exists falls back to Paths.TempPath, so
            // the form is offered an existing folder.
            if (trgPath.Length == 0 || !Directory.Exists(trgPath))
                trgPath = Paths.TempPath;

            // Nothing happens when no handler is attached; the handler receives the rows, the
            // export type, the base file name "ADDRMAP" and the folder.
            if (ShowPropertyMapSaveForm != null)
                ShowPropertyMapSaveForm(selectedProjects, cvtType, "ADDRMAP", trgPath);
        }

        /// <summary>
        /// Each project is locked shared, loaded, written as one line and then unlocked, one after
        /// another. Afterwards the counts are reported either as a warning or through
        /// AskMappingQuestion.
        /// </summary>
        public void CvtOneAddressMappingData(ObservableCollection<IPagedSmartListRow> selectedProjects, int cvtType, string trgName, string trgPath)
        {
            // selCnt counts every project tried and cvtCnt counts lines written. Example: three
            // rows are selected, one cannot be locked and one has no property address, giving
            // selCnt 3 and cvtCnt 1.
            int selCnt = 0;
            int cvtCnt = 0;

            ProjItem[] selectedItems = GetProjItems(selectedProjects);

            // Process selected items
            foreach (ProjItem item in selectedItems)
            {
                selCnt++;

                string profile  = item.Profile;
                string projCode = item.ProjCode;
                string[] errMsg;
                IEstimate estSel = this.Xm8State.Xm8Tables.Estimate;
                // A project that cannot be locked is skipped without an Unlock call, but it still
                // counts in selCnt.
                if (!estSel.Lock(profile, projCode, LockTypeEnum.Shared, null, out errMsg))
                    continue;

                EstData estData = new EstData(this.Xm8State);
                string reason;
                // The final argument passed to SelectDoc is true. The Unlock below runs whether
                // this load succeeds or fails.
                if (estSel.SelectDoc(profile, projCode, estData, true, out reason))
                {
                    string insuredName = estData.Client.Name;
                    // The file is opened for append, and the header skipped, only after a line has
                    // been written (cvtCnt > 0), so the first written project overwrites any
                    // earlier export at the same path.
                    if (CvtOneAddressMappingData(cvtType, estData, insuredName, trgPath, trgName, cvtCnt > 0))
                        cvtCnt++;
                }
                // This releases the shared lock taken above, so a later lock on the same project
                // is not blocked by this export.
                estSel.Unlock(profile, projCode);
            }

            // The message is singular or plural depending on how many projects were selected, not
            // how many were written.
            if (cvtCnt == 0)
            {
                string msg = (selCnt == 1) ? Ixrerio.Data.Res.RS.UNABLE_TO_COLLECT_ADDRESS_ESTIMATE : Ixrerio.Data.Res.RS.UNABLE_TO_COLLECT_ADDRESS_ESTIMATES;
                this.DisplayWarningMessage(msg);
            }
            else
            {
                // Both success texts receive the written count and the selected count, e.g. (1, 3)
                // for the example above.
                string imsg = (selCnt == 1) ? Ixrerio.Data.Res.RS.PROPERTY_ADDRESS_DATA_COLLECTED_ESTIMATE(cvtCnt, selCnt)
                                            : Ixrerio.Data.Res.RS.PROPERTY_ADDRESS_DATA_COLLECTED_ESTIMATES(cvtCnt, selCnt);

                // Without an AskMappingQuestion handler, the success message is never shown.
                if (AskMappingQuestion != null)
                    AskMappingQuestion(imsg, cvtType);
            }
        }

        /// <summary>
        /// headerAdded is true once an earlier project has written its lines: the file is then
        /// opened for append and the header is not written again.
        /// </summary>
        private bool CvtOneAddressMappingData(int cvtType, EstimateDoc estDoc, string insuredName, string trgPath, string trgName, bool headerAdded)
        {
            // The result is true only when the client has an address under CONT_PROPERTY and the
            // file could be opened; the caller counts only true results.
            bool success = false;
            AddressesDoc insuredAddresses      = estDoc.Client.Addresses;
            ContactMethodsDoc insuredMethods   = estDoc.Client.ContactMethods;

            // Relocate the address data from the underlying estimate to the output file
            AddressDoc addrRec;
            // A project without that address writes nothing and leaves the file as it was, so the
            // next project still writes the header.
            if (insuredAddresses.Get(CONT_PROPERTY, out addrRec))
            {
                // The output path is trgName plus ".TXT" in trgPath, e.g. "ADDRMAP" in the temp
                // folder gives ADDRMAP.TXT there.
                string trgFile = Path.Combine(trgPath, trgName + ".TXT");
                StreamWriter trgWriter = null;
                try
                {
                    // StreamWriter's second argument selects append mode. When it is false, an
                    // existing file is overwritten from the start.
                    trgWriter = new StreamWriter(trgFile, headerAdded);
                }
                catch
                {
                    // Any failure to open the file is caught here. A message with a do-nothing
                    // callback is shown, trgWriter stays null and the method returns false.
                    if (this.InfoMessage != null)
                        this.InfoMessage(Ixrerio.Data.Res.RS.EWD2_CANT_ACCESS_MIL_TEMPLATE(trgFile), "", Ixrerio.Data.Res.RS.DONT_SHOW_AGAIN,
                                         delegate (Core.MP.Model.Result r, Core.MP.Model.MessageBoxModel m)
                                         {
                                             // No Action
                                         });

                }

                if (trgWriter != null)
                {
                    // cvtType 2 produces comma-separated values; any other value produces
                    // tab-separated values.
                    string separator = (cvtType == 2) ? "," : "\t";
                    // The header has six quoted columns, each followed by the separator; the data
                    // line's project code column has no header name.
                    if (!headerAdded)
                    {
                        string header  = "\"Name\"" + separator;
                        header        += "\"Address 1\"" + separator;
                        header        += "\"City\"" + separator;
                        header        += "\"State\"" + separator;
                        header        += "\"ZIP Code\"" + separator;
                        header        += "\"Phone\"" + separator;
                        trgWriter.WriteLine(header);
                    }

                    // The phone stays empty when the client has no primary phone.
                    string phone = "";
                    PhoneDoc phoneDoc;
                    if (insuredMethods.GetPrimaryPhone(out phoneDoc))
                        phone = phoneDoc.Phone;

                    // Commas are removed from the name only for comma-separated output.
                    string lastName = insuredName;
                    if (cvtType == 2)
                        lastName = insuredName.Replace(',', ' '); // Garbles entry if contains a comma

                    // Fields are Name, Street, City, State and Postal, then Phone for cvtType 1
                    // only, then ProjCode. For example, cvtType 1 gives seven tab-separated
                    // fields. cvtType 2 gives six comma-separated fields plus a trailing comma.
                    // Any other type gives six tab-separated fields without a phone.
                    string dataLine = "\"" + lastName + "\"" + separator;
                    dataLine += "\"" + addrRec.Street + "\"" + separator;
                    dataLine += "\"" + addrRec.City + "\"" + separator;
                    dataLine += "\"" + addrRec.State + "\"" + separator;
                    dataLine += "\"" + addrRec.Postal + "\"" + separator;
                    if (cvtType == 1)
                        dataLine += "\"" + phone + "\"" + separator;
                    dataLine += "\"" + estDoc.Info.ProjCode + "\"";
                    if (cvtType == 2)
                        dataLine += separator;

                    trgWriter.WriteLine(dataLine);
                    success = true;
                    // Disposing flushes and closes the file, so the next project's call can reopen
                    // it in append mode.
                    trgWriter.Dispose();
                }
            }
            return success;
        }

        /// <summary>
        /// This returns the main window handle of the first process with that name. It returns a
        /// zero handle when no such process runs or when the process has no main window.
        /// </summary>
        private static IntPtr GetProcessHandleByName(string name)
        {
            var hwnd = new IntPtr();
            var processList = Process.GetProcessesByName(name);
            if (processList.Length > 0)
                hwnd = processList[0].MainWindowHandle;
            return hwnd;
        }

        /// <summary>
        /// progType 1 looks under STREETS_BASE and builds the path with GetMapPath. Any other value
        /// uses ATLAS_USA_BASE and GetDelPath.
        /// </summary>
        public void RunMapProgram(int progType)
        {
            string execPath = "";
            string[] keyNames;
            string baseKey = (progType == 1) ? STREETS_BASE : ATLAS_USA_BASE;
            if (GetKeys(baseKey, out keyNames))
            {
                execPath = progType == 1 ? GetMapPath(keyNames) : GetDelPath(keyNames);

                // When the built path does not exist, a second candidate is tried with every '+'
                // removed.
                if (!File.Exists(execPath))
                    execPath = execPath.Replace("+", string.Empty);
            }

            // If the registry keys could not be read, execPath is still empty here and the warning
            // is shown.
            if (File.Exists(execPath))
            {
                FileInfo fileInfo = new FileInfo(execPath);
                string progName = fileInfo.Name;
                // The extension is stripped because GetProcessesByName expects a name without one,
                // e.g. "streets.exe" becomes "streets".
                int extLen = fileInfo.Extension.Length;
                if (extLen > 0)
                    progName = progName.Substring(0, progName.Length - extLen);
                IntPtr hProcess = GetProcessHandleByName(progName);
                // A running instance is restored and brought to the front instead of starting a
                // second copy.
                if (hProcess.ToInt64() > 0)
                {
                    const int SW_RESTORE = 9; // Restore with original dimensions
                    User32.ShowWindow(hProcess, SW_RESTORE);
                    User32.SetForegroundWindow(hProcess);
                }
                else
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo(execPath);
                    Process.Start(startInfo);
                }
            }
            else
                this.DisplayWarningMessage(Ixrerio.Data.Res.RS.EWD2_CANT_ACCESS_MIL_TEMPLATE(execPath));
        }

        /// <summary>
        /// The highest numeric subkey is put into STREETS_PATTERN, and that key's "InstallTo" value
        /// gives the folder. An empty folder yields an empty path.
        /// </summary>
        private static string GetMapPath(IEnumerable<string> keyNames)
        {
            string installDir;
            string latestVersion = GetLatestMapVersion(keyNames);
            latestVersion = string.Format(STREETS_PATTERN, latestVersion);
            GetRegistryValue(latestVersion, "InstallTo", out installDir);
            if (installDir.Length <= 0)
                return "";
            return Path.Combine(installDir, "streets.exe");
        }

        private static string GetDelPath(IEnumerable<string> keyNames)
        {
            string installDir;
            string latestVersion = GetLatestDelVersion(keyNames);
            // The latest version string fills ATLAS_USA_PATTERN_NEW, and the folder is read from
            // the ATLAS_USA_LOCATION value under that key.
            string patternLookup = string.Format(ATLAS_USA_PATTERN_NEW, latestVersion);
            GetRegistryValue(patternLookup, ATLAS_USA_LOCATION, out installDir);

            if (installDir.Length == 0)
                return "";

            int version;
            // A version that parses to 2012 or higher uses streets.exe in the install folder.
            // Lower or non-numeric versions use ATLAS_USA_EXE_PATTERN filled with the version,
            // e.g. "2010" goes through the pattern.
            if (Int32.TryParse(latestVersion, out version) && version >= 2012)
              return Path.Combine(installDir, string.Format("streets.exe", latestVersion)); 
            
            return Path.Combine(installDir, string.Format(ATLAS_USA_EXE_PATTERN, latestVersion));
        }
          
        private static string GetLatestMapVersion(IEnumerable<string> keyNames)
        {

            // Keys are compared as numbers, so "10.0" beats "9.0", which a string comparison would
            // reverse. Because the search starts at 0, a key must convert to a value above 0 to be
            // chosen; otherwise the result is empty.
            double latestVersion = 0;
            string latestVersionString = "";
            double dblKeyVersion;

            foreach (string currentKey in keyNames)
            {
                SysConvert.StringToDouble(currentKey, out dblKeyVersion);
                if (dblKeyVersion > latestVersion)
                {
                    latestVersion = dblKeyVersion;
                    latestVersionString = currentKey;
                }
            }

            return latestVersionString;
        }

        /// <summary>
        /// Version strings from GetDelormeVer are compared as strings with string.Compare. For
        /// equal-length years such as "2009" and "2012" this picks "2012", and any non-empty
        /// version beats the empty start value.
        /// </summary>
        private static string GetLatestDelVersion(IEnumerable<string> keyNames)
        {
            string longestVersion = string.Empty;
            foreach (string currentKey in keyNames)
            {
                var versionNumber = GetDelormeVer(currentKey);
                if (string.Compare(versionNumber, longestVersion) > 0)
                    longestVersion = versionNumber;
            }
            return longestVersion;
        }

        private void SendToPsa()
        {
            ObservableCollection<IPagedSmartListRow> selectedProjects = this.SelectedRows;
            if (selectedProjects == null)
                return;

            // These counters and lists are shared with SendToPsaAsync and are reset here, so each
            // run reports only its own projects.
            _psaSuccessCnt = 0;
            _psaBadPathProfiles = new List<string>();
            _psaFailedProjects = new List<string>();

            // The queue is a copy of the selection, so later selection changes do not alter the
            // projects being sent; the total is fixed before the first export.
            _psaRemainingItemsToSend = new List<ProjItem>(this.GetProjItems(selectedProjects));

            _psaTotalCnt = _psaRemainingItemsToSend.Count;

            // The exports run on a copy of the state for the current profile. The callback's error
            // string is not looked at before the chain starts.
            this.Xm8State.ChangeProfileAsCopyAsync(this.Xm8State.ProfileCode, delegate(Core.Interface.ITables.ICoreState newState, string error)
            {
                _psaTempXm8State = newState as IXm8State;
                SendToPsaAsync(null);
            });
        }

        /// <summary>
        /// Each call removes and exports the first queued project, and the export's callback calls
        /// this method again. Projects are therefore sent strictly one at a time, and the report is
        /// built once the queue is empty.
        /// </summary>
        private void SendToPsaAsync([CanBeNull] Action OnComplete)
        {
            if (_psaRemainingItemsToSend == null || _psaRemainingItemsToSend.Count == 0)
            {
                // Example: three sent, two succeed and one fails with InvalidPath. The feedback
                // gives the 2-of-3 success text, the failed project's code and the name of its
                // profile.
                string feedback = Ixrerio.Data.Res.RS.PSA_EXPORT_SUCCESS_MULT(_psaSuccessCnt, _psaTotalCnt);
                if (_psaFailedProjects.Count > 0)
                {
                    feedback += "\n\n" + Ixrerio.Data.Res.RS.PSA_EXPORT_FAILED_MULT;
                    feedback = _psaFailedProjects.Aggregate(feedback, (current, projName) => current + "\n- " + projName);
                }

                if (_psaBadPathProfiles.Count > 0)
                {
                    feedback += "\n\n" + Ixrerio.Data.Res.RS.PSA_EXPORT_PATH_BAD_MULT;
                    // Profile codes are turned into display names through the main state's
                    // CoreTables; each profile appears only once because of the Contains check
                    // below.
                    feedback = _psaBadPathProfiles.Aggregate(feedback, (current, profileCode) => current + "\n- " +
                        GetProfileName(profileCode, this.Xm8State.CoreTables));
                }

                DisplayWarningMessage(feedback);
                SysAction.RunAction(OnComplete);
                return;
            }

            ProjItem itemToSend = _psaRemainingItemsToSend[0];
            // The item is removed before the async load starts, so the next call sees only the
            // remaining projects.
            _psaRemainingItemsToSend.RemoveAt(0);
            string profile = itemToSend.Profile;
            string projCode = itemToSend.ProjCode;

            EstData.SelectEstDataAsync(_psaTempXm8State, profile, projCode, delegate(bool result, EstData estData, string reason)
            {
                if (result)
                {
                    PSAExport.DoPSAExportAsync(estData, delegate(PSAExportResultContainer resultContainer)
                    {
                        if (resultContainer.Result == PSAExportResult.Success)
                            _psaSuccessCnt++;
                        else
                        {
                            _psaFailedProjects.Add(projCode);
                            // Only an InvalidPath result adds the profile to the bad-path list;
                            // other failures list just the project code.
                            if (resultContainer.Result == PSAExportResult.InvalidPath && !_psaBadPathProfiles.Contains(profile))
                                _psaBadPathProfiles.Add(profile);
                        }
                        SendToPsaAsync(OnComplete);
                    });
                    return;
                }
                // A project that fails to load counts as a failure but adds no profile entry.
                _psaFailedProjects.Add(projCode);
                SendToPsaAsync(OnComplete);
            });
        }

        private void Save360AsEstimate()
        {
            ProjectSLRow firstProj = (this.SelectedRows.Count > 0) ? (this.SelectedRows[0] as ProjectSLRow) : null;

            if (firstProj != null)
            {
                int projType = firstProj.ProjectType;
            }
        }

        /// <summary>
        /// Flags are folded over every selected row, then each command's IsEnabled is set and
        /// copied onto its menu item when that menu item exists.
        /// </summary>
        private void EnableDisableContextMenuAndButtons()
        {
            // onlyEstimates starts true and is ANDed, so it stays true only if every row is
            // Standard. Despite its name, onlyEstimatesOrWorkOrders is ORed and becomes true if
            // any row is a WorkOrder.
            bool onlyEstimates = true;
            bool onlyToDoMinors = false;
            bool onlyEstimatesOrWorkOrders = false;
            bool selectionHasCanceledProjects = false;
            bool selectionHasPortalProjects = false;
            bool selectionHasBuyerPortalProjects = false;
            bool hasAssignment = true;
            bool hasAsgnsWithTenderedStatus = false;
            // An empty selection skips the loop; most commands are then disabled through someProj
            // and oneProj.
            int cnt = this.SelectedRows.Count;
            bool oneProj = (cnt == 1);
            bool someProj = (cnt >= 1);
            bool isProfileState = true;
            bool isCheckedOutByUser = true;
            bool isValuation = false;
            bool isFromAdvancedQueue = false;

            this.RoofingMeasurementCommand.NotifyOfProjectSelectionChange();
            
            this.PropertyMeasurementCommand.NotifyOfProjectSelectionChange();
            
            SysDictionary<string> projectItemDictionary = new SysDictionary<string>();
            // Every selected row is cast to ProjectSLRow by the foreach.
            foreach (ProjectSLRow row in this.SelectedRows)
            {
                if (someProj)
                {
                    onlyEstimates &= row.ProjectType == (int)ProjectType.Standard;
                    onlyEstimatesOrWorkOrders |= row.ProjectType == (int)ProjectType.WorkOrder;
                    onlyToDoMinors |= row.ProjectType == (int)ProjectType.ToDo;
                    isFromAdvancedQueue |= row.ProjectType == (int)ProjectType.AdvancedQueue;
                    isValuation |= row.ProjectType == (int)ProjectType.Valuation;
                }
                // The canceled and tendered flags only ever turn on. Once either is set,
                // isProfileState is false for that row and stays false, because it is ANDed.
                selectionHasCanceledProjects |= row.Status == (int)ProjectStatus.Canceled;
                hasAsgnsWithTenderedStatus |= row.Status == (int)ProjectStatus.Tendered;

                // hasAssignment stays true only while every row seen so far has a non-empty
                // assignment name.
                hasAssignment &= row.AsgnName.Length > 0;

                isProfileState &= hasAssignment && !row.Collaborate && !row.ProgressLock && 
                    !selectionHasCanceledProjects && !hasAsgnsWithTenderedStatus;
                // This flag is assigned on each row rather than accumulated, so after the loop it
                // describes the last row; with one selected row, that is the row itself.
                selectionHasBuyerPortalProjects = row.AsgnName == "QR" && !ProjInfoDoc.IsStatusCompleted((ProjectStatus)row.Status) && !row.ProgressLock;

                // The selection counts as checked out by the user only if every row is checked out
                // by the current user.
                isCheckedOutByUser &= this.Xm8State.UserCode == row.Item.CheckedOutBy;

                // Only distinct profile codes are kept; their count decides the measurement flags
                // at the end.
                projectItemDictionary.AddIfNotExists(row.ProfileCode);
            }
            ProjectSLRow firstProj = null;
            if (someProj)
                firstProj = this.SelectedRows[0] as ProjectSLRow;

            this.ResetQualityReviewVisible = Xm8State.IsAvailable(AvailableEnum.QualityReviewResetButton);
            // Reset requires exactly one row with assignment "QR" that is not completed and not
            // progress-locked.
            this.ResetQualityReviewEnabled = oneProj && selectionHasBuyerPortalProjects;

            this.RoofMeasurementEnabled = true;
            PropertyMeasurementEnabled = true;
            this.AllowValuationAssignment = someProj && onlyEstimates && isProfileState;
            // When more than one row is selected, short-circuiting means SelectedRows[0] is not
            // read. The later assignment to ActivityReportCommand.IsEnabled below replaces this
            // value.
            this.ActivityReportCommand.IsEnabled = oneProj && onlyEstimates != false && this.ClaimManagerAllowed(this.SelectedRows[0] as ProjectSLRow);
            // This shows only for a single checked-out project. Users with the admin break feature
            // see it for anyone's checkout; other users see it only for their own.
            this.BreakCheckedOutStatusVisible = oneProj && firstProj != null && firstProj.Status == ((int)(ProjectStatus.CheckedOut)) &&
                (Xm8State.IsAvailable(AvailableEnum.AdminBreakProjectCheckOutStatus) ? true : isCheckedOutByUser);
            this.Is360Valuation = false;
            this.OpenCommand.IsEnabled = oneProj && !selectionHasPortalProjects;
            this.EditCommandShouldBeEnabled = oneProj && !selectionHasPortalProjects;
            this.EditCommand.IsEnabled = this.EditCommandShouldBeEnabled;
            this.DuplicateCommand.IsEnabled = oneProj && !selectionHasPortalProjects && !isFromAdvancedQueue;
            if (this._duplicateMenuItem != null)
                this._duplicateMenuItem.IsEnabled = this.DuplicateCommand.IsEnabled;
            this.PrintProjectCommand.IsEnabled = oneProj && !selectionHasPortalProjects;
            this.PrintBlankWorkOrderCommand.IsEnabled = oneProj && !selectionHasPortalProjects;
            this.PrintNotesCommand.IsEnabled = oneProj && !selectionHasPortalProjects;

            // The print menu stays enabled if any one of its three print commands is.
            if (this._printMenu != null)
                _printMenu.IsEnabled = (this.PrintProjectCommand.IsEnabled || this.PrintBlankWorkOrderCommand.IsEnabled || this.PrintNotesCommand.IsEnabled);

            this.MergeProjectsCommand.IsEnabled = someProj && !selectionHasPortalProjects;
            if (this._mergeProjectsMenuItem != null)
                this._mergeProjectsMenuItem.IsEnabled = this.MergeProjectsCommand.IsEnabled;

            this.ActivityReportCommand.IsEnabled = someProj && !selectionHasPortalProjects;
            if (this._activityReportMenuItem != null)
                this._activityReportMenuItem.IsEnabled = this.ActivityReportCommand.IsEnabled;

            this.DataTransferCommand.IsEnabled = someProj;
            // This reads the _selectedRows field and allows one to five rows, e.g. six selected
            // rows disable it.
            this.TransferProjToOnlineCommand.IsEnabled = (_selectedRows != null) && (_selectedRows.Count >= 1 && _selectedRows.Count <= 5);
            if (this._sendToOnlineMenuItem != null)
                this._sendToOnlineMenuItem.IsEnabled = this.TransferProjToOnlineCommand.IsEnabled;

            this.ViewCommand.IsEnabled = oneProj && !selectionHasPortalProjects;
            if (this._ViewProjectMenuItem != null)
                this._ViewProjectMenuItem.IsEnabled = this.ViewCommand.IsEnabled;

            this.DeleteCommand.IsEnabled = someProj ;
            if (this._DeleteProjectMenuItem != null)
                this._DeleteProjectMenuItem.IsEnabled = this.DeleteCommand.IsEnabled;

            this.ResetQualityReviewCommand.IsEnabled = this.ResetQualityReviewEnabled && !selectionHasPortalProjects;
            if (this._resetQualityReviewMenuItem != null)
            {
                this._resetQualityReviewMenuItem.IsEnabled = this.ResetQualityReviewCommand.IsEnabled;
                this._resetQualityReviewMenuItem.IsVisible = this.ResetQualityReviewVisible;
            }

            if (this._microsoftMappingMenuItem != null)
                this._microsoftMappingMenuItem.IsEnabled = someProj;

            if (this._deLORMEMappingMenuItem != null)
                this._deLORMEMappingMenuItem.IsEnabled = someProj;


            this.CreateValuationAssignmentCommand.IsEnabled = AllowValuationAssignment;
            if (_createValuationAssignment != null)
                _createValuationAssignment.IsEnabled = this.CreateValuationAssignmentCommand.IsEnabled;

            this.DecryptProjectCommand.IsEnabled = someProj;
            if (this._decryptMenuItem != null)
                this._decryptMenuItem.IsEnabled = this.DecryptProjectCommand.IsEnabled;

            this.EncryptProjectsCommand.IsEnabled =  someProj;
            if (this._encryptMenuItem != null)
                this._encryptMenuItem.IsEnabled =  this.EncryptProjectsCommand.IsEnabled;

            this.RemovePaymentTrackerCommand.IsEnabled = someProj;
            if (this._removePaymentTrackerMenuItem != null)
                this._removePaymentTrackerMenuItem.IsEnabled = this.RemovePaymentTrackerCommand.IsEnabled;

            this.ArchiveProjectsCommand.IsEnabled = someProj;
            if (this._archiveMenuItem != null)
                this._archiveMenuItem.IsEnabled = this.ArchiveProjectsCommand.IsEnabled;

            this.MarkAsOpenedCommand.IsEnabled = someProj && !selectionHasPortalProjects;
            if (this._markAsOpenedMenuItem != null)
                this._markAsOpenedMenuItem.IsEnabled = MarkAsOpenedCommand.IsEnabled;

            this.MarkAsUnopenedCommand.IsEnabled = someProj && !selectionHasPortalProjects;
            if (this._markAsUnopenedMenuItem != null)
                this._markAsUnopenedMenuItem.IsEnabled = MarkAsUnopenedCommand.IsEnabled;

            // Change notices are raised for both visibility properties so that their bindings read
            // them again.
            this.OnChange("MarkAsOpenedVisible");
            this.OnChange("MarkAsUnOpenedVisible");

            // Ensure XA Button doesn't have the option to call "My Documents"
            this.OpenInXACommand.IsEnabled = oneProj && hasAssignment;

            this.BreakCheckedOutStatusCommand.IsEnabled = this.BreakCheckedOutStatusVisible;

            // The menu item's visibility follows the command's enabled state instead of its
            // enabled flag.
            if (this._breakCheckedOutMenuItem != null)
                this._breakCheckedOutMenuItem.IsVisible = this.BreakCheckedOutStatusCommand.IsEnabled;

            // This is enabled when every row is Standard or at least one row is a WorkOrder.
            this.SendToPSACommand.IsEnabled = someProj && (onlyEstimates || onlyEstimatesOrWorkOrders);
           
            if (this._sendToPSAMenuItem != null)
                this._sendToPSAMenuItem.IsEnabled = this.SendToPSACommand.IsEnabled;

            // These replace the true values set earlier: measurement is allowed only when all rows
            // share one profile, e.g. rows from two profiles disable both. The request is later
            // made with the first row's profile.
            this.RoofMeasurementEnabled = projectItemDictionary.Count == 1;
            this.PropertyMeasurementEnabled = projectItemDictionary.Count == 1;
        }

        private bool ClaimManagerAllowed(ProjectSLRow project)
        {
            // This returns false while the list of allowed profiles has not been loaded.
            return (_profilesAllowingClaimManager != null && _profilesAllowingClaimManager.Contains(project.ProfileCode));
        }
        public bool AllowValuationAssignment
        {
            get
            {
                return _allowValuationAssignment;
            }
            set 
            {
                // The change notice is raised on every set, even when the value does not change;
                // the properties below do the same.
                _allowValuationAssignment = value;
                this.OnChange("AllowValuationAssignment");
 
            }
        }
        public bool ResetQualityReviewEnabled
        {
            get
            { 
             return _resetQualityReviewEnabled;
            }
            set
            { 
            _resetQualityReviewEnabled = value;
            this.OnChange("ResetQualityReviewEnabled");
            }
        }

        public bool ResetQualityReviewVisible
        {
            get
            {
                return _resetQualityReviewVisible;
            }
            set
            {
                _resetQualityReviewVisible = value;
                this.OnChange("ResetQualityReviewVisible");

            }
        }

        public bool ActivityReportVisible
        {
            get
            {
                return _activityReportVisible;
            }
            set
            {
                _activityReportVisible = value;
                this.OnChange("ActivityReportVisible");

            }
        }

        public bool BreakCheckedOutStatusVisible
        {
            get
            {
                return _breakCheckedOutStatusVisible;
            }
            set
            {
                _breakCheckedOutStatusVisible = value;
                this.OnChange("BreakCheckedOutStatusVisible");

            }
        }
        public bool Is360Valuation
        {
            get
            {
                return _is360Valuation;
            }
            private set
            {
                _is360Valuation = value;
                this.OnChange("Is360Valuation");
            }
        }

        /// <summary>
        /// Property measurement follows the roof rule, so both are allowed exactly when
        /// IsXactContentsOnline is false.
        /// </summary>
        private bool DeterminePropertyMeasurementAllowed(string providerDisplayString)
        {
            //---go the "roof" measurement route for the time being...
            return DetermineRoofMeasurementAllowed(providerDisplayString);
        }

        private bool DetermineRoofMeasurementAllowed(string providerDisplayString)
        {
            return !Xm8State.IsXactContentsOnline;
        }

        private void DoRoofMeasurementRequest()
        {
            DoMeasurementRequest(false);
        }

        private void DoPropertyMeasurementRequest()
        {
            DoMeasurementRequest(true);
        }

        /// <summary>
        /// property selects which provider list is asked for and is carried through to the dialog
        /// model and the final request.
        /// </summary>
        private void DoMeasurementRequest(bool property)
        {
            ObservableCollection<IPagedSmartListRow> selectedProjects = this.SelectedRows;
            if (selectedProjects == null || selectedProjects.Count == 0)
                return;

            ProjectSLRow firstProject = selectedProjects[0] as ProjectSLRow;
            // A copy of the state for the first row's profile is used, so provider codes and the
            // request follow that profile. A non-empty reason stops with a warning.
            Xm8State.ChangeProfileAsCopyAsync(firstProject.ProfileCode, delegate(Core.Interface.ITables.ICoreState stateCopy, string reason)
            {
                if (!string.IsNullOrEmpty(reason))
                {
                    DisplayWarningMessage(reason);
                    return;
                }

                if (property)
                {
                    stateCopy.GetRoofProviderCodesAsync(true, delegate(List<MsrProviderDoc> roofCodes, MsrProviderDoc defaultProvider)
                    {
                        // An empty provider list shows a warning and no dialog.
                        if (roofCodes.Count < 1)
                        {
                            this.DisplayWarningMessage(RS.PROJ_UI_AERIAL_PROVIDERS_NOT_AVAILABLE);
                            return;
                        }

                        IXm8State profileSpecificState = stateCopy as IXm8State;
                        ShowRoofMeasureNote(property, roofCodes, profileSpecificState);
                    });
                }
                else
                {
                    stateCopy.GetRoofProviderCodesAsync(false, delegate(List<MsrProviderDoc> roofCodes, MsrProviderDoc defaultProvider)
                    {
                        if (roofCodes.Count < 1)
                        {
                            this.DisplayWarningMessage(RS.PROJ_UI_AERIAL_PROVIDERS_NOT_AVAILABLE);
                            return;
                        }

                        IXm8State profileSpecificState = stateCopy as IXm8State;
                        ShowRoofMeasureNote(property, roofCodes, profileSpecificState);
                    });
                }
            });
        }

        /// <summary>
        /// SelectedRows is read again at this point, so the dialog uses the selection as it stands
        /// when the provider list arrives.
        /// </summary>
        private void ShowRoofMeasureNote(bool isProperty, List<MsrProviderDoc> providers, IXm8State profileSpecificState)
        {
            ObservableCollection<IPagedSmartListRow> selectedProjects = this.SelectedRows;
            ProjectSLRow firstProj = null;
            int projCount = (selectedProjects != null) ? selectedProjects.Count : 0;

            if (selectedProjects != null && projCount > 0)
                firstProj = selectedProjects[0] as ProjectSLRow;

            if (firstProj == null)
                return;

            string name = firstProj.Name;
            string profile = firstProj.ProfileCode;
            EstData estData = new EstData(profileSpecificState);
            // The estimate is loaded by name and profile into EstData built on the
            // profile-specific state. On failure, no dialog is shown.
            this.Xm8State.Xm8Tables.Estimate.SelectDocAsync(name, estData, profile, true, delegate(bool result, ProjectDoc doc, string reason)
            {
                if (result)
                {
                    RoofRequestNoteModel model = new RoofRequestNoteModel(profileSpecificState)
                    {
                        Title = RS.ROOF_MEASUREMENT_REQUEST_TITLE,
                        SubHeader = RS.ROOF_MEASUREMENT_REQUEST,
                        NoteLabel = RS.NOTE_INSTRUCTION_FOR_ROOF_MSR_REQ,
                        Providers = providers,
                        IsProperty = isProperty
                    };
                    // The model is told whether more than one project is selected, and this
                    // decides whether a single address is sent later.
                    model.LoadAddressAndContact(projCount > 1, estData);
                    _notePresenter = new RoofRequestNotePresenter(model);
                    // The presenter is kept in _notePresenter so the close handler can detach
                    // itself from it after a confirmed dialog.
                    _notePresenter.WindowClosedEvent += OnNotePresenterClosed;
                    SysAction.RunAction(ShowNoteDialog, _notePresenter);
                }
            });
        }

        private void OnNotePresenterClosed(RoofRequestNoteModel model)
        {
            // A dialog closed without confirmation creates no request.
            if (!model.DialogResult)
                return;
            // With several projects, null is passed instead of the address XML. The contact XML,
            // claim number and the state the model was built with are always passed.
            CreateRoofRequest(model.IsProperty, model.Note, model.SelectedProvider.ProviderCode, model.SelectedProvider.AllowNonAssignment,
                              model.MultiProj ? null : model.AddressXML, model.ContactXML, model.ClaimNumber, model.Xm8State);
            _notePresenter.WindowClosedEvent -= OnNotePresenterClosed;
        }

        private void CreateRoofRequest(bool isProperty, string note, string providerCode, bool allowNonAsgn, string addressDocXML, string contactDocXML, string claimNumber, IXm8State state)
        {
            ObservableCollection<IPagedSmartListRow> selectedProjects = this.SelectedRows;
            ObservableCollection<EstimateSelectionItem> items = new ObservableCollection<EstimateSelectionItem>();
            // One selection item is built from each row selected at this moment, copying
            // assignment name, type, name and profile.
            foreach (ProjectSLRow row in selectedProjects)
            {
                items.Add(new EstimateSelectionItem()
                {
                    AssignmentName = row.AsgnName,
                    ProjectType = (ProjectType)row.ProjectType,
                    Name = row.Name,
                    Profile = row.ProfileCode                    
                });
            }
           
            // Requests are created asynchronously for all items with the chosen provider, and the
            // results come back through FinishedCreatingRoofRequest.
            _roofRequest.CreateRoofMeasurementRequestsAsync(isProperty, state, providerCode, allowNonAsgn, note, addressDocXML, contactDocXML, claimNumber, false, items, FinishedCreatingRoofRequest);
        }

        private void FinishedCreatingRoofRequest(int totalGoodItems, ObservableCollection<string> resultStrings)
        {
            // Nothing is shown when no result strings come back.
            if (resultStrings.Count > 0)
            {
                // Each result string is placed on its own line.
                string result = resultStrings.Aggregate("", (current, s) => current + s + "\n");

                // When any item succeeded, the outbox is refreshed and the count is added, e.g.
                // two good items give ROOF_MEASUREMENT_OUTBOX(2) followed by the outbox hint.
                if (totalGoodItems > 0)
                {
                    if (RefreshXactNet != null)
                        RefreshXactNet();

                    result += "\n" + RS.ROOF_MEASUREMENT_OUTBOX(totalGoodItems) +
                        "\n" + RS.DATA_TRANS_GO_TO_OUTBOX_MSG;
                }
                this.ShowResult(RS.GLOBAL_ROOF_MEASUREMENT_REQUEST, RS.PL_UI_RESULT + ":", result);
            }
        }
    }
}
