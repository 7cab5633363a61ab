/*
 * Starts the installer, standalone, configuration and main programs for one InstallVersion, and
 * reports any failure as a resource-string reason rather than throwing. Initialize must run first,
 * because it stores the version and company type that every later start and file lookup reads.
 * Each Start method first lets CheckForFakeProcessing handle the call when a test flag is set.
 * Otherwise it finds its executable and starts it with Process.Start, wiring the caller's Exited
 * handler. The MSI start is a chain: the .msi runs first, then each .msp in its folder in turn,
 * with MsxDone advancing the shared _curMspIndex and finally calling the caller's handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Linq;

namespace xiwrapper
{
  internal class ProcessLauncher
  {
    #region Variables
    /// <summary>
    /// Arguments for the .msi: run with no UI, log everything to the file {0} (overwriting it), and
    /// set an empty AUTOSTARTCONFIG_UI property.
    /// </summary>
    private const string _msiParamFormat = "/qn /l* \"{0}\" AUTOSTARTCONFIG_UI=\"\"";
    /// <summary>
    /// Patches use /l+* so each .msp appends to the msi.log that the .msi started instead of
    /// replacing it.
    /// </summary>
    private const string _mspParamFormat = "/qn /l+* \"{0}\"";
    private const string _xm8ConfigParam = "/silent";

    /// <summary>
    /// Set by Initialize and null until then; while null, every file lookup fails with a not-found
    /// reason.
    /// </summary>
    private InstallVersion _curProcessVersion;
    /// <summary>
    /// A value of -1 keeps COMPANY_TYPE off the MSI command line; see GetCommandLineParams.
    /// </summary>
    private int _companyType;
    /// <summary>
    /// Lowercased full paths of the .msp files beside the .msi, or null when there are none.
    /// Membership in this set decides which arguments LaunchMsxFile uses.
    /// </summary>
    private SortedSet<string> _mspFiles;
    /// <summary>
    /// Index into _mspFiles of the patch launched last; it is -1 while the .msi itself is running.
    /// </summary>
    private int _curMspIndex;
    /// <summary>
    /// The caller's handler from StartMsiProcess, held back until the whole .msi/.msp chain ends.
    /// </summary>
    private EventHandler _originalExitedFunction;
    #endregion ~ Variables

    #region Public Methods
    internal void Initialize([Core.Sys.NotNull] InstallVersion curProcessVersion,
      [Core.Sys.NotNull] InstallWrapperBusi busi)
    {
      // Invalid input returns without touching state, so whatever version was stored before
      // (possibly null) stays in effect.
      if (curProcessVersion == null || curProcessVersion.Version == null ||
        busi == null)
      {
        return;
      }
      _companyType = busi.GetCompanyType();

      Xm8Version version;
      // Fills the version's DVD folder from busi's known DVD versions only when it has none yet.
      // This changes the caller's object, and GetVersionPath later reads that folder from it.
      if (curProcessVersion.Version.DvdDirectory == null &&
        busi.DvdVersions.TryGetValue(curProcessVersion.Version.Key, out version))
      {
        curProcessVersion.Version.DvdDirectory = version.DvdDirectory;
      }
      _curProcessVersion = curProcessVersion;
    }

    internal bool StartTestProcess([Core.Sys.CanBeNull] EventHandler exitedFunction, out string reason)
    {
      try
      {
        // Runs a fixed test executable instead of an installer; CheckForFakeProcessing calls this
        // when FakeProcessing is on.
        var pathToReturnValueProgram = @"C:\sd\27\Test\TestReturnValue\bin\Debug\TestReturnValue.exe";

        Process process = Process.Start(pathToReturnValueProgram);
        if (process == null)
        {
          reason = XiWrapper.Res.RC.GetStr("MSI_LAUNCH_ERR");
          return false;
        }

        if (exitedFunction != null)
        {
          process.EnableRaisingEvents = true;
          process.Exited += exitedFunction;
        }
        reason = null;
        return true;
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        reason = ex.Message;
        return false;
      }
    }

    internal bool StartMsiProcess([Core.Sys.CanBeNull] EventHandler exitedFunction, out string reason)
    {
      bool result;
      // When a test flag is set, CheckForFakeProcessing handles the call and its result is
      // returned as is.
      if (CheckForFakeProcessing(exitedFunction, out result, out reason))
      {
        return result;
      }
      string file;
      // This call also fills _mspFiles, which LaunchMsxFile and MsxDone read for the rest of the
      // chain.
      if (!GetMsiFile(out file, out _mspFiles, out reason))
      {
        return false;
      }
      _curMspIndex = -1;
      _originalExitedFunction = exitedFunction;

      // MsxDone, not the caller's handler, receives the .msi's exit so that the patches can follow
      // it.
      return LaunchMsxFile(file, MsxDone, out reason);
    }

    private bool LaunchMsxFile(string file, [Core.Sys.CanBeNull] EventHandler exitedFunction,
      out string reason)
    {
      try
      {
        string msiLogFileName;
        // Every step of the chain logs to the same msi.log in the version's temp folder.
        if (!GetMsiLog(_curProcessVersion, out msiLogFileName, out reason))
        {
          return false;
        }
        string paramsString;
        // _mspFiles holds lowercased paths, so file is lowercased before the lookup. The .msi path
        // is not in the set, so it gets the full MSI parameters.
        if (_mspFiles != null && _mspFiles.Contains(file.ToLower()))
        {
          paramsString = string.Format(_mspParamFormat, msiLogFileName);
        }
        else
        {
          paramsString = GetCommandLineParams(file, msiLogFileName);
        }

        Process process = Process.Start(file, paramsString);
        if (process == null)
        {
          reason = XiWrapper.Res.RC.GetStr("MSI_LAUNCH_ERR");
          return false;
        }

        // Exit events are enabled even when there is no handler, unlike in StartTestProcess.
        process.EnableRaisingEvents = true;
        if (exitedFunction != null)
        {
          process.Exited += exitedFunction;
        }
        reason = null;
        return true;
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        reason = ex.Message;
        return false;
      }
    }

    private void DoOriginalExit(object sender, EventArgs args)
    {
      if (_originalExitedFunction != null)
      {
        _originalExitedFunction(sender, args);
      }
    }

    /// <summary>
    /// Exit handler for each step of the chain. The chain ends with one call to the caller's
    /// handler when the sender is not a Process, the exit code is non-zero, the list is exhausted,
    /// or the next launch fails. Example with two patches: the .msi exits 0 and the index goes from
    /// -1 to 0, so the first .msp starts; it exits 0 and the index becomes 1, so the second starts;
    /// it exits 0 and the index becomes 2, which equals Count, so the caller is notified.
    /// </summary>
    private void MsxDone(object sender, EventArgs args)
    {
      Process process = sender as Process;
      if (process == null)
      {
        DoOriginalExit(sender, args);
        return;
      }
      if (process.ExitCode != 0)
      {
        DoOriginalExit(sender, args);
        return;
      }
      ++_curMspIndex;
      if (_mspFiles == null || _curMspIndex >= _mspFiles.Count)
      {
        DoOriginalExit(sender, args);
        return;
      }
      string reason;
      // ElementAt walks the SortedSet, so the patches run in the set's sorted order of their
      // lowercased paths.
      if (!LaunchMsxFile(_mspFiles.ElementAt(_curMspIndex), MsxDone, out reason))
      {
        DoOriginalExit(sender, args);
      }
    }

    internal bool StartStandAloneProcess([Core.Sys.CanBeNull] EventHandler exitedFunction, out string reason)
    {
      bool result;
      if (CheckForFakeProcessing(exitedFunction, out result, out reason))
      {
        return result;
      }
      string file;
      if (!GetStandAloneFile(out file, out reason))
      {
        return false;
      }
      try
      {
        Process process = Process.Start(file);
        if (process == null)
        {
          reason = XiWrapper.Res.RC.GetStr("STANDALONE_LAUNCH_ERR");
          return false;
        }
        process.EnableRaisingEvents = true;
        // Adding a null handler to an event is allowed and adds nothing.
        process.Exited += exitedFunction;

        reason = null;
        return true;
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        reason = ex.Message;
        return false;
      }
    }
    
    /// <summary>
    /// Builds the argument string for the .msi. Example: the UI culture maps to a non-US-English
    /// language L, a file L.mst sits next to the .msi, and the company type is 3. The result is
    /// then TRANSFORMS="dir\L.mst" /qn /l* "log" AUTOSTARTCONFIG_UI="" COMPANY_TYPE="3".
    /// </summary>
    private string GetCommandLineParams([Core.Sys.NotNull] string file, string logFileName)
    {
      if (file == null)
      {
        return "";
      }

      string result = string.Format(_msiParamFormat, logFileName);

      // Use language specific file if available
      string languageName =
        Program.CultureToLanguage(CultureInfo.CurrentUICulture.Name);
      if (languageName != null
        && languageName != Program.LANGUAGE_ENGLISH_US)
      {
        string languageFileName = Path.Combine(
          Path.GetDirectoryName(file), languageName + ".mst");

        if (File.Exists(languageFileName))
        {
          result = string.Format("TRANSFORMS=\"{0}\" {1}",
            languageFileName, result);
        }
      }
      if (_companyType != -1)
      {
        result = string.Format("{0} COMPANY_TYPE=\"{1}\"", result, _companyType);
      }
      return result;
    }

    /// <summary>
    /// True when x.exe can be found through the registry path, the same lookup that the config and
    /// main starts use.
    /// </summary>
    internal bool AlreadyInstalled()
    {
      string file;
      string reason;
      return GetXm8File(out file, out reason);
    }

    /// <summary>
    /// The leading space lets this be appended directly to other arguments; with _xm8ConfigParam
    /// the result is "/silent /started_by XIWrapper".
    /// </summary>
    private static string StartedByArgument
    {
      get { return " /started_by XIWrapper"; }
    }

    internal bool StartXm8ConfigProcess([Core.Sys.CanBeNull] EventHandler exitedFunction, out string reason)
    {
      bool result;
      if (CheckForFakeProcessing(exitedFunction, out result, out reason))
      {
        return result;
      }
      string file;
      if (!GetXm8File(out file, out reason))
      {
        return false;
      }
      try
      {
        Process process = Process.Start(file, _xm8ConfigParam + StartedByArgument);
        if (process == null)
        {
          reason = XiWrapper.Res.RC.GetStr("CONFIG_LAUNCH_ERR");
          return false;
        }

        process.EnableRaisingEvents = true;
        process.Exited += exitedFunction;

        reason = null;
        return true;
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        reason = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Starts the main program without watching its exit, so no handler goes to the fake check
    /// either.
    /// </summary>
    internal bool StartXm8Process(out string reason)
    {
      bool result;
      if (CheckForFakeProcessing(null, out result, out reason))
      {
        return result;
      }
      string file;
      if (!GetXm8File(out file, out reason))
      {
        return false;
      }
      try
      {
        if (Process.Start(file, StartedByArgument) == null)
        {
          reason = string.Format(XiWrapper.Res.RC.GetStr("IXRERIO_LAUNCH_ERR"),
            Program.ProductDisplayName);
          return false;
        }

        reason = null;
        return true;
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        reason = ex.Message;
        return false;
      }
    }
    #endregion ~ Public Methods

    #region Private Methods
    /// <summary>
    /// Returns true when a test flag has handled the call, and the caller should then return
    /// result. When FlagOn reports the combined fake-result mask as on, the handler is called at
    /// once with a null sender and null args, and result is true. With FakeProcessing, the test
    /// executable runs and whether it started becomes result. Otherwise the method returns false
    /// with result true and reason null.
    /// </summary>
    private bool CheckForFakeProcessing([Core.Sys.CanBeNull] EventHandler exitedFunction, out bool result,
      out string reason)
    {
      if (InstallWrapperBusi.FlagOn(TestFlag.FakeProcessingSuccess
        | TestFlag.FakeProcessingFailed))
      {
        if (exitedFunction != null)
        {
          exitedFunction(null, null);
        }
        reason = null;
        result = true;
        return true;
      }
      if (InstallWrapperBusi.FlagOn(TestFlag.FakeProcessing))
      {
        result = StartTestProcess(exitedFunction, out reason);
        return true;
      }
      result = true;
      reason = null;
      return false;
    }

    /// <summary>
    /// Returns an empty string when no DVD folder is known; callers treat length zero as a
    /// navigation failure.
    /// </summary>
    private string GetVersionPath()
    {
      if (_curProcessVersion.Version.DvdDirectory != null)
      {
        return _curProcessVersion.Version.DvdDirectory.FullName;
      }

      return string.Empty;
    }

    private bool GetMsiFile(out string file, out SortedSet<string> mspFiles, out string reason)
    {
      file = null;
      mspFiles = null;
      if (_curProcessVersion == null)
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("COULD_NOT_FIND_FILE_FOR_SPECIFIED_VERSION"), "ixrerio.msi");
        return false;
      }

      string path = GetVersionPath();
      if (path.Length == 0 || !Directory.Exists(path))
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("COULD_NOT_NAVIGATE_TO_PATH"), path);
        return false;
      }

      string cdPath;
      // Historical versions keep the .msi under one of several CD folder names. The last name is
      // used without checking, so a missing folder then shows up as FILE_NOT_FOUND below.
      if (_curProcessVersion.Historical)
      {
        // Check in order of newest first.
        cdPath = Path.Combine(path, "CD - Multiple Version Install");
        if (!Directory.Exists(cdPath))
        {
          cdPath = Path.Combine(path, "CD - Multiple License");
          if (!Directory.Exists(cdPath))
          {
            cdPath = Path.Combine(path, "CD - Dual License");
          }
        }
      }
      else
      {
        cdPath = Path.Combine(path, "CD");
      }
      file = Path.Combine(cdPath, "ixrerio.msi");
      if (!File.Exists(file))
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("FILE_NOT_FOUND"), file);
        return false;
      }
      // Every .msp in the same folder becomes a patch in the chain. The lowercasing here must
      // match the lookup in LaunchMsxFile.
      string[] msps = Directory.GetFiles(cdPath, "*.msp");
      if (msps.Length > 0)
      {
        mspFiles = new SortedSet<string>();
        foreach (string msp in msps)
        {
          mspFiles.Add(msp.ToLower());
        }
      }
      reason = null;
      return true;
    }

    /// <summary>
    /// Static so that other code can find the MSI log for a version; it creates the version's temp
    /// folder if needed.
    /// </summary>
    internal static bool GetMsiLog(InstallVersion version, out string file,
      out string reason)
    {
      string tempFolder;
      if (!GetVersionTempFolder(version, out tempFolder, out reason))
      {
        file = null;
        return false;
      }
      file = Path.Combine(tempFolder, "msi.log");
      reason = null;
      return true;
    }

    private bool GetStandAloneFile(out string file, out string reason)
    {
      file = null;
      if (_curProcessVersion == null)
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("COULD_NOT_FIND_FILE_FOR_SPECIFIED_VERSION"), "standalone.exe");
        return false;
      }

      string path = GetVersionPath();
      if (path.Length == 0 || !Directory.Exists(path))
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("COULD_NOT_NAVIGATE_TO_PATH"), path);
        return false;
      }

      path = Path.Combine(path, "CD");
      file = Path.Combine(path, "standalone.exe");
      if (!File.Exists(file))
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("FILE_NOT_FOUND"), file);
        return false;
      }
      reason = null;
      return true;
    }

    private bool GetXm8File(out string file, out string reason)
    {
      file = null;
      if (_curProcessVersion == null)
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("COULD_NOT_FIND_FILE_FOR_SPECIFIED_VERSION"), "x.exe");
        return false;
      }

      string path;
      if (!InstallWrapperBusi.GetRegistryPath(_curProcessVersion, out path, out reason))
      {
        return false;
      }
      // Unlike the DVD files, x.exe is looked up in the core subfolder of the installed path read
      // from the registry.
      path = Path.Combine(path, "core");
      file = Path.Combine(path, "x.exe");
      if (!File.Exists(file))
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("FILE_NOT_FOUND"), file);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Among the Jalterel*.log files in the version's temp folder, picks the one with the latest
    /// write time. Files created before createdAfter are skipped, so a leftover log from an older
    /// run is not picked; one created exactly at createdAfter is kept.
    /// </summary>
    internal static bool GetXm8Log(InstallVersion version, DateTime createdAfter, 
      out string file, out string reason)
    {
      file = null;
      string tempFolder;
      if (!GetVersionTempFolder(version, out tempFolder, out reason))
      {
        return false;
      }

      DirectoryInfo dirInfo = new DirectoryInfo(tempFolder);
      FileInfo bestFileInfo = null;
      foreach (FileInfo fileInfo in
        dirInfo.GetFiles("Jalterel*.log", SearchOption.TopDirectoryOnly))
      {
        if (createdAfter > fileInfo.CreationTime)
        {
          continue;
        }
        if (bestFileInfo == null || fileInfo.LastWriteTime > bestFileInfo.LastWriteTime)
        {
          bestFileInfo = fileInfo;
        }
      }
      if (bestFileInfo == null)
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("FILE_NOT_FOUND"), "Jalterel*.log");
        return false;
      }
      file = bestFileInfo.FullName;
      reason = null;
      return true;
    }

    /// <summary>
    /// Resolves the system temp path combined with version.TempFolder and creates that folder when
    /// absent. A null version returns false with an empty reason; a creation failure is logged and
    /// its message is returned as the reason.
    /// </summary>
    private static bool GetVersionTempFolder([Core.Sys.NotNull] InstallVersion version,
      out string path, out string reason)
    {
      path = "";
      reason = "";
      if (version == null)
      {
        return false;
      }

      path = System.IO.Path.GetTempPath();
      if (!Directory.Exists(path))
      {
        reason = string.Format(XiWrapper.Res.RC.GetStr("COULD_NOT_NAVIGATE_TO_PATH"), path);
        return false;
      }

      path = Path.Combine(path, version.TempFolder);

      try
      {
        if (!Directory.Exists(path))
        {
          Directory.CreateDirectory(path);
        }
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        reason = ex.Message;
        return false;
      }
      reason = null;
      return true;
    }
    #endregion ~ Private Methods
  }
}
