/*
 * Exports the given items to an XactNet address through the transfer manager's engine, using one
 * export template and one staging folder under the temp path for all of them. A tracker is opened
 * first and closed in the finally block, and it supplies the progress and log for the run. The
 * caller's completion callback receives the data groups whatever the outcome.
 */
using Core.Busi.XactNet;
using Core.Data;
using Core.Sys;
using Core.Interface.ITables;
using Core.Busi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Core;
using Core.MP.XactNet;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    internal class XnetEngine : DesktopTransferEngineBase
    {
        internal XnetEngine(DataTransferManager transferManager):
            base(transferManager)
        {
        }

        internal void Send(IEnumerable<XfrItem> sendItems, string sendToXnetAddress,
            Action<IEnumerable<XfrData>> onComplete)
        {
            XfrTracker tracker = TrackerHelper.OpenTracker(
                RS.SEND, _xm8State.UserCode,
                ControlCenterSingleton.Instance.XfrDelegates);

            int count = 0;
            // The progress total is the number of items, while the counter below advances once per
            // data group.
            ProgressHelpers.Begin(tracker.Prog, RS.SEND, sendItems.Count(), AllowCancelEnum.No);
            List<XfrData> xfrDataList = new List<XfrData>();
            try
            {
                // The template uses the local state as both source and target, with default
                // conflict actions, and is the value passed to XfrDataListByType along with the
                // items.
                XfrData xfrData = new XfrData(XfrDataType.ATTACHMENT, _xm8State,
                    _xm8State, null, new ConflictActions(), null, null)
                {
                    Action = XfrAction.Export,
                    DestType = XfrDestinationType.XNet,
                    ToXNetAddr = sendToXnetAddress,
                    Prog = tracker.Prog,
                    LogFunction = tracker.WriteLog
                };

                bool isTemporaryAddress;
                string xnetAddress = _xm8State.GetXactNetAddressWithUserCode(out isTemporaryAddress);
                // An empty address leaves FromXNetAddr unset; isTemporaryAddress is read but not
                // consulted.
                if (xnetAddress.Length > 0)
                {
                    xfrData.FromXNetAddr = xnetAddress;
                }

                // The staging folder is named after the destination address, so sends to the same
                // address share one folder.
                xfrData.Path = System.IO.Path.Combine(Paths.TempPath, sendToXnetAddress);
                // Every data group is listed before staging, so an IOException can report the
                // groups it stopped.
                xfrDataList.AddRange(XfrDataListByType(xfrData, sendItems));
                bool deleteTempDirectoryAfter = false;
                // Only a folder created by this call is deleted afterwards, so a folder that
                // existed beforehand keeps its contents; an IOException raised before the delete
                // leaves the folder in place.
                if (!Directory.Exists(xfrData.Path))
                {
                    Directory.CreateDirectory(xfrData.Path);
                    deleteTempDirectoryAfter = true;
                }

                // One engine, built from the template's states and conflict actions, runs every
                // data group in turn.
                XfrEngine xfrEngine = _transferManager.GetXfrEngine(
                    xfrData.SourceXm8State, xfrData.TargetXm8State, xfrData.ConflictActions);

                foreach (XfrData xfr in xfrDataList)
                {
                    xfrEngine.DoTransfer(xfr);

                    // The count is incremented before it is shown, so after the first group the
                    // bar reads 1.
                    ProgressHelpers.SetValue(xfrData.Prog, ++count);
                }
                if (deleteTempDirectoryAfter)
                {
                    Directory.Delete(xfrData.Path, true);
                }
            }
            catch (IOException e)
            {
                // Items not yet sent when the error came are reported failed with its message.
                foreach (XfrData xfr in xfrDataList)
                {
                    foreach (XfrItem item in xfr.AllItems)
                    {
                        if (item.Status == Ixrerio.Busi.DataTransfer.XfrStatus.Unknown)
                        {
                            item.Failed(e.Message);
                        }
                    }
                }
            }
            finally
            {
                ProgressHelpers.End(tracker.Prog);
                TrackerHelper.CloseTracker(null,
                    _xm8State.CoreTables.ProfileMethods, ApplicationData.Silent, 
                    true, RS.SEND);
                // onComplete always runs, even after an IOException, and is given every data group,
                // with the items the error stopped reported failed.
                SysAction.RunAction(onComplete, xfrDataList);
            }
        }
    }
}
