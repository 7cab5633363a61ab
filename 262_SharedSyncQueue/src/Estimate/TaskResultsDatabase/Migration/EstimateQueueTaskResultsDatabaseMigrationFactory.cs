/*
 * Picks the upgrade step for a stored version: 0 upgrades to 1, 1 upgrades to 2, and any other
 * version, including the current 2, throws.
 */
using System;
using Shared.Caching.SqliteDatabaseMigration;

namespace Shared.SyncQueue.Estimate.TaskResultsDatabase.Migration
{
	public class EstimateQueueTaskResultsDatabaseMigrationFactory : IDatabaseMigrationFactory
	{
		public IDatabaseMigration CreateDatabaseMigration(long version)
		{
			switch (version)
			{
				case 0:
					return new MigrationFromV0ToV1();
				case 1:
					return new MigrationFromV1ToV2();
				default:
					throw new Exception($"Unable to create migration for version {version}.");
			}
		}
	}
}
