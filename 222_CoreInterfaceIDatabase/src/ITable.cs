using System.Collections.Generic;
using System.Data;

using Core.Sys;

namespace Core.Interface.IDatabase
{
	/// <summary>
	/// The common contract for a data table: naming, blob storage, change events, import, export
	/// and bulk insert.
	/// </summary>
	public interface ITable
	{
		string Identity { get; }

		string FullIdentity { get; }

		IDatabase IDatabase { get; }

		IRecycleBin RecycleBin { get; set; }

		string BlobStoragePath { get; set; }

		IBlobFilesBase BlobFiles { get; set; }

		FilterLevelEnum FilterLevel { get; set; }

		/// <summary>
		/// Raised after each kind of row change; AfterChange is the general one.
		/// </summary>
		event IDbUtils.AfterInsert OnAfterInsert;
		event IDbUtils.AfterUpdate OnAfterUpdate;
		event IDbUtils.AfterDelete OnAfterDelete;
		event IDbUtils.AfterChange OnAfterChange;

		ITable ConstructCopy();

		string GetName(NameStyleEnum style);

		/// <summary>
		/// Export adds the files it writes to the files list; on failure, reason explains why.
		/// </summary>
		bool Export(string path, bool filtered, ExportStyleEnum style, bool exportEmpty, bool forOverwrite, ref List<string> files, out string reason);

		/// <param name="path">Root of Database.</param>
		/// <param name="wipeFirst">Should all rows be deleted before importing data?</param>
		/// <param name="lockTable">"Locks" table before deleting.</param>
		/// <param name="alreadyCleared">If <c>wipeFirst</c> is true, indicates whether any deleting has already taken place. Helps for example with dependency trees e.g. building - level - floor.</param>
		/// <param name="preWrite">Used to modify rows before writing them (if the return value indicates).</param>
		/// <param name="preWriteResults">Results of <c>preWrite</c> evaluation.</param>
		bool Import([NotNull] IVirtualDirectory path, bool wipeFirst, bool lockTable, bool alreadyCleared, PreWriteDataRow preWrite, out PreWriteResultEnum[] preWriteResults, IDynamicProgress prog, out string reason);

		PreWriteDataRow GetPreWriteFunctionForUpdate();

		/// <summary>
		/// Counts rows, stopping at atMost.
		/// </summary>
		int Count(int atMost);

		/// <summary>Delete ALL rows in the table AFTER confirmation (set to a default table state).</summary>
		int				DeleteAll		();

		DataSet			GetAllKeys		();

		/// <summary>
		/// Must be paired with BulkInsertEnd, which commits the rows or discards them.
		/// </summary>
		void BulkInsertBegin();

		/// <summary>This can sometimes raise a SQLException on Oracle due to its insertion of constraints.</summary>
		bool BulkInsertEnd(bool commit, IDynamicProgress prog, out string reason);

		/// <summary>Reset the write through cache of rows.</summary>
		void ResetCache();

		/// <summary>
		/// Changes the table's schema or data to match layoutVersion; the two flags choose which.
		/// </summary>
		bool				UpdateLayout	(int layoutVersion, bool updateLayout, bool updateData, out string reason);
		ImpersonationContext NewImpersonationContext();
	}
}
