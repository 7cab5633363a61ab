using System;
using System.IO;
using System.Windows;
using Core.Sys;
using Core.Data;
using Ixrerio.MP.ControlCenter.Data;
using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Core.Interface.ITables;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Core.Interface.IDatabase;
using Ixrerio.MP.Proj.Queue;
using Ixrerio.MP.Proj;
using Ixrerio.MP.ControlCenter.Model;
using Core.Sys.NoRes;
using Ixrerio.Db.Windows.Records;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;
using FileFlattener = Core.Sys.Windows.FileFlattener;
using XfrStatus = Ixrerio.Busi.DataTransfer.XfrStatus;

namespace Ixrerio.MP.ControlCenter
{
    /// <summary>
    /// Builds drop files for projects dragged out of the grid and imports transfer files dropped
    /// in; the owner wires the Refresh, privilege, transfer and tracker callbacks.
    /// </summary>
    public class ProjectDragDrop
    {
        private List<ProjectsDragContainer> _dragContainer;
        private Ixrerio.Interface.ITables.IXm8State _xm8State;
        private DataObject _dataBeingDropped;
        public Action Refresh { get; set; }
        public Action ShowMessageInsufficientPrivileges { get; set; }
        public Func<XfrDataType, XfrTracker, Ixrerio.Interface.ITables.IXm8State, DynamicProgressDelegates, string, XfrItems, int, int> DoTransferEvent;
        public Action<ProfileMethods, string, bool> CloseTrackerEvent;

        public object DataFiles { get; set; }
        public object Payload { get; set; }

        private XfrDelegates _xfrDelegates;

        public ProjectDragDrop(Ixrerio.Interface.ITables.IXm8State xm8State, XfrDelegates xfrDelegates)
        {
            _xm8State = xm8State;
            _xfrDelegates = xfrDelegates;
        }

        /// <summary>
        /// Exports every selected project into a transfer file first, then starts a copy drag of
        /// those files; with nothing selected the mouse event is marked handled and no drag starts.
        /// </summary>
        public void DragOutSelectedProjects(DependencyObject sender, System.Windows.Input.MouseEventArgs e,ObservableCollection<Ixrerio.MP.ControlCenter.Model.ProjectGridRow> selectedProjects, Action<string> showSnackbar)
        {
            if (selectedProjects.Count > 0)
            {
                try
                {
                    this.SetPayload(selectedProjects, showSnackbar);
                }
                catch (InvalidOperationException)
                {
                    return;
                }

                // DataFiles stays null when a project is locked or no export succeeded, so no drag
                // starts.
                if (this.DataFiles != null)
                {
                    List<string> files;
                    // DataFiles is only ever set to a List of string here, so this loop ends on
                    // the first pass.
                    do
                    {
                        files = this.DataFiles as List<string>;
                    } while (files is null);

                    // The DataObject is kept so OnDrop can recognize and ignore the drag's own
                    // data dropped back onto this window.
                    _dataBeingDropped = new DataObject(DataFormats.FileDrop, files.ToArray(), true);

                    DragDrop.DoDragDrop(sender, this._dataBeingDropped, DragDropEffects.Copy);
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Suppresses prompts while the drop is imported and restores the previous Silent value
        /// afterwards, even when OnDrop throws.
        /// </summary>
        public void DataTransferFileDrop(IDataObject data)
        {
            bool origValue = ApplicationData.Silent;
            ApplicationData.Silent = true;

            try
            {
                this.OnDrop(data);
            }
            finally
            {
                ApplicationData.Silent = origValue;
            }
        }

        /// <summary>
        /// Returns an empty sequence for a null array; otherwise the dropped paths are flattened
        /// one level.
        /// </summary>
        internal static IEnumerable<string> GetDragFiles(Array filesArray)
        {
            if (filesArray != null)
            {
                var flattener = new FileFlattener();
                var dropFiles = flattener.FlattenOneLevel(filesArray) as IEnumerable<string>;

                return dropFiles;
            }

            return new List<string>().ToArray();
        }

        /// <summary>
        /// Exporting switches the active profile per project, so the original profile is restored
        /// in the finally block even when an export throws or a lock ends the loop.
        /// </summary>
        private void SetPayload(IReadOnlyCollection<ProjectGridRow> selectedProjects, Action<string> showSnackbar)
        {
            List<string> allFiles = new List<string>();

            if (selectedProjects != null && selectedProjects.Count > 0)
            {
                this._dragContainer = new List<ProjectsDragContainer>(selectedProjects.Count);
                string orgProfileCode = _xm8State.ProfileCode;

                try
                {
                    foreach (var row in selectedProjects)
                    {
                        string profileCode = row.ProfileCode;
                        string projCode = row.ProjectCode;
                        // A single locked project cancels the whole drag and discards the files
                        // already exported for the earlier rows.
                        if (_xm8State.Xm8Tables.Estimate.IsLocked(profileCode, projCode, Core.Interface.ITables.LockTypeEnum.Modify) == true)
                        {
                            if (showSnackbar != null)
                            {
                                showSnackbar(RS.PROJECT_DRAG_DROP_WARNING);
                            }
                            this.DataFiles = null;
                            return;
                        }

                        this._dragContainer.Add(new ProjectsDragContainer(projCode, profileCode));

                        TransferSingleFile(projCode, profileCode, ref allFiles);
                    }
                }
                finally
                {
                    ProfileUtils.SwitchProfile(orgProfileCode, _xm8State);
                }

                // DataFiles is cleared when no file was exported, so a list from an earlier
                // drag cannot survive.
                if (allFiles.Count > 0)
                {
                    this.DataFiles = allFiles;
                }
                else
                {
                    this.DataFiles = null;
                }
            }
            else
            {
                return;
            }

            // Payload is not set when a locked project cancels the drag.
            this.Payload = _dragContainer;
        }

        /// <summary>
        /// Sends one estimate to a file in the temp Xfer folder and appends its full path to
        /// allFiles only when the transfer reports Success; any exception is logged and the project
        /// is skipped.
        /// </summary>
        private void TransferSingleFile(string projCode, string profileCode, ref List<string> allFiles)
        {
            // The active profile must be the project's own before the availability check and the
            // table lookup below.
            ProfileUtils.SwitchProfile(profileCode, _xm8State);

            if (_xm8State.IsAvailable(AvailableEnum.DataTransferSend) == false)
            {
                return;
            }

            string path = System.IO.Path.Combine(Paths.TempPath, @"Xfer");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            ConflictActions conflictActions = new ConflictActions();
            XfrData data = new XfrData(XfrDataType.Project, _xm8State, _xm8State, null, conflictActions, null) { Action = XfrAction.Send, Path = path, Items = new XfrItems() };

            XfrItem item = new XfrItem(XfrDataType.Project, profileCode, projCode, null);

            EstData estData = new EstData(data.SourceXm8State);

            try
            {
                if (data.SourceObjTbl is IEstimate sourceEstTbl && sourceEstTbl.Get(profileCode, projCode, out var sourceEstRec) == true && sourceEstRec != null)
                {
                    // A project with an XnID is not exported when XN upload is available.
                    if (sourceEstRec.XnID.Length > 0 &&
                    _xm8State.IsAvailable(AvailableEnum.DataTransferXNupload) == true)
                    {
                        return;
                    }

                    if (sourceEstTbl.SelectDoc(sourceEstRec.Profile,
                            sourceEstRec.Name,
                            estData.EstimateDoc, true, out _) == false)
                    {
                        return;
                    }

                    item.Code = estData.EstimateDoc.Info.ProjCode;
                    item.Desc = sourceEstRec.Description;
                    item.Doc = estData.EstimateDoc;
                    data.Items.Add(item);
                    var xfrEngine = new XfrEngine(data.SourceXm8State, data.TargetXm8State, conflictActions);

                    var status = xfrEngine.DoTransfer(data);

                    if (status == XfrStatus.Success)
                    {
                        var fileName = item.GetFullXferFilename();
                        allFiles.Add(fileName);
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogException(e);
            }
        }

        /// <summary>
        /// Ignores a null drop and the drag's own data; the grid is refreshed and the estimate
        /// queue started even when the drop held no files.
        /// </summary>
        private void OnDrop(IDataObject data)
        {
            if (data == null)
            {
                return;
            }
            else if (data == _dataBeingDropped)
            {
                return;
            }

            System.Array dropFiles = (System.Array)data.GetData(DataFormats.FileDrop);

            if (dropFiles != null)
            {
                IEnumerable<string> files = GetDragFiles(dropFiles);

                this.DropDraggedFiles(files, new List<XfrDataType> { XfrDataType.Project }, false, true);
            }

            this.Refresh();
            EstimateQueue.Instance.StartQueueIfNeeded();
        }

        /// <summary>
        /// Imports the dropped files of the requested types, grouped by source folder, and stops
        /// with a privilege message when data transfer is unavailable or the app is read-only.
        /// </summary>
        private void DropDraggedFiles([CanBeNull]IEnumerable<string> files, List<XfrDataType> typesToTransfer, bool isRecentProjects, bool silent = false)
        {
            List<XfrData> transferredData = null;

            var checkLicense = !_xm8State.IsAvailable(AvailableEnum.ReadOnly) &&
                               _xm8State.IsAvailable(AvailableEnum.DataTransfer);

            if (!checkLicense)
            {
                this.ShowMessageInsufficientPrivileges();
                return;
            }

            List<XfrDataType> typesToPut = new List<XfrDataType>();
            List<string> sourcePaths = new List<string>();

            if (files != null)
            {
                foreach (var file in files)
                {
                    if (System.IO.File.Exists(file))
                    {
                        XfrDataType type = XfrData.GetXfrFileNameType(file);

                        //file being dropped is not recognized and we don't care about it
                        if (type == XfrDataType.None)
                        {
                            continue;
                        }

#if false // No version of XfrDataType names size files, so none is ever recognised to be skipped here.
                        // Size files are ignored when estimates are being imported.
                        if (typesToTransfer.Contains(XfrDataType.Estimate) && type == XfrDataType.Size)
                        {
                            continue;
                        }
#endif

                        //don't care about file being dropped
                        if (!typesToTransfer.Contains(type))
                        {
                            continue;
                        }

                        var fileInfo = new FileInfo(file);

                        if (fileInfo.Directory != null)
                        {
                            // Folder paths are lowercased so folders that differ only in case are
                            // imported as one group.
                            string sourcePath = fileInfo.Directory.ToString().ToLower();

                            if (!sourcePaths.Contains(sourcePath))
                            {
                                sourcePaths.Add(sourcePath);
                            }
                        }

                        if (!typesToPut.Contains(type))
                        {
                            typesToPut.Add(type);
                        }
                    }
                }
            }

            // Set after any import attempt, whether or not its result succeeded.
            bool importSucceded = false;
            bool reloadProjectsDirectly = false;

            string actionText = RS.GLOBAL_RETRIEVE;
            var tracker = TrackerHelper.OpenTracker(actionText, _xm8State.UserCode, _xfrDelegates);

            try
            {
                // The progress total is the number of types, although a step runs for each type in
                // each folder; two folders and one type give two steps against a total of one.
                ProgressHelpers.Begin(tracker.Prog, actionText, typesToPut.Count);

                int step = 0;

                foreach (var sourcePath in sourcePaths)
                {
                    foreach (XfrDataType type in typesToPut)
                    {
                        DataTransferOneType(type, files, sourcePath, tracker, ref step);
                        importSucceded = true;

                        if (type == XfrDataType.Project)
                        {
                            reloadProjectsDirectly = true;
                        }
                    }
                }
            }
            finally
            {
                // The tracker is always ended and closed, even when a transfer throws.
                transferredData = tracker.List;
                ProgressHelpers.End(tracker.Prog);
                CloseTrackerEvent?.Invoke(_xm8State.CoreTables.ProfileMethods, actionText, silent);
            }

            if (importSucceded)
            {
                if (isRecentProjects)
                {
                    foreach (XfrData transferred in transferredData)
                    {
                        foreach (XfrItem item in transferred.Items)
                        {
                            if (item.DataType == XfrDataType.Project)
                            {
                                // Renamed or reassigned imports are recorded under their new
                                // codes, falling back to the original ones.
                                _xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(
                                    string.IsNullOrEmpty(item.ProfileCode) ? item.OrigProfileCode : item.ProfileCode,
                                    string.IsNullOrEmpty(item.RenamedCode) ? item.Code : item.RenamedCode);
                            }
                        }
                    }
                }

                if (reloadProjectsDirectly)
                {
                    JalterelMessage.Instance().RefreshProjectSL();
                }
            }
        }

        /// <summary>
        /// Collects the files of one type from one folder, using the same lowercase comparison as
        /// DropDraggedFiles, and passes them to DoTransferEvent, which returns the updated step
        /// count.
        /// </summary>
        private void DataTransferOneType(XfrDataType type, [CanBeNull] IEnumerable<string> files, string sourcePath,
            XfrTracker tracker, ref int step)
        {
            XfrItems typeFiles = new XfrItems();

            if (files != null)
            {
                foreach (var file in files)
                {
                    if (System.IO.File.Exists(file))
                    {
                        var fileInfo = new FileInfo(file);
                        if (fileInfo.Directory != null)
                        {
                            string searchPath = fileInfo.Directory
                                .ToString()
                                .ToLower();

                            XfrDataType dataType = XfrData.GetXfrFileNameType(file);
                            if (type == dataType && searchPath == sourcePath)
                            {
                                XfrItem xfrItem = new XfrItem(type, _xm8State.ProfileCode, file, true);
                                typeFiles.Add(xfrItem);
                            }
                        }
                    }
                }
            }

            // No transfer is started for a type with no files in this folder, and step stays
            // unchanged.
            if (typeFiles.Count == 0)
            {
                return;
            }

            if (this.DoTransferEvent != null)
                step = this.DoTransferEvent(type, tracker, _xm8State, _xfrDelegates?.DynamicProgressDelegates, sourcePath, typeFiles, step);
        }

        /// <summary>
        /// Clears the callbacks so the owner no longer receives them.
        /// </summary>
        public void Dispose()
        {
            this.Refresh = null;
            this.ShowMessageInsufficientPrivileges = null;
            this.CloseTrackerEvent = null;
            this.DoTransferEvent = null;
        }
    }
}
