/*
 * Controls one named Windows service through a ServiceController plus advapi32 calls. Enable and
 * Disable first change the start type with ChangeServiceConfig. Only if that succeeds do they
 * start or stop the service, polling in fixed steps until it reaches the target status.
 * GetServiceRunMode reads the start type with the two-call QueryServiceConfig pattern and combines
 * it with the controller's status into ServiceRunMode flags. A missing service is reported as
 * NotInstalled rather than thrown. Dispose closes the controller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using Core.Sys;
using Microsoft.Win32.SafeHandles;

namespace XCDownloadApplet {
  public class ServiceHelper : IDisposable {
    #region Public Constants and Enums

    /// <summary>
    /// NotInstalled is also returned when a start-mode change throws InvalidOperationException or
    /// Win32Exception.
    /// </summary>
    public enum ServiceCommandResult {
      NotInstalled = 0,
      StartupModeChangeFailed = 1,
      StartupModeChangeSuccess = 2,
      ServiceStarted = 3,
      StartNotNeeded = 4,
      StartTimedOut = 5,
      ServiceStopped = 6,
      StopNotNeeded = 7,
      StopTimedOut = 8
    }

    /// <summary>
    /// The low bits hold the run state and the higher bits the start mode. For example,
    /// AutomaticRunning is 0x04 | 0x02 = 0x06.
    /// </summary>
    [Flags]
    public enum ServiceRunMode {
      NotInstalled = 0x0,
      Stopped = 0x01,
      Running = 0x02,
      Automatic = 0x04,
      Disabled = 0x08,
      Manual = 0x10,
      AutomaticStopped = Automatic | Stopped,
      AutomaticRunning = Automatic | Running,
      ManualStopped = Manual | Stopped,
      ManualRunning = Manual | Running,
      DisabledStopped = Disabled | Stopped,
      DisabledRunning = Disabled | Running,
      Unknown = 0x20,
      // Named by 085, which no version of the enum held; added at the end, no number moved.
      // AppletModel tests them as masks ((mode & mask) > 0) for the run state its branch acts on:
      // running (whether the start mode stays or is set enabled or disabled) and stopped.
      RunningWithStartModeDisabled = Running,
      RunningWithStartModeEnabled = Running,
      StoppedWithStartModeEnabled = Stopped
    }

    #endregion

    #region System calls

    /// <summary>
    /// These values match the Win32 start types passed to and read from the API. NotInstalled (-1)
    /// is a local marker for a start type that could not be read.
    /// </summary>
    private enum ServiceStartMode {
      NotInstalled = -1,
      Boot = 0x0,
      System = 0x1,
      Automatic = 0x2,
      Manual = 0x3,
      Disabled = 0x4
    }

    /// <summary>
    /// Passing this value for service type and error control, plus null strings, changes only the
    /// start type.
    /// </summary>
    private const UInt32 SERVICE_NO_CHANGE = 0xFFFFFFFF;

    [DllImport("advapi32.dll", SetLastError = true, EntryPoint = "ChangeServiceConfig", CharSet = CharSet.Unicode)]
    private static extern Boolean ChangeServiceConfig(
      SafeHandle hService,
      UInt32 nServiceType,
      UInt32 nStartType,
      UInt32 nErrorControl,
      String lpBinaryPathName,
      String lpLoadOrderGroup,
      IntPtr lpdwTagId,
      [In] char[] lpDependencies,
      String lpServiceStartName,
      String lpPassword,
      String lpDisplayName);

    /// <summary>
    /// First called with a zero-size buffer to learn the size it needs, then again with a buffer of
    /// that size.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "QueryServiceConfig", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern Boolean QueryServiceConfig(SafeHandle hService,
                                                     IntPtr intPtrQueryConfig,
                                                     Int32 cbBufSize,
                                                     out Int32 pcbBytesNeeded);

    #endregion

    #region struct QUERY_SERVICE_CONFIG

    /// <summary>
    /// Field order must match the native structure, because PtrToStructure maps it sequentially
    /// from the buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct QUERY_SERVICE_CONFIG {
      [MarshalAs(UnmanagedType.U4)] internal ServiceType dwServiceType;
      [MarshalAs(UnmanagedType.U4)] internal ServiceStartMode dwStartType;
      internal Int32 dwErrorControl;
      [MarshalAs(UnmanagedType.LPWStr)] internal String lpBinaryPathName;
      [MarshalAs(UnmanagedType.LPWStr)] internal String lpLoadOrderGroup;
      internal Int32 dwTagId;
      [MarshalAs(UnmanagedType.LPWStr)] internal String lpDependencies;
      [MarshalAs(UnmanagedType.LPWStr)] internal String lpServiceStartName;
      [MarshalAs(UnmanagedType.LPWStr)] internal String lpDisplayName;
    }
    #endregion

    #region Constructor, Destructor, and Dispose

    private const Int32 ERROR_INSUFFICIENT_BUFFER = 122;
    /// <summary>
    /// All timeouts are in seconds. Waits advance in 5-second steps, so the 30-second start default
    /// allows up to six waits and the 60-second stop default up to twelve.
    /// </summary>
    private const Int32 SERVICE_START_TIMEOUT = 30;
    private const Int32 SERVICE_STOP_TIMEOUT = 60;
    private const Int32 SERVICE_TIMOUT_INTERVAL = 5;

    [NotNull]
    private readonly String _serviceName;

    private Boolean _disposed;
    private readonly ServiceController _svcController;

    public ServiceHelper([NotNull] String serviceName) {
      // Empty names are rejected too.
      if (string.IsNullOrEmpty(serviceName)) {
        throw new ArgumentException("\"serviceName\" cannot be null");
      }

      _serviceName = serviceName;
      // A missing service shows up as InvalidOperationException when the handle is used, which the
      // private methods catch.
      _svcController = new ServiceController(_serviceName);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// If the start-type change fails, that result (NotInstalled or StartupModeChangeFailed, with
    /// reason) is returned and no stop is tried. When stopService is false, a successful call
    /// returns StartupModeChangeSuccess. Timeout 0 uses the default, and -1 waits without limit.
    /// </summary>
    public ServiceCommandResult DisableService(bool stopService, bool stopNotNeededIsSuccess,
                                               int timeout, out String reason) {
      ServiceCommandResult result = ChangeServiceStartMode(ServiceStartMode.Disabled, out reason);
      if (ServiceCommandResult.StartupModeChangeSuccess == result) {
        if (stopService) {
          result = StopService(timeout);
          if (stopNotNeededIsSuccess && ServiceCommandResult.StopNotNeeded == result) {
            result = ServiceCommandResult.ServiceStopped;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Enabling always sets the Automatic start type, never Manual. The start and timeout rules
    /// mirror DisableService.
    /// </summary>
    public ServiceCommandResult EnableService(bool startService, bool startNotNeededIsSuccess,
                                              int timeout, out String reason) {
      ServiceCommandResult currResult = ChangeServiceStartMode(ServiceStartMode.Automatic, out reason);
      if (ServiceCommandResult.StartupModeChangeSuccess == currResult) {
        if (startService) {
          currResult = StartService(timeout);
          if (startNotNeededIsSuccess && ServiceCommandResult.StartNotNeeded == currResult) {
            currResult = ServiceCommandResult.ServiceStarted;
          }
        }
      }
      return currResult;
    }


    /// <summary>
    /// Returns service run mode, if service does not exists returns ServiceRunMode.NotInstalled
    /// </summary>
    public ServiceRunMode GetServiceRunMode() {
      ServiceStartMode startmode = GetServiceStartMode();

      // QueryServiceConfig failed, for example because no such service exists.
      if (startmode == ServiceStartMode.NotInstalled) {
        return ServiceRunMode.NotInstalled;
      }

      // Unknown remains when the status is neither Running nor Stopped (for example a pending
      // state), or when the start type is Boot or System.
      ServiceRunMode mode = ServiceRunMode.Unknown;
      ServiceControllerStatus status = _svcController.Status;

      if (startmode == ServiceStartMode.Disabled) {
        if (status == ServiceControllerStatus.Running) {
          mode = ServiceRunMode.DisabledRunning;
        }
        else if (status == ServiceControllerStatus.Stopped) {
          mode = ServiceRunMode.DisabledStopped;
        }
      }
      else if (startmode == ServiceStartMode.Automatic) {
        if (status == ServiceControllerStatus.Running) {
          mode = ServiceRunMode.AutomaticRunning;
        }
        else if (status == ServiceControllerStatus.Stopped) {
          mode = ServiceRunMode.AutomaticStopped;
        }
      }
      else if (startmode == ServiceStartMode.Manual) {
        if (status == ServiceControllerStatus.Running) {
          mode = ServiceRunMode.ManualRunning;
        }
        else if (status == ServiceControllerStatus.Stopped) {
          mode = ServiceRunMode.ManualStopped;
        }
      }
      return mode;
    }

    #endregion

    #region Private Methods

    private ServiceCommandResult ChangeServiceStartMode(ServiceStartMode mode, out string reason) {
      // reason stays empty unless the API call itself returns false.
      reason = "";

      try {
        if (ChangeServiceConfig(_svcController.ServiceHandle, SERVICE_NO_CHANGE, (UInt32) mode,
                                SERVICE_NO_CHANGE, null, null, IntPtr.Zero, null, null, null, null)) {
          return ServiceCommandResult.StartupModeChangeSuccess;
        }
      }
      catch (Exception ex) {
        Type exType = ex.GetType();

        // service might not be installed not really an error
        if (exType == typeof (InvalidOperationException) || exType == typeof (Win32Exception)) {
          return ServiceCommandResult.NotInstalled;
        }
        throw;
      }
      // SetLastError = true on the import keeps this error code valid, and its system message
      // becomes the reason.
      var win32Exception = new Win32Exception(Marshal.GetLastWin32Error());
      reason = win32Exception.Message;
      return ServiceCommandResult.StartupModeChangeFailed;
    }

    private ServiceStartMode GetServiceStartMode() {
      try {
        int info;
        // The call is expected to fail with ERROR_INSUFFICIENT_BUFFER and put the required byte
        // count in info. Any other error falls through to NotInstalled.
        QueryServiceConfig(_svcController.ServiceHandle, IntPtr.Zero, 0, out info);
        if (Marshal.GetLastWin32Error() == ERROR_INSUFFICIENT_BUFFER) {
          IntPtr ptr = IntPtr.Zero;
          try {
            // The buffer holds the structure and the strings it points to. PtrToStructure must
            // therefore copy everything before the buffer is freed.
            ptr = Marshal.AllocCoTaskMem(info);
            Boolean ret = QueryServiceConfig(_svcController.ServiceHandle, ptr, info, out info);
            if (ret) {
              var sc =
                (QUERY_SERVICE_CONFIG) Marshal.PtrToStructure(ptr, typeof (QUERY_SERVICE_CONFIG));
              return sc.dwStartType;
            }
          }
          finally {
            // Runs even when marshaling throws, so the buffer is always released.
            Marshal.FreeCoTaskMem(ptr);
          }
        }
      }
      catch (InvalidOperationException) {
      }
      return ServiceStartMode.NotInstalled;
    }

    private ServiceCommandResult StopService(int timeout) {
      ServiceCommandResult result = ServiceCommandResult.StopNotNeeded;
      // Only a Running service is stopped. Any other status, such as StopPending or Paused, gives
      // StopNotNeeded.
      Boolean exitFlag = _svcController.Status == ServiceControllerStatus.Running;

      if (exitFlag) {
        if (0 == timeout) {
          timeout = SERVICE_STOP_TIMEOUT;
        }
        _svcController.Stop();
        // -1 blocks until Stopped with no limit.
        if (-1 == timeout) {
          _svcController.WaitForStatus(ServiceControllerStatus.Stopped);
          return ServiceCommandResult.ServiceStopped;
        }
        // Each pass waits up to 5 seconds and takes 5 off the budget. A timeout of 12 gives passes
        // at 12, 7 and 2, up to 15 seconds in all. A negative value other than -1 skips the loop
        // and reports StopTimedOut right after Stop is issued.
        while (timeout > 0) {
          try {
            _svcController.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, SERVICE_TIMOUT_INTERVAL));
            if (_svcController.Status == ServiceControllerStatus.Stopped) {
              return ServiceCommandResult.ServiceStopped;
            }
          }
          catch (System.ServiceProcess.TimeoutException) {
          }
          // A wait that expires throws TimeoutException. That exception is swallowed above so
          // polling continues until the budget is used up.
          timeout -= SERVICE_TIMOUT_INTERVAL;
        }
        result = ServiceCommandResult.StopTimedOut;
      }
      return result;
    }

    private ServiceCommandResult StartService(int timeout) {
      ServiceCommandResult result = ServiceCommandResult.StartNotNeeded;
      // Any status other than Running counts as needing a start.
      Boolean exitFlag = _svcController.Status == ServiceControllerStatus.Running;

      if (!exitFlag) {
        if (0 == timeout) {
          timeout = SERVICE_START_TIMEOUT;
        }
        _svcController.Start();
        if (-1 == timeout) {
          _svcController.WaitForStatus(ServiceControllerStatus.Running);
          return ServiceCommandResult.ServiceStarted;
        }
        // Uses the same 5-second polling and budget arithmetic as StopService, ending in
        // StartTimedOut.
        while (timeout > 0) {
          try {
            _svcController.WaitForStatus(ServiceControllerStatus.Running,
                                         new TimeSpan(0, 0, SERVICE_TIMOUT_INTERVAL));
            if (_svcController.Status == ServiceControllerStatus.Running) {
              return ServiceCommandResult.ServiceStarted;
            }
          }
          catch (System.ServiceProcess.TimeoutException) {
          }
          timeout -= SERVICE_TIMOUT_INTERVAL;
        }
        result = ServiceCommandResult.StartTimedOut;
      }
      return result;
    }

    #endregion

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The controller is closed only when called through Dispose, not from a finalizer. _disposed
    /// stops it from being closed twice.
    /// </summary>
    protected virtual void Dispose(Boolean disposing) {
      if (!_disposed) {
        if (disposing && null != _svcController) {
          _svcController.Close();
        }
      }

      _disposed = true;
    }
  }
}
