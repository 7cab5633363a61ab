/*
 * Drives an update. Switches from the command line and from a Deliverer.prm file beside the
 * executable set static options, then registry values under the install key supply the software
 * and data paths. Silent runs start the steps at once; other runs wait for listed processes to
 * close and show a progress window bound to the shared progress dictionary. Step 1 copies version
 * files into the core folder, step 2 applies small-update patches and data, step 3 fills the
 * inbox, and step 4 launches the application. Steps chain directly or through process-exit
 * handlers, and failures set _result and _reason, which End records as an exit code and a log
 * line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Threading;

using Application = System.Windows.Forms.Application;

namespace Deliverer
{
  public class Program
  {
    const string DELIVERER_EXIT_CODE = "Ixrerio_Exit_Code_Deliverer";
    const string SP_SILENT = "SPSilent";
    const string SP_TIMEOUT = "SPTimeout";
    const string SERVICE_PACK_OPTIONS = "ServicePackOptions";
    const string BASE_REGISTRY_KEY = "Software\\Fendanex\\Jalterel27";
    const string LOG_FILE_NAME = "Deliverer.log";
    const string DEFAULT_PRM_FILENAME = "Deliverer.prm";
    const string SysName = "Deliverer";
    const string SMALL_UPDATE = "Small Update";
    const string SMALL_UPDATE_MSP_PATTERN = "*.msp";
    const string SMALL_UPDATE_MSP_EXT = ".msp";
    const string XCENTRAL = "Xcentral";
    const string INBOX = "Inbox";
    /// <summary>
    /// The small-update phase shares 95 of these 100 points; step 1 sets the bar to 2 and step 4's
    /// handler sets it to the full 100.
    /// </summary>
    const int _progressTotal = 100;
    const int _progressForAllUpdates = 95;
    const int _progressForMisc = 5;
    /// <summary>
    /// Executable name launched and read for version info; /application replaces it.
    /// </summary>
    static string _application = "x.exe";
    /// <summary>
    /// Folder from /exe_path or the registry DebugExePath. When set, launches use it instead of the
    /// core folder, but version reads still use the core folder.
    /// </summary>
    static string _exePath;
    /// <summary>
    /// Path of the running x process, recorded before waiting so End can restart the same
    /// executable.
    /// </summary>
    static string _previouslyRunningExePath;
    static string _baseRegistryKey;
    static bool _silent = false;
    /// <summary>
    /// Only when this is set (/check_spsilent) does a non-zero SPSilent registry value force silent
    /// mode.
    /// </summary>
    static bool _checkSPSilent = false;
    /// <summary>
    /// Raw registry string appended to every msiexec command line.
    /// </summary>
    static string _servicePackOptions = null;
    static bool _showResults = false;
    static bool _waitForServicePack = false;
    /// <summary>
    /// Minutes the status-file watch may go without a change. /timeout sets it, and the registry
    /// SPTimeout, read later, overrides it.
    /// </summary>
    static double _timeout = 60.0;
    static bool _runLatchProtocol = false;
    static string _softwarePath = "";
    static string _dataPath = "";
    static string _localDataPath = "";
    /// <summary>
    /// Read by End to start the application again after the update.
    /// </summary>
    static bool _restartJalterelWhenFinished = false;
    static bool _runJalterelSilently = false;
    static bool _delivering_SU = false;
    //Static Objects
    static ProgressWindow _progressWindow = null;
    /// <summary>
    /// Set once any small update has launched the application, so the end of step 2 does not launch
    /// it a second time.
    /// </summary>
    static bool SmallUpdateLaunchedJalterel;
    
    /// <summary>
    /// Shared progress state, used as the progress window's DataContext; small-update steps add to
    /// its "progress" value.
    /// </summary>
    static Dictionary<string, object> _progressObject = new Dictionary<string, object> { { "progress", 0.0 }, { "progressTotal", _progressTotal } };
    /// <summary>
    /// Overall outcome. Failed clears it, and Main's finally block turns false into exit code -1.
    /// </summary>
    static bool _result = true;
    static string _reason = null;

    #region Event Handlers
    /// <summary>
    /// A missing ExternalProcessExitedArgs or any non-zero exit code counts as failure. For
    /// example, exit code 3 with the default application fails with "x.exe returned 3".
    /// </summary>
    static bool TestExternalProcessExitedArgs(EventArgs e)
    {
      ExternalProcessExitedArgs ee = e as ExternalProcessExitedArgs;
      if (ee == null || ee.ExitCode != 0)
      {
        Failed(_application + " returned " + (ee == null ? "an error" : ee.ExitCode.ToString()));
        return false;
      }
      return true;
    }

    /// <summary>
    /// Exit handler for step 2's launch; it moves on to step 3 only on a zero exit code.
    /// </summary>
    static void Step2_Finished(object sender, EventArgs e)
    {
      if (!TestExternalProcessExitedArgs(e))
        return;
      StartStep3();
    }

    /// <summary>
    /// Exit handler that step 4 passes only when results are shown. It fills the bar, leaves the
    /// message visible for two seconds, then starts the status-file watch.
    /// </summary>
    static void Step4_Finished(object sender, EventArgs e)
    {
      if (!TestExternalProcessExitedArgs(e))
        return;
      SetProgress(_progressTotal);
      SetLabelText("Update is complete");
      System.Threading.Thread.Sleep(2 * 1000);
      WaitForServicePack();
    }

    /// <summary>
    /// Removes the previous PatcherUI.dat before the launch so the watch cannot read an earlier
    /// run's lines. A delete error fails the update.
    /// </summary>
    static bool PrepareToWaitForServicePack()
    {
      if (!_waitForServicePack)
      {
        return true;
      }
      string path = PatcherDatFile;
      try
      {
        if (File.Exists(path))
        {
          File.Delete(path);
        }
      }
      catch (Exception ex)
      {
        Failed(ex.Message);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns false only for errors that make reading pointless. A missing file gives true with
    /// lines null, so the caller keeps polling.
    /// </summary>
    static bool GetFileLines(string filename, out string[] lines, out string reason)
    {
      lines = null;
      //in some locked down environments the following may throw exceptions
      try
      {
        if (File.Exists(filename))
        {
          lines = File.ReadAllLines(filename);
        }
      }
      catch (IOException ee)
      {
        // These IOException kinds fail the watch. Any other IOException, such as a sharing
        // violation while the file is being written, returns true with lines null, and the read is
        // retried on the next poll.
        if (ee is DirectoryNotFoundException
          || ee is DriveNotFoundException
          || ee is EndOfStreamException
          || ee is FileLoadException
          || ee is FileNotFoundException
          || ee is PathTooLongException)
        {
          reason = ee.Message;
          return false;
        }
        reason = null;
        return true;
      }
      catch (Exception ee)
      {
        reason = ee.Message;
        return false;
      }
      reason = null;
      return true;
    }

    /// <summary>
    /// Polls the status file every 500 ms. The timeout clock restarts whenever the line count
    /// changes, so failure comes only after _timeout minutes with no new line. The last line is
    /// split on '|': "Finished|Succeeded" ends normally, while "Finished|Error" or a bare
    /// "Finished" fails with that status, and any other first field keeps polling.
    /// </summary>
    static void WaitForServicePack()
    {
      // Without the service-pack wait, the run ends here successfully.
      if (!_waitForServicePack)
      {
        Exit();
        return;
      }
      string lastWriteableFile = PatcherDatFile;
      int lastFileCount = 0;
      DateTime start = DateTime.Now;
      while (DateTime.Now.Subtract(start).TotalMinutes < _timeout)
      {
        string reason;
        try
        {
          string[] lines;
          if (!GetFileLines(lastWriteableFile, out lines, out reason))
          {
            Failed(reason);
            return;
          }
          // A null result or an unchanged count is treated as no change and does not reset the
          // clock.
          if (lines != null && lines.Length != lastFileCount)
          {
            start = DateTime.Now;
            lastFileCount = lines.Length;
            if (lastFileCount > 0)
            {
              string[] fields = lines[lastFileCount - 1].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
              if (fields.Length > 0)
              {
                if (fields[0] == "Finished")
                {
                  string status = string.Empty;
                  if (fields.Length > 1)
                  {
                    status = fields[1];
                  }
                  if (status == "Succeeded")
                  {
                    Exit();
                  }
                  else
                  {
                    Failed(string.Format("Service Pack process failed.  Status = '{0}'", status));
                  }
                  return;
                }
              }
            }
          }
        }
        catch (Exception ee)
        {
          Failed(ee.Message);
          return;
        }
        System.Threading.Thread.Sleep(500);
      }
      // With the default _timeout of 60, the message reads "has not changed for 60.0 minutes".
      Failed(string.Format("Timed out - '{0}' has not changed for {1} minutes", lastWriteableFile, string.Format("{0:0.0}", _timeout)));
    }

    /// <summary>
    /// The message boxes and dialog windows shown by this program need a single-threaded apartment.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      try
      {
        // Begin clears the previous exit-code variable, exit-code file and log before anything
        // else can fail.
        Begin();
        ProcessCommandLine(args);
        if (_result)
        {
          // Silent runs skip the waiting dialogs and the progress window and start step 1
          // directly.
          if (_silent)
          {
            DoUpdate();
          }
          else
          {
            
            // Small-update delivery defaults to restarting the application afterwards; the
            // notification window's answer may change that.
            if(_delivering_SU)
            {
              _restartJalterelWhenFinished = true;
              WaitForFendanexApplicationsToClose();
            }
            else
            {
              WaitForJalterelToClose();
            }
            // ShowDialog blocks until the window closes, for example when Exit is called.
            _progressWindow = new ProgressWindow
            {
              DataContext = _progressObject
            };
            _progressWindow.ShowDialog();
          }
        }
      }
      catch (Exception ee)
      {
        // Keeps a reason already recorded by Failed in preference to the exception text.
        if (string.IsNullOrEmpty(_reason))
        {
          _reason = ee.Message;
        }
        _result = false;
      }
      finally
      {
        // A failure becomes exit code -1. Success leaves the default 0, which End publishes.
        if (!_result)
        {
          Environment.ExitCode = -1;
        }
        End();
      }
    }
    #endregion

    #region Report Support Methods

    /// <summary>
    /// Install key from /registry, otherwise the built-in key path.
    /// </summary>
    static string BaseRegistryKey
    {
      get
      {
        return _baseRegistryKey ?? BASE_REGISTRY_KEY;
      }
    }

    /// <summary>
    /// Appends " /silent" when the run itself is silent or the caller forces it.
    /// </summary>
    static string GetSilentArgument(bool forceSilent)
    {
      return (_silent || forceSilent) ? " /silent" : string.Empty;
    }

    /// <summary>
    /// Adds " /run_latch_protocol" when that switch was given.
    /// </summary>
    static string RunLaunchProtocol
    {
      get
      {
        return _runLatchProtocol ? " /run_latch_protocol" : string.Empty;
      }
    }
    #endregion
    #region Paths/Properties
    /// <summary>
    /// Creates %temp%\Fendanex on demand. Returns null if temp is unset or missing, or on any
    /// exception, so callers must handle null.
    /// </summary>
    static string OutputPath
    {
      get
      {
        try
        {
          string path = Environment.GetEnvironmentVariable("temp");
          if (string.IsNullOrEmpty(path))
          {
            return null;
          }
          if (!Directory.Exists(path))
          {
            return null;
          }
          path = Path.Combine(path, "Fendanex");
          if (!Directory.Exists(path))
          {
            Directory.CreateDirectory(path);
          };
          return path;
        }
        catch
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Exit-code file in the temp output folder, or null when that folder is unavailable.
    /// </summary>
    static string ExitCodeFile
    {
      get
      {
        try
        {
          string path = OutputPath;
          if (string.IsNullOrEmpty(path))
          {
            return null;
          }
          return Path.Combine(path, DELIVERER_EXIT_CODE + ".txt");
        }
        catch
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Log file in the temp output folder. A null here makes Log throw, because File.AppendAllText
    /// rejects a null path.
    /// </summary>
    static string LogFile
    {
      get
      {
        try
        {
          string path = OutputPath;
          if (string.IsNullOrEmpty(path))
          {
            return null;
          }
          return Path.Combine(path, LOG_FILE_NAME);
        }
        catch
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Builds "&lt;patch name&gt;.log" in the temp output folder; for example, "fix1.msp" gives
    /// "fix1.msp.log". Without that folder it falls back to the bare name, which resolves against
    /// the current directory.
    /// </summary>
    static string GetMspLogFile(string mspFilename)
    {
      string filename = string.Format("{0}.log", mspFilename);
      try
      {
        string path = OutputPath;
        if (!string.IsNullOrEmpty(path))
        {
          filename = Path.Combine(path, filename);
        }
      }
      catch
      {
      }
      return filename;
    }

    /// <summary>
    /// Status file watched by WaitForServicePack, placed in the local data folder read from the
    /// registry.
    /// </summary>
    static string PatcherDatFile
    {
      get
      {
        return Path.Combine(_localDataPath, "PatcherUI.dat");
      }
    }

    #endregion

    /// <summary>
    /// Does nothing until the progress window exists, so silent runs show no status.
    /// </summary>
    static void SetLabelText(string text)
    {
      if (_progressWindow != null)
      {
        _progressWindow.SetStatusText(text);
      }
    }

    /// <summary>
    /// Truncates to int, so 47.5 shows as 47; without a window this does nothing.
    /// </summary>
    static void SetProgress(double progress)
    {
      if (_progressWindow != null)
      {
        _progressWindow.SetProgress((int)progress);
      }
    }

    /// <summary>
    /// Records the failure and closes the window, but it does not stop the caller, so each caller
    /// returns right after calling it. A later call overwrites _reason.
    /// </summary>
    static void Failed(string reason)
    {
      _result = false;
      _reason = reason;
      if (!_silent)
      {
        MessageBox.Show("Update failed. Reason:\n\n" + reason);
      }
      Exit();
    }

    /// <summary>
    /// In silent mode a running x process is a failure. Otherwise this polls every 5 seconds with
    /// no time limit, and an exception from the process query ends the wait.
    /// </summary>
    static void WaitForJalterelToClose()
    {
      try
      {
        if (Process.GetProcessesByName("x").Length > 0)
        {
          if (_silent)
          {
            Failed("Fendanex application is currently running");
            return;
          }
          SetLabelText("Waiting for x.exe to shut down.");
          do
          {
            System.Threading.Thread.Sleep(5 * 1000);
          } while (Process.GetProcessesByName("x").Length > 0);
        }
      }
      catch{}
    }

    /// <summary>
    /// Used for small-update delivery. If any wait-list process is running, it records the first x
    /// process's executable path and asks the user through the notification window, whose answer
    /// sets the restart flag. It then polls every 5 seconds until none of those processes run. The
    /// kill list is applied in every case.
    /// </summary>
    static void WaitForFendanexApplicationsToClose()
    {
      if (GetHaveProcessesToWaitFor())
      {
        try
        {
          Process[] processes = Process.GetProcessesByName("x");
          if (processes.Length > 0)
          {
            // MainModule can throw for processes this one cannot inspect. The path is then
            // cleared, and End restarts from the core folder.
            _previouslyRunningExePath = processes[0].MainModule.FileName;
          }
        }
        catch
        {
          _previouslyRunningExePath = null;
        }

        NotificationWindow notificationWindow = new NotificationWindow();
        notificationWindow.ShowDialog();
        _restartJalterelWhenFinished = notificationWindow.RestartJalterel;
        do
        {
          System.Threading.Thread.Sleep(5 * 1000);
        } while (GetHaveProcessesToWaitFor());
      }
      
      KillTheDoomedProcesses();
    }

    /// <summary>
    /// Kills the doomed processes. THEY DIE HORRIBLY.
    /// </summary>
    public static void KillTheDoomedProcesses()
    {
      // The try covers one name at a time, so a failed kill skips the rest of that name's
      // processes but not the other names.
      foreach(string processName in ImportantProcesses.ProcessesToKill)
      {
        try
        {
          foreach(Process exterminateProc in Process.GetProcessesByName(processName))
          {
            exterminateProc.Kill();
          }
        }catch{}
      }
    }

    /// <summary>
    /// True as soon as any name in the wait list has a running process; query errors count as not
    /// running.
    /// </summary>
    public static bool GetHaveProcessesToWaitFor()
    {
      foreach(string processName in ImportantProcesses.ProcessesToWaitFor)
      {
        try
        {
          if (Process.GetProcessesByName(processName).Length > 0)
          {
            return true;
          }
        }
        catch{}
      }
      return false;
    }

    /// <summary>
    /// Waits for any "smallupdate" process to exit, checking each second and giving up after 3
    /// minutes without failing.
    /// </summary>
    static void WaitForSmallUpdateToClose()
    {
      DateTime start = DateTime.Now;
      try
      {
        while (Process.GetProcessesByName("smallupdate").Length != 0)
        {
          Thread.Sleep(1000);
          if (DateTime.Now.Subtract(start).TotalMinutes > 3.0)
          {
            break;
          }
        }
      }
      catch{}
    }

    static string StartedByArgument
    {
      get
      {
        return " /started_by " + SysName;
      }
    }

    /// <summary>
    /// First waits for x to close; in silent mode a running x fails the run. The executable comes
    /// from _exePath when set, else from &lt;software&gt;\core. For example, a silent run with the
    /// latch protocol passes "-a /silent /run_latch_protocol /started_by Deliverer". exitedEvent
    /// receives the exit code, and a launch error goes to Failed.
    /// </summary>
    static void LaunchJalterel(bool forceSilent, System.EventHandler exitedEvent)
    {
      WaitForJalterelToClose();
      if (!_result)
      {
        return;
      }
      ProcessStartInfo startInfo = new ProcessStartInfo
      {
        FileName = System.IO.Path.Combine(_exePath ?? Path.Combine(_softwarePath, "core"), _application),
        Arguments = "-a" + GetSilentArgument(forceSilent) + RunLaunchProtocol + StartedByArgument
      };
      string reason;
      if (!ExternalProcess.Launch(startInfo, exitedEvent, _silent, out reason))
      {
        Failed(reason);
      }
    }

    /// <summary>
    /// Formats with 1024-based units and up to two decimals: 1536 gives "1.5 KB", 2621440 gives
    /// "2.5 MB" and 512 gives "512 bytes". Zero gives " bytes", because "#,###" prints no digit for
    /// 0.
    /// </summary>
    static string GetSizeString(long byteCount)
    {
      string res = null;
      if (byteCount >= 1024 * 1024)
      {
        double mb = ((double)byteCount) / (1024 * 1024);
        res = Math.Round(mb, 2).ToString("#,###.##") + " MB";
      }
      else if (byteCount >= 1024)
      {
        double kb = ((double)byteCount) / 1024;
        res = Math.Round(kb, 2).ToString("#,###.##") + " KB";
      }
      else
      {
        res = byteCount.ToString("#,###") + " bytes";
      }
      return res;
    }

    /// <summary>
    /// Reads the file version of the application in &lt;software&gt;\core, taking the revision from
    /// the file's private part. On any error all four parts are 0 and it returns false, which makes
    /// the steps skip their version-based folders.
    /// </summary>
    static bool GetSoftwareVersion(out int major, out int minor, out int build, out int revision)
    {
      major = 0;
      minor = 0;
      build = 0;
      revision = 0;
      try
      {
        FileVersionInfo verInfo = FileVersionInfo.GetVersionInfo(Path.Combine(Path.Combine(_softwarePath, "core"), _application));
        major = verInfo.FileMajorPart;
        minor = verInfo.FileMinorPart;
        build = verInfo.FileBuildPart;
        revision = verInfo.FilePrivatePart;
        return true;
      }
      catch { }
      return false;
    }

    /// <summary>
    /// Case-insensitive match on the extension including its dot, so ".MSP" matches ".msp"; a null
    /// list excludes nothing.
    /// </summary>
    static bool ExcludeExtension(string extension, IEnumerable<string> extensionsToExclude)
    {
      if (extensionsToExclude != null)
      {
        foreach (string extToExclude in extensionsToExclude)
        {
          if (string.Compare(extension, extToExclude, true) == 0)
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Copies only the top-level files of sourceDir, overwriting targets and clearing their
    /// read-only bit. A missing source counts as success. Excluded files still get a "Copying"
    /// label.
    /// </summary>
    static bool CopyFiles(DirectoryInfo sourceDir, DirectoryInfo targetDir, IEnumerable<string> extensionsToExclude)
    {
      if (sourceDir.Exists)
      {
        FileInfo[] files = sourceDir.GetFiles();
        for (int i = 0; i < files.Length; ++i)
        {
          FileInfo sourceFile = files[i];
          SetLabelText(string.Format("Copying {0} ({1})...", sourceFile.Name, GetSizeString(sourceFile.Length)));
          if (!ExcludeExtension(sourceFile.Extension, extensionsToExclude))
          {
            // There are cases where this fails to overwrite the file, 
            // but later succeeds (race condition on file being released?)
            // so let's give this a shot multiple times
            int attempts = 0;
            while (true)
            {
              try
              {
                string targetFile = Path.Combine(targetDir.FullName, sourceFile.Name);
                sourceFile.CopyTo(targetFile, true);
                File.SetAttributes(targetFile, File.GetAttributes(targetFile) & ~FileAttributes.ReadOnly);
              }
              catch(Exception ee)
              {
                Thread.Sleep(1000);
                attempts++;
                // Each failure waits one second, and the fifth consecutive failure on one file
                // fails the update.
                if (attempts > 4)
                {
                  Failed("Error copying file:\n\n" + ee.Message);
                  return false;
                }
                continue;
              }
              break;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Ignores null, empty or missing names and any delete error.
    /// </summary>
    static void TryDeleteFile(string filename)
    {
      try
      {
        if (!string.IsNullOrEmpty(filename))
        {
          if (File.Exists(filename))
          {
            File.Delete(filename);
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Appends one line. It throws when LogFile is null, and inside End that skips all of End's
    /// later steps.
    /// </summary>
    static void Log(string message)
    {
      File.AppendAllText(LogFile, string.Format("{0}{1}", message, Environment.NewLine));
    }

    /// <summary>
    /// Closes the progress window through its dispatcher, so any thread can call it. BeginInvoke
    /// queues the close and returns at once. Without a window, as in silent runs, it does nothing.
    /// </summary>
    static void Exit()
    {
      if (_progressWindow != null)
      {
        _progressWindow.Dispatcher.BeginInvoke(new Action(delegate()
        {
          _progressWindow.Close();
        }));
      }
    }

    static void Begin()
    {
      try
      {
        // Setting the empty value removes the exit-code variable from this process's environment.
        Environment.SetEnvironmentVariable(DELIVERER_EXIT_CODE, string.Empty);
        TryDeleteFile(ExitCodeFile);
        TryDeleteFile(LogFile);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Always runs from Main's finally block. The exit code goes to both the process environment
    /// variable and %temp%\Fendanex\Ixrerio_Exit_Code_Deliverer.txt. Every error here is swallowed so
    /// End can never throw.
    /// </summary>
    static void End()
    {
      try
      {
        // For example, a failure with reason R gives "Update failed.  Reason: 'R'".
        string status = string.Format("Update {0}", _result ? "completed" : "failed");
        if (!string.IsNullOrEmpty(_reason))
        {
          status += string.Format(".  Reason: '{0}'", _reason);
        }
        // The results box is suppressed for small-update delivery even when /show_results was
        // given.
        if (_showResults && !_delivering_SU)
        {
          MessageBox.Show(status, "Update Results");
        }
        Log(status);
        string exitCode = Environment.ExitCode.ToString();
        Environment.SetEnvironmentVariable(DELIVERER_EXIT_CODE, exitCode);
        string exitCodeFile = ExitCodeFile;
        if (!string.IsNullOrEmpty(exitCodeFile))
        {
          File.WriteAllText(exitCodeFile, string.Format("{0}", exitCode));
        }
        // An SPSilent value of "2" is removed after each run.
        ClearSPSilent();
        
        if(_restartJalterelWhenFinished)
        {
          // Prefers the executable that was running before the update if it still exists,
          // otherwise the core-folder copy.
          if (_previouslyRunningExePath != null && File.Exists(_previouslyRunningExePath))
          {
            Process.Start(_previouslyRunningExePath);
          }
          else
          {
            Process.Start(Path.Combine(Path.Combine(_softwarePath, "core"), _application));
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Looks in HKEY_CURRENT_USER first and falls back to HKEY_LOCAL_MACHINE; null when neither has
    /// the key.
    /// </summary>
    static RegistryKey OpenInstallKey(string path, bool writable)
    {
      RegistryKey key = Registry.CurrentUser.OpenSubKey(path, writable);
      return key ?? Registry.LocalMachine.OpenSubKey(path, writable);
    }

    /// <summary>
    /// Runs after the command line is parsed, so registry values such as SPTimeout override the
    /// switches. Software, Location and LocalData are required, and each missing one fails the run.
    /// Values count only when stored as strings, because GetValue returns other types for numeric
    /// registry values.
    /// </summary>
    static void SetAppVars()
    {
      SetLabelText("Checking Registry...");
      RegistryKey key = OpenInstallKey(BaseRegistryKey, false);
      if (key == null)
      {
        Failed("Cannot locate '" + BaseRegistryKey + "' in the registry");
        return;
      }
      string strValue;
      if (_checkSPSilent)
      {
        strValue = key.GetValue(SP_SILENT) as string;
        if (strValue != null)
        {
          int value;
          if (int.TryParse(strValue, out value))
          {
            if (value != 0)
            {
              _silent = true;
            }
          }
        }
      }
      strValue = key.GetValue(SP_TIMEOUT) as string;
      if (strValue != null)
      {
        double value;
        if (double.TryParse(strValue, out value))
        {
          _timeout = value;
        }
      }
      strValue = key.GetValue(SERVICE_PACK_OPTIONS) as string;
      if (strValue != null)
      {
        _servicePackOptions = strValue;
      }
      strValue = key.GetValue("Software") as string;
      if (strValue == null)
      {
        Failed("Cannot locate Jalterel software location information in the registry");
        return;
      }
      _softwarePath = strValue;
      strValue = key.GetValue("Location") as string;
      // Location goes through GetDataPath, which may follow a redirection file or reject a folder
      // without ft.ini.
      strValue = GetDataPath(strValue);
      if (strValue != null)
      {
        _dataPath = strValue;
      }
      else
      {
        Failed("Cannot locate Jalterel data location information in the registry");
        return;
      }
      strValue = key.GetValue("LocalData") as string;
      if (strValue != null)
      {
        _localDataPath = strValue;
      }
      else
      {
        Failed("Cannot locate Jalterel local data location information in the registry");
        return;
      }
      try
      {
        // An optional Debugging subkey may point launches at a different existing folder; errors
        // reading it are ignored.
        RegistryKey debug = key.OpenSubKey("Debugging", false);
        if (debug != null)
        {
          strValue = debug.GetValue("DebugExePath") as string;
          if (!string.IsNullOrEmpty(strValue) && Directory.Exists(strValue))
          {
            _exePath = strValue;
          }
          debug.Close();
        }
      }
      catch
      {
      }
      key.Close();
    }

    /// <summary>
    /// Deletes SPSilent only when it holds the string "2". Any other value, such as "1", stays for
    /// later runs.
    /// </summary>
    static void ClearSPSilent()
    {
      RegistryKey writeableKey = OpenInstallKey(BaseRegistryKey, true);
      if (writeableKey == null)
      {
        return;
      }
      try
      {
        string strValue = writeableKey.GetValue(SP_SILENT) as string;
        if (strValue == null)
        {
          return;
        }
        int value;
        if (!int.TryParse(strValue, out value))
        {
          return;
        }
        if (value != 2)
        {
          return;
        }
        writeableKey.DeleteValue(SP_SILENT);
      }
      catch
      {
      }
      finally
      {
        writeableKey.Close();
      }
    }

    #region Process Methods


    /// <summary>
    /// Each non-empty line of Deliverer.prm in the executable's folder is added after the real
    /// arguments as one more argument, so an option and its value must be on separate lines.
    /// Switches are case-insensitive, unknown ones are ignored, and an option missing its value is
    /// skipped.
    /// </summary>
    internal static void ProcessCommandLine(string[] args)
    {
      List<string> argList = new List<string>(args);
      string prmFilename = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), DEFAULT_PRM_FILENAME);
      if (File.Exists(prmFilename))
      {
        string[] prmFileLines = File.ReadAllLines(prmFilename);
        foreach (string arg in prmFileLines)
        {
          if (arg.Length > 0)
          {
            argList.Add(arg);
          }
        }
      }
      args = argList.ToArray();
      for(int i = 0; i < args.Length; ++i)
      {
        switch (args[i].ToLower())
        {
          case "/registry":
            if (args.Length > i + 1)
            {
              _baseRegistryKey = args[++i];
            }
            break;
          case "/application":
            if (args.Length > i + 1)
            {
              _application = args[++i];
            }
            break;
          case "/exe_path":
            if (args.Length > i + 1)
            {
              _exePath = args[++i];
            }
            break;
          case "/silent":
            _silent = true;
            break;
          case "/silent_jalterel":
            _runJalterelSilently = true;
            break;
          case "/delivering_su":
            _delivering_SU = true;
            break;
          case "/show_results":
            _showResults = true;
            break;
          case "/check_spsilent":
            _checkSPSilent = true;
            break;
          case "/wait_for_service_pack":
            _waitForServicePack = true;
            break;
          case "/run_latch_protocol":
            _runLatchProtocol = true;
            break;
          case "/timeout":
            if (args.Length > i + 1)
            {
              // An unparsable value sets _timeout to 0, because TryParse writes 0 on failure, and
              // the status-file watch then times out at once.
              double.TryParse(args[++i], out _timeout);
            }
            break;
        }
      }
      // Registry values are read last and may override the switches above, including turning on
      // silent mode.
      SetAppVars();

      // Placed after SetAppVars, so silent mode forced by the registry also drops the results box.
      if (_silent) { _showResults = false; }
    }

    internal static void DoUpdate()
    {
      StartStep1();
    }

    /// <summary>
    /// A data folder is valid only if it exists and contains ft.ini.
    /// </summary>
    static bool ValidateRedirectedDataPath(string dataPath)
    {
      DirectoryInfo directory = new DirectoryInfo(dataPath);
      FileInfo file = new FileInfo(Path.Combine(directory.FullName, "ft.ini"));
      return directory.Exists && file.Exists;
    }

    /// <summary>
    /// Ignores case and trailing backslashes, so "C:\Data\" and "c:\data" compare equal.
    /// </summary>
    static int PathComparision(string path1, string path2)
    {
      path1 = path1.TrimEnd('\\').ToLower();
      path2 = path2.TrimEnd('\\').ToLower();
      return string.Compare(path1, path2);
    }

    /// <summary>
    /// When redirection.txt is present, its first line replaces the path only if that folder is
    /// valid; otherwise the original path is kept without being checked. Without the file, the
    /// original must itself be valid, or null is returned.
    /// </summary>
    public static string GetDataPath(string dataPath)
    {
      if (dataPath == null)
      {
        return null;
      }
      FileInfo redirectionFile = new FileInfo(Path.Combine(dataPath, @"redirection.txt"));
      if (redirectionFile.Exists)
      {
        string[] lines = File.ReadAllLines(redirectionFile.FullName);
        if (lines.Length > 0)
        {
          string newPath = lines[0];
          if (ValidateRedirectedDataPath(newPath))
          {
            if (PathComparision(dataPath, newPath) != 0)
            {
              dataPath = newPath;
            }
          }
        }
      }
      else if (!ValidateRedirectedDataPath(dataPath))
      {
        return null;
      }
      return dataPath;
    }

    #region StartStep1

    static void StartStep1()
    {
      WaitForJalterelToClose();
      if (!_result)
      {
        return;
      }
      int major;
      int minor;
      int build;
      int revision;
      if (GetSoftwareVersion(out major, out minor, out build, out revision))
      {
        string sver = major + "." + minor;
        string appPath = Path.GetDirectoryName(Application.ExecutablePath);
        DirectoryInfo srcDir = new DirectoryInfo(Path.Combine(appPath, sver));
        DirectoryInfo tgtDir = new DirectoryInfo(Path.Combine(_softwarePath, "Core"));
        if (!CopyFiles(srcDir, tgtDir, null)) return;
      }
      SetProgress(2);
      StartStep2();
    }
    #endregion
    #region StartStep2
    /// <summary>
    /// Builds the queue of small-update folders and starts draining it. Each folder's share of the
    /// 95 points is split between its patches and its finish.
    /// </summary>
    static void StartStep2()
    {
      SetLabelText("Verifying previous updates...");
      SmallUpdateDirs.Clear();
      GatherSmallUpdates(SmallUpdateDirs);
      if (SmallUpdateDirs.Count > 0)
      {
        // Integer division: 3 folders give 31 points each, and half a share is then 15.
        _progressPerUpdate = _progressForAllUpdates / SmallUpdateDirs.Count;
      }
      SmallUpdateLaunchedJalterel = false;
      ProcessSmallUpdates();
    }

    static string GetSortableFileVersion(int major, int minor, int build, int revision)
    {
      return string.Format("{0:D10}{1:D10}{2:D10}{3:D10}", major, minor, build, revision);
    }

    /// <summary>
    /// A name like "5.3" is read as build.revision under the current major and minor, and a
    /// four-part name supplies all parts. Either kind is processed only when above the current
    /// version. Any other name is always processed and sorted by its raw text.
    /// </summary>
    static bool NeedToProcessSmallUpdateFolder(string folder, int currentMajor, int currentMinor, int currentBuild, int currentRevision, out string sortable)
    {
      string currentSortable = GetSortableFileVersion(currentMajor, currentMinor, currentBuild, currentRevision);
      string[] fields = folder.Split('.');
      if (fields.Length == 2)
      {
        int build;
        int revision;
        if (int.TryParse(fields[0], out build)
          && int.TryParse(fields[1], out revision))
        {
          sortable = GetSortableFileVersion(currentMajor, currentMinor, build, revision);
          return (string.Compare(sortable, currentSortable, StringComparison.Ordinal) > 0);
        }
      }
      else if (fields.Length == 4)
      {
        int sMajor;
        int sMinor;
        int major;
        int minor;
        if (int.TryParse(fields[0], out sMajor)
          && int.TryParse(fields[1], out sMinor)
          && int.TryParse(fields[2], out major)
          && int.TryParse(fields[3], out minor))
        {
          sortable = GetSortableFileVersion(sMajor, sMinor, major, minor);
          return (string.Compare(sortable, currentSortable, StringComparison.Ordinal) > 0);
        }
      }
      sortable = folder;
      return true;
    }

    /// <summary>
    /// Looks in &lt;exe folder&gt;\&lt;major&gt;.&lt;minor&gt;\Small Update. Qualifying subfolders
    /// are added in version order, then the Small Update folder itself last. SortedList.Add throws
    /// if two folders give the same key, such as "5.3" and "5.03".
    /// </summary>
    static void GatherSmallUpdates(List<DirectoryInfo> dirs)
    {
      int major;
      int minor;
      int build;
      int revision;
      if (GetSoftwareVersion(out major, out minor, out build, out revision))
      {
        // Rounds minor up to the end of its block of 100; for example, 37 gives 99 and 105 gives
        // 199.
        int minorCeiling = minor - (minor % _progressTotal) + _progressTotal - 1;
        if (minor <= minorCeiling)
        {
          string sver = major.ToString() + "." + minor.ToString();
          string appPath = Path.GetDirectoryName(Application.ExecutablePath);
          string dirToCheck = Path.Combine(appPath, sver);
          if (Directory.Exists(dirToCheck))
          {
            DirectoryInfo destDir = new DirectoryInfo(Path.Combine(dirToCheck, SMALL_UPDATE));
            if (destDir.Exists)
            {
              SortedList<string, DirectoryInfo> temp = new SortedList<string, DirectoryInfo>();
              foreach (DirectoryInfo subDir in destDir.GetDirectories())
              {
                string sortable;
                if (NeedToProcessSmallUpdateFolder(subDir.Name, major, minor, build, revision, out sortable))
                {
                  temp.Add(sortable, subDir);
                }
              }
              dirs.AddRange(temp.Values);
              dirs.Add(destDir);
            }
          }
        }
      }
    }

    /// <summary>
    /// Takes the next folder off the front of the queue, and each folder's finish calls back here.
    /// Once the queue is empty, step 2 launches the application itself if no small update did.
    /// Otherwise it finishes with a made-up success code.
    /// </summary>
    static void ProcessSmallUpdates()
    {
      if (SmallUpdateDirs.Count == 0)
      {
        if (!SmallUpdateLaunchedJalterel)
        {
          LaunchJalterel(_runJalterelSilently, Step2_Finished);
        }
        else
        {
          Step2_Finished(null, new ExternalProcessExitedArgs(0));
        }
        return;
      }
      DirectoryInfo dir = SmallUpdateDirs[0];
      SmallUpdateDirs.Remove(dir);
      ProcessSmallUpdate(dir);
    }

    /// <summary>
    /// Adds the second half of the folder's progress share and continues with the next folder.
    /// </summary>
    static void SmallUpdate_Finished(object sender, EventArgs e)
    {
      if (!TestExternalProcessExitedArgs(e))
      {
        return;
      }
      SetProgress((double)_progressObject["progress"] + (_progressPerUpdate / 2));
      ProcessSmallUpdates();
    }

    /// <summary>
    /// Runs msiexec on one patch and waits for it. True means msiexec could be started and has
    /// exited; its exit code is not examined.
    /// </summary>
    static bool ProcessMsp(FileInfo mspFile)
    {
      SetLabelText("Processing msp file");
      // Installs quietly with a verbose log in %temp%\Fendanex. Registry ServicePackOptions are
      // appended as raw msiexec arguments.
      string args = string.Format("/p \"{0}\" /L* \"{1}\" /qn REINSTALL=ALL REINSTALLMODE=omus", mspFile.FullName, GetMspLogFile(mspFile.Name));
      if (!string.IsNullOrEmpty(_servicePackOptions))
      {
        args += " " + _servicePackOptions;
      }
      ProcessStartInfo startInfo = new ProcessStartInfo("msiexec.exe", args);
      try
      {
        using (Process process = Process.Start(startInfo))
        {
          process.WaitForExit();
        }
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Applies the folder's .msp files in lower-cased name order, each adding half a share; with a
    /// 31-point share and 2 patches, each adds 15. If the folder holds any other file, the non-.msp
    /// files are copied to the data inbox and the application is launched silently to process them,
    /// finishing through SmallUpdate_Finished. Otherwise that handler is called directly.
    /// </summary>
    static void ProcessSmallUpdate(DirectoryInfo dir)
    {
      SortedList<string, FileInfo> mspFiles = new SortedList<string, FileInfo>();
      foreach (FileInfo fileInfo in dir.GetFiles(SMALL_UPDATE_MSP_PATTERN, SearchOption.TopDirectoryOnly))
      {
        FileInfo mspFile = fileInfo;
        mspFiles.Add(mspFile.Name.ToLower(), mspFile);
      }
      foreach (FileInfo fileInfo in mspFiles.Values)
      {
        FileInfo mspFile = fileInfo;
        if (!ProcessMsp(mspFile))
        {
          Failed("Error applying patch " + mspFile.Name);
          return;
        }
        SetProgress((double)_progressObject["progress"] + (_progressPerUpdate / 2));
      }
      FileInfo[] allfiles = dir.GetFiles("*.*", SearchOption.TopDirectoryOnly);
      if (allfiles.Length > mspFiles.Count)
      {
        DirectoryInfo destDir = new DirectoryInfo(Path.Combine(Path.Combine(_dataPath, XCENTRAL), INBOX));
        if (!CopyFiles(dir, destDir, new List<string>(new string[] { SMALL_UPDATE_MSP_EXT })))
        {
        }
        SetLabelText("Processing data object");
        SmallUpdateLaunchedJalterel = true;
        LaunchJalterel(true, SmallUpdate_Finished);
      }
      else
      {
        SmallUpdate_Finished(null, new ExternalProcessExitedArgs(0));
      }
    }
    #endregion
    #region StartStep3
    /// <summary>
    /// Copies update files into the data folder's inbox. It first copies from each
    /// &lt;major&gt;.&lt;minor&gt;\Updates, starting at the current minor and stopping at the first
    /// missing version folder, then from &lt;exe folder&gt;\Updates.
    /// </summary>
    static void StartStep3()
    {
      string appPath = Path.GetDirectoryName(Application.ExecutablePath);
      DirectoryInfo xcentralInbox = new DirectoryInfo(Path.Combine(Path.Combine(_dataPath, XCENTRAL), INBOX));
      int major;
      int minor;
      int build;
      int revision;
      if (GetSoftwareVersion(out major, out minor, out build, out revision))
      {
        int minorCeiling = minor - (minor % _progressTotal) + _progressTotal - 1;
        // For example, version 8.37 checks 8.37, 8.38 and so on up to 8.99.
        for (int newMinor = minor; newMinor <= minorCeiling; ++newMinor)
        {
          string sver = major.ToString() + "." + newMinor.ToString();
          string dirToCheck = Path.Combine(appPath, sver);
          if (!Directory.Exists(dirToCheck))
          {
            break;
          }
          DirectoryInfo destDir = new DirectoryInfo(Path.Combine(dirToCheck, "Updates"));
          if (!CopyFiles(destDir, xcentralInbox, null)) return;
        }
      }
      DirectoryInfo tgtDir = new DirectoryInfo(Path.Combine(appPath, "Updates"));
      if (!CopyFiles(tgtDir, xcentralInbox, null)) return;
      StartStep4();
    }
    #endregion
    #region StartStep4
    /// <summary>
    /// Without /show_results no exit handler is passed, and the status-file watch starts right
    /// after the launch. With it, Step4_Finished starts the watch once the application exits.
    /// </summary>
    static void StartStep4()
    {
      EventHandler ev = _showResults ? new EventHandler(Step4_Finished) : null;
      if (!PrepareToWaitForServicePack())
      {
        return;
      }
      // Gives a running smallupdate process time to finish before the final launch.
      WaitForSmallUpdateToClose();
      SetLabelText("Launching update...");
      LaunchJalterel(_runJalterelSilently, ev);
      if (!_result)
      {
        return;
      }
      if (ev == null)
      {
        WaitForServicePack();
      }
      else
      {
        SetLabelText("Running update...");
      }
    }
    #endregion
    #endregion
    #region work vars
    /// <summary>
    /// Queue shared by StartStep2 and ProcessSmallUpdates; folders are removed from the front as
    /// they are processed.
    /// </summary>
    static readonly List<DirectoryInfo> SmallUpdateDirs = new List<DirectoryInfo>();
    /// <summary>
    /// Progress points per small-update folder, set by StartStep2.
    /// </summary>
    static int _progressPerUpdate = 0;
    #endregion
  }
}
