/*
 * Finds and removes an installed product's footprint: uninstall entries, shortcuts, registry keys
 * under Software, folders, SQL Server databases, running processes and temp files. ListXactItems
 * only reports what it finds. CleanUpXactItems first extracts MsiZap.exe from an embedded resource
 * into the temp folder, then deletes each kind of item in a fixed order. Every step writes through
 * WriteToForm, which appends to the UtilForm text box and to _logText. Each public pass hands
 * _logText to SessionLog and clears it. _utilForm must be assigned before either pass runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data;
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using System.Collections;

namespace GarroNia
{
    public static class Cleanup
    {
        /// <summary>
        /// Set by CleanUpXactItems and read by ManuallyRemoveMSI, so running uninstallers through
        /// MsiZap only works during a cleanup pass.
        /// </summary>
        private static FileInfo _msizapFile;
        /// <summary>
        /// Output target for WriteToForm; neither pass assigns it, so the caller must set it before
        /// calling ListXactItems or CleanUpXactItems.
        /// </summary>
        public static UtilForm _utilForm;
        /// <summary>
        /// Collects every line written during one pass. It starts null, which string concatenation
        /// treats as empty, and is reset to "" after each pass is logged.
        /// </summary>
        private static string _logText;
        /// <summary>
        /// Program Files root, resolved once by the static constructor and used as the first search
        /// root by both directory passes.
        /// </summary>
        private static readonly string _progFilesDir;


        /// <summary>
        /// The following constant contains the list of IXRERIO processes
        /// that have been implicated in a previous installation fail
        /// </summary>
        private static readonly string[] IXRERIO_PROCS = new[]{
			"x.exe",
            "xcentral.exe",
            "qa.exe",
            "qualityagent.exe",
            "timer.exe",
            "backup.exe",
            "xnetcommunicate.exe",
            "firsttime.exe",
            "xcdownloadapplet.exe"
		};

        static Cleanup()
        {
            _progFilesDir = Misc.GetProgramFilesPath();
        }

        public static void ListXactItems()
        {
            // Each section writes its own header; the blank lines between calls only separate the
            // sections in the output and the log.
            ListAddRemove();
            WriteToForm("");
            ListShortcuts();
            WriteToForm("");
            // Both hives go through the same routine, current user first, then local machine.
            ListRegistry(Microsoft.Win32.Registry.CurrentUser);
            ListRegistry(Microsoft.Win32.Registry.LocalMachine);

            WriteToForm("");
            ListFileSystem();

            WriteToForm("");
            ListDatabase();
            WriteToForm("");

            // add this info to the session log
            SessionLog.AddSessionAction("Uninstall Utility - List Fendanex Items", _logText);
            // Clearing the shared buffer stops the next pass from logging this pass's lines a
            // second time.
            _logText = "";
        }


        /// <summary>
        /// Removes items in a fixed order: processes, registry, folders, databases, uninstallers,
        /// temp, shortcuts. Processes are killed first, so the listed programs are no longer
        /// running when their keys, folders and databases are removed.
        /// </summary>
        public static void CleanUpXactItems()
        {
            // MsiZap.exe is kept in the temp folder. A copy already there is reused, not extracted
            // again.
            _msizapFile = new FileInfo(Path.Combine(Path.GetTempPath(), "MsiZap.exe"));
            if (!_msizapFile.Exists)
            {
	            var assem = Assembly.GetExecutingAssembly();
	            // The resource name is the default namespace plus the file name. If the resource
	            // is absent, nothing is written, and each later MsiZap run fails and writes its
	            // exception message to the form.
	            var irm = assem.GetManifestResourceStream("GarroNia.MsiZap.exe");
	            if (irm != null)
	            {
                    // The whole resource is buffered in one array sized from the stream length,
                    // then written out to the temp file.
                    var filebytes = new byte[irm.Length];
                    irm.Read(filebytes, 0, (int)irm.Length);
                    irm.Close();
                    // After the Exists check above, OpenOrCreate normally creates a new file here.
                    var strmsizap = new FileStream(_msizapFile.FullName, FileMode.OpenOrCreate);
                    strmsizap.Write(filebytes, 0, filebytes.Length);
                    strmsizap.Close();
	            }
            }

            CleanUpRunningApps();

            WriteToForm("");
            CleanUpRegistry(Microsoft.Win32.Registry.CurrentUser);
            CleanUpRegistry(Microsoft.Win32.Registry.LocalMachine);
            WriteToForm("");
            CleanUpFileSystem();
            WriteToForm("");

            CleanUpDatabase();
            WriteToForm("");
            CleanUpAddRemove();
            WriteToForm("");
            // CleanUpTemp empties the temp folder, MsiZap.exe included, so it must run after
            // CleanUpAddRemove has finished its MsiZap runs.
            CleanUpTemp();
            WriteToForm("");
            CleanupShortcuts();
            WriteToForm("");
            // add this info to the session log
            SessionLog.AddSessionAction("Uninstall Utility - Cleanup Fendanex", _logText);
            _logText = "";
        }


        #region Write ToForm

        /// <summary>
        /// Every line goes both to the footprint text box and to _logText, so the session log holds
        /// exactly what the user saw. Refresh repaints the form, so each line shows while the pass
        /// is still running.
        /// </summary>
        static private void WriteToForm(string s)
        {
            var fmttstr = s + Environment.NewLine;
            _utilForm.richTextBox_footprint.Text += fmttstr;
            _logText += fmttstr;
            _utilForm.Refresh();
        }
        #endregion

        #region List functions

        static private void ListAddRemove()
        {
            WriteToForm("Uninstall:");
            // Only the native-view uninstall key is read. The match on "Jalterel" or "XactRemodel"
            // is a case-sensitive substring test, so any product whose name contains either string
            // is reported.
            var uninstallKey = SupportTools.OpenLocalMachineKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",false);
            // If the uninstall key cannot be opened, only the header is printed.
            if (uninstallKey != null)
            {
                var subKeyNames = uninstallKey.GetSubKeyNames();
                foreach (var subKeyName in subKeyNames)
                {
                    var appKey = uninstallKey.OpenSubKey(subKeyName);
                    if (appKey != null)
                    {
                        var displayName = (string)appKey.GetValue("DisplayName");
                        // Entries without a DisplayName value are skipped.
                        if (displayName != null)
                        {
                            //this is a tad overzealous!
                            if (displayName.IndexOf("Jalterel") >= 0 ||
                                displayName.IndexOf("XactRemodel") >= 0)
                            {
                                var uninstallString = (string)appKey.GetValue("UninstallString");
                                // The full UninstallString is shown here. CleanUpAddRemove reduces
                                // the same value to its braced product code.
                                WriteToForm("--" + displayName + " " + uninstallString);
                            }
                        }
                    }
                }
                uninstallKey.Close();
            }
        }

        /// <summary>
        /// Lists only the immediate sub keys of Software\&lt;product&gt; in the given hive. Values
        /// and deeper keys are not shown.
        /// </summary>
        static private void ListRegistry(Microsoft.Win32.RegistryKey installHive)
        {
            WriteToForm(String.Format("Found the following Fendanex Registry Keys in {0}:", installHive.Name));
            // Software is opened first, so a missing Software key leaves hkFendanex null and skips
            // the listing.
            var hkFendanex = installHive.OpenSubKey("Software", true);
            try
            {
                if (hkFendanex != null)
                {
                    // Reassigning the variable replaces the Software handle with the product key,
                    // which is opened read-only.
                    hkFendanex = hkFendanex.OpenSubKey("Fendanex");
                }
				// A missing Fendanex key prints just the header. The "No Registry Keys Found"
				// message appears only when an exception is thrown inside the try.
				if (hkFendanex != null)
				{
					var subKeys = hkFendanex.GetSubKeyNames();
					foreach(var s in subKeys)
					{
						// Each line shows the full key path, for example
						// HKEY_CURRENT_USER\Software\<product>\Settings for a sub key named
						// Settings.
						WriteToForm("--" + hkFendanex.Name + @"\" + s);
					}
				}
            }
            catch
            {
                WriteToForm("--No Registry Keys Found");
            }
        }


        /// <summary>
        /// Searches three fixed roots for folders whose names start with Xact, plus the immediate
        /// subfolders of each match, and prints them. Nothing is deleted. Each root has its own
        /// try, so an access failure in one root does not stop the search of the others.
        /// </summary>
        static private void ListFileSystem()
        {
            WriteToForm("Found the following directories related to Fendanex:");

            //put together a list of directories
            var dirArray = new ArrayList();
            try
            {
                if (Directory.Exists(_progFilesDir))
                {
                    //first level of directories
                    var dirs = Directory.GetDirectories(_progFilesDir, "Xact*");
                    // All first-level matches are added before any subfolders, so the output shows
                    // the matches first, then the children grouped by parent.
                    dirArray.AddRange(dirs);

                    //subdirs of the first level
                    foreach (var s in dirs)
                    {
                        dirArray.AddRange(Directory.GetDirectories(s));
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // we do not have read access to the directory (???)
            }


            //Application Data
            try
            {
	            // Older all-users application data path. Systems without it are skipped by the
	            // Exists check.
	            if (Directory.Exists(@"C:\Documents and Settings\All Users\Application Data\"))
	            {
		            //first level of directories
		            var dirs = Directory.GetDirectories(@"C:\Documents and Settings\All Users\Application Data\", "Xact*");
		            dirArray.AddRange(dirs);
		            //subdirs of the one level
		            foreach (var s in dirs)
		            {
			            dirArray.AddRange(Directory.GetDirectories(s));
		            }
	            }
            }
            catch (UnauthorizedAccessException)
            {
                // we do not have read access to the directory (???)
            }

            // Vista
            try
            {
	            // All-users data root on newer Windows. Both roots are checked because either one
	            // may exist.
	            if (Directory.Exists(@"C:\ProgramData\"))
	            {
		            //first level of directories
		            var dirs = Directory.GetDirectories(@"C:\ProgramData\", "Xact*");
		            dirArray.AddRange(dirs);
		            //subdirs of the one level
		            foreach (var s in dirs)
		            {
			            dirArray.AddRange(Directory.GetDirectories(s));
		            }
	            }
            }
            catch (UnauthorizedAccessException)
            {
                // we do not have read access to the directory (???)
            }


            // Printed only when none of the three roots produced a match.
            if (dirArray.Count == 0)
            {
                WriteToForm("--No Directories Found");
            }

            foreach (string s in dirArray)
            {
                WriteToForm("--" + s);
            }
        }

        /// <summary>
        /// list databases on local\fendanex or (local)
        /// </summary>
        static private void ListDatabase()
        {
            WriteToForm(@"Found the following non-system databases (local)\fendanex:");
            // Counts, across both instances, a missing service key or a query that returned no
            // rows. Each instance adds at most one. A swallowed connection failure adds nothing,
            // so "No Databases Found" shows only when both instances ended in a counted outcome.
            var errors = 0;
            try
            {
                // The service key is only checked for existence and closed at once. Its presence
                // decides whether a connection is attempted.
                var FendanexRegSQLService = SupportTools.OpenLocalMachineKey(@"SYSTEM\CurrentControlSet\Services\MSSQL$FENDANEX",false);

                if (FendanexRegSQLService == null)
                {
                    errors++;
                    // Caught by the general handler below, which recognizes the "Key Not Found:"
                    // prefix and carries on. Changing either message breaks that match.
                    throw new Exception("Key Not Found: MSSQL$FENDANEX");
                }
                FendanexRegSQLService.Close();

                using (var conn = new SqlConnection(@"Server = (local)\fendanex;Database = master;User ID = sa;Password = SA_PASSWORD_NAMED_INSTANCE;Trusted_Connection = False;"))
                {
                    // Every database except the four system databases named here is returned.
                    var sqlda = new SqlDataAdapter("Select name from sysdatabases where name not in ('master', 'model', 'msdb', 'tempdb')", conn);
                    var dt = new DataTable();
                    // Fill opens the closed connection itself and closes it again afterwards.
                    sqlda.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        errors++;
                    }
                    foreach (DataRow r in dt.Rows)
                    {
                        WriteToForm("--" + r[0]);
                    }
                }
            }
            catch (SqlException se)
            {
                // Only connection failures, recognized by their message prefix, are ignored; any
                // other SQL error goes on to the caller. SqlException is caught before Exception
                // because the general handler would also match it.
                if (!se.Message.StartsWith("An error has occurred while establishing"))
                    throw;
            }
            catch (Exception ex)
            {
                // Only the missing-key exception thrown above is ignored; anything else is
                // rethrown.
                if (!ex.Message.StartsWith("Key Not Found:"))
                    throw;
            }

            WriteToForm(@"Found the following non-system databases (local):");
            try
            {
                var FendanexRegSQLService = SupportTools.OpenLocalMachineKey(@"SYSTEM\CurrentControlSet\Services\MSSQLSERVER", false);

                if (FendanexRegSQLService == null)
                {
                    errors++;
                    throw new Exception("Key Not Found: MSSQLSERVER");
                }
                FendanexRegSQLService.Close();

                using (var conn = new SqlConnection(@"Server = (local);Database = master;User ID = sa;Password = SA_PASSWORD_DEFAULT_INSTANCE;Trusted_Connection = False;"))
                {
                    var sqlda = new SqlDataAdapter("Select name from sysdatabases where name not in ('master', 'model', 'msdb', 'tempdb')", conn);
                    var dt = new DataTable();
                    sqlda.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        errors++;
                    }
                    foreach (DataRow r in dt.Rows)
                    {
                        WriteToForm("--" + r[0]);
                    }
                }
            }
            catch (SqlException se)
            {
                // For the default instance, a message starting "SQL Server does not exist" is also
                // treated as an unreachable server.
                if (!se.Message.StartsWith("An error has occurred while establishing") &&
                    !se.Message.StartsWith("SQL Server does not exist"))
                    throw;
            }
            catch (Exception ex)
            {
                if (!ex.Message.StartsWith("Key Not Found:"))
                    throw;
            }


            // The count peaks at 2, so this means both instances were missing or empty.
            if (errors >= 2)
            {
                WriteToForm("--No Databases Found");
            }
        }


        /// <summary>
        /// Both passes use GetShortcutList, so this lists exactly the files CleanupShortcuts would
        /// delete at that moment.
        /// </summary>
        static private void ListShortcuts()
        {
            WriteToForm("Fendanex Shortcuts");


            var shortcuts = GetShortcutList();
            if (shortcuts.Count == 0)
            {
                WriteToForm("--No shortcuts found");
            }

            foreach (FileInfo fi in shortcuts)
            {
                WriteToForm("--" + fi.FullName);
            }
        }

        #endregion

        #region Cleanup Functions
        static private void CleanUpRunningApps()
        {
            WriteToForm("Killing Fendanex Processes:");
            // Shared by reference with KillProcess, which adds one per match, so zero means
            // nothing was killed.
            int count = 0;

            // Every process on the machine is handed to KillProcess, which decides whether it
            // matches the list.
            var procs = Process.GetProcesses();
            int pLen = procs.Length;
            for (int i = 0; i < pLen; i++)
            {
                KillProcess(procs[i], ref count);
            }

            if (count == 0)
            {
                WriteToForm("--No running processes detected");
            }

        }

        /// <summary>
        /// A process matches when its ProcessName or its main module name equals a list entry
        /// exactly, with a case-sensitive comparison. Reading MainModule throws Win32Exception for
        /// processes this account cannot inspect, and InvalidOperationException for ones that have
        /// exited. Both are swallowed, so one failure does not stop the loop.
        /// </summary>
        private static void KillProcess(Process p, ref int count)
        {
            try
            {
                if (p.MainModule != null)
                {
                    foreach (var xm8Proc in IXRERIO_PROCS)
                    {
                        if (p.ProcessName.Equals(xm8Proc) || p.MainModule.ModuleName.Equals(xm8Proc))
                        {
                            WriteToForm("--" + xm8Proc);
                            count = count + 1;
                            // The loop keeps checking the remaining names after Kill. A second
                            // match on the same process adds to count again and calls Kill again.
                            p.Kill();
                        }
                    }
                }
            }
            // some of the processes will not be accesable - that is OK
            catch (System.ComponentModel.Win32Exception)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Deletes Software\&lt;product&gt; and everything below it in the given hive. A missing
        /// product key makes DeleteSubKeyTree throw ArgumentException, which is reported as no keys
        /// present.
        /// </summary>
        static private void CleanUpRegistry(Microsoft.Win32.RegistryKey installHive)
        {
            WriteToForm(String.Format("Deleting Fendanex Registry Key from {0}:", installHive.Name));
            var hkFendanex = installHive.OpenSubKey("Software", true);
            try
            {
                if (hkFendanex != null)
                {
                    // This throws ArgumentException when Fendanex is absent, and that is reported
                    // as "none present". If Software cannot be opened, "--Fendanex" is still
                    // printed even though nothing was deleted.
                    hkFendanex.DeleteSubKeyTree("Fendanex");
                }
                WriteToForm("--Fendanex");
            }
            catch (ArgumentException)
            {
                WriteToForm("--No Registry Keys Present");
            }
        }

        /// <summary>
        /// Builds the same folder list as ListFileSystem, adds Xact* folders from each user's
        /// VirtualStore under C:\Users, then deletes every collected folder recursively.
        /// VirtualStore matches are taken at the first level only.
        /// </summary>
        static private void CleanUpFileSystem()
        {
            WriteToForm("Deleting Fendanex Directories:");

            var dirArray = new ArrayList();
            try
            {
                if (Directory.Exists(_progFilesDir))
                {
                    var dirs = Directory.GetDirectories(_progFilesDir, "Xact*");
                    dirArray.AddRange(dirs);

                    foreach (var s in dirs)
                    {
                        dirArray.AddRange(Directory.GetDirectories(s));
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // we do not have read access to the directory (???)
            }


            //Application Data
            try
            {
	            if (Directory.Exists(@"C:\Documents and Settings\All Users\Application Data\"))
	            {
		            //first level of directories
		            var dirs = Directory.GetDirectories(@"C:\Documents and Settings\All Users\Application Data\", "Xact*");
		            dirArray.AddRange(dirs);
		            //subdirs of the one level
		            foreach (var s in dirs)
		            {
			            dirArray.AddRange(Directory.GetDirectories(s));
		            }
	            }
            }
            catch (UnauthorizedAccessException)
            {
                // we do not have read access to the directory (???)
            }

            // Vista
            try
            {
	            if (Directory.Exists(@"C:\ProgramData\"))
	            {
		            //first level of directories
		            var dirs = Directory.GetDirectories(@"C:\ProgramData\", "Xact*");
		            dirArray.AddRange(dirs);
		            //subdirs of the one level
		            foreach (var s in dirs)
		            {
			            dirArray.AddRange(Directory.GetDirectories(s));
		            }
	            }
            }
            catch (UnauthorizedAccessException)
            {
                // we do not have read access to the directory (???)
            }

            // VistaVirtualStore
            try
            {
                if (Directory.Exists(@"C:\Users\"))
                {
                    //first level of directories
                    var userdirs = Directory.GetDirectories(@"C:\Users\");

                    foreach (var s in userdirs)
                    {
                        //Search through the VirtualStore of each user
                        var vspf = s + @"\AppData\Local\VirtualStore\Program Files\";
                        var vspd = s + @"\AppData\Local\VirtualStore\ProgramData\";
                        if (Directory.Exists(vspf))
                        {
                            var dirs = Directory.GetDirectories(vspf, "Xact*");
                            dirArray.AddRange(dirs);
                        }
                        if (Directory.Exists(vspd))
                        {
                            var dirs = Directory.GetDirectories(vspd, "Xact*");
                            dirArray.AddRange(dirs);
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // we do not have read access to the directory (???)
            }

            if (dirArray.Count == 0)
            {
                WriteToForm("--No Directories Found");
            }

            foreach (string s in dirArray)
            {
                // Parents come before their children in the list, so a child already removed along
                // with its parent no longer exists. It is skipped here with no message.
                if (Directory.Exists(s))
                {
                    try
                    {
                        // A folder that fails to delete, for example because files are in use or
                        // access is denied, gets an ERROR line, and the loop moves on.
                        Directory.Delete(s, true);
                        WriteToForm("--" + s);
                    }
                    catch
                    {
                        WriteToForm("ERROR --" + s + " not deleted.");
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same discovery as ListDatabase, but drops every non-system database found on
        /// each instance.
        /// </summary>
        static private void CleanUpDatabase()
        {
            WriteToForm("Deleting non-system databases:");
            // Each instance adds at most one, so the message at the end needs errors to equal
            // exactly 2.
            var errors = 0;
            try
            {
                var FendanexRegSQLService = SupportTools.OpenLocalMachineKey(@"SYSTEM\CurrentControlSet\Services\MSSQL$FENDANEX",false);
                if (FendanexRegSQLService == null)
                {
                    errors++;
                    throw new Exception("Key Not Found: MSSQL$FENDANEX");
                }
                FendanexRegSQLService.Close();

                using (var conn = new SqlConnection(@"Server = (local)\fendanex;Database = master;User ID = sa;Password = SA_PASSWORD_NAMED_INSTANCE;Trusted_Connection = False;"))
                {
                    var sqlda = new SqlDataAdapter("Select name from sysdatabases where name not in ('master', 'model', 'msdb', 'tempdb')", conn);
                    var dt = new DataTable();
                    sqlda.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        errors++;
                    }
                    foreach (DataRow r in dt.Rows)
                    {
                        WriteToForm("--" + r[0]);
                        // Fill left the connection closed, so it is opened before the first DROP.
                        // It stays open for the remaining rows and closes when the using block
                        // ends.
                        if (conn.State == ConnectionState.Closed)
                        { conn.Open(); }
                        // Brackets quote the name and each ] is doubled. For example, a database
                        // named a]b is dropped as [a]]b].
                        var cmd = new SqlCommand("drop database [" + r[0].ToString().Replace("]", "]]") + "]", conn);
                        // A failed DROP throws SqlException. Unless its message starts with a
                        // connection-error prefix, it leaves CleanUpXactItems, and the later
                        // cleanup steps do not run.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException se)
            {
                if (!se.Message.StartsWith("An error has occurred while establishing") &&
                    !se.Message.StartsWith("SQL Server does not exist"))
                    throw;
            }
            catch (Exception ex)
            {
                if (!ex.Message.StartsWith("Key Not Found:"))
                    throw;
            }


            // The default instance is handled after the named one; both blocks add to the same
            // errors count.
            try
            {
                var FendanexRegSQLService = SupportTools.OpenLocalMachineKey(@"SYSTEM\CurrentControlSet\Services\MSSQLSERVER",false);
                if (FendanexRegSQLService == null)
                {
                    errors++;
                    throw new Exception("Key Not Found: MSSQLSERVER");
                }
                FendanexRegSQLService.Close();

                using (var conn = new SqlConnection(@"Server = (local);Database = master;User ID = sa;Password = SA_PASSWORD_DEFAULT_INSTANCE;Trusted_Connection = False;"))
                {
                    var sqlda = new SqlDataAdapter("Select name from sysdatabases where name not in ('master', 'model', 'msdb', 'tempdb')", conn);
                    var dt = new DataTable();
                    sqlda.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        errors++;
                    }
                    foreach (DataRow r in dt.Rows)
                    {
                        WriteToForm("--" + r[0]);
                        if (conn.State == ConnectionState.Closed)
                        { conn.Open(); }
                        var cmd = new SqlCommand("drop database [" + r[0].ToString().Replace("]", "]]") + "]", conn);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException se)
            {
                if (!se.Message.StartsWith("An error has occurred while establishing") &&
                    !se.Message.StartsWith("SQL Server does not exist"))
                    throw;
            }
            catch (Exception ex)
            {
                if (!ex.Message.StartsWith("Key Not Found:"))
                    throw;
            }

            if (errors == 2)
            {
                WriteToForm("--No Databases Found");
            }
        }

        /// <summary>
        /// Collects the braced product code from each matching uninstall entry, closes the registry
        /// keys, and only then runs MsiZap once per collected code.
        /// </summary>
        private static void CleanUpAddRemove()
        {
            WriteToForm("Running Uninstallers:");

            var ar = new ArrayList();
            var uninstallKey = SupportTools.OpenLocalMachineKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",false);
            if (uninstallKey != null)
            {
                var subKeyNames = uninstallKey.GetSubKeyNames();
                foreach (var subKeyName in subKeyNames)
                {
                    var appKey = uninstallKey.OpenSubKey(subKeyName,false);
                    if(appKey!=null)
                    {
                        var displayName = (string)appKey.GetValue("DisplayName");
                        if(displayName!=null)
                        {
                            //this is a tad overzealous!
                            if (displayName.IndexOf("Jalterel") >= 0 ||
                                displayName.IndexOf("XactRemodel") >= 0)
                            {
                                var uninstallString = (string)appKey.GetValue("UninstallString");
                                // Keeps just the braced product code. For example, "MsiExec.exe
                                // /X{ABC}" becomes "{ABC}". An entry with no value or without a
                                // braced code is skipped.
                                var openBrace = uninstallString == null ? -1 : uninstallString.IndexOf('{');
                                // The search for } starts at the opening brace, so a } that comes
                                // before { is never used.
                                var closeBrace = openBrace < 0 ? -1 : uninstallString.IndexOf('}', openBrace);
                                // Holds only when both braces were found, because a missing }
                                // leaves closeBrace at -1.
                                if (closeBrace > openBrace)
                                {
                                    // The length is measured from { to } inclusive. With { at 11
                                    // and } at 48, it takes 38 characters from position 11.
                                    uninstallString = uninstallString.Substring(openBrace, 1 + closeBrace - openBrace);

                                    ar.Add(uninstallString);
                                }
                            }
                        }
                        appKey.Close();
                    }
                }
                uninstallKey.Close();
            }
            foreach(var productid in ar)
            {
                WriteToForm("--" + productid);
                // MsiZap runs one code at a time, because ManuallyRemoveMSI waits for each run to
                // exit.
                ManuallyRemoveMSI((string)productid);
            }
        }

        /// <summary>
        /// Deletes every subfolder and file in the user's temp folder, each in its own try, so
        /// items that cannot be removed are skipped silently. The outer catch reports only failures
        /// to read the temp folder itself.
        /// </summary>
        private static void CleanUpTemp()
        {
            WriteToForm("Cleaning out %temp% directory:");

            try
            {
                var tempPath = System.IO.Path.GetTempPath();

                var tempDirectory = new DirectoryInfo(tempPath);

                // Subfolders are removed before the loose files. Each Delete(true) removes a whole
                // subfolder tree.
                foreach (var dir in tempDirectory.GetDirectories())
                {
                    try
                    {
                        dir.Delete(true);
                    }
                    catch
                    {
                        //ignore it, we tried
                    }
                }


                foreach (var file in tempDirectory.GetFiles())
                {
                    try
                    {
                        File.Delete(file.FullName);
                    }
                    catch
                    {
                        //ignore it, we tried
                    }
                }
            }
            catch (Exception ex)
            {
                WriteToForm(ex.Message);
            }
        }

        private static void CleanupShortcuts()
        {
            try
            {
                WriteToForm("Removing Fendanex Shortcuts:");
                // This pass deletes the same list that ListShortcuts shows.
                var shortcuts = GetShortcutList();
                if (shortcuts.Count == 0)
                {
                    WriteToForm("--No Shortcuts Found");
                }

                foreach (FileInfo fi in shortcuts)
                {
                    WriteToForm("--" + fi.FullName);
                    fi.Delete();
                }

                // remove the Fendanex directory in the all users start menu
                var dInfo = new DirectoryInfo(Path.Combine(Environment.GetEnvironmentVariable("ALLUSERSPROFILE"), @"Start Menu\Programs\Fendanex"));
                // Removes the whole Start Menu folder, including any files that are not shortcuts.
                // If the folder is absent, Delete throws and its message is written even though
                // the shortcuts above were deleted.
                dInfo.Delete(true);
            }
            catch (Exception ex)
            {
                WriteToForm(ex.Message);
            }
        }


        #endregion

        #region Private Functions

        /// <summary>
        /// Looks for xact*.lnk on the current user's desktop, the common desktop and the all-users
        /// Fendanex Start Menu folder. Both the list pass and the cleanup pass use this, so they
        /// report the same files.
        /// </summary>
        private static ArrayList GetShortcutList()
        {
            var shortcutList = new ArrayList();

            // look for icon on all the user's Desktop
            var dInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            if (dInfo.Exists)
            {
                // The xact*.lnk pattern limits the search to shortcut files at the top level of
                // each folder.
                var fiArray = dInfo.GetFiles("xact*.lnk");
                foreach (var fi in fiArray)
                {
                    shortcutList.Add(fi);
                }
            }

            // The common desktop is searched separately, because SpecialFolder.Desktop returns
            // only the current user's desktop.
            dInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory));
            if (dInfo.Exists)
            {
                var fiArray = dInfo.GetFiles("xact*.lnk");
                foreach (var fi in fiArray)
                {
                    shortcutList.Add(fi);
                }
            }

            // Check Start menu
            dInfo = new DirectoryInfo(Path.Combine(Environment.GetEnvironmentVariable("ALLUSERSPROFILE"), @"Start Menu\Programs\Fendanex"));
            if (dInfo.Exists)
            {
                var fiArray = dInfo.GetFiles("xact*.lnk");
                foreach (var fi in fiArray)
                {
                    shortcutList.Add(fi);
                }
            }
            return shortcutList;
        }

        /// <summary>
        /// Runs MsiZap with "T" and the product code, with no window and without the shell, and
        /// waits for it to exit. A failure to start, such as a missing MsiZap.exe, is written to
        /// the form and not thrown.
        /// </summary>
        static void ManuallyRemoveMSI(string productCode)
        {
            try
            {
	            var startInfo = new ProcessStartInfo
	            {
		            FileName = _msizapFile.FullName,
		            Arguments = "T " + productCode,
		            UseShellExecute = false,
		            CreateNoWindow = true
	            };

	            var p = Process.Start(startInfo);

                // Process.Start can return null, in which case there is nothing to wait for.
                if (p != null)
                {
                    p.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                WriteToForm(ex.Message);
            }
        }



        #endregion
    }
}
