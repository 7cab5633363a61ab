/*
 * Moves data between the local state and the online service in both directions. Send groups the
 * items into per-type transfer data and then drives a recursive loop in DoTransferSend. That loop
 * alternates between filling the engine's online buffer and uploading it, and it finishes through
 * OnSendComplete. Retrieve turns the items into download requests and asks the service for them.
 * OnReceiveComplete then applies each returned data type locally, refreshes the shared lists,
 * deletes the download folder and reports what was transferred.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.DataTransfer;
using Core.Sys;
using Ixrerio.Data;
using Core.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi;
using Core.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    internal class OnlineEngine : DesktopTransferEngineBase
    {
        internal OnlineEngine(DataTransferManager transferManager) : base(transferManager) { }

        /// <summary>
        /// Read from the transfer manager on each access rather than cached, so both directions use
        /// the manager's current setting.
        /// </summary>
        private ConflictActionEnum _conflictAction
        { get { return _transferManager.ConflictAction; } }

        internal void Send(int instanceToRetrieveFrom, IEnumerable<XfrItem> sendItems, Action<IEnumerable<XfrData>> onComplete)
        {
            // A null item list opens no tracker and calls onComplete with null.
            if (sendItems == null) { SysAction.RunAction(onComplete, null); return; }

            var colTrack = TrackerHelper.OpenTracker(RS.GLOBAL_SEND, _xm8State.UserCode,
                ControlCenterSingleton.Instance.XfrDelegates);
            ProgressHelpers.Begin(colTrack.Prog, RS.GLOBAL_SEND, sendItems.Count());

            // Template for the send: the source and target are both the current state, and the
            // manager's conflict action is applied to all types and profiles. XfrDataListByType
            // uses it to produce the per-type entries.
            var defaultData = new XfrData(XfrDataType.None, _xm8State, _xm8State, null, new ConflictActions(), null,
                XfrAction.Send, XfrDestinationType.Online, string.Empty, null);
            defaultData.AddToConflictActions(_conflictAction, ConflictSameActionForEnum.AllTypesAllProfiles);
            defaultData.Prog = colTrack.Prog;
            defaultData.LogFunction = colTrack.WriteLog;
            defaultData.Path = string.Empty;

            var listToSend = new List<XfrData>();
            // Stored in a list because the same list goes through every recursive DoTransferSend
            // step, can be marked failed, and is finally passed to onComplete.
            foreach (var dataToPorcess in XfrDataListByType(defaultData, sendItems)) listToSend.Add(dataToPorcess);

            // One engine serves the whole send, so its online buffer builds up across all the
            // entries.
            var xfrEngine = _transferManager.GetXfrEngine(defaultData.SourceXm8State, defaultData.TargetXm8State, defaultData.ConflictActions);
            DoTransferSend(instanceToRetrieveFrom, xfrEngine, listToSend, colTrack, false, onComplete);
        }

        /// <summary>
        /// Each call takes one step. If the buffer has bytes to pop, they are uploaded and the
        /// callback takes the next step. If finished is set and nothing is left to upload, the send
        /// completes. Otherwise DoTransferAll fills the buffer and sets finished. So the recursion
        /// stops only when finished is true and OnlineData is null or PopBytes returns null.
        /// </summary>
        private void DoTransferSend(int instanceToRetrieveFrom, [NotNull] XfrEngine xfrEngine, [NotNull] List<XfrData> xfrDataList, [NotNull] XfrTracker xfrTracker, bool finished, [CanBeNull] Action<IEnumerable<XfrData>> onComplete)
        {
            var onlineData = xfrEngine.OnlineData;
            // Bytes are popped only when the buffer has reached its maximum or the engine has
            // finished. While the engine is still filling below the maximum, nothing is uploaded.
            var bytesToSend = onlineData == null || (!onlineData.MaxReached() && !finished) ? null : onlineData.PopBytes();
            if (bytesToSend != null)
            {
                DataTransferService.UploadOnlineData(instanceToRetrieveFrom, _xm8State.UserRecord.Xid, bytesToSend, xfrDataList, _conflictAction, 
                    (succcess, log) =>
                        {
                            // Success continues with the same finished flag. If more bytes remain
                            // after the engine has finished, they are uploaded in the next call.
                            if (succcess) DoTransferSend(instanceToRetrieveFrom, xfrEngine, xfrDataList, xfrTracker, finished, onComplete);
                            else
                            {
                                // On a failed upload, every item in every entry is marked Fail
                                // with the service log as its reason. The loop still continues, so
                                // later batches are still uploaded.
                                foreach (var data in xfrDataList)
                                    foreach (var item in data.Items)
                                    { item.Status = Ixrerio.Busi.DataTransfer.XfrStatus.Fail; item.Reason = log; }
                                DoTransferSend(instanceToRetrieveFrom, xfrEngine, xfrDataList, xfrTracker, finished, onComplete);
                            }
                        });
            }
            else
            {
                if (finished) OnSendComplete(xfrDataList, xfrTracker, onComplete);
                else
                {
                    // The engine sets finished through the out argument when no work remains.
                    xfrEngine.DoTransferAll(xfrDataList, out finished);
                    DoTransferSend(instanceToRetrieveFrom, xfrEngine, xfrDataList, xfrTracker, finished, onComplete);
                }
            }
        }

        /// <summary>
        /// If retrieveItems is null, LINQ's ToArray throws ArgumentNullException before any request
        /// is made.
        /// </summary>
        internal void Retrieve(int instanceToRetrieveFrom, IEnumerable<XfrItem> retrieveItems, Action<IEnumerable<XfrData>> onComplete)
        {
            // The type converter for XfrItem maps the items to download descriptors. The "as" cast
            // gives null if the result is not an XfrDownloadData array.
            var idColl = System.ComponentModel.TypeDescriptor.GetConverter(typeof(XfrItem)).ConvertTo(retrieveItems.ToArray(), typeof(XfrDownloadData[])) as XfrDownloadData[];
            if (idColl != null && idColl.Length > 0)
            {
                var tosend = new List<XfrDownloadData>(idColl);
                DataTransferService.RecieveFromOnline(instanceToRetrieveFrom, _xm8State.UserRecord.Xid, tosend,
                    (items, path, log) => OnReceiveComplete(items ?? new Dictionary<XfrDataType, XfrItems>(), path, log, onComplete));
            }
            else
            {
                // A failed conversion and an empty request list both call onComplete with an empty
                // list.
                onComplete(new List<XfrData>());
            }
        }

        private void OnSendComplete(IEnumerable<XfrData> items, XfrTracker tracker, Action<IEnumerable<XfrData>> onComplete)
        {
            ProgressHelpers.End(tracker.Prog);
            TrackerHelper.CloseTracker(null, _xm8State.CoreTables.ProfileMethods, ApplicationData.Silent, true, RS.GLOBAL_SEND);
            SysAction.RunAction(onComplete, items);
        }

        /// <summary>
        /// Builds one XfrData per returned data type, with no source state and the current state as
        /// target. Each one is applied through its own engine.
        /// </summary>
        private void OnReceiveComplete([NotNull] Dictionary<XfrDataType, XfrItems> itemsToTransfer, [CanBeNull] string path, [CanBeNull] string log, Action<IEnumerable<XfrData>> onComplete)
        {
            var colTrack = TrackerHelper.OpenTracker(RS.GLOBAL_RETRIEVE, _xm8State.UserCode, ControlCenterSingleton.Instance.XfrDelegates);

            var currentIndex = 0;
            // Progress counts data types, not items. With three types, the value goes 1, 2, 3 as
            // each one finishes.
            ProgressHelpers.Begin(colTrack.Prog, RS.GLOBAL_RETRIEVE, itemsToTransfer.Count(), AllowCancelEnum.Yes);

			var listTransferred = new List<XfrData>();
            try
            {
				foreach (var keyValuePair in itemsToTransfer)
				{
					var xfrData = new XfrData(keyValuePair.Key, _xm8State, 
                        null, _xm8State, new ConflictActions(), null, XfrAction.Retrieve, XfrDestinationType.Local, path, null) {
                        Items = keyValuePair.Value,
						Prog = colTrack.Prog,
						LogFunction = colTrack.WriteLog,
                        Path = path ?? string.Empty
					};

				    // The entry is added to the tracker before the cancel check. A cancelled entry
				    // therefore appears in the tracker but is left out of listTransferred.
				    colTrack.List.Add(xfrData);

					//Allow cancel per item
					if (!ProgressHelpers.CurrentItem(xfrData.Prog, xfrData.DisplayName)) break; //If canceled, jump out

                    var xfrEngine = _transferManager.GetXfrEngine(xfrData.SourceXm8State, xfrData.TargetXm8State, xfrData.ConflictActions);
                    xfrEngine.DoTransfer(xfrData);
                    listTransferred.Add(xfrData);

				    // An aborted entry has already been added to listTransferred, so the caller
				    // still receives it.
				    if (xfrData.Aborted) break;
				    if (!ProgressHelpers.SetValue(xfrData.Prog, ++currentIndex)) break; //If canceled, jump out
				}
            }
            finally
            {
                // Progress and the tracker are closed even if DoTransfer throws. The exception
                // then skips the refreshes, the folder deletion and onComplete.
                ProgressHelpers.End(colTrack.Prog);
                TrackerHelper.CloseTracker(null, _xm8State.CoreTables.ProfileMethods, ApplicationData.Silent, true, RS.GLOBAL_RETRIEVE);
            }

            // The shared lists are refreshed after any cancel or abort, even when nothing was
            // applied.
            var xm8Message = JalterelMessage.Instance();
            xm8Message.RefreshContactManagerList();
            xm8Message.RefreshPriceList();
            xm8Message.RefreshProjectSL();
            xm8Message.RefreshXactNet();

            // The downloaded folder is deleted recursively, with everything in it, once the data
            // has been applied.
            if(!string.IsNullOrEmpty(path) && System.IO.Directory.Exists(path))
                System.IO.Directory.Delete(path, true);

            SysAction.RunAction(onComplete, listTransferred);
        }
    }
}
