/*
 * Describes the layout of the "xpert_aliases" table: a name of up to 60 characters, an optional
 * description of up to 128, and a base instance defaulting to "0". Index i0 covers the base
 * instance and the name. The class reads and writes no rows itself.
 */
using System;
using Core.Busi;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Db.Tables
{
    public class XpertAliasesPrevious : SimpleBaseInstanceTable
    {
        #region Constants

        private const int colName = 0;
        /// <summary>
        /// The value is 2 because description sits at index 1 and has no constant of its own. The
        /// index below picks its columns by these positions.
        /// </summary>
        private const int colBaseInstance = 2;

        #endregion

        #region Database Layout

        [NotNull]
        internal static TableLayout GetLayout()
        {
            var columns = new[] 
            {
                new Column("name", Column.DataTypeEnum.String, false, 60, 0),
                new Column("description", Column.DataTypeEnum.String, true, 128, 0),
                new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0")
            };

            var indices = new[] 
            {
                new Index("i0", new[] { columns[colBaseInstance], columns[colName] }, true, true)
            };

            return new TableLayout("xpert_aliases", columns, indices);
        }

        #endregion

        #region Construction

        internal XpertAliasesPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
        {
        }

        #endregion
    }
}
