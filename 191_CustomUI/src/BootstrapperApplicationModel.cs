// The bootstrapper application's model and the installer's states, written from their callers (CustomBootstrapperApplication,
// InstallViewModel, InstallView): the classes are not in the tree. The model hands plans, the apply and log lines to Burn's
// engine and holds the exit code that Run passes to Engine.Quit.
namespace CustomUI
{
    using System;
    using System.Windows;
    using System.Windows.Interop;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    public class BootstrapperApplicationModel
    {
        private IntPtr _hwnd;

        public BootstrapperApplicationModel(BootstrapperApplication bootstrapperApplication)
        {
            BootstrapperApplication = bootstrapperApplication;
            _hwnd = IntPtr.Zero;
        }

        public BootstrapperApplication BootstrapperApplication { get; private set; }

        /// <summary>The bundle's exit code.</summary>
        public int FinalResult { get; set; }

        /// <summary>The window that owns the engine's prompts while applying.</summary>
        public void SetWindowHandle(Window view)
        {
            _hwnd = new WindowInteropHelper(view).Handle;
        }

        public void PlanAction(LaunchAction action)
        {
            BootstrapperApplication.Engine.Plan(action);
        }

        public void ApplyAction()
        {
            BootstrapperApplication.Engine.Apply(_hwnd);
        }

        public void LogMessage(string message)
        {
            BootstrapperApplication.Engine.Log(LogLevel.Standard, message);
        }
    }

    /// <summary>Where the installer is: detecting, what it found, planning, applying, rolling back, finished.</summary>
    public enum InstallState
    {
        Initializing,
        Present,
        NotPresent,
        Configuring,
        Applying,
        RollingBack,
        Done
    }

    /// <summary>What the window is doing, which sets its texts.</summary>
    public enum InstallAction
    {
        INSTALL,
        UNINSTALL
    }

    /// <summary>What the user chose to do.</summary>
    public enum ActionToTake
    {
        Unknown,
        Install,
        Uninstall
    }

    /// <summary>The buttons of an error message.</summary>
    public enum ErrorMessageBoxButtons
    {
        OK,
        YesNo
    }
}

namespace CustomUI
{
    /// <summary>
    /// Windows' nation geographical IDs (GetUserGeoID's), of the countries whose support details the installer shows
    /// (written from its caller; Core.Sys.SysRegion holds some of the same IDs as constants).
    /// </summary>
    public enum GeoIdentifier
    {
        Australia = 12,
        Belgium = 21,
        Canada = 39,
        Ireland = 68,
        France = 84,
        Germany = 94,
        NewZealand = 183,
        UnitedKingdom = 242,
        UnitedStates = 244
    }
}
