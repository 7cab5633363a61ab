/*
 * Holds process-wide monitor objects that the tool's classes lock to serialize access to shared
 * state such as the database, the project collection and the queue.
 */
namespace DataMigrationTool.Data
{
    public static class MigLock
    {
        /// <summary>
        /// MainModel holds this lock while it switches the global data path and reads user records.
        /// </summary>
        internal static readonly object DbAccessLock = new object();
        internal static readonly object MigrateOrArchiveCompleteLock = new object();
        internal static readonly object ProjectCollectionAccessLock = new object();
        internal static readonly object ProjectsBeingArchivedAccessLock = new object();
        internal static readonly object QueueAccessLock = new object();
        internal static readonly object UpdateTotalsAccessLock = new object();
        internal static readonly object EstimateQueueModelInstanceCreationLock = new object();
    }
}
