/*
 * Holds process-wide facts about the running application as static state: which product it is, its
 * version, computer and user names, process ID and command-line switches. SetApplicationInfo must
 * run first for Application, ApplicationID and the product name to be meaningful, since until then
 * the shared ApplicationInfo holds default values. Command-line switches are parsed lazily: the
 * first read of Silent or Sync calls CheckCommandLine, which resolves all four flags at once and
 * caches them as Yes or No. Several values are fixed for the mobile platform, such as the platform
 * enum, the OS user fallback and the workstation check.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Core.Data
{
    public class ApplicationData
    {
        /// <summary>
        /// Tri-state flag so a cached switch can be told apart from one not yet read; Unknown (0)
        /// is the default and means CheckCommandLine has not run.
        /// </summary>
        public enum BoolEnum
        {
            Unknown = 0,
            Yes,
            No
        }

        /// <summary>
        /// Captured once when the class's static fields are initialized, so it records the time
        /// this type was first used, not the time of each read.
        /// </summary>
        public static readonly string StartupDateTime = SysFormat.DateTimeSortable(DateTime.Now);
        static string _computerName = String.Empty;
        static readonly ApplicationInfo _info = new ApplicationInfo();
        static readonly CultureInfo _dataCultureInfo = new CultureInfo("en-US", false);
        static string _osUser;
        static int _processID;

        static BoolEnum _quiet = BoolEnum.Unknown;
        static BoolEnum _silent = BoolEnum.Unknown;
        static BoolEnum _isStartedByXiWrapper = BoolEnum.Unknown;
        static BoolEnum _sync = BoolEnum.Unknown;
        static bool _isTerminalServices;

        public static ApplicationEnum Application
        {
            get { return _info.Application; }
        }

        public static int ApplicationID
        {
            get { return ApplicationToID(_info.Application); }
        }

        public static string Version
        {
            get { return BuildNo.EXE_VERSION; }
        }

        public static string OSUser
        {
            get
            {
                // Nothing in this class assigns _osUser, so the first read sets it to "Mobile" and
                // that value is returned from then on.
                if (_osUser == null) _osUser = "Mobile";
                return _osUser;
            }
        }

        public static string ComputerName { set { _computerName = value; } get { return _computerName; } }

        public static bool IsWorkStation
        {
            get
            {
                return false;
            }
        }
        public static bool IsTerminalServices
        {
            get
            {
                return _isTerminalServices;
            }
        }

        public static int ProcessID
        {
          get
          {
            // Zero doubles as the not-yet-fetched marker, so the process is queried once and the
            // ID is reused afterwards.
            if (_processID == 0) _processID = Process.GetCurrentProcess().Id;
            return _processID;
          }
        }

        static Action _queueGCCollection;
        public static Action QueueGCCollection
        {
          get { return _queueGCCollection; }
        }

        public static bool Silent
        {
            get
            {
                // Reading Silent also settles Quiet, Sync and the wrapper flag, because
                // CheckCommandLine sets all four together.
                if (_silent == BoolEnum.Unknown) CheckCommandLine();
                return _silent == BoolEnum.Yes;
            }
        }

        public static bool Sync
        {
            get
            {
                if (_sync == BoolEnum.Unknown) CheckCommandLine();
                return _sync == BoolEnum.Yes;
            }
        }

        /// <summary>
        /// Each flag becomes Yes or No, never Unknown, so after one call neither Silent nor Sync
        /// triggers this again.
        /// </summary>
        static void CheckCommandLine()
        {
            _quiet = (XwCommandLine.Contains(ParameterID.Quiet)) ? BoolEnum.Yes : BoolEnum.No;
            _silent = (XwCommandLine.Contains(ParameterID.Silent)) ? BoolEnum.Yes : BoolEnum.No;
            _isStartedByXiWrapper = (XwCommandLine.IsStartedByXiWrapper()) ? BoolEnum.Yes : BoolEnum.No;
            _sync = XwCommandLine.Contains(ParameterID.Sync) ? BoolEnum.Yes : BoolEnum.No;
        }

        public static string GetJalterelPlatform()
        {
            // Convert.ToString on the enum yields its member name, so this returns "Mobile".
            return Convert.ToString(GetJalterelPlatformEnum());
        }

        public static Platform GetJalterelPlatformEnum()
        {
          return Platform.Mobile;
        }

        /// <summary>
        /// Call once at startup before reading Application, ApplicationID or the product name; the
        /// computer name is stored exactly as given.
        /// </summary>
        public static void SetApplicationInfo(ApplicationEnum app, string computerName)
        {
            // The product name is taken from the app passed in, before DataMigrationTool is folded
            // into Jalterel below, so it keeps the "Data Migration Tool" name.
            _info.ProductName = ApplicationToDataName(app);
            ComputerName = computerName;
            _info.Application = app;
            // DataMigrationTool runs as Jalterel from here on, so anything reading Application or
            // ApplicationID sees Jalterel.
            switch (_info.Application)
            {
                case ApplicationEnum.Jalterel:
                case ApplicationEnum.DataMigrationTool:
                    _info.Application = ApplicationEnum.Jalterel;
                    break;
            }
            // The product type is set to Generic on every call, whatever application is passed in.
            _info.RttProductType = RTTProductTypeEnum.Generic;
        }

        /// <summary>
        /// The ID is the enum's underlying integer, so renumbering ApplicationEnum changes the IDs.
        /// </summary>
        public static int ApplicationToID(ApplicationEnum application)
        {
            return (int)application;
        }

        /// <summary>
        /// Maps each application to its display name; a value without a case here gets an empty
        /// string.
        /// </summary>
        public static string ApplicationToDataName(ApplicationEnum application)
        {
            switch (application)
            {
                case ApplicationEnum.Jalterel: return "Jalterel";
                case ApplicationEnum.XactContents: return "XactContents";
                case ApplicationEnum.XactCentral: return "XactCentral";
                case ApplicationEnum.Sketch: return "Sketch";
                case ApplicationEnum.SoldeFen: return "SoldeFen";
                case ApplicationEnum.MIL: return "Master Item List";
                case ApplicationEnum.Valuation: return "Jalterel Total Valuation";
                case ApplicationEnum.Language: return "Language";
                case ApplicationEnum.Version: return "Application Version";
                case ApplicationEnum.PLTestApp: return "PLTestApp";
                case ApplicationEnum.DBSetupApp: return "DBSetupApp";
                case ApplicationEnum.ReportDesigner: return "ReportDesigner";
                case ApplicationEnum.Backup: return "Backup";
                case ApplicationEnum.Timer: return "Timer";
                case ApplicationEnum.Migrate: return "Migrate";
                case ApplicationEnum.DataMigrationTool: return "Data Migration Tool";
                case ApplicationEnum.DataCollection: return "Jalterel Data Collection";
                case ApplicationEnum.DataServer: return "Fendanex DataServer";
                case ApplicationEnum.Maintenance: return "Jalterel Mainenance";
                case ApplicationEnum.Feature: return "Feature";
                case ApplicationEnum.HistoricalVersion: return "Jalterel Historical Version";
                case ApplicationEnum.AltaBex: return "AltaBex";
                default: return "";
            }
        }
    }
}
