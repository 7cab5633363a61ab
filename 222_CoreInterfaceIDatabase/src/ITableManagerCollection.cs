/*
 * Set of table managers with whole-set operations: pre- and post-update steps, the latter told
 * whether the update failed, a full update from a virtual directory, and database and file-system
 * backups, each returning success and a reason.
 */
using System.Collections.Generic;

using Core.Sys;

namespace Core.Interface.IDatabase
{
	public interface ITableManagerCollection
	{
		IEnumerable<ITableManager> TableManagers { get; }

		bool PreUpdate(string path, IDynamicProgress prog, out string reason);
		bool PostUpdate(string path, bool updateFailed, IDynamicProgress prog, out string reason);

		bool UpdateAll(IVirtualDirectory path, IDynamicProgress prog, UpdateProfileTables updateProfileTables, bool includeBaseInstanceTables, out string reason);

		bool BackupDatabases(string path, IDynamicProgress prog, out string reason);

		bool BackupFileSystemFiles(string path, IDynamicProgress prog, out string reason);
	}
}
