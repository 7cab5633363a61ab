/*
 * Reads the old JSON queue file and re-saves its macro entries through the current CRUD queue
 * saver. It reuses the V1 global-queue JSON shape and maps the old add, update and delete
 * operations onto CRUD operations. Failures are logged and swallowed, and the JSON file is left
 * where it is.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Logging;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Migration.V1
{
    public class MacroQueueMigrationV1 : IQueueMigration<ICRUDQueueTask>
    {
        public string FilePath { get; set; }

        public int InstanceId { get; set; }
        
        public string UserCode { get; set; }
        
        public long UserXid { get; set; }

        private IXm8State _xm8State;
        
        public MacroQueueMigrationV1(string filePath, IXm8State state)
        {
            FilePath = filePath;
            _xm8State = state;
        }

        public void MigrateToNextVersionIfNeeded()
        {
            if (File.Exists(FilePath))
            {
                try
                {
                    var v2Queue = new CRUDSyncQueue();
                    // The macro file shares the V1 global queue's JSON layout, so the same class
                    // deserializes it.
                    var existingQueue = JsonConvert.DeserializeObject<GlobalQueueV1>(File.ReadAllText(FilePath));
                    if (existingQueue == null || !existingQueue._queueItems.Any())
                    {
                        return;
                    }

                    Migrate(existingQueue._queueItems.Values.SelectMany(x => x).ToList(), v2Queue);
                }
                catch (Exception e)
                {
                    // Logging instead of rethrowing lets startup carry on after a bad file.
                    IoCContainer.Instance.Resolve<IMobileLogger>().LogException(e);
                }
            }
        }
        
        private void Migrate(List<GlobalQueueItemV1> itemsV1, ISyncQueue<ICRUDQueueTask> v2)
        {
            // The CRUD factory comes from the Macro-specific factory resolved from the container.
            var factory = IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.Macro);
            var saver = IoCContainer.Instance.Resolve<IQueueSaver<ICRUDQueueTask>>();
            
            //Migrate CRUD Queue Items
            foreach (var item in itemsV1)
            {
                // Entries of any type other than Macro are dropped here.
                if (item.Type == QueueTaskTypeV1.Macro)
                {
                    // An Op missing from _enumMap throws KeyNotFoundException. The catch above
                    // logs it, and the remaining entries are not migrated.
                    var queueItem = factory.Make(item.Id, _enumMap[item.Op], _xm8State);
                    saver.Insert(queueItem);
                }
            }

            saver.Dispose();
            
        }

        /// <summary>
        /// Old operation to new operation: Add becomes Create, while Update and Delete keep their
        /// meaning.
        /// </summary>
        private static Dictionary<QueueOperationsV1, CRUDQueueOperation> _enumMap = new Dictionary<QueueOperationsV1, CRUDQueueOperation>
        {
            {QueueOperationsV1.Add,CRUDQueueOperation.Create},
            {QueueOperationsV1.Update,CRUDQueueOperation.Update},
            {QueueOperationsV1.Delete,CRUDQueueOperation.Delete}
        };
    }
}
