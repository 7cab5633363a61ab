/*
 * Defines the config table of the previous database. It has three columns, instance, version and
 * doc, with one index on instance plus version. The layout from GetLayout is handed to
 * SimpleInstanceTable together with the PreviousDatabase's inner Database.
 */
using System;
using Core.Sys;
using Core.Interface.IDatabase;
using Core.Db.Database;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ClaimDoc;
using Core.Data.Res;
using Core.Db;
using Core.Db.Tables;
using Ixrerio.Interface.ITables;


namespace Ixrerio.Db.Tables {
	public class ConfigPrevious : SimpleInstanceTable {

		/// <summary>
		/// Index into the columns array below, so it must stay in step with the column order there.
		/// </summary>
		private const int colInstance = 0;
		private const int colVersion = 1;

		[NotNull]
		internal static TableLayout GetLayout () {

			Column[] columns = new Column[] {
				new Column ("instance", Column.DataTypeEnum.Integer, false, 0, 0),
				new Column ("version", Column.DataTypeEnum.String, false, 16, 0, false, true, null, StringCaseEnum.Upper),
				Column.BlobColumn ("doc", true, 2048, ".zip", true)
			};
			Index[] indexes = new Index[] {
				new Index ("i0", new Column[] { columns[colInstance], columns[colVersion] }, true, true)
			};
			return new TableLayout ("config", columns, indexes);
		}

		/// <summary>
		/// The layout is rebuilt on every construction, because GetLayout creates new Column and
		/// Index objects each call.
		/// </summary>
		internal ConfigPrevious ([NotNull] PreviousDatabase database)
			: base (GetLayout (), database.Database) { }

	}

}
