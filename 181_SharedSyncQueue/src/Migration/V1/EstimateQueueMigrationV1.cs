/*
 * Converts a V1 JSON queue file into V2 entries: MigrateToNextVersionIfNeeded deserializes the
 * file, Migrate walks its keys and writes each converted item through a resolved queue saver, and
 * the file is deleted only after that returns. The instance, user code and user id given to the
 * constructor are stamped on every converted item, and task types pass through a fixed map. A
 * failure while reading, parsing or inserting is logged and swallowed, leaving the file on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Interface.ITables;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Logging;
using Shared.SyncQueue.Estimate;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Migration.V1
{
    public class EstimateQueueMigrationV1 : IQueueMigration<IEstimateQueueItem>
    {
        public string FilePath { get; set; }
        /// <summary>
        /// Stamped on every migrated item, since V1 entries hold no instance or user fields.
        /// </summary>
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
            // 1. try to retrieve source
            if (File.Exists(FilePath))
            {
                // Because File.Delete comes last in this try, any exception before it keeps the
                // file for another attempt, and the caller never sees the exception.
                try
                {
                    // 2. retrieve the V1 queue for deserialization
                    var v1Queue = JsonConvert.DeserializeObject(File.ReadAllText(FilePath), typeof(EstimateQueueV1)) as EstimateQueueV1;
                    // A file whose JSON is the literal null yields null here and is left on disk.
                    if (v1Queue == null)
                    {
                        // version one queue is null, we are done
                        return;
                    }

                    // 3. Give the new schema a home
                    var v2Queue = new EstimateSyncQueue();

                    // 4. make it so!
                    Migrate(v1Queue,v2Queue);

                    // 5. if there were no reported exceptions while migrating, delete the old file
                    File.Delete(FilePath);
                }
                catch (Exception e)
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().LogException(e);
                    // catch all for deserialization or upload issues...better than crashing, but probably OFD.
                }
            }
        }

        private void Migrate(EstimateQueueV1 v1, ISyncQueue<IEstimateQueueItem> v2)
        {
            var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            var queueItemSaver = IoCContainer.Instance.Resolve<IQueueSaver<IEstimateQueueTaskData>>();
            // Only keys listed in QueueListConverter are visited; for each one, upload items come
            // before download items, and a key found in neither dictionary adds nothing.
            foreach (string userXact in v1.QueueListConverter)
            {
                var queueItemList = new List<EstimateQueueItemV1>();

                List<EstimateQueueItemV1> upQueue, downQueue;
                if (v1._queueItems.TryGetValue(userXact, out upQueue))
                {
                    queueItemList.AddRange(upQueue);
                }

                if (v1._downloadQueueItems.TryGetValue(userXact, out downQueue))
                {
                    queueItemList.AddRange(downQueue);
                }

                if (queueItemList.Any())
                {
                    foreach (var item in queueItemList)
                    {
                        // EnablePausePlay, BadOrUnknownErrorCount and ShouldStopProcessingItem are
                        // not carried over, and AttachmentType and BypassWifiOnly keep their
                        // defaults.
                        var newItem = new EstimateQueueItemV2()
                        {
                            AttachmentGUID = item.AttachmentGUID,
                            ProjectGUID = item.ProjectGUID,
                            ProfileCode = item.ProfileCode,
                            ProjectCode = item.ProjectCode,
                            InstanceId = InstanceId,
                            UserCode = UserCode,
                            UserXid = UserXid,
                            Type = _enumMap[item.Type]
                        };
                        queueItemSaver.Insert(newItem);
                    }
                }
            }
            // One saver serves every insert and is disposed once, after all keys are walked.
            queueItemSaver.Dispose();
        }
        
        /// <summary>
        /// One-to-one map of the six V1 task types to the same-named V2 values.
        /// </summary>
        private static Dictionary<QueueTaskTypeV1,EstimateQueueTaskType> _enumMap = new Dictionary<QueueTaskTypeV1,EstimateQueueTaskType>()
        {
            {QueueTaskTypeV1.AddAttachmentQueueTask, EstimateQueueTaskType.AddAttachmentQueueTask},
            {QueueTaskTypeV1.CheckInQueueTask, EstimateQueueTaskType.CheckInQueueTask},
            {QueueTaskTypeV1.CompleteProjectCreateFieldAssignmentTask, EstimateQueueTaskType.CompleteProjectCreateFieldAssignmentTask},
            {QueueTaskTypeV1.CompleteProjectQueueTask, EstimateQueueTaskType.CompleteProjectQueueTask},
            {QueueTaskTypeV1.SaveProjectQueueTask, EstimateQueueTaskType.SaveProjectQueueTask},
            {QueueTaskTypeV1.SyncProjectQueueTask, EstimateQueueTaskType.SyncProjectQueueTask}
        };
    }
}
