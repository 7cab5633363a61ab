/*
 * Builds the project smart list's context menu and filter drop-down, applies project filters to
 * the estimate table, and handles dragging projects out and dropping files in. A filter choice
 * flows from the drop-down or the filter dialog through ChooseProjectFilter to SetFilter, which
 * remembers it separately for remote and local mode, and then to ApplyFilter, which sets
 * Xm8State.Xm8Tables.Estimate.FilterDoc and refreshes the list. Dragging out builds a payload of
 * project and profile codes and exports each project to a transfer file in a temporary folder,
 * switching the active profile for each row and restoring it afterwards. Dropping in accepts
 * either a plain list of file paths or virtual files; virtual files are written to the temporary
 * folder, handed to DropDraggedFile and then deleted.
 */
using XfrStatus = Ixrerio.Busi.DataTransfer.XfrStatus;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.MP;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Win32;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.MP.Global;
using Core.Interface.ITables;

namespace Ixrerio.MP.Global.ViewModel
{
    public partial class ProjectSmartListViewModel : INotifyPropertyChanged, IDataSelectionProvider
    {
        #region Find Code

        #region Populate project context menu items
        /// <summary>
        /// Rebuilds ProjectContextMenuItems from scratch on each call, so repeated calls do not
        /// duplicate items, and the menu fields keep references to the items created here. Flags
        /// such as ActivityReportVisible, EncryptDecryptVisible, ShowStreets, ShowAtlas and ShowPSA
        /// are read once at build time, so a later change to them only takes effect on the next
        /// rebuild.
        /// </summary>
        private void PopulateProjectContextMenuItems()
        { 
            //Clear the context menu controller
            ProjectContextMenuItems.Clear();

            // 
            // Duplicate Controller
            // 
            if (!Xm8State.IsAvailable(AvailableEnum.MenuProjDuplicate))
            {
                _duplicateMenuItem = new ContextMenuController("Duplicate...", RS.IXRERIO_DUPLICATE, OnDuplicate);
                ProjectContextMenuItems.Add(_duplicateMenuItem);
            }

            // 
            // View Options Controller
            // 
            _openInLordeVex = new ContextMenuController("Open In LordeVex", "Open In LordeVex", OnOpenInXA);

            //
            // Print Project Controller
            //
            _printMenu = new ContextMenuController("Print", RS.PRINT, (string)null);
            // The parent Print item was built with a null string handler, cast to pick that
            // constructor overload, and it holds the three children added below.
            ContextMenuController printProjectMenuItem = new ContextMenuController("Print Project....", RS.PRINT_PROJECT, PrintProject);
            _printMenu.AddMenuItem(printProjectMenuItem);

            ContextMenuController printBlankWorkOrderMenuItem = new ContextMenuController("Print Blank Work Order...", RS.PRINT_BLANK_WO, PrintBlankWorkOrder);
            _printMenu.AddMenuItem(printBlankWorkOrderMenuItem);

            ContextMenuController printNotesMenuItem = new ContextMenuController("Print Notes", RS.PRINT_NOTES, PrintNotes);
            _printMenu.AddMenuItem(printNotesMenuItem);

            ProjectContextMenuItems.Add(_printMenu);

            // 
            // Other Controller
            // 

            // Merge Projects
            _mergeProjectsMenuItem = new ContextMenuController("Merge Projects...", RS.MERGE_PROJECT, MergeProjects);
            ProjectContextMenuItems.Add(_mergeProjectsMenuItem);

            // Activity Report
            _activityReportMenuItem = new ContextMenuController("Activity Report...", RS.ACTIVITY_REPORT, ShowActivityReport) { IsVisible = ActivityReportVisible };
            ProjectContextMenuItems.Add(_activityReportMenuItem);

            //  Add Separator line
            ProjectContextMenuItems.Add(new ContextMenuController("Separator1",
                                                        string.Empty,
                                                        true, true, true));

            _sendToOnlineMenuItem = new ContextMenuController("Send To Online", RS.SEND, TransferToOnline);
            ProjectContextMenuItems.Add(_sendToOnlineMenuItem);

            _ViewProjectMenuItem = new ContextMenuController("View...", RS.OPTION_VIEW, OnView);
            ProjectContextMenuItems.Add(_ViewProjectMenuItem);

            _DeleteProjectMenuItem = new ContextMenuController("Delete", RS.GLOBAL_DELETE, OnDelete);
            ProjectContextMenuItems.Add(_DeleteProjectMenuItem);

            _resetQualityReviewMenuItem = new ContextMenuController("Reset Quality Review", RS.RESET_QR, ResetQRProject);
            ProjectContextMenuItems.Add(_resetQualityReviewMenuItem);

            _roofMeasurementsMenuItemOptions = new ContextMenuController("Request Roof Measurements", RS.EW2_REQ_ROOF_MEASUREMENTS, DoRoofMeasurementRequest);
            ProjectContextMenuItems.Add(_roofMeasurementsMenuItemOptions);

            _propertyMeasurementsMenuItemOptions = new ContextMenuController("Request Property Data", RS.EW2_REQ_PROPERTY_MEASUREMENTS, DoPropertyMeasurementRequest);

            ProjectContextMenuItems.Add(_propertyMeasurementsMenuItemOptions);

            _createValuationAssignment = new ContextMenuController("createValuationAssignment", RS.CREATE_VALUATION_ASGN, CreateValuationAsgn);
            ProjectContextMenuItems.Add(_createValuationAssignment);

            _markAsOpenedMenuItem = new ContextMenuController("Mark as Opened...", RS.MARK_AS_OPENED, MarkProjectAsOpened);
            ProjectContextMenuItems.Add(_markAsOpenedMenuItem);

            _markAsUnopenedMenuItem = new ContextMenuController("Mark as Unopened...", RS.MARK_AS_UNOPENED, MarkProjectAsUnopened);
            ProjectContextMenuItems.Add(_markAsUnopenedMenuItem);

            _breakCheckedOutMenuItem = new ContextMenuController("Break Checked Out Status...", RS.BREAK_CHECKED_OUT_STATUS, BreakCheckedOutStatus);
            ProjectContextMenuItems.Add(_breakCheckedOutMenuItem);

            // Add Separator line
            ProjectContextMenuItems.Add(new ContextMenuController("Separator2",
                                                                  string.Empty,
                                                                  true, true, true));

            // The send item and the two mapping items are always created, so their fields are
            // always set, but each is added to the menu only when its Show flag is true at build
            // time.
            _sendToPSAMenuItem = new ContextMenuController("Send to PSA Restoration Contractor", RS.SEND_TO_PSA, SendToPsa);

            _deLORMEMappingMenuItem = new ContextMenuController("Property Address Mapping - DeLORME", RS.ATLAS_USA_DELORME, OpenAtlasUSADialog);
            _microsoftMappingMenuItem = new ContextMenuController("Property Address Mapping - Microsoft", RS.STREET_MSFT, OpenStreetDialog);

            if (ShowStreets)
            {
                ProjectContextMenuItems.Add(_microsoftMappingMenuItem);
            }
            if (ShowAtlas)
            {
                ProjectContextMenuItems.Add(_deLORMEMappingMenuItem);
            }
            if (ShowPSA)
            {
                ProjectContextMenuItems.Add(_sendToPSAMenuItem);
            }

            // Decrypt context menu item
            _decryptMenuItem = new ContextMenuController("Decrypt Estimate...", RS.DECRYPT_ESTIMATE_MENU, DecryptProject);
            ProjectContextMenuItems.Add(_decryptMenuItem);
            // Visibility is set after the item is added, while the encrypt item below gets the
            // same flag through an initializer, so both items follow EncryptDecryptVisible
            // together.
            _decryptMenuItem.IsVisible = EncryptDecryptVisible;

            // Encrypt Context Menu item
            _encryptMenuItem = new ContextMenuController("Encrypt...", RS.ENCRYPT_MENU, EncryptProjects) { IsVisible = EncryptDecryptVisible };
            ProjectContextMenuItems.Add(_encryptMenuItem);

            // Remove Payment Tracker GDC Item
            _removePaymentTrackerMenuItem = new ContextMenuController("Remove Payment Tracker", RS.REMOVE_PAYMENT_TRACKER, KillPT) { IsVisible = RemovePaymentTrackerVisible };
            ProjectContextMenuItems.Add(_removePaymentTrackerMenuItem);

            // Archive Context Menu item
            _archiveMenuItem = new ContextMenuController("Archive", RS.ARCHIVE, ArchiveProjects) { IsVisible = ArchiveEstimateVisible };
            ProjectContextMenuItems.Add(_archiveMenuItem);

            // Add Separator line
            ProjectContextMenuItems.Add(new ContextMenuController("Separator3",
                                                        string.Empty,
                                                        true, true, true));

            // 
            // Print / Preview / Excel Controller
            // 
            ContextMenuController sendListToMain = new ContextMenuController("_SendListTo", RS.SEND_LIST_TO, (string)null);
            // Printer, Print Preview and Excel sit under a parent item that has a null handler,
            // built the same way as the Print submenu.
            ContextMenuController printerMenuItem = new ContextMenuController("Printer", RS.PRINTER, OnPrintSmartList);
            sendListToMain.AddMenuItem(printerMenuItem);
            ContextMenuController printPreviewMenuItem = new ContextMenuController("Print Preview", RS.GANTT_PRINT_PREVIEW_WINDOW, OnPrintSmartListPreview);
            sendListToMain.AddMenuItem(printPreviewMenuItem);
            ContextMenuController excelMenuItem = new ContextMenuController("Excel", RS.EXCEL, OnSmartListToExcel);
            sendListToMain.AddMenuItem(excelMenuItem);
            ProjectContextMenuItems.Add(sendListToMain);

            // 
            // Refresh Grid Controller
            // 
            ProjectContextMenuItems.Add( new ContextMenuController("Refresh", RS.REFRESH, RefreshLocalList));

        }
        #endregion


        /// <summary>
        /// Setup the caches for some features in the context menu.
        /// </summary>
        private void SetupCaches()
        {
            // All three requests report back through callbacks, so the lists are filled when those
            // callbacks run, not necessarily by the time this method returns. A null result leaves
            // a list as it was. The claim-manager list is replaced by a fresh copy of the result.
            Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.ClaimManager, delegate(List<string> profiles)
            {
                if (profiles != null)
                {
                    _profilesAllowingClaimManager = new List<string>(profiles);
                }
            });

            // Unlike the claim-manager cache, this callback and the next one append with AddRange.
            // The lists must therefore already exist, and a repeated call to SetupCaches adds the
            // same profiles again.
            Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.Contacts_EagleViewSendOrder, delegate(List<string> profiles)
            {
                if (profiles != null)
                {
                    _profilesAllowingEagleView.AddRange(profiles);
                }
            });

            Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.Contacts_JxValuationHotLinks, delegate(List<string> profiles)
            {
                if (profiles != null)
                {
                    _profilesAllowingGeoCodePictometry.AddRange(profiles);
                }
            });
        }
        #endregion

        #region Project Filter Codes
        #region PopulateProjectFilterCodes
        /// <summary>
        /// Populate the filter "drop-downs" for the Project Smartlist and reselect the user's last-used item.
        /// </summary>
        private void PopulateProjectFilterCodes()
        {
            // The drop-down is rebuilt inside the callback, once the saved filter codes arrive, in
            // a fixed order: Show All, Show None, current user, the agency entry when AgencyFilter
            // is available, the not-applied entry for desktop companies, one entry per saved code,
            // and last the entry that opens the filter smart list. Every entry except the last
            // passes its own text to ChooseProjectFilter.
            GetProjectFilterItemsAsync(delegate(List<UserDataSelectionItem> items)
            {
                string SHOW_ALL_TEXT = RS.SHOW_ALL_TEXT;
                string SHOW_NONE_TEXT = RS.SHOW_NONE_TEXT;
                string NOT_APPLIED = RS.FILTER_NOT_APPLIED_TEXT;
                string SHOW_CURRENT_USER_TEXT = RS.SHOW_CURRENT_USER_TEXT;
                string SHOW_FEMA_FLOOD_TEXT = RS.SHOW_FEMA_FLOOD_TEXT;

                FilterCodes.Clear();
                // 
                // Show All
                // 
                FilterCodes.Add(new ContextMenuController(SHOW_ALL_TEXT, SHOW_ALL_TEXT, ChooseProjectFilter,
                                                          SHOW_ALL_TEXT));
                // 
                // Show None
                // 
                FilterCodes.Add(new ContextMenuController(SHOW_NONE_TEXT, SHOW_NONE_TEXT, ChooseProjectFilter,
                                                          SHOW_NONE_TEXT));

                // 
                // Show Current User
                // 

                FilterCodes.Add(new ContextMenuController(SHOW_CURRENT_USER_TEXT, SHOW_CURRENT_USER_TEXT, ChooseProjectFilter, SHOW_CURRENT_USER_TEXT));

                // 
                // Show Fema and Flood
                // 
                if (Xm8State.IsAvailable(AvailableEnum.AgencyFilter))
                {
                    FilterCodes.Add(new ContextMenuController(SHOW_FEMA_FLOOD_TEXT, SHOW_FEMA_FLOOD_TEXT, ChooseProjectFilter,
                                                              SHOW_FEMA_FLOOD_TEXT));
                }

                //
                // Filter Not Applied (Only appear on desktop)
                //
                if (Xm8State.CompanyType == CompanyTypeEnum.Desktop)
                {
                    FilterCodes.Add(new ContextMenuController(NOT_APPLIED, NOT_APPLIED, ChooseProjectFilter, NOT_APPLIED));
                }

                //
                // Add item for every filter code (predefined filters)
                //

                if (items != null)
                {
                    foreach (UserDataSelectionItem filterCode in items)
                    {
                        // Null entries are skipped. Each saved code serves as both the header and
                        // the parameter, so ApplyFilter later looks up the saved filter by that
                        // same text.
                        if (filterCode == null) continue;

                        string code = filterCode.Code;
                        FilterCodes.Add(new ContextMenuController(code, code, ChooseProjectFilter, code));
                    }
                }


                //
                // Create the Standard Smartlist (last) filter code
                //
                string SL_FILTER = RS.GLOBAL_SMART_LIST;
                // This last entry has no parameter and calls OnOpenProjectFilterSmartList instead
                // of choosing a filter.
                FilterCodes.Add(new ContextMenuController(SL_FILTER, SL_FILTER, OnOpenProjectFilterSmartList));


                // 
                // Lastly, refresh the grid using the user's last selected filter into
                //

                bool isSelectable = FilterCodes != null && FilterCodes.FirstOrDefault(it => it != null && it.Name == SelectedFilterCode) != null;

                //
                // If the item isn't selectable, select first project filter item
                //
                if (!isSelectable) SysAction.RunAction(SetFilterOnUIThread, () =>
                {
                    // Index 0 is always Show All, because it is the first item added after Clear.
                    // A remembered code that is no longer in the list, such as a deleted saved
                    // filter, therefore falls back to Show All, which also updates
                    // SelectedFilterCode and the last-used setting. When the remembered code is
                    // found, nothing is applied here.
                    ChooseProjectFilter(FilterCodes != null && FilterCodes.Count > 0 ? FilterCodes[0].Name : null);
                });
            });
        }
        #endregion

        #region GetProjectFilterItemsAsync
        /// <summary>
        /// Get a list of ProjectFilter items asynchronously.
        /// </summary>
        private void GetProjectFilterItemsAsync(Action<List<UserDataSelectionItem>> onGetFilterItemsComplete)
        {
            // Only the ProjectFilter kind of user data is requested, for the current user code.
            // PopulateProjectFilterCodes treats a null list as having no saved codes.
            var userCodes = new List<UserDataType> { UserDataType.ProjectFilter };
            Xm8State.CoreTables.UserData.GetSelectionItemsAsync(Xm8State.UserCode, userCodes, onGetFilterItemsComplete);
        }
        #endregion

        #region ApplyViewRestrictions
        /// <summary>
        /// Restricts the list to the current user's projects when the user may not view all projects.
        /// </summary>
        private void ApplyViewRestrictions()
        {
            // Overwrites whatever FilterDoc the estimate table holds, so ApplyFilter calls this
            // right after clearing the filter instead of combining it with another filter. The
            // user list holds the current user code and an empty code.
            if (!Xm8State.IsAvailable(AvailableEnum.ViewAllProjects))
            {
                ProjFilterDoc restrictedFilter = new ProjFilterDoc();
                restrictedFilter.RestrictForRemote(Xm8State.UserCode);
                restrictedFilter.SetUsers(new string[] { Xm8State.UserCode, string.Empty });
                Xm8State.Xm8Tables.Estimate.FilterDoc = restrictedFilter;
            }
        }
        #endregion

        #region Refresh and clean up
        private void RefreshProjectSLEvent(RefreshPagedDataEventArgs.RefreshReason reason, List<IPagedSmartListRow> relevantRowData)
        {
            // The relevant rows are ignored, and the whole local list is refreshed with the given
            // reason.
            RefreshLocalList(reason);
        }

        public void CleanUp()
        {
            RoofingMeasurementCommand.CleanUp();
            PropertyMeasurementCommand.CleanUp();
            // Removes the handler from the JalterelMessage singleton. Without this, the singleton
            // keeps a reference to this view model and its refresh events keep reaching it after
            // clean-up.
            JalterelMessage.Instance().RefreshProjectSLEvent -= RefreshProjectSLEvent;
        }

        public void OnOptions()
        {
        }
        #endregion

        #region Project filter selection
        /// <summary>
        /// Opens the smart list of project filters.
        /// </summary>
        public void OnOpenProjectFilterSmartList()
        {
            // A new model is created and subscribed on each call. The subscription is removed and
            // the field cleared in projFilterSlModel_ProjFilterSLClosed. The handler is copied to
            // a local first so that the null check and the call use the same delegate. With no
            // listener on OpenProjectFilterSL, nothing is shown.
            _projFilterSlModel = new ProjFilterSLModel(Xm8State);
            _projFilterSlModel.ProjFilterSLClosed += projFilterSlModel_ProjFilterSLClosed;
            ProjFilterSLPresenter presenter = new ProjFilterSLPresenter(_projFilterSlModel);

            var handler = OpenProjectFilterSL;
            if (handler != null) handler(presenter);
        }

        public void ChooseProjectFilter(object selectedFilter)
        {
            // A non-string argument becomes null through the as casts, and both SelectedFilterCode
            // and the applied filter then follow that null.
            SelectedFilterCode = selectedFilter as string;
            SetFilter(selectedFilter as string);
        }

        private void projFilterSlModel_ProjFilterSLClosed(Result result, string selectedFilterCode)
        {
            // Unsubscribing and clearing the field release this model before anything else runs.
            // Only an OK result applies the chosen code, but the drop-down is rebuilt either way
            // so it matches the saved filters as they now are.
            _projFilterSlModel.ProjFilterSLClosed -= projFilterSlModel_ProjFilterSLClosed;
            _projFilterSlModel = null;

            if (result == Result.OK)
            {
                ChooseProjectFilter(selectedFilterCode);
            }

            PopulateProjectFilterCodes();
        }

        /// <summary>
        /// Remembers the chosen filter as the user's last used one and applies it.
        /// </summary>
        private void SetFilter(string addedStr)
        {
            // The not-applied entry is applied but never remembered, so the last-used setting
            // keeps the previous choice. Remote and local modes keep separate last-used filters,
            // selected by _isRemote.
            if (addedStr != RS.FILTER_NOT_APPLIED_TEXT)
            {
                if (_isRemote)
                {
                    Xm8State.UserLastUsed.RemoteProjectFilter = addedStr;
                }
                else
                {
                    Xm8State.UserLastUsed.ProjectFilter = addedStr;
                }
            }

            ApplyFilter(addedStr);
        }

        /// <summary>
        /// Sets the filter document of the estimate table for the given filter code and refreshes the list.
        /// </summary>
        private void ApplyFilter(string filterCode)
        {
            // Built-in codes are matched first, and each one sets a new ProjFilterDoc straight
            // away. Any other text, including the not-applied entry and null, is treated as the
            // name of a saved filter and looked up through a callback. Every path ends in a
            // refresh with reason FilterChanged.
            IEstimate estimate = Xm8State.Xm8Tables.Estimate;

            if (string.Compare(filterCode, RS.SHOW_ALL_TEXT) == 0 || string.Compare(filterCode, RS.SHOW_NO_FILTER) == 0)
            {
                estimate.FilterDoc = null;
                // Because the filter is cleared and view restrictions are then applied, Show All
                // and the no-filter code still give users without ViewAllProjects the restricted
                // filter built in ApplyViewRestrictions.
                ApplyViewRestrictions();
                RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.FilterChanged);
                return;
            }

            if (filterCode == RS.SHOW_CURRENT_USER_TEXT)
            {
                // The current-user filter uses only RestrictForRemote with the user code, without
                // the SetUsers call that ApplyViewRestrictions adds.
                ProjFilterDoc currentUserFilter = new ProjFilterDoc();
                currentUserFilter.RestrictForRemote(Xm8State.UserCode);
                estimate.FilterDoc = currentUserFilter;
                RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.FilterChanged);
                return;
            }

            if (filterCode == RS.SHOW_NONE_TEXT)
            {
                ProjFilterDoc noneFilter = new ProjFilterDoc();
                noneFilter.ShowNone();
                estimate.FilterDoc = noneFilter;
                RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.FilterChanged);
                return;
            }

            if (filterCode == RS.SHOW_FEMA_FLOOD_TEXT)
            {
                ProjFilterDoc femaFilter = new ProjFilterDoc();
                femaFilter.SetFema();
                estimate.FilterDoc = femaFilter;
                RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.FilterChanged);
                return;
            }

            //
            // User defined filter
            //
            Xm8State.CoreTables.UserData.GetAsync(Xm8State.UserCode, UserDataType.ProjectFilter, filterCode, delegate(UserDataObject userDataObj)
            {
                // When the lookup fails, FilterDoc is left unchanged and the list is still
                // refreshed. The previous filter then stays in effect, while SelectedFilterCode
                // and the last-used setting already name the requested code.
                if (userDataObj.Result)
                {
                    ProjFilterDoc userFilter = new ProjFilterDoc();
                    userFilter.Load(userDataObj.Doc, true);
                    estimate.FilterDoc = userFilter;
                    RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.FilterChanged);
                    return;
                }

                RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.FilterChanged);
            });
        }

        /// <summary>
        /// Restores the user's last used filter, falling back to a default one.
        /// </summary>
        private void RetrieveFilter()
        {
            // When nothing was saved, the default is the current-user filter on a workstation,
            // otherwise Show None for remote and Show All for local. A saved code that is neither
            // one of these three nor a header in FilterCodes falls back to the same remote or
            // local default. It is checked against FilterCodes as it stands, so with an empty list
            // every saved filter code falls back. For example, in local mode a saved code "Storm"
            // that is missing from the list gives Show All. The result is applied but not written
            // back as last used.
            string lastFilterUsed = _isRemote ? Xm8State.UserLastUsed.RemoteProjectFilter : Xm8State.UserLastUsed.ProjectFilter;

            string showAllText = RS.SHOW_ALL_TEXT;
            string showNoneText = RS.SHOW_NONE_TEXT;
            string showCurrentUserText = RS.SHOW_CURRENT_USER_TEXT;

            if (string.IsNullOrEmpty(lastFilterUsed))
            {
                if (ApplicationData.IsWorkStation)
                {
                    lastFilterUsed = showCurrentUserText;
                }
                else
                {
                    lastFilterUsed = _isRemote ? showNoneText : showAllText;
                }
            }
            else if (lastFilterUsed != showAllText && lastFilterUsed != showNoneText && lastFilterUsed != showCurrentUserText
                     && FilterCodes.Count(controller => controller.Header == lastFilterUsed) <= 0)
            {
                lastFilterUsed = _isRemote ? showNoneText : showAllText;
            }

            SelectedFilterCode = lastFilterUsed;
            ApplyFilter(lastFilterUsed);
        }
        #endregion
        #endregion

        #region OpenProject(s)
        #region OnOpen methods

        /// <summary>
        /// Opens a project in the primary dock tab
        /// </summary>
        public void OnOpen()
        {
            OpenProject(SelectedRows, false);
        }

        /// <summary>
        /// All three overloads pass SelectedRows to OpenProject, and only this one lets the caller
        /// ask for a modal open.
        /// </summary>
        public void OnOpen(bool openModal)
        {
            OpenProject(SelectedRows, openModal);
        }

        public void OnOpen(object row)
        {
            OpenProject(SelectedRows, false);
        }

        #endregion
        #endregion

        #region Drag-n-drop

        #region Import Files

        /// <summary>
        /// Two drop sources are handled. A FileDrop array of paths goes straight to
        /// DropDraggedFile. Otherwise the data is read as virtual files, whose names come from the
        /// FileGroupDescriptor format and whose bytes come from the FileContents format.
        /// </summary>
        protected virtual void DoDropFiles(DoDropFilesEventArgs dropFilesEventArgs)
        {
            DataObject obj = dropFilesEventArgs.Data;

            Array fileInfo = (Array)obj.GetData(DataFormats.FileDrop);

            if (fileInfo != null)
            {
                // 
                // explorer files
                // 
                var columns = DropDraggedFile;
                if (columns != null) columns(fileInfo);
            }
            else
            {
                // 
                // Outlook files
                // 
                List<string> files = new List<string>();

                var outlookFilesNames = GetOutlookFiles(obj);

                var numFiles = outlookFilesNames.Count();

                if (numFiles > 0)
                {
                    OutlookDataObject dataObject = new OutlookDataObject(obj);
                    for (int index = 0; index < numFiles; index++)
                    {
                        // The name at position index and the FileContents stream at the same index
                        // describe the same file.
                        MemoryStream outlookStream = dataObject.GetData("FileContents", index);
                        byte[] fileBytes = outlookStream.ToArray();

                        // Create Temp Folder
                        string tempFolder = Paths.TempPath;
                        if (!Directory.Exists(tempFolder)) Directory.CreateDirectory(tempFolder);

                        // Create File and add to the list
                        string newFile = GetTempAttachmentPath(tempFolder, outlookFilesNames[index]);
                        // Names that GetTempAttachmentPath rejects are skipped, so the array
                        // handed to DropDraggedFile can be shorter than the name list. An existing
                        // file with the same name is replaced.
                        if (newFile == null) continue;

                        // if the file exists will try to delete it
                        if (File.Exists(newFile)) File.Delete(newFile);
                        File.WriteAllBytes(newFile, fileBytes);
                        files.Add(newFile);
                    }

                    // Import the files
                    var columns = DropDraggedFile;
                    if (columns != null) columns(files.ToArray());
                    // The temporary copies are deleted right after DropDraggedFile returns, so a
                    // handler must finish reading them, or copy them, before it returns. Each path
                    // is rebuilt through the same helper, so only files inside the temp folder are
                    // deleted, and empty names are skipped.
                    foreach (string outlookFile in outlookFilesNames)
                    {
                        if (outlookFile.Length > 0)
                        {
                            string tempFile = GetTempAttachmentPath(Paths.TempPath, outlookFile);
                            if (tempFile != null && File.Exists(tempFile)) File.Delete(tempFile);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reduces the name to its last path segment and returns the full path inside the temp
        /// folder, or null when the result is not strictly inside that folder. A trailing separator
        /// is added first so the prefix test cannot match a sibling folder whose name starts the
        /// same way. Example: folder C:\Temp with name a\b.msg gives C:\Temp\b.msg. The name ..
        /// resolves to C:\, which is shorter than the folder, so it gives null. An empty name
        /// resolves to the folder itself and also gives null.
        /// </summary>
        private static string GetTempAttachmentPath(string tempFolder, string name)
        {
            string folder = Path.GetFullPath(tempFolder);
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString())) folder += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(folder, Path.GetFileName(name)));
            return fullPath.Length > folder.Length && fullPath.StartsWith(folder, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        /// <summary>
        /// Returns an empty array when the descriptor format is missing or the count is zero. The
        /// count is taken from the first decoded character of the block. Each name ends at its
        /// first zero byte, its 260-byte limit or the end of the stream, whichever comes first.
        /// </summary>
        private string[] GetOutlookFiles(DataObject obj)
        {
            string[] names = new string[0];
            Stream _outlookFilesStream = (Stream)obj.GetData("FileGroupDescriptor");//Get the Outlook file Group Descriptor
            if (_outlookFilesStream != null)
            {
                long _longLength = _outlookFilesStream.Length;
                byte[] _bytes = new byte[_longLength];
                _outlookFilesStream.Read(_bytes, 0, (int)_longLength);

                string _completeChain = Encoding.UTF8.GetString(_bytes);
                StringBuilder _currentChain = new StringBuilder("");
                int _longNumFiles = Convert.ToInt16(_completeChain[0]);//get the number of files
                if (_longNumFiles > 0)
                {
                    for (int f = 0; f < _longNumFiles; f++)
                    {
                        // Each descriptor is 332 bytes after the 4-byte count, and its name field
                        // starts 72 bytes in and holds up to 260 bytes ending with a zero. A '|' is
                        // appended after each name so that the names can be split afterwards.
                        int start = 4 + f * 332 + 72;
                        int end = start;
                        while (end < start + 260 && end < _longLength && _bytes[end] != 0x00) end++;
                        _currentChain.Append(Encoding.UTF8.GetString(_bytes, start, end - start)).Append('|');
                    }
                    //Remove the last separator
                    _currentChain.Remove(_currentChain.Length - 1, 1);
                    //convert every name of files to string and store it
                    names = _currentChain.ToString().Split('|');
                }
                _outlookFilesStream.Close();
            }
            return names;
        }

        #endregion
        #region Setting Drag Payload & Enforing Acceptable Drop criterias

        /// <summary>
        /// Builds the drag payload from the selected rows and reports the outcome through the
        /// callback. It reports false for an empty selection or when any selected project is locked
        /// for modification, and true otherwise. Rows are processed in selection order, so a locked
        /// row stops the loop after earlier rows have already been exported, and Payload is not
        /// changed on that path.
        /// </summary>
        public void SetPayload(SetPayloadEventArgs setPayloadEventArgs)
        {
            Action<bool> setPayloadCallback = setPayloadEventArgs.Callback;

            List<string> dataFilesList = new List<string>();

            if (SelectedRows != null && SelectedRows.Count > 0)
            {
                _dragContainer = new List<ProjectsDragContainer>(SelectedRows.Count);

                // Each export switches the active profile to the row's profile. The original
                // profile is saved here and restored in finally, whether the loop completes,
                // returns early because of a lock, or throws.
                string originalProfileCode = Xm8State.ProfileCode;

                try
                {

                    foreach (ProjectSLRow projectSLRow in SelectedRows)
                    {
                        string profileCode = projectSLRow.ProfileCode;
                        string projCode = projectSLRow.Name;

                        if (Xm8State.Xm8Tables.Estimate.IsLocked(profileCode, projCode, LockTypeEnum.Modify) == true)
                        {
                            DisplayWarningMessage(RS.PROJECT_DRAG_DROP_WARNING);
                            setPayloadCallback.RunAction(false);
                            return;
                        }
                        _dragContainer.Add(new ProjectsDragContainer(projCode, profileCode));

                        // Create the transfer file
                        TransferSingleFile(projCode, profileCode, ref dataFilesList);
                    }
                }
                finally
                {
                    ProfileUtils.SwitchProfile(originalProfileCode, Xm8State);
                }

                // DataFiles is replaced only when at least one transfer file was made; otherwise
                // it keeps its previous value, which IfDropIsPossible and IsDropAllowed test.
                if (dataFilesList.Count != 0)
                    DataFiles = dataFilesList;

            }
            else
            {
                setPayloadCallback.RunAction(false);
                return;
            }

            Payload = _dragContainer;

            setPayloadCallback.RunAction(true);

        }

        /// <summary>
        /// Exports one project to a transfer file under Paths.TempPath in an Xfer folder and adds
        /// its path to allFiles on success. The profile switch is left in place for the caller to
        /// undo. Nothing is added when MobileTransfer is unavailable in that profile, when the
        /// record or document cannot be read, when the record has a non-empty XnID while
        /// TransferToXactnet is available, or when the transfer does not report success.
        /// </summary>
        private void TransferSingleFile(string projCode, string profileCode, ref List<string> allFiles)
        {

            ProfileUtils.SwitchProfile(profileCode, Xm8State);

            if (Xm8State.IsAvailable(AvailableEnum.MobileTransfer) == false)
                return;

            string path = Path.Combine(Paths.TempPath, "Xfer");
            if (Directory.Exists(path) == false)
                Directory.CreateDirectory(path);

            ConflictActions ca = new ConflictActions();
            // Source and target state are both Xm8State, and the action and output folder are set
            // on the next lines.
            XfrData xd = new XfrData(XfrDataType.Project, Xm8State, Xm8State, null, ca, null, null);
            xd.Action = XfrAction.Export;
            xd.Path = path;
            xd.Items = new XfrItems();

            XfrItem projitem = new XfrItem(XfrDataType.Project, profileCode, projCode, null);

            EstData pdoc = new EstData(xd.SourceXm8State);

            try
            {
                IEstimate et = xd.SourceObjTbl as IEstimate;
                EstimateRecord pri;
                if (et != null && et.Get(profileCode, projCode, out pri) == true && pri != null)
                {
                    if (pri.XnID.Length != 0 && Xm8State.IsAvailable(AvailableEnum.TransferToXactnet) == true)
                        return; // only export own projects
                    string filename;
                    if (et.SelectDoc(pri.Profile, pri.Name, pdoc, true, out filename) == false)
                        return;
                    // The item code comes from the loaded document's ProjCode instead of the row's
                    // code, and the description comes from the record.
                    projitem.Code = pdoc.Info.ProjCode;
                    projitem.Desc = pri.Description;
                    projitem.Doc = pdoc;
                    xd.Items.Add(projitem);

                    XfrEngine xe = new XfrEngine(xd.SourceXm8State, xd.TargetXm8State, ca);
                    if (xe.DoTransfer(xd) == XfrStatus.Success)
                    {
                        string file = projitem.GetFullXferFilename();
                        allFiles.Add(file);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so one failing project adds no file but
                // does not stop the other rows from being exported.
                Log.LogException(ex);
            }
        }


        protected void IfDropIsPossible(IfDropIsPossibleEventArgs args)
        {
            // A drop is refused when this list started the drag, and is otherwise allowed only
            // once DataFiles is non-null.
            bool isDropPossible = !args.DragStartedByMyself && DataFiles != null;

            Action<bool> callback = args.Callback;
            if (callback != null)callback(isDropPossible);
        }

        #endregion
        #region DragnDrop Execution

        /// <summary>
        /// With a payload, only a List&lt;ScopeDragContainer&gt; is accepted, and only while
        /// IsDroppingPossible is true, which DraggingOverRow sets. With no payload, the answer
        /// depends only on whether DataFiles is set.
        /// </summary>
        protected bool IsDropAllowed(object payload)
        {
            if (payload != null)
            {
                return payload as List<ScopeDragContainer> != null && IsDroppingPossible;
            }
            else
            {
                return !(DataFiles == null);
            }
        }

        protected void DoDrop()
        {
            // Each dragged scope becomes a ScopeImportOptions marked as a new project, carrying
            // the scope's project code as the scope name, along with its profile code and user.
            List<ScopeDragContainer> allScopes = Payload as List<ScopeDragContainer>;

            if (allScopes != null)
            {
                List<ScopeImportOptions> scopesToImport = new List<ScopeImportOptions>();
                foreach (ScopeDragContainer scope in allScopes)
                {
                    ScopeImportOptions scopeImportOptions = new ScopeImportOptions();
                    scopeImportOptions.NewProject = true;
                    scopeImportOptions.ScopeName = scope.ProjectCode;
                    scopeImportOptions.ScopeProfileCode = scope.ProfileCode;
                    scopeImportOptions.User = scope.User;
                    scopesToImport.Add(scopeImportOptions);
                }
            }
        }

        public void DraggingOverRow(DragOverRowEventArgs row)
        {
            // Every drag-over sets the create-from-scope action text and marks dropping as
            // possible, even when no row is under the pointer. A row with data also replaces the
            // selection with just that row, so actions on SelectedRows then see only that row.
            string ACTION = RS.CREATE_PROJ_FROM_SCOPE;

            DragActionContent = ACTION;
            IsDroppingPossible = true;

            // 
            // Set currentRow property if a valid row supplied, else null
            // 
            if (row != null && row.Data != null)
            {
                CurrentRow = row.Data;

                //Reset selection to only include the current row where the drag and drop event happened.
                ObservableCollection<IPagedSmartListRow> selItems = new ObservableCollection<IPagedSmartListRow>()
                    {
                        CurrentRow
                    };

                SelectedRows = selItems;
            }
            else
            {
                CurrentRow = null;
            }
        }
        #endregion
        #endregion
    }
}
