/*
 * Base for the table classes: after the inherited constructor opens the connection, it runs the
 * subclass's creation statement, so constructing a table object ensures the table exists.
 */
using System.Data.SQLite;

namespace Ixrerio.Db.Inspection
{
    public abstract class TableBase : InspectionDbConnection
    {
        /// <summary>
        /// Read during base construction, so it must not depend on instance fields of the derived
        /// class.
        /// </summary>
        protected abstract string CreationCommand { get; }

        protected TableBase(string filePath) : base(filePath)
        {
            using (SQLiteCommand cmd = Db.CreateCommand())
            {
                cmd.CommandText = CreationCommand;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
