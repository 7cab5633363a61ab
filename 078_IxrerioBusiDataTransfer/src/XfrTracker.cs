/*
 * Holds the shared progress display, result list and an append-mode log file for one transfer run;
 * disposing closes only the log.
 */
using System;
using Core.Sys;
using System.Collections.Generic;
using System.IO;
using Core.Data;

namespace Ixrerio.Busi.DataTransfer
{
public class XfrTracker : IDisposable
    {
    [CanBeNull]
      public IDynamicProgress Prog;
    [CanBeNull]
    private FileStream _log;
    [CanBeNull]
    public List<XfrData> List;

    public void OpenLog([NotNull] string filename)
      {
      if (_log == null)
        _log = File.Open(filename, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
      }

    public void WriteLog([NotNull] string text)
      {
      // Writing is skipped if the log was never opened or has already been disposed.
      if (_log == null || string.IsNullOrEmpty(text))
        return;

      var bytes = SysConvert.StringToByteArray(text) ?? new byte[0];
      _log.Write(bytes, 0, bytes.Length);
      }

    public void Dispose()
      {
      Dispose(true);
      GC.SuppressFinalize(this);
      }

    protected virtual void Dispose(bool disposing)
      {
      if (!disposing)
        return;

      if (_log != null)
        {
        _log.Close();
        _log.Dispose();
        _log = null;
        }
      }
    }
}
