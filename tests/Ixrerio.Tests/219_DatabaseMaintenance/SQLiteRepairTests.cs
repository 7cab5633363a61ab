/*
 * Exercises SQLiteRepair's dump, FixDump, restore, analyze and integrity-check steps on small
 * SQLite files built per test in a GUID-named temp folder, and reads results back through
 * Mono.Data.Sqlite. The constructor finds the stubs/path folder above the test binaries and puts
 * it first on PATH. Dispose restores the old PATH and deletes the folder.
 */
using System;
using System.IO;
using DatabaseMaintenance;
using Mono.Data.Sqlite;
using Xunit;

namespace Ixrerio.Tests
{
    // DatabaseMaintenance's repair steps on a database made for the test: the sqlite3 program runs through
    // the cmd.exe launcher of stubs/path, which the tests put on PATH.
    public class SQLiteRepairTests : IDisposable
    {
        readonly string _work = Path.Combine(Path.GetTempPath(), "SQLiteRepairTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// PATH is process-wide, so its value from before any change is kept for Dispose to put
        /// back. Otherwise the stub, or the bare PATH of the launch-failure test, would carry into
        /// later tests.
        /// </summary>
        readonly string _oldPath = Environment.GetEnvironmentVariable("PATH");
        readonly string _db, _sql, _tempSql;

        public SQLiteRepairTests()
        {
            Directory.CreateDirectory(_work);
            _db = Path.Combine(_work, "jalterel.db3");
            _sql = Path.Combine(_work, "malformed_xm8db.sql");
            _tempSql = Path.Combine(_work, "temp_malformed_xm8db.sql");
            // Walks up from the binaries' folder one level at a time. Trimming a trailing '/'
            // first makes GetDirectoryName drop a folder rather than just the separator.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "path", "cmd.exe"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            Environment.SetEnvironmentVariable("PATH", Path.Combine(dir, "stubs", "path") + Path.PathSeparator + _oldPath);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", _oldPath);
            Directory.Delete(_work, true);
        }

        /// <summary>
        /// Opens a fresh connection per call and returns the first column of the first row. A
        /// CREATE and INSERT script yields nothing used, and COUNT(*) comes back as a long, hence
        /// 3L.
        /// </summary>
        static object Scalar(string db, string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + db))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    return command.ExecuteScalar();
                }
            }
        }

        [Fact]
        public void DumpRebuildAnalyzeAndCheckGiveBackTheDatabase()
        {
            Scalar(_db, "CREATE TABLE Estimate(Id INTEGER PRIMARY KEY, Name TEXT); CREATE INDEX EstName ON Estimate(Name);" +
                        "INSERT INTO Estimate(Name) VALUES ('roof'), ('kitchen'), ('basement');");

            Assert.True(SQLiteRepair.Dump(_db, _sql));
            Assert.Contains("INSERT INTO Estimate VALUES(2,'kitchen');", File.ReadAllText(_sql));
            // Moving the original away makes Restore build the database anew at the same path from
            // the dump alone.
            File.Move(_db, Path.Combine(_work, "jalterel_malformed.db3"));
            Assert.True(SQLiteRepair.FixDump(_sql, _tempSql));
            Assert.True(SQLiteRepair.Restore(_db, _sql));
            Assert.True(SQLiteRepair.Analyze(_db));

            Assert.True(SQLiteRepair.CheckIntegrity(_db));
            Assert.Equal(3L, Scalar(_db, "SELECT COUNT(*) FROM Estimate"));
            // One sqlite_stat1 row for the EstName index shows that Analyze ran.
            Assert.Equal(1L, Scalar(_db, "SELECT COUNT(*) FROM sqlite_stat1 WHERE idx = 'EstName'"));
        }

        [Fact]
        public void FixedDumpOfAMalformedDatabaseKeepsItsRows()
        {
            // sqlite3 ends the dump of a malformed database with ROLLBACK; the fix commits what was read.
            File.WriteAllText(_sql, "PRAGMA foreign_keys=OFF;\nBEGIN TRANSACTION;\nCREATE TABLE Estimate(Id INTEGER, Name TEXT);\n" +
                                    "INSERT INTO Estimate VALUES(1,'roof');\nROLLBACK; -- due to errors\n");

            Assert.True(SQLiteRepair.FixDump(_sql, _tempSql));
            // The temp file is scratch for FixDump and is gone once it succeeds. The corrected
            // text is back in the original dump file, which Restore reads.
            Assert.False(File.Exists(_tempSql));
            Assert.True(SQLiteRepair.Restore(_db, _sql));

            Assert.Equal(1L, Scalar(_db, "SELECT COUNT(*) FROM Estimate"));
        }

        [Fact]
        public void IntegrityCheckFailsOnADamagedDatabase()
        {
            // Small 1024-byte pages and 2000 indexed rows make the file many pages long, so
            // writing near its end leaves page one, with the header and schema, untouched.
            Scalar(_db, "PRAGMA page_size=1024; CREATE TABLE Estimate(Id INTEGER PRIMARY KEY, Name TEXT); CREATE INDEX EstName ON Estimate(Name);" +
                        "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 2000) " +
                        "INSERT INTO Estimate(Name) SELECT 'item ' || i FROM n;");
            // Releases pooled connections so the file is closed before it is opened for writing.
            SqliteConnection.ClearAllPools();
            using (var file = new FileStream(_db, FileMode.Open))
            {
                // Overwrite the index's pages near the end of the file with garbage.
                file.Seek(file.Length - 4 * 1024, SeekOrigin.Begin);
                // The bytes from 4096 to 2048 before the end, two whole 1024-byte pages, are
                // overwritten.
                for (int i = 0; i < 2 * 1024; i++) file.WriteByte(0x5A);
            }

            Assert.False(SQLiteRepair.CheckIntegrity(_db));
        }

        [Fact]
        public void StepFailsWhenCmdCannotBeStarted()
        {
            // PATH now holds only the work folder, which has no cmd.exe in it.
            Environment.SetEnvironmentVariable("PATH", _work);
            Assert.False(SQLiteRepair.Analyze(_db));
        }
    }
}
