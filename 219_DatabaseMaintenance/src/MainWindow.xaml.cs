/*
 * Repairs a damaged SQLite database on a background task started by the window constructor, then
 * starts the main program again. PerformMaintenance first waits until no process named "x" is
 * running and starts logging and analytics on the UI thread. It then decrypts the database
 * password from config.xml and removes it, dumps the database to SQL, moves the original aside,
 * fixes and restores the dump, runs analyze and an integrity check, and puts the password back.
 * Each step runs only while success is still true, and ProgressValue rises in steps of ten for the
 * bound progress display.
 */
using Core.Analytics.Windows;
using Core.Analytics.Windows.AnalyticsString.DatabaseMaintenance;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.ThirdParty;
using Ixrerio.Busi.Windows;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Ixrerio.Data.Res;

namespace DatabaseMaintenance
{
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Every file path here is built from this folder, but the backup name in the move command
        /// repeats it as a literal, so the two must change together.
        /// </summary>
        private const string DataPath = @"C:\ProgramData\Fendanex\JalterelDesktop\";
        private readonly string JalterelDBFile = Path.Combine(DataPath, "jalterel.db3");
        private readonly string MalformedSQLFile = Path.Combine(DataPath, "malformed_xm8db.sql");
        private readonly string TempMalformedSQLFile = Path.Combine(DataPath, "temp_malformed_xm8db.sql");

        /// <summary>
        /// Backing field for ProgressValue, which is written from the background task.
        /// </summary>
        private int _progressValue;

        public MainWindow()
        {
            InitializeComponent();

            // Binding to the window itself lets the XAML read ProgressValue, CurrentInfo and
            // RepairDBText.
            DataContext = this;

            // The work runs off the UI thread so the window stays responsive during the wait and
            // repair; calls that touch the window go back through Dispatcher.Invoke.
            Task.Run(() =>
            {
                PerformMaintenance();
            });
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Maintenance

        private void PerformMaintenance()
        {
            ProgressValue = 10;

            // Wait until the Xacti close
            SpinWait.SpinUntil(() => !IsJalterelOpen());

            // Start the logging and analytics
            Dispatcher.Invoke(StartupLoggingandAnalytics);

            // Once this is false, every later repair step is skipped, but temp-file cleanup,
            // analytics and the relaunch still run.
            bool success = true;

            string password = string.Empty;

            // Grab the encrypted password
            Settings currentSettings = new Settings(DataPath, false, "config.xml");
            // If LoadFromXml returns false, nothing is decrypted and the run is marked failed, so
            // the database file is never opened.
            if (currentSettings != null && currentSettings.LoadFromXml())
            {
                // The password from the settings is decrypted with a fixed key and IV; the same
                // plain password is applied again at the end.
                Encryption en = new Encryption(Convert.FromBase64String("ENCRYPTION_KEY_PLACEHOLDER"), Convert.FromBase64String("ENCRYPTION_IV_PLACEHOLDER"));
                password = en.Decrypt(currentSettings.Password);
            }
            else
            {
                Log.WriteLog(LogLevel.Exception, "Unable to extract password from config.xml");
                success = false;
            }

            ProgressValue = 20;

            // Remove the DB pass word
            if (success)
            {
                // Opening with the decrypted password and then changing it to empty leaves the
                // file without a password before it is dumped.
                using (SQLiteConnection databaseConnection = new SQLiteConnection(
                    $"Version=3;Pooling=true;Max Pool Size=100;Password={password};Data Source={JalterelDBFile};Connection Timeout=20;"))
                {
                    databaseConnection.Open();
                    databaseConnection.ChangePassword("");

                    databaseConnection.Close();
                }
            }

            ProgressValue = 30;

            // Dump out the sql
            if (success)
            {
                // Dump writes the database as SQL into MalformedSQLFile, and its result decides
                // whether the later steps run.
                success = SQLiteRepair.Dump(JalterelDBFile, MalformedSQLFile);
            }

            ProgressValue = 40;

            // Back up jalterel.db3
            if (success)
            {
                DateTime time = DateTime.Now;
                // The backup name is zero-padded month-day-year-hour-minute-second, so backups
                // made in different seconds get different names.
                success = SQLiteRepair.StartCmdSQLiteProcess(
                    $"/C move {JalterelDBFile} C:\\ProgramData\\Fendanex\\JalterelDesktop\\jalterel_malformed-({time.Month:00}-{time.Day:00}-{time.Year:0000}-{time.Hour:00}-{time.Minute:00}-{time.Second:00}).db3",
                    false);
            }

            ProgressValue = 50;

            // fix dumped malformed db
            if (success)
            {
                // Both the dump file and the temp file given to FixDump are deleted after the
                // repair.
                success = SQLiteRepair.FixDump(MalformedSQLFile, TempMalformedSQLFile);
            }

            ProgressValue = 60;

            // Do a restore from the dumped and fixed malformed sql
            if (success)
            {
                // The restore can create jalterel.db3 at its old path because the move above has
                // freed that path.
                success = SQLiteRepair.Restore(JalterelDBFile, MalformedSQLFile);
            }

            ProgressValue = 70;

            // Using the sqlite3 tool to run analyze after we restore the malforemed db is needed
            if (success)
            {
                success = SQLiteRepair.Analyze(JalterelDBFile);
            }

            ProgressValue = 80;
            // check integrity, false if the integrity check fails
            if (success)
            {
                success = SQLiteRepair.CheckIntegrity(JalterelDBFile);
            }

            ProgressValue = 90;
            // replace DB pass word
            if (success)
            {
                try
                {
                    // This connection string has no Password, which matches the restored file;
                    // ChangePassword then sets the original password again.
                    using (SQLiteConnection databaseConnection = new SQLiteConnection(
                        $"Version=3;Pooling=true;Max Pool Size=100;Data Source={JalterelDBFile};Connection Timeout=20;"))
                    {
                        databaseConnection.Open();
                        databaseConnection.ChangePassword(password);
                        databaseConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Only this step catches its exceptions; a failure is logged and marks the run
                    // failed.
                    Log.LogException(ex);
                    success = false;
                }
            }

            if (!success)
            { Log.WriteLog(LogLevel.Exception, "We were not able to successfully fix malformed database"); }

            // Clean up temp files
            SysFile.SafeDeleteFile(MalformedSQLFile);
            SysFile.SafeDeleteFile(TempMalformedSQLFile);
            DesktopAnalytics.SendDelayedStats();

            ProgressValue = 100;

            // Launch main application
            Process xactProcess = new Process { StartInfo = { FileName = Path.Combine(Core.Data.Paths.SoftwareCorePath, "x.exe") } };
            xactProcess.Start();
            // Closes the logging session opened in StartupLoggingandAnalytics before the window is
            // closed on the UI thread.
            Gibraltar.Agent.Log.EndSession();
            Dispatcher.Invoke(Close);
        }

        private void StartupLoggingandAnalytics()
        {
            Gibraltar.Agent.Log.StartSession();
            Log.LoupeLogger = new LoupeLogger();
            Log.LogToLoupe = true;

            // The version number read from the registry is passed to StartSession both as a raw
            // number and converted by FrameworkVersion.
            int frameworkVersionNumber = NetFrameworkVersion.GetVersionNumberFromRegistry();
            DesktopAnalytics.StartSession(NetFrameworkVersion.FrameworkVersion(frameworkVersionNumber), frameworkVersionNumber);
            DesktopAnalytics.LogFeatureUsed(new Core.Analytics.Windows.AnalyticsString.BaseDescription(DatabaseMaintenanceDescription.DatabaseMaintenance),
                DatabaseMaintenanceDescription.DatabaseMaintenanceRun);
        }

        #endregion

        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                // Passing the name explicitly gives the same result that CallerMemberName would
                // supply.
                NotifyPropertyChanged("ProgressValue");
            }
        }

        private bool IsJalterelOpen()
        {
            // True while any process named "x" is running.
            return Process.GetProcessesByName("x").Any();
        }

        public string CurrentInfo => RS.DATABASE_MAINTENANCE_ONE_MOMENT_PLEASE;

        public string RepairDBText => RS.DATABASE_MAINTENANCE_REPAIR;
    }
}
