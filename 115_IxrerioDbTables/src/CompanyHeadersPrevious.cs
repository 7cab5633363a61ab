/*
 * Defines the company_headers table of the previous database. GetLayout builds its five columns
 * and a single index over instance, profile and code. The constructor passes that layout and the
 * PreviousDatabase's inner Database to the SimpleProfileTable base.
 */
using System;
using Core.Sys;
using Core.Interface.IDatabase;
using Core.Db.Database;
using Core.Data.Res;
using Core.Db;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ClaimDoc;

using Core.Db.Tables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables {
	public class CompanyHeadersPrevious : SimpleProfileTable {

		/// <summary>
		/// These are positions in the columns array built by GetLayout, and the index picks its key
		/// columns through them. Reordering the array without updating them would key the index on
		/// other columns.
		/// </summary>
		private const int colInstance = 0;
		private const int colProfile = 1;
		private const int colCode = 2;

		[NotNull]
		internal static TableLayout GetLayout () {
			Column[] columns = new Column[] {
				new Column ("instance", Column.DataTypeEnum.Integer, false, 0, 0),
				new Column ("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Unknown),
				new Column ("code", Column.DataTypeEnum.String, false, 32, 0),
				new Column ("name", Column.DataTypeEnum.String, true, 80, 0),
				Column.BlobColumn ("data", true, 1048576, ".zip", true)
			};
			Index[] indexes = new Index[] {
				new Index ("i0", new Column[] { columns[colInstance], columns[colProfile], columns [colCode] }, true, true)
			};
			return new TableLayout ("company_headers", columns, indexes);
		}

		internal CompanyHeadersPrevious ([NotNull] PreviousDatabase database)
			: base (GetLayout (), database.Database) { }

	}

}
