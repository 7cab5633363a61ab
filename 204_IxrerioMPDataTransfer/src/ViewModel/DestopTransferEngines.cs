/*
 * Runs folder-based retrieve, send and delete operations for transfer items, and builds the grid
 * controllers that the transfer selection screen binds to. The engine base sorts the requested
 * items by data type and splits them into one XfrData batch per type. Each FolderEngine operation
 * then opens a tracker and progress bar, builds a template XfrData, handles the batches one by
 * one, and refreshes the shared lists. In its finally block it ends progress, closes the tracker
 * and hands the processed batches to onComplete, even when an IOException stops the loop early.
 * SelectionHandlerBase picks which grid controllers to create from its selection filter, using a
 * data retriever that subclasses supply.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Core.Sys;
using System.ComponentModel;
using System.IO;
using Ixrerio.Busi;
using Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers;
using Core.Busi.SmartObjects;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Core.Data;
using Core.Busi;
using Ixrerio.Data.SmartListRows;
using RS = Ixrerio.Data.Res.RS;
using RES = Core.Data.Res.RS;

#region Base
namespace Ixrerio.MP.DataTransfer.ViewModel
{
	/// <summary>
	/// Shared base for the desktop engines; everything it needs comes from the manager passed at
	/// construction.
	/// </summary>
	internal abstract class DesktopTransferEngineBase
	{
		/// <summary>
		/// Source of the state, the XfrEngine used for transfers and the delete-confirmation
		/// callback.
		/// </summary>
		protected DataTransferManager _transferManager;

		#region Properties and Events
        /// <summary>
        /// Read through from the manager on every access, so it always reflects the manager's
        /// current state object.
        /// </summary>
        protected IXm8State _xm8State { get { return _transferManager._xm8State; } }
		#endregion

		#region Constructors and Destructors
        internal DesktopTransferEngineBase(DataTransferManager transferManager)
        {
			_transferManager = transferManager;  
        }
		#endregion

		#region Methods
        /// <summary>
        /// Lazily yields one XfrData per distinct DataType. Items are copied into a new list before
        /// sorting, so the caller's sequence is not reordered. Example: items typed B, A, B sort to
        /// A, B, B and yield two batches, {A} then {B, B}. List.Sort is not stable, so items of the
        /// same type may not keep their input order.
        /// </summary>
        protected IEnumerable<XfrData> XfrDataListByType([NotNull] XfrData peer, [NotNull] IEnumerable<XfrItem> items )
        {
            // First Sort, by datatype
            List<XfrItem> sortlist = new List<XfrItem>(items);
            sortlist.Sort((i, j) => { return i.DataType.CompareTo(j.DataType); });
            // Empty input yields no batches at all, rather than one empty batch.
            if (sortlist.Count == 0)
                yield break;
            // Each batch is a new XfrData built from peer with its own fresh item list, so peer
            // itself never receives items.
            var data = new XfrData(peer);
            data.Items = new XfrItems();
            XfrDataType previousType = data.DataType = sortlist[0].DataType;
            foreach (var curItem in sortlist)
            {
                // Because the list is sorted, a change of type means the current batch is
                // complete; it is yielded before the next one starts, so each type gets exactly
                // one batch.
                if (curItem.DataType != previousType)
                {
                    yield return data;
                    data = new XfrData(peer);
                    data.Items = new XfrItems();
                    previousType = curItem.DataType;
                    data.DataType = previousType;
                }
                data.Items.Add(curItem);
            }
            // The last batch is yielded after the loop and always holds at least one item, since
            // the empty case returned earlier.
            yield return data;
        }
        #endregion
	}
}
#endregion Base

#region Folder
namespace Ixrerio.MP.DataTransfer.ViewModel
{
    internal class FolderEngine : DesktopTransferEngineBase
    {
        #region Properties and Events
        /// <summary>
        /// Supplied by the manager; Delete calls it per batch and receives the user's answer
        /// through the bool continuation.
        /// </summary>
        private Action<XfrData, Action<bool>> ConfirmDelete { get { return _transferManager.ConfirmDelete; } }
        #endregion

        #region Constructors and Destructors
        internal FolderEngine(DataTransferManager manager)
            : base(manager)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Retrieves the items from the file at path. The object table override is applied to the
        /// target side of the template XfrData.
        /// </summary>
        internal void Retrieve(IEnumerable<XfrItem> retrieveItems, string path, Object objTblOverride, Action<IEnumerable<XfrData>> onComplete)
        {
            var tracker = TrackerHelper.OpenTracker(RS.GLOBAL_RETRIEVE, _xm8State.UserCode, ControlCenterSingleton.Instance.XfrDelegates);
            int count = 0;
            ProgressHelpers.Begin(tracker.Prog, RS.GLOBAL_RETRIEVE, retrieveItems.Count());
            var dataList = new List<XfrData>();
            try
            {
                var sourceActions = new ConflictActions();
                // The template starts with type None; XfrDataListByType sets the real type on each
                // batch it builds from it.
                var data = new XfrData(XfrDataType.None, _xm8State, null, _xm8State, sourceActions, null);
                data.Action = XfrAction.Retrieve;
                data.DestType = XfrDestinationType.File;
                data.Path = path;
                data.Prog = tracker.Prog;
                data.LogFunction = new XfrData.LogHandler(tracker.WriteLog);
                data.SetTargetObjTblOverride(objTblOverride);

                // One engine is obtained for the whole run from the template's states and conflict
                // actions, and is reused for every batch.
                var xfrEngine = this._transferManager.GetXfrEngine(data.SourceXm8State, data.TargetXm8State, data.ConflictActions);

                
                // Batches are produced lazily, so each one is transferred before the next is
                // built; count advances once per batch, not once per item.
                foreach (var xfrData in XfrDataListByType(data, retrieveItems))
                {
                    xfrEngine.DoTransfer(xfrData);
                    dataList.Add(xfrData);
                    ProgressHelpers.SetValue(data.Prog, ++count);
                }

                // Lists are refreshed only after every batch is done; an exception in the loop
                // skips these calls.
                JalterelMessage.Instance().RefreshContactManagerList();
                JalterelMessage.Instance().RefreshPriceList();
                JalterelMessage.Instance().RefreshProjectSL();
                JalterelMessage.Instance().RefreshXactNet();                
            }
            catch (IOException)
            {
            }
            finally
            {
                // Runs on success and on any exception. Exceptions other than IOException still
                // propagate once this block finishes.
                ProgressHelpers.End(tracker.Prog);
                TrackerHelper.CloseTracker(null, _xm8State.CoreTables.ProfileMethods, ApplicationData.Silent, true, RS.GLOBAL_RETRIEVE);
                // dataList holds only the batches reached before any exception, so the callback
                // may receive fewer batches than the items imply, or none.
                SysAction.RunAction(onComplete, dataList);   
            }
        }
        /// <summary>
        /// Mirrors Retrieve but sends to the folder at path, with the object table override applied
        /// to the source side.
        /// </summary>
        internal void Send(IEnumerable<XfrItem> sendItems, string path, Object objTblOverride, Action<IEnumerable<XfrData>> onComplete)
        {
            var tracker = TrackerHelper.OpenTracker(RS.GLOBAL_SEND, _xm8State.UserCode, ControlCenterSingleton.Instance.XfrDelegates);
            int count = 0;
            ProgressHelpers.Begin(tracker.Prog, RS.GLOBAL_SEND, sendItems.Count());
            var dataList = new List<XfrData>();
            try
            {
                var sourceActions = new ConflictActions();
                var data = new XfrData(XfrDataType.None, _xm8State, _xm8State, null, sourceActions, null);
                data.Action = XfrAction.Send;
                data.DestType = XfrDestinationType.Folder;
                data.Path = path;
                data.Prog = tracker.Prog;
                data.LogFunction = new XfrData.LogHandler(tracker.WriteLog);
                data.SetSourceObjTblOverride(objTblOverride);
                // As in Retrieve, one engine serves every batch.
                var xfrEngine = this._transferManager.GetXfrEngine(data.SourceXm8State, data.TargetXm8State, data.ConflictActions);

                foreach (var xfrData in XfrDataListByType(data, sendItems))
                {
                    xfrEngine.DoTransfer(xfrData);
                    dataList.Add(xfrData);
                    ProgressHelpers.SetValue(data.Prog, ++count);
                }

                JalterelMessage.Instance().RefreshContactManagerList();
                JalterelMessage.Instance().RefreshPriceList();
                JalterelMessage.Instance().RefreshProjectSL();
                JalterelMessage.Instance().RefreshXactNet();
            }
            catch (IOException)
            {
            }
            finally
            {
                ProgressHelpers.End(tracker.Prog);
                TrackerHelper.CloseTracker(null, _xm8State.CoreTables.ProfileMethods, ApplicationData.Silent, true, RS.GLOBAL_SEND);
                SysAction.RunAction(onComplete, dataList);

            }
        }
        /// <summary>
        /// Deletes the item files under path. Unlike Retrieve and Send, the work is done here
        /// through DeleteFromPath rather than through an XfrEngine.
        /// </summary>
        internal void Delete(IEnumerable<XfrItem> deleteItems, string path, Action<IEnumerable<XfrData>> onComplete)
        {
            var tracker = TrackerHelper.OpenTracker(RES.DELETING, _xm8State.UserCode, ControlCenterSingleton.Instance.XfrDelegates);
            int count = 0;
            ProgressHelpers.Begin(tracker.Prog, RES.DELETING, deleteItems.Count());
            var dataList = new List<XfrData>();
            try
            {
                var sourceActions = new ConflictActions();
                var data = new XfrData(XfrDataType.None, _xm8State, _xm8State, null, sourceActions, null);
                data.Action = XfrAction.Delete;
                data.DestType = XfrDestinationType.Database;
                data.Path = path;
                data.Prog = tracker.Prog;
                data.LogFunction = new XfrData.LogHandler(tracker.WriteLog);

                // Each batch starts with the DeleteConfirmed value left by the batch before it,
                // beginning at Unknown, so the confirmation state recorded for one data type
                // carries over to the next.
                ApplicationData.BoolEnum previousDeleteConfirmed = ApplicationData.BoolEnum.Unknown;
                foreach (var xfrData in XfrDataListByType(data, deleteItems))
                {
                    xfrData.DeleteConfirmed = previousDeleteConfirmed;
                    // Must run before DeleteConfirmed is read back, because the confirmation state
                    // for this batch is settled inside it.
                    DeleteFromPath(xfrData);
                    previousDeleteConfirmed = xfrData.DeleteConfirmed;
                    dataList.Add(xfrData);
                    ProgressHelpers.SetValue(data.Prog, ++count);
                }
                JalterelMessage.Instance().RefreshContactManagerList();
                JalterelMessage.Instance().RefreshPriceList();
                JalterelMessage.Instance().RefreshProjectSL();
                JalterelMessage.Instance().RefreshXactNet();
            }
            catch (IOException)
            {
            }
            finally
            {
                ProgressHelpers.End(tracker.Prog);
                TrackerHelper.CloseTracker(null, _xm8State.CoreTables.ProfileMethods, ApplicationData.Silent, true, RES.DELETING);
                SysAction.RunAction(onComplete, dataList);

            }
        }
        /// <summary>
        /// Two paths: a batch with items is walked item by item with user confirmation, while a
        /// batch with no items deletes only its current item, and only when that item's code is
        /// non-empty.
        /// </summary>
        private void DeleteFromPath(XfrData xfrData)
        {
            if ((xfrData.Items != null) && (xfrData.Items.Count > 0))
            {
                XfrItem xfrItem;
                xfrData.StartProcessing(RES.DELETING);
                try
                {
                    // GetFirstItem and GetNextItem step through the batch; the loop ends when
                    // GetNextItem returns false.
                    if (xfrData.GetFirstItem(out xfrItem, true))
                    {
                        var dataType = XfrDataType.None;
                        do
                        {
                            // The item's DataType is saved before any work and restored in the
                            // finally, so its type stays the same whatever status call or
                            // exception happens in between.
                            dataType = xfrItem.DataType;
                            try
                            {
                                bool exists = false;
                                string filename = null;
                                string errMsg = null;
                                // ExistsInFolder reports through out parameters; when it returns
                                // false, errMsg becomes the skip reason and no confirmation is
                                // requested.
                                if (xfrData.ExistsInFolder(out exists, out filename, out errMsg))
                                    SysAction.RunAction(ConfirmDelete, xfrData, (userConfirmed) =>
                                    {
                                        // The file is removed and the item marked succeeded only
                                        // on a yes; a no marks it skipped with the user-skipped
                                        // message.
                                        if (userConfirmed)
                                        {
                                            File.Delete(filename);
                                            xfrItem.Succeeded();
                                        }
                                        else
                                            xfrItem.Skipped(RES.USER_SKIPPED_ITEM);
                                    });
                                else
                                    xfrItem.Skipped(errMsg);
                            }
                            catch (Exception ex)
                            {
                                // Any exception marks only this item failed with its message, and
                                // the loop moves on to the next item.
                                xfrItem.Failed(ex.Message);
                            }
                            finally
                            {
                                xfrItem.DataType = dataType;
                            }
                        } while (xfrData.GetNextItem(ref xfrItem, true));
                    }
                }
                finally
                {
                    // StopProcessing is always paired with the StartProcessing above, even when
                    // the item loop throws.
                    xfrData.StopProcessing();
                }
            }
            else if (xfrData.CurrentItem.Code.Length != 0)
            {
                // Single-item path: the processing bracket is the same as above, but there is no
                // confirmation prompt.
                xfrData.StartProcessing(RES.DELETING);
                try
                {
                    if (xfrData.BeginItem(true))
                    {
                        XfrItem item = xfrData.CurrentItem;
                        try
                        {
                            // The file name comes from the item and the batch path. A missing file
                            // marks the item skipped with a not-found message rather than failed.
                            string fileName = item.GetFilename(xfrData.Path);
                            if (File.Exists(fileName))
                            {
                                File.Delete(fileName);
                                item.Succeeded();
                            }
                            else
                                item.Skipped(RS.DATA_XFR_RE_FILE_NOT_FOUND(fileName));
                        }
                        catch (Exception ex)
                        {
                            item.Failed(ex.Message);
                        }
                        finally
                        {
                            // EndItem closes the item opened by a successful BeginItem, whether
                            // the delete succeeded, was skipped or threw.
                            xfrData.EndItem();
                        }
                    }
                }
                finally
                {
                    xfrData.StopProcessing();
                }
            }
        }
        #endregion
    }
}
#endregion Folder

#region Handlers
namespace Ixrerio.MP.DataTransfer.ViewModel
{
    /// <summary>
    /// Base class that determines the default settings for the transfer grid and
    /// provides methods for finding data requested
    /// </summary>
    public abstract class SelectionHandlerBase : ISelectionHandler
    {
        #region Constants
        /// <summary>
        /// Cap applied to the grids that set MaximumSelectableRows: the price-list grid in every
        /// layout, and the project grid in the default layout only.
        /// </summary>
        private const int MAX_SELECTABLE_ROWS = 1000;
        #endregion // Constants

        /// <summary>
        /// All values are fixed here; Target is the only property that can change after
        /// construction.
        /// </summary>
        protected SelectionHandlerBase([NotNull] IXm8State xm8State, XfrAction xfrAction, XfrDestinationType xfrDestinationType, TransferSelectionEnum selectionFilter, int instanceToRetrieveFrom)
        {
            SelectionFilter = selectionFilter;
            XfrAction = xfrAction;
            XfrDestinationType = xfrDestinationType;
            Xm8State = xm8State;
            InstanceToRetrieveFrom = instanceToRetrieveFrom;
        }
        public abstract string Description { get; }

        /// <summary>
        /// Caption follows the action; any action without a case gets an empty string.
        /// </summary>
        public string ButtonContent
        {
            get
            {
                switch (XfrAction)
                {
                    case XfrAction.Retrieve:
                        return RS.GLOBAL_RETRIEVE;
                    case XfrAction.Restore:
                        return RS.GLOBAL_RESTORE;
                    case XfrAction.Send:
                        return RS.GLOBAL_SEND;
                    case XfrAction.Delete:
                        return RS.GLOBAL_DELETE;
                    default:
                        return string.Empty;
                }
            }
        }
        public TransferSelectionEnum SelectionFilter { get; private set; }    // Whether showing Projects or Grids only
        /// <summary>
        /// Only publicly settable property; the handler itself never reads it.
        /// </summary>
        public string Target { get; set; }    // Path to use in the dest selection UI
        public XfrAction XfrAction { get; private set; }
        public XfrDestinationType XfrDestinationType { get; private set; }
        [NotNull]
        protected IXm8State Xm8State { get; private set; }
        /// <summary>
        /// Passed into every grid controller and data handler created below.
        /// </summary>
        protected int InstanceToRetrieveFrom { get; private set; }

        /// <summary>
        ///   Handler should return the set of DataTransferGridControllerBase classes used as the dataprovider 
        ///   as the binding for this control.
        /// </summary>
        [NotNull]
        public virtual ObservableCollection<DataTransferGridControllerBase> GetGridControllers()
        {
            // Subclasses supply the retriever. When it is null, an empty collection is returned,
            // so the screen shows no grids.
            var dataRetriever = GetDataRetriever();
            if (dataRetriever == null)
                return new ObservableCollection<DataTransferGridControllerBase>();

            switch (SelectionFilter)
            {
                // Grid filter shows only the paged price-list grid.
                case TransferSelectionEnum.Grid:
                    {
                        return new ObservableCollection<DataTransferGridControllerBase>()
                        {
                            new PagedDataTransferGridController(Xm8State, new PricelistTransferDataHandler(dataRetriever,Xm8State, InstanceToRetrieveFrom)) 
                            {
                                MaximumSelectableRows = SelectionHandlerBase.MAX_SELECTABLE_ROWS
                            }
                        };
                    }

                // Project filter shows only the project grid with its instance list visible; no
                // row cap is set here.
                case TransferSelectionEnum.Project:
                    {
                        return new ObservableCollection<DataTransferGridControllerBase>()   
                        {
                        new ProjectGridController(Xm8State, dataRetriever, InstanceToRetrieveFrom){OverrideInstanceListVisibility=true}
                        }; 
                    }
                    // Any other filter shows a grid for every data type, with the project and
                    // price-list grids first.
                    default:
                    {
                        var gridController = new ObservableCollection<DataTransferGridControllerBase>()
                        {
                            new ProjectGridController(Xm8State, dataRetriever,InstanceToRetrieveFrom)
                            {
                                MaximumSelectableRows = SelectionHandlerBase.MAX_SELECTABLE_ROWS, 
                                OverrideInstanceListVisibility=true
                            },
                            new PagedDataTransferGridController(Xm8State, new PricelistTransferDataHandler(dataRetriever,Xm8State, InstanceToRetrieveFrom)) 
                            {
                                MaximumSelectableRows = SelectionHandlerBase.MAX_SELECTABLE_ROWS
                            },
                            new NonPagedGridController<CompanyHeaderRow>(Xm8State,XfrDataType.CompanyHeader,dataRetriever, InstanceToRetrieveFrom),
                            new NonPagedGridController<ModelStatementRow>(Xm8State,XfrDataType.ModelOpenStatement,dataRetriever, InstanceToRetrieveFrom),
                            new NonPagedGridController<MacroSLRow>(Xm8State,XfrDataType.Macro,dataRetriever, InstanceToRetrieveFrom),
                            new NonPagedGridController<SketchTemplateSLRow>(Xm8State,XfrDataType.SketchTemplate,dataRetriever, InstanceToRetrieveFrom),
                            new NonPagedGridController<ReportTemplateSLRow>(Xm8State,XfrDataType.ReportTemplate,dataRetriever, InstanceToRetrieveFrom),
                            new PagedDataTransferGridController(Xm8State, new ClaimRepTransferDataHandler(dataRetriever,Xm8State, InstanceToRetrieveFrom)),
                            new PagedDataTransferGridController(Xm8State, new ContactTransferDataHandler(dataRetriever, Xm8State, InstanceToRetrieveFrom)),
                            new PagedDataTransferGridController(Xm8State, new ReferenceTransferDataHandler(dataRetriever, Xm8State, InstanceToRetrieveFrom)),
                            new PagedDataTransferGridController(Xm8State, new AgencyTransferDataHandler(dataRetriever,Xm8State, InstanceToRetrieveFrom)),
                            new PagedDataTransferGridController(Xm8State, new CompanyTransferDataHandler(dataRetriever,Xm8State, InstanceToRetrieveFrom)),
                            new NonPagedGridController<PLFilterSLRow>(Xm8State,XfrDataType.PLFilter,dataRetriever, InstanceToRetrieveFrom),
                            new NonPagedGridController<ActivityImportSLRow>(Xm8State,XfrDataType.ProcessActivity,dataRetriever, InstanceToRetrieveFrom),
                            new PagedDataTransferGridController(Xm8State, new ContractorTransferDataHandler(dataRetriever,Xm8State, InstanceToRetrieveFrom)),
                            new SystemGridController(Xm8State, XfrDataType.System, dataRetriever, InstanceToRetrieveFrom),
                            new NonPagedGridController<XfrNoteTemplateSLRow>(Xm8State, XfrDataType.NoteTemplate, dataRetriever, InstanceToRetrieveFrom),
                        };

                        // Project management grids are added only when that feature is available,
                        // and they come after all the others.
                        if (Xm8State.IsAvailable(AvailableEnum.ProjectManagement))
                        {
                            gridController.Add(new NonPagedGridController<TemplateSLRow>(Xm8State, XfrDataType.ProjMgmtTemplate, dataRetriever, InstanceToRetrieveFrom));
                            gridController.Add(new NonPagedGridController<ResourcesSLRow>(Xm8State, XfrDataType.ProjMgmtResource, dataRetriever, InstanceToRetrieveFrom));
                            gridController.Add(new NonPagedGridController<SchedulesSLRow>(Xm8State, XfrDataType.ProjMgmtSchedule, dataRetriever, InstanceToRetrieveFrom));
                        }

                        return gridController;
                    }
            }
        }
        /// <summary>
        ///   Override to create the correct Data Hook handler and set of data handlers necessary
        /// </summary>
        protected virtual IDataTransferSelectionRetriever GetDataRetriever()
        {
            // Base default returns null, so a subclass that does not override this gets an empty
            // grid collection.
            return null;
        }
    }
}
#endregion Handlers
