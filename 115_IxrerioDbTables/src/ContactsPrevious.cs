/*
 * Defines the contacts table of the previous database. GetLayout lists ten columns and one index
 * whose key is instance, type and the quickcode column. The constructor gives that layout and the
 * PreviousDatabase's inner Database to the SimpleInstanceTable base.
 */
using System;
using Core.Sys;
using Core.Interface.IDatabase;
using Core.Db.Database;
using Ixrerio;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ClaimDoc;
using Core.Data.Res;
using Core.Db.Tables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables {
	public class ContactsPrevious : SimpleInstanceTable {

		private const int colInstance = 0;
		private const int colType = 1;
		/// <summary>
		/// This constant is named colCode, but position 2 in the array is the "quickcode" column,
		/// so the index key uses quickcode. Inserting a column before it would shift the key
		/// silently.
		/// </summary>
		private const int colCode = 2;

		[NotNull]
		internal static TableLayout GetLayout () {
			Column[] columns = new Column[] {
				new Column ("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column ("type", Column.DataTypeEnum.String, false, 16, 0),
				new Column ("quickcode", Column.DataTypeEnum.String, false, 20, 0),
				new Column ("name", Column.DataTypeEnum.String, true, 85, 0),
				new Column ("position", Column.DataTypeEnum.String, true, 25, 0),
				new Column ("phone", Column.DataTypeEnum.String, true, 26, 0),
				new Column ("company", Column.DataTypeEnum.String, true, 20, 0),
				new Column ("xnetaddr", Column.DataTypeEnum.String, true, 40, 0),
                new Column ("doc_type", Column.DataTypeEnum.Integer, true, -1, 0),
				Column.BlobColumn ("doc", true, 1048576, ".zip", true)
			};
			// The index names its key columns through the position constants rather than by column
			// name.
			Index[] indexes = new Index[] {
				new Index ("i0", new Column[] { columns[colInstance], columns[colType], columns[colCode] }, true, true)
			};
			return new TableLayout ("contacts", columns, indexes);
		}

		/// <summary>
		/// The table gets only the inner Database, not the PreviousDatabase wrapper itself.
		/// </summary>
		internal ContactsPrevious ([NotNull] PreviousDatabase database)
			: base (GetLayout (), database.Database) { }

	}

}
