/*
 * Repairs a SQLite database with the sqlite3 command-line tool, run under cmd.exe, and checks it
 * through an in-process connection. Dump writes the database as a SQL script to sqlFile. FixDump
 * rewrites that script in place, Restore pipes a script into sqlite3 for a database, and Analyze
 * runs analyze on it. These four return false only when an exception was logged. CheckIntegrity is
 * the only step that reads a result back from the database.
 */
using Core.Data;
using System;
using System.Diagnostics;
using System.IO;

namespace DatabaseMaintenance
{
    /// <summary>
    /// The repair steps of MainWindow.PerformMaintenance that run the sqlite3 program (through cmd.exe) and check the
    /// database, below the window.
    /// </summary>
    public static class SQLiteRepair
    {
        /// <summary>
        /// The tool is run by bare name, so cmd.exe looks for it in the working directory set below
        /// before it searches PATH.
        /// </summary>
        private const string SQlite3File = "sqlite3";

        // Dump out the sql
        public static bool Dump(string databaseFile, string sqlFile)
        {
            // The -cmd options run before sqlite3 reads standard input: insert mode, output sent
            // to sqlFile, then .dump. Afterwards sqlite3 waits on stdin, which is why
            // exitOutOfSQLite is true.
            return StartCmdSQLiteProcess(
                $"/C {SQlite3File} {databaseFile} -cmd \".mode insert\" -cmd \".output '{sqlFile}'\" -cmd \".dump\" ", true);
        }

        // fix dumped malformed db
        public static bool FixDump(string sqlFile, string tempSqlFile)
        {
            try
            {
                using (StreamReader srRead = File.OpenText(sqlFile))
                {
                    using (StreamWriter swWrite = new StreamWriter(tempSqlFile))
                    {
                        string sLineRead;
                        while ((sLineRead = srRead.ReadLine()) != null)
                        {
                            // A whole line containing ROLLBACK; becomes COMMIT;, so replaying the
                            // script keeps the rows of the transaction the dump opened instead of
                            // discarding them. Other lines are copied unchanged.
                            swWrite.WriteLine(sLineRead.Contains("ROLLBACK;") ? "COMMIT;" : sLineRead);
                        }
                    }
                }
                // If the delete or the move throws, tempSqlFile can be left on disk next to, or
                // instead of, sqlFile.
                File.Delete(sqlFile);
                File.Move(tempSqlFile, sqlFile);
            }
            catch (Exception ex)
            {
                Log.LogException(ex);
                return false;
            }
            return true;
        }

        // Do a restore from the dumped and fixed malformed sql
        public static bool Restore(string databaseFile, string sqlFile)
        {
            // Input comes through cmd's < redirection, so sqlite3 stops at end of file and no
            // .exit is sent.
            return StartCmdSQLiteProcess($"/C {SQlite3File} {databaseFile} < {sqlFile}", false);
        }

        // Using the sqlite3 tool to run analyze after we restore the malforemed db is needed
        public static bool Analyze(string databaseFile)
        {
            return StartCmdSQLiteProcess($"/C {SQlite3File} {databaseFile} -cmd \"analyze\"", true);
        }

        // check integrity, false if the integrity check fails
        public static bool CheckIntegrity(string databaseFile)
        {
            using (SQLiteConnection databaseConnection = new SQLiteConnection(
                $"Version=3;Pooling=true;Max Pool Size=100;Data Source={databaseFile};Connection Timeout=20;"))
            {
                databaseConnection.Open();
                using (SQLiteCommand comm = databaseConnection.CreateCommand())
                {
                    comm.CommandText = "pragma integrity_check";
                    object check = comm.ExecuteScalar();
                    databaseConnection.Close();

                    // integrity_check returns the single value ok when it finds no problems. The
                    // comparison ignores case.
                    return ((string)check).ToLower() == "ok";
                }
            }
        }

        /// <summary>
        /// A true result only means cmd.exe started and exited without an exception. Neither cmd's
        /// nor sqlite3's exit code is read.
        /// </summary>
        public static bool StartCmdSQLiteProcess(string arguments, bool exitOutOfSQLite)
        {
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.ErrorDialog = false;
                    process.StartInfo.FileName = "cmd.exe";
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;

                    process.Start();

                    StreamWriter myWriter = process.StandardInput;

                    if (exitOutOfSQLite)
                    {
                        // This ends sqlite3 when it was left reading standard input after running
                        // its -cmd options.
                        myWriter.WriteLine(".exit\r\n");
                    }

                    myWriter.Flush();
                    myWriter.WriteLine("exit\r\n");

                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                Log.LogException(ex);
                return false;
            }
            return true;
        }
    }
}
