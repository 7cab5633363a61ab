/*
 * Serializable IMobileSyncDoc record: a name, last-modified ticks, and table-type flag and name.
 */
using System;

namespace Ixrerio.Data
{
	[Serializable]
	public class CloudSyncType : IMobileSyncDoc
	{
		public string Name { get; set; }

		public long LastModifiedTicks { get; set; }

		public bool IsTableType { get; set; }

		public string TableTypeName { get; set; }
	}
}
