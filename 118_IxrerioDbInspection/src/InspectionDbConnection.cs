/*
 * Base for the manager and table classes: it creates the SQLite file if needed, then opens one
 * connection that subclasses use through Db.
 */
using System.Data.SQLite;

namespace Ixrerio.Db.Inspection
{
    using System;
    using System.IO;

    public abstract class InspectionDbConnection
    {
        protected readonly SQLiteConnection Db;
        protected InspectionDbConnection(String filePath)
        {
            // The in-memory name is matched case-insensitively. Any other path is created empty
            // when missing, so a mistyped path gives a new database rather than an error.
            if (!String.Equals(filePath, ":memory:", StringComparison.InvariantCultureIgnoreCase) && !File.Exists(filePath))
            {
                SQLiteConnection.CreateFile(filePath);
            }

            Db = new SQLiteConnection("Data Source=" + filePath);
            Db.Open();
        }
    }
}
