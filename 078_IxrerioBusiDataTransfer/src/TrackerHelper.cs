/*
 * Shares one XfrTracker across nested transfer operations through static state, counting opens so
 * that only the outermost close finishes the run. The first OpenTracker creates the tracker, its
 * result list, progress display and log, and every later open only raises the count. The
 * CloseTracker that brings the count back to zero writes the log footer and closes the log and
 * progress. It then reports results through the static handlers and drops the tracker.
 */
using Core.Sys;
using Core.Interface.ITables;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.DataTransfer
{
public class TrackerHelper
    {
    [CanBeNull]
    public static Action<object, ProfileMethods, List<XfrData>, string> ShowXfrResultsHandler;
    [CanBeNull]
    public static Action<object, string> ShowXfrInfoHandler;

    protected internal static int TrackerCount;
    [CanBeNull]
    private static XfrDelegates _xfrDelegates;
    [CanBeNull]
    protected static XfrTracker XfrTracker;

    [NotNull]
    public static XfrTracker OpenTracker([NotNull] string operationTxt, [NotNull] string userID, [CanBeNull] XfrDelegates xfrDelegates)
      {
      if (XfrTracker == null)
        {
        XfrTracker = new XfrTracker();
        // Delegates passed on later nested opens are ignored; the first caller's delegates stay in
        // use until the tracker closes.
        _xfrDelegates = xfrDelegates;
        OpenResultList();
        OpenProgress();
        OpenLog(operationTxt, userID);
        }

      TrackerCount++;
      return XfrTracker;
      }

    public static bool AnyFailed()
      {
      if (XfrTracker.List != null)
        foreach (var data in XfrTracker.List)
          if (data.AnyFailed)
            return true;

      return false;
      }

    private static void OpenLog([NotNull] string operationTxt, [NotNull] string userID)
      {
      // Entries are appended to DataTransfer.log under Paths.DataCorePath, with each run framed by
      // start and end banners.
      var filename = Path.Combine(Paths.DataCorePath, "DataTransfer.log");
      XfrTracker.OpenLog(filename);

      var text = new StringBuilder();
      text.AppendFormat("========================================\r\n");
      text.AppendFormat("Started {0}: {1} by {2}\r\n", operationTxt, DateTime.Now, userID);
      text.AppendFormat("========================================\r\n");
      XfrTracker.WriteLog(text.ToString());
      }

    protected internal static void CloseLog([NotNull] string operationTxt)
      {
      var text = new StringBuilder();
      text.AppendFormat("========================================\r\n");
      text.AppendFormat("Ended {0}: {1}\r\n", operationTxt, DateTime.Now);
      text.AppendFormat("========================================\r\n");
      XfrTracker.WriteLog(text.ToString());

      // Disposing only closes the log stream, so Prog and List stay usable for the close steps
      // that follow.
      XfrTracker.Dispose();
      }

    private static void OpenProgress()
      {
      if (XfrTracker.Prog == null && _xfrDelegates != null)
        XfrTracker.Prog = _xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();
      }

    protected internal static void CloseProgress()
      {
      if (XfrTracker.Prog != null && _xfrDelegates != null)
        _xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(XfrTracker.Prog);

      // Cleared even when no delegates were given.
      XfrTracker.Prog = null;
      }

    private static void OpenResultList()
      {
      if (XfrTracker.List == null)
        XfrTracker.List = new List<XfrData>();
      }

    public static void CloseTracker([CanBeNull] object owner, [NotNull] ProfileMethods profMethods,
      bool silent, bool showSuccess, [NotNull] string operationTxt)
      {
      TrackerCount--;
      // Inner closes only decrement the count; a null tracker is also left alone.
      if (TrackerCount != 0 || XfrTracker == null)
        return;

      CloseLog(operationTxt);
      CloseProgress();
      // Results are shown after the log and progress are closed but before the tracker is dropped,
      // because AnyFailed reads XfrTracker.List.
      CloseResultList(owner, profMethods, silent, showSuccess, operationTxt);

      XfrTracker = null;
      }

    private static void CloseResultList([CanBeNull] object owner, [NotNull] ProfileMethods profMethods,
      bool silent, bool showSuccess, [NotNull] string operationTxt)
      {
      // A null or empty list produces the no-items message instead of the results view.
      if (XfrTracker.List != null && XfrTracker.List.Count > 0)
        ShowResults(owner, profMethods, XfrTracker.List, silent, showSuccess, operationTxt);
      else
        ShowInfo(owner, silent, RS.EWD2_NO_ITEMS_FOUND);

      XfrTracker.List = null;
      }

    private static void ShowResults([CanBeNull] object owner, [NotNull] ProfileMethods profMethods,
      [NotNull] List<XfrData> xfrDataList, bool silent,
      bool showSuccess, [NotNull] string operationTxt)
      {
      if (silent)
        return;
      // Without showSuccess, results are shown only if some item failed.
      if (!showSuccess && !AnyFailed())
        return;

      // The handler is copied to a local so it cannot become null between the check and the call.
      var action = ShowXfrResultsHandler;
      if (action != null)
        action(owner, profMethods, xfrDataList, operationTxt);
      }

    private static void ShowInfo([CanBeNull] object owner, bool silent, [NotNull] string infoText)
      {
      if (silent)
        return;

      var action = ShowXfrInfoHandler;
      if (action != null)
        action(owner, infoText);
      }
    }
}
