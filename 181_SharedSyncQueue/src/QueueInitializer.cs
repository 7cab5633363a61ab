/*
 * Wires up three persistent sync queues, for estimate, CRUD and global items, and loads their
 * saved items. Each Setup method first registers saver and loader factories that open persistors
 * on the single file at _filePath. It then builds a queue, plus a processor and a QueueManager
 * that share it, and registers them as singletons. Finally it runs the optional migration, loads
 * the stored items and starts the manager. The static Reload methods later reload a queue through
 * those registrations. CreateQueueInitializer must run before Instance is read, because Instance
 * is null until then.
 */
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Estimate;
using Shared.IoC;
using System;
using System.IO;
using Xm8Operations;
using Core.Busi;
using Shared.Data;
using Shared.Cryptography;
using Shared.Project;

namespace Shared.SyncQueue
{
    public class QueueInitializer
    {
        private IXm8EstimateOperations _estOps;
        private INetworkState _networkState;
        private string _filePath;

        /// <summary>
        /// Set only by CreateQueueInitializer; each call replaces the previous instance.
        /// </summary>
        public static QueueInitializer Instance { get; private set; }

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
        /// Removes the file all three persistors read and write; File.Delete does not throw when
        /// the file is already absent.
        /// </summary>
        public void DeleteQueue()
        {
            File.Delete(_filePath);
        }

        public static void ReloadEstimateQueue()
        {
            ReloadQueue<IEstimateQueueItem>();
        }

        public static void ReloadCrudQueue()
        {
            ReloadQueue<ICRUDQueueTask>();
        }

        public static void ReloadGlobalQueue()
        {
            ReloadQueue<IGlobalQueueTask>();

        }

        /// <summary>
        /// Resolves the manager, queue and loader registered by the matching Setup method, so that
        /// method must have run first. The loader is disposed right after loading, and the queue is
        /// restarted only when Load reports success. Unlike the private loaders, this reads state
        /// from GlobalXm8StateWrapper rather than from _estOps.
        /// </summary>
        public static void ReloadQueue<T>() where T : IQueueItem
        {
            var mngr = IoCContainer.Instance.Resolve<IQueueManager<T>>();
            var sync = IoCContainer.Instance.Resolve<ISyncQueue<T>>();
            var loader = IoCContainer.Instance.Resolve<IQueueLoader<T>>();

            using (loader)
            {
                if (!loader.Load(sync, Data.GlobalXm8StateWrapper.Xm8State))
                {
                    return;
                }
            }

            mngr.StartQueueIfNeeded();
        }

        /// <summary>
        /// Migration runs before the persistor opens the file, so Load sees the migrated data; a
        /// null migrator skips that step. The Setup methods discard the returned bool, so a failed
        /// load is still followed by the start-up step.
        /// </summary>
        private bool LoadEstimateQueue(ISyncQueue<IEstimateQueueItem> queue, IQueueMigration<IEstimateQueueItem> migrator)
        {
            if (migrator != null)
            {
                migrator.MigrateToNextVersionIfNeeded();
            }

            using (var persistor = new EstimateQueuePersistor(_filePath))
            {
                if(!persistor.Load(queue, _estOps.Xm8State))
                {
                    return false;
                }

            }

            return true;
        }

        private bool LoadCRUDQueue(ISyncQueue<ICRUDQueueTask> queue, IQueueMigration<ICRUDQueueTask> migrator)
        {
            if (migrator != null)
            {
                migrator.MigrateToNextVersionIfNeeded();
            }

            using (var persistor = new CRUDQueuePersistor(_filePath))
            {
                if (!persistor.Load(queue, _estOps.Xm8State))
                {
                    return false;
                }
            }

            return true;
        }

        private bool LoadGlobalQueue(ISyncQueue<IGlobalQueueTask> queue, IQueueMigration<IGlobalQueueTask> migrator)
        {
            if (migrator != null)
            {
                migrator.MigrateToNextVersionIfNeeded();
            }
                
            using (var persistor = new GlobalQueuePersistor(_filePath))
            {
                if (!persistor.Load(queue, _estOps.Xm8State))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Order matters here: the persistor factories and the task builder are registered before
        /// the queue is loaded and started, so that items processed right away can resolve them.
        /// Only this setup lets the caller defer the start through startUpQueue.
        /// </summary>
        public void SetupEstimateQueue(IQueueMigration<IEstimateQueueItem> migrator, ILockedProjects lockedProjects, bool startUpQueue = true)
        {
            var taskBuilder = new EstimateQueueTaskBuilder(new CryptoFileSystem(), _estOps);
            IoCContainer.Instance.RegisterAsSingleton<IEstimateQueueTaskBuilder, EstimateQueueTaskBuilder>(taskBuilder);
            
            // Every resolve builds a new persistor and ensures its table exists; the loader
            // factory below skips that step.
            IoCContainer.Instance.RegisterAsMultiInstance<IQueueSaver<IEstimateQueueTaskData>, EstimateQueuePersistor>(() => {
                var persistor = new EstimateQueuePersistor(this._filePath);
                persistor.CreateTableIfNotExist();
                return persistor; 
            });

            // Each item saver wraps a task-data saver resolved from the factory above, so
            // resolving one also creates the table.
            IoCContainer.Instance.RegisterAsMultiInstance<IQueueSaver<IEstimateQueueItem>, EstimateItemsPersistor>(
                () => { return new EstimateItemsPersistor(IoCContainer.Instance.Resolve<IQueueSaver<IEstimateQueueTaskData>>()); });

            IoCContainer.Instance.RegisterAsMultiInstance<IQueueLoader<IEstimateQueueItem>, EstimateQueuePersistor>(
                () => { return new EstimateQueuePersistor(this._filePath); });

            // The same queue instance is handed to the processor, the manager and the container,
            // so items loaded into it are the ones processed.
            var queue = new EstimateSyncQueue();
            var errorBridge = new EstimateQueueErrorBridge();
            var queueProcessor = new EstimateQueueProcessor(queue, errorBridge, _estOps, _networkState, lockedProjects);
            var manager = new QueueManager<IEstimateQueueItem>(queue, queueProcessor, _networkState);

            IoCContainer.Instance.RegisterAsSingleton<ISyncQueue<IEstimateQueueItem>,EstimateSyncQueue>(queue);
            IoCContainer.Instance.RegisterAsSingleton<IQueueManager<IEstimateQueueItem>, QueueManager<IEstimateQueueItem>>(manager);

            IoCContainer.Instance.RegisterAsSingleton<IQueueProcessor<IEstimateQueueItem>, EstimateQueueProcessor>(queueProcessor);

            LoadEstimateQueue(queue, migrator);

            if (startUpQueue)
            {
                manager.StartQueueIfNeeded();
            }
        }

        /// <summary>
        /// queueCompleted is attached to the manager, not to the processor's own
        /// UploadCompletedHandler.
        /// </summary>
        public void SetupCrudQueue(Func<bool, System.Threading.Tasks.Task> queueCompleted, IQueueMigration<ICRUDQueueTask> migrator)
        {
            IoCContainer.Instance.RegisterAsMultiInstance<IQueueSaver<ICRUDQueueTask>, CRUDQueuePersistor>(
                () => { 
                    var persistor = new CRUDQueuePersistor(_filePath);
                    persistor.CreateTableIfNotExist();
                    return persistor; 
                });

            IoCContainer.Instance.RegisterAsMultiInstance<IQueueLoader<ICRUDQueueTask>, CRUDQueuePersistor>(
                () => { return new CRUDQueuePersistor(_filePath); });

            var queue = new CRUDSyncQueue();
            var errorBridge = new BasicQueueErrorBridge();
            var queueProcessor = new BasicQueueProcessor<ICRUDQueueTask>(queue, errorBridge, _networkState);
            var manager = new QueueManager<ICRUDQueueTask>(queue, queueProcessor, _networkState);
            // The callback takes a bool from the manager; this class only stores the handler and
            // never calls it.
            manager.UploadCompletedHandler = queueCompleted;

            IoCContainer.Instance.RegisterAsSingleton<IQueueManager<ICRUDQueueTask>, QueueManager<ICRUDQueueTask>>(manager);
            IoCContainer.Instance.RegisterAsSingleton<ISyncQueue<ICRUDQueueTask>, CRUDSyncQueue>(queue);
            IoCContainer.Instance.RegisterAsSingleton<ICRUDQueueAbstractFactory, CRUDQueueAbstractFactory>(new CRUDQueueAbstractFactory());
            IoCContainer.Instance.RegisterAsSingleton<IQueueProcessor<ICRUDQueueTask>, BasicQueueProcessor<ICRUDQueueTask>>(queueProcessor);
            
            // Loading happens after registration, so code that runs during the load can already
            // resolve the CRUD singletons.
            LoadCRUDQueue(queue, migrator);

            // The CRUD queue is always started once loading has been attempted, even when the load
            // failed.
            manager.StartQueueIfNeeded();
        }

        /// <summary>
        /// Needs IXm8SyncTableOperations to be registered in the container beforehand; it is
        /// resolved here to build the global item factory.
        /// </summary>
        public void SetupGlobalQueue(IQueueMigration<IGlobalQueueTask> migrator)
        {
            IoCContainer.Instance.RegisterAsMultiInstance<IQueueSaver<IGlobalQueueTask>, GlobalQueuePersistor>(() => {
                var persistor = new GlobalQueuePersistor(_filePath);
                persistor.CreateTableIfNotExist();
                return persistor;
            });
            
            IoCContainer.Instance.RegisterAsMultiInstance<IQueueLoader<IGlobalQueueTask>, GlobalQueuePersistor>(() => { return new GlobalQueuePersistor(_filePath); });

            var queue = new GlobalQueue();
            var errorBridge = new BasicQueueErrorBridge();
            var queueProcessor = new BasicQueueProcessor<IGlobalQueueTask>(queue, errorBridge, _networkState);
            var manager = new QueueManager<IGlobalQueueTask>(queue, queueProcessor, _networkState);

            var syncTableOps = IoCContainer.Instance.Resolve<Xm8Operations.IXm8SyncTableOperations>();

            IoCContainer.Instance.RegisterAsSingleton<ISyncQueue<IGlobalQueueTask>, GlobalQueue>(queue);
            IoCContainer.Instance.RegisterAsSingleton<IQueueManager<IGlobalQueueTask>, QueueManager<IGlobalQueueTask>>(manager);
            IoCContainer.Instance.RegisterAsSingleton<IQueueProcessor<IGlobalQueueTask>, BasicQueueProcessor<IGlobalQueueTask>>(queueProcessor);

            // The factory is registered before the queue loads, so it is available to code that
            // resolves IGlobalQueueItemFactory while items are processed.
            var taskFactory = new GlobalQueueItemFactory(_estOps, syncTableOps, null);
            IoCContainer.Instance.RegisterAsSingleton<IGlobalQueueItemFactory, GlobalQueueItemFactory>(taskFactory);

            LoadGlobalQueue(queue, migrator);

            // As with the CRUD queue, the start does not depend on whether LoadGlobalQueue
            // succeeded.
            manager.StartQueueIfNeeded();
        }
    }
}
