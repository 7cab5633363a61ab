/*
 * Converts a legacy JSON estimate queue file into tasks saved through the resolved queue saver,
 * then deletes the file. MigrateToNextVersionIfNeeded reads and deserializes the file and passes
 * the result to Migrate. Migrate merges each listed queue's items, maps their task type and
 * inserts them one by one. The instance, user code and user id given to the constructor are
 * stamped onto every converted item. Any exception is logged with the file path, and the file is
 * then kept, because the delete comes only after Migrate returns.
 */
using Shared.SyncQueue.Estimate;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared;
using System.IO;
using Shared.Logging;
using Shared.Logging.AnalyticsStrings;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using Shared.IoC;
using System.Linq;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Migration.V1
{
    public class EstimateQueueMigrationV1 : IQueueMigration<IEstimateQueueItem>
    {
        #region IQueueMigration implementation

        public string FilePath { get; set; }

        public int InstanceId { get; set; }
        public string UserCode { get; set; }
        public long UserXid { get; set; }

        public EstimateQueueMigrationV1(string filePath, int instanceId, string userCode, long userXid)
        {
            FilePath = filePath;

            InstanceId = instanceId;
            UserCode = userCode;
            UserXid = userXid;
        }

        public void MigrateToNextVersionIfNeeded()
        {
            // No file means nothing to migrate, so the call does nothing.
            if (File.Exists(FilePath))
            {
                try
                {
                    var fileContents = File.ReadAllText(FilePath);

                    // A file holding JSON null deserializes to null, fails the pattern match and
                    // is left on disk untouched.
                    if (JsonConvert.DeserializeObject(fileContents, typeof(EstimateQueueV1)) is EstimateQueueV1 estimateQueue)
                    {
                        var queue = new Estimate.EstimateSyncQueue();
                        Migrate(estimateQueue, queue);
                        // Reached only when Migrate finished without throwing, so a failed run
                        // leaves the file for the next attempt.
                        File.Delete(FilePath);
                    }
                }
                catch (Exception e)
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Error, e, new Dictionary<string, string> { { LoggingKey.FilePath, FilePath } });
                }
            }
        }

        /// <summary>
        /// Maps legacy task types to current ones; a legacy type missing here makes the lookup
        /// throw KeyNotFoundException, which ends the run in the outer catch.
        /// </summary>
        static Dictionary<QueueTaskTypeV1, EstimateQueueTaskType> _enumMap = new Dictionary<QueueTaskTypeV1, EstimateQueueTaskType>
        {
            { QueueTaskTypeV1.AddAttachmentQueueTask, EstimateQueueTaskType.AddAttachmentQueueTask },
            { QueueTaskTypeV1.CheckInQueueTask, EstimateQueueTaskType.CheckInQueueTask },
            { QueueTaskTypeV1.CompleteProjectCreateFieldAssignmentTask, EstimateQueueTaskType.CompleteProjectCreateFieldAssignmentTask },
            { QueueTaskTypeV1.CompleteProjectQueueTask, EstimateQueueTaskType.CompleteProjectQueueTask },
            { QueueTaskTypeV1.SaveProjectQueueTask, EstimateQueueTaskType.SaveProjectQueueTask },
            { QueueTaskTypeV1.SyncProjectQueueTask, EstimateQueueTaskType.SyncProjectQueueTask }
        };

        private void Migrate(EstimateQueueV1 v1, ISyncQueue<IEstimateQueueItem> v2)
        {
            var ioc = IoCContainer.Instance;

            var estimateSyncStateMachineFactory = ioc.Resolve<IEstimateQueueTaskBuilder>();

            var saver = ioc.Resolve<IQueueSaver<IEstimateQueueTaskData>>();

            // Converts lists of queues put into one list, migrates any known QueueTaskType to EstimateQueueTaskType and saves in bulk
            foreach (var item in v1.QueueListConverter)
            {
                // Only keys listed in QueueListConverter are visited; lists stored under other
                // keys are not migrated.
                var itemsV1 = new List<EstimateQueueItemV1>();

                if (v1._queueItems.TryGetValue(item, out var queuedV1))
                {
                    itemsV1.AddRange(queuedV1);
                }

                if (v1._downloadQueueItems.TryGetValue(item, out var downloadV1))
                {
                    itemsV1.AddRange(downloadV1);
                }

                // Example: for key "A" with two queued items and one download item, the list holds
                // three with the queued ones first, and three inserts follow.
                if (itemsV1.Any())
                {
                    foreach (var itemV1 in itemsV1)
                    {
                        // EstKey combines the constructor's instance with the item's profile and
                        // project codes and its ProjectGUID, which is the same value as Id.
                        var itemV2 = new EstimateQueueItemV2 
                        { 
                            AttachmentGUID = itemV1.AttachmentGUID,
                            EstKey = new EstimateKeyPlus(InstanceId, itemV1.ProfileCode, itemV1.ProjectCode, itemV1.ProjectGUID),
                            InstanceId = InstanceId,
                            UserCode = UserCode,
                            UserXid = UserXid,
                            Type = _enumMap[itemV1.Type]
                        };
                        saver.Insert(itemV2 as IEstimateQueueTaskData);
                    }
                }
            }

            saver.Dispose();
        }
        #endregion
    }
}
