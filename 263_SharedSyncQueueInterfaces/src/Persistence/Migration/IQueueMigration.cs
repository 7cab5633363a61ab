/*
 * Brings a queue's stored data to the next version when that is needed.
 */
namespace Shared.SyncQueue.Interfaces.Persistence.Migration
{
	public interface IQueueMigration<T>
	{
		void MigrateToNextVersionIfNeeded();
	}
}
