/*
 * Sets up three sync queues (estimate, CRUD and global) that all keep their items in the one file
 * at _filePath. Each Setup method registers in the IoC container the persistors, the queue, its
 * processor and its manager. It then runs migration, loads the saved items from the file and
 * starts the manager; the estimate queue only starts when startUpQueue is true. The static Reload
 * methods later resolve those same registrations to reload a queue and restart it, so the matching
 * Setup method must run first. The estimate queue also gets a separate results database placed
 * next to the queue file.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core.Busi;
using Shared.Caching.SqliteDatabaseMigration;
using Shared.Caching.SqliteDatabaseMigration.Steps;
using Shared.Conversion;
using Shared.Cryptography;
using Shared.Data;
using Shared.IoC;
using Shared.Logging;
using Shared.Project;
using Shared.SyncQueue.Estimate;
using Shared.SyncQueue.Estimate.TaskResultsDatabase;
using Shared.SyncQueue.Estimate.TaskResultsDatabase.Migration;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Migration.V1;
using Shared.SyncQueue.QueueProcessor;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Global.Protocol;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;

namespace Shared.SyncQueue
{
	public class QueueInitializer
	{
		/// <summary>
		/// Set only by CreateQueueInitializer and null until that is called; each call replaces the
		/// previous instance.
		/// </summary>
		public static QueueInitializer Instance { get; private set; }

		IXm8EstimateOperations _estOps;
		INetworkState _networkState;
		/// <summary>
		/// Every persistor and migration step built here gets this path, and the results database
		/// is placed in its directory.
		/// </summary>
		string _filePath;

		public QueueInitializer(string filePath, IXm8EstimateOperations estOps, INetworkState networkState)
		{
			_filePath = filePath;
			_estOps = estOps;
			_networkState = networkState;
		}

		public static void CreateQueueInitializer(string filePath, IXm8EstimateOperations estOps, INetworkState networkState)
		{
			Instance = new QueueInitializer(filePath, estOps, networkState);
		}

		/// <summary>
		/// Only the file is removed; the in-memory queues and the container registrations stay as
		/// they are.
		/// </summary>
		public void DeleteQueue()
		{
			File.Delete(_filePath);
		}

		public static void ReloadEstimateQueue()
		{
			ReloadQueue<IEstimateQueueItem>();
		}

		public static void ReloadCrudQueue ()
		{
			ReloadQueue<ICRUDQueueTask> ();
		}

		public static void ReloadGlobalQueue()
		{
			ReloadQueue<IGlobalQueueTask>();
		}

		/// <summary>
		/// Relies on the registrations made by the matching Setup method. The loader is disposed
		/// before the queue starts. If Load returns false the queue is not started at all. The
		/// state comes from GlobalXm8StateWrapper rather than _estOps because this method is
		/// static.
		/// </summary>
		public static void ReloadQueue<T>() where T : IQueueItem
		{
			IQueueManager<T> queueManager = IoCContainer.Instance.Resolve<IQueueManager<T>>();
			ISyncQueue<T> syncQueue = IoCContainer.Instance.Resolve<ISyncQueue<T>>();
			using (IQueueLoader<T> queueLoader = IoCContainer.Instance.Resolve<IQueueLoader<T>>())
			{
				if(!queueLoader.Load(syncQueue, GlobalXm8StateWrapper.Xm8State)) {
					return;
				}
			}
			queueManager.StartQueueIfNeeded();
		}

		/// <summary>
		/// Migration runs before loading so the persistor reads a file that has already been
		/// upgraded. A null migrator skips migration. If Load fails, the method returns false and
		/// no conversion happens; otherwise each loaded item's EstKey is cast to
		/// EstimatePrimaryKey, which throws if the key is another type.
		/// </summary>
		bool LoadEstimateQueue(ISyncQueue<IEstimateQueueItem> queue, IQueueMigration<IEstimateQueueItem> migrator)
		{
			if(migrator != null) {
				migrator.MigrateToNextVersionIfNeeded();
			}
			using(EstimateQueuePersistor persistor = new EstimateQueuePersistor (_filePath)) {
				if(!persistor.Load(queue, _estOps.Xm8State)) {
					return false;
				}
			}

			foreach(var item in queue) {
				EstimateConversion.ConvertProjectIfNeeded(_estOps.Xm8State, (EstimatePrimaryKey)item.EstKey);
			}
			return true;
		}

		/// <summary>
		/// Does the same migrate-then-load steps as LoadEstimateQueue, with no conversion of each
		/// item.
		/// </summary>
		bool LoadCRUDQueue(ISyncQueue<ICRUDQueueTask> queue, IQueueMigration<ICRUDQueueTask> migrator)
		{
			if(migrator != null) {
				migrator.MigrateToNextVersionIfNeeded();
			}
			using(CRUDQueuePersistor persistor = new CRUDQueuePersistor (_filePath)) {
				if (!persistor.Load(queue, _estOps.Xm8State)) {
					return false;
				}
			}
			return true;
		}

		bool LoadGlobalQueue(ISyncQueue<IGlobalQueueTask> queue, IQueueMigration<IGlobalQueueTask> migrator)
		{
			if(migrator != null) {
				migrator.MigrateToNextVersionIfNeeded();
			}
			using(var persistor = new GlobalQueuePersistor (_filePath)) {
				if(!persistor.Load(queue, _estOps.Xm8State)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Builds the migration chain with V5 outermost and the supplied V1 innermost; every step
		/// except V1 is given the queue file path.
		/// </summary>
		IQueueMigration<IEstimateQueueItem> GetEstimateQueueMigrator(IQueueMigration<IEstimateQueueItem> estimateMigratorV1) 
		{
			return new EstimateQueueMigrationV5(new EstimateQueueMigrationV4(new EstimateQueueMigrationV3(new EstimateQueueMigrationV2(estimateMigratorV1, _filePath), _filePath), _filePath), _filePath);
		}

		/// <summary>
		/// Savers and loaders are registered as factories before the queue objects exist. The
		/// queue, processor and manager are created once and registered as singletons. The manager
		/// is registered under two interfaces, so both resolve to the same object. Migration and
		/// loading happen last, after everything is registered.
		/// </summary>
		public void SetupEstimateQueue(IQueueMigration<IEstimateQueueItem> estimateMigratorV1, ILockedProjects lockedProjects, IQueueProcessorConcurrencyLimiter concurrencyLimiter, IQueueProcessorRetryBehavior retryBehavior, bool startUpQueue = true)
		{
			EstimateQueueTaskBuilder estimateQueueTaskBuilder = new EstimateQueueTaskBuilder (new CryptoFileSystem(), _estOps);
			IoCContainer.Instance.RegisterAsSingleton<IEstimateQueueTaskBuilder, EstimateQueueTaskBuilder>(estimateQueueTaskBuilder);

			// Every resolve builds a new persistor on the queue file and creates its table if it
			// is missing before handing it out.
			IoCContainer.Instance.RegisterAsMultiInstance<IQueueSaver<IEstimateQueueTaskData>, EstimateQueuePersistor>(() => {
				EstimateQueuePersistor db = new EstimateQueuePersistor(_filePath);
				db.CreateTableIfNotExist();
				return db;
			});
			// Each item saver wraps a fresh task-data saver resolved from the registration just
			// above.
			IoCContainer.Instance.RegisterAsMultiInstance<IQueueSaver<IEstimateQueueItem>, EstimateItemsPersistor>(() => {
				return new EstimateItemsPersistor(IoCContainer.Instance.Resolve<IQueueSaver<IEstimateQueueTaskData>>());
			});
			IoCContainer.Instance.RegisterAsMultiInstance<IQueueLoader<IEstimateQueueItem>, EstimateQueuePersistor>(() => {
				return new EstimateQueuePersistor(_filePath);
			});

			var queue = new EstimateSyncQueue();
            var errorBridge = new EstimateQueueErrorBridge();
            var processor = new EstimateQueueProcessor(queue, errorBridge, _estOps, _networkState, lockedProjects, concurrencyLimiter, retryBehavior);
			var queueManager = new EstimateQueueManager(queue, processor, _networkState);

			IoCContainer.Instance.RegisterAsSingleton<ISyncQueue<IEstimateQueueItem>, EstimateSyncQueue>(queue);
			IoCContainer.Instance.RegisterAsSingleton<IEstimateQueueManager, EstimateQueueManager>(queueManager);
			IoCContainer.Instance.RegisterAsSingleton<IQueueManager<IEstimateQueueItem>, EstimateQueueManager>(queueManager);
            IoCContainer.Instance.RegisterAsSingleton<IQueueProcessor<IEstimateQueueItem>, EstimateQueueProcessor>(processor);

			IQueueMigration<IEstimateQueueItem> estimateQueueMigrator = GetEstimateQueueMigrator(estimateMigratorV1);
			LoadEstimateQueue(queue, estimateQueueMigrator);
			if(startUpQueue) {
				queueManager.StartQueueIfNeeded();
			}
		}

		/// <summary>
		/// The results file is estimate_queue_results.sqlite in the queue file's directory; for
		/// example, /data/queue.sqlite gives /data/estimate_queue_results.sqlite. Migration runs
		/// synchronously, before the database type is registered or opened. Cleanup then runs in
		/// order: create tables, drop expired results, then halve the results if the file is still
		/// too large, so the size check sees the file after expired rows are gone.
		/// </summary>
		public void SetupEstimateQueueResultsDatabase(double maximumDatabaseFileSizeInMegaBytes, int daysUntilResultsExpire)
		{
			string directory = Path.GetDirectoryName(_filePath);
			string estimateQueueResultsDatabaseFilePath = Path.Combine (directory, "estimate_queue_results.sqlite");

			// Forcing this one off the background thread so we don't step around our database table setup.
			DatabaseMigrator.RunIfNeeded( estimateQueueResultsDatabaseFilePath, 2L, new EstimateQueueTaskResultsDatabaseMigrationFactory() );

			// Each resolve opens a new database object, which the caller disposes, as the using
			// block below does.
			IoCContainer.Instance.RegisterAsMultiInstance<IEstimateQueueTaskResultsDatabase, EstimateQueueTaskResultsDatabase>(() => {
				return new EstimateQueueTaskResultsDatabase( estimateQueueResultsDatabaseFilePath );
			});

			using(var estimateQueueResultsDatabase = IoCContainer.Instance.Resolve<IEstimateQueueTaskResultsDatabase>())
            {
				// Also create the results table if necessary.
				estimateQueueResultsDatabase.CreateTablesIfNotExist();

				// Delete expired results.
				estimateQueueResultsDatabase.DeleteExpiredResults(daysUntilResultsExpire);

				// Delete half of the results if the database is too large.
				estimateQueueResultsDatabase.DeleteHalfOfResultsIfDatabaseTooLarge(maximumDatabaseFileSizeInMegaBytes);
			}
		}


		/// <summary>
		/// queueCompleted becomes the manager's UploadCompletedHandler and receives, after each
		/// run, whether an item was processed. Unlike the estimate queue, this queue always starts
		/// after loading.
		/// </summary>
		public void SetupCrudQueue(Func<bool, Task> queueCompleted,
                                   IQueueMigration<ICRUDQueueTask> migrator,
                                   IQueueProcessorConcurrencyLimiter concurrencyLimiter,
                                   IQueueProcessorRetryBehavior retryBehavior)
		{
			IoCContainer.Instance.RegisterAsMultiInstance<IQueueSaver<ICRUDQueueTask>, CRUDQueuePersistor> (() => {
				CRUDQueuePersistor db = new CRUDQueuePersistor (_filePath);
				db.CreateTableIfNotExist ();
				return db;
			});
			IoCContainer.Instance.RegisterAsMultiInstance<IQueueLoader<ICRUDQueueTask>, CRUDQueuePersistor> (() => {
				return new CRUDQueuePersistor (_filePath);
			});

			var queue = new CRUDSyncQueue();
            var errorBridge = new BasicQueueErrorBridge();
            var processor = new BasicQueueProcessor<ICRUDQueueTask>(queue, errorBridge, _networkState, concurrencyLimiter, retryBehavior);
			var queueManager = new QueueManager <ICRUDQueueTask>(queue, processor, _networkState);
			queueManager.UploadCompletedHandler = queueCompleted;

			IoCContainer.Instance.RegisterAsSingleton<IQueueManager<ICRUDQueueTask>, QueueManager <ICRUDQueueTask>> (queueManager);
			IoCContainer.Instance.RegisterAsSingleton<ISyncQueue<ICRUDQueueTask>, CRUDSyncQueue> (queue);
			IoCContainer.Instance.RegisterAsSingleton<ICRUDQueueAbstractFactory, CRUDQueueAbstractFactory> (new CRUDQueueAbstractFactory ());
            IoCContainer.Instance.RegisterAsSingleton<IQueueProcessor<ICRUDQueueTask>, BasicQueueProcessor<ICRUDQueueTask>> (processor);

			LoadCRUDQueue(queue, migrator);
			queueManager.StartQueueIfNeeded();
		}

		/// <summary>
		/// IXm8SyncTableOperations must already be registered, because it is resolved here for the
		/// item factory. Saving uses the single persistor created here, while each loader resolve
		/// gets a new persistor on the same file.
		/// </summary>
		public void SetupGlobalQueue(IQueueMigration<IGlobalQueueTask> migrator,
                                     IQueueProcessorConcurrencyLimiter concurrencyLimiter,
                                     IQueueProcessorRetryBehavior retryBehavior)
		{
			var queue = new GlobalQueue();
            var errorBridge = new BasicQueueErrorBridge();
            var processor = new BasicQueueProcessor<IGlobalQueueTask>(queue, errorBridge, _networkState, concurrencyLimiter, retryBehavior);

			var queueManager = new QueueManager<IGlobalQueueTask>(queue, processor, _networkState);

			var syncTableOperations = IoCContainer.Instance.Resolve<IXm8SyncTableOperations>();

			// Unlike the other queues, the global saver is a single shared instance,
			// and the table is created up front.
			var persistor = new GlobalQueuePersistor(_filePath);
			persistor.CreateTableIfNotExist();

			IoCContainer.Instance.RegisterAsSingleton<ISyncQueue<IGlobalQueueTask>, GlobalQueue>(queue);
			IoCContainer.Instance.RegisterAsSingleton<IQueueManager<IGlobalQueueTask>, QueueManager<IGlobalQueueTask>>(queueManager);
            IoCContainer.Instance.RegisterAsSingleton<IQueueProcessor<IGlobalQueueTask>, BasicQueueProcessor<IGlobalQueueTask>>(processor);
			IoCContainer.Instance.RegisterAsSingleton<IGlobalQueueItemFactory, GlobalQueueItemFactory> (new GlobalQueueItemFactory (_estOps, syncTableOperations, null));
			IoCContainer.Instance.RegisterAsSingleton<IQueueSaver<IGlobalQueueTask>, GlobalQueuePersistor>(persistor);
			IoCContainer.Instance.RegisterAsMultiInstance<IQueueLoader<IGlobalQueueTask>, GlobalQueuePersistor>(() => {
				return new GlobalQueuePersistor(_filePath);
			});

			LoadGlobalQueue(queue, migrator);
			queueManager.StartQueueIfNeeded();
		}
	}
}
