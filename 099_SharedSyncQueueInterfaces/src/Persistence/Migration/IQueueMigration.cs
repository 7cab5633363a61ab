/*
 * Migrates the persisted queue of T to the next version when needed.
 */
namespace Shared.SyncQueue.Interfaces.Persistence.Migration
{
    public interface IQueueMigration<T>
    {
        void MigrateToNextVersionIfNeeded();
    }
}
