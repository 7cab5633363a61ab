/*
 * Reads the old JSON global queue file and re-saves its estimate-checkout entries through the
 * current global queue saver. Items come from the container-resolved factory, are written one by
 * one, and the saver is disposed afterwards. Any failure while reading or migrating is logged and
 * swallowed, so startup continues and the JSON file is left in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Logging;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Migration.V1
{
    public class GlobalQueueMigrationV1 : IQueueMigration<IGlobalQueueTask>
    {
        public string FilePath { get; set; }

        public int InstanceId { get; set; }
        
        public string UserCode { get; set; }
        
        public long UserXid { get; set; }

        
        public GlobalQueueMigrationV1(string filePath, int instanceId, string userCode, long userXid)
        {
            FilePath = filePath;
            InstanceId = instanceId;
            UserCode = userCode;
            UserXid = userXid;
        }

        public void MigrateToNextVersionIfNeeded()
        {
            if (File.Exists(FilePath))
            {
                try
                {
                    // Deserializes the old file. A null result or an empty item dictionary leaves
                    // nothing to migrate.
                    var existingQueue = JsonConvert.DeserializeObject<GlobalQueueV1>(File.ReadAllText(FilePath));
                    if (existingQueue == null || !existingQueue._queueItems.Any())
                    {
                        return;
                    }

                    var v2Queue = new GlobalQueue();
                    // Items are stored per key as lists; flattening them with SelectMany gives a
                    // single list in the dictionary's enumeration order.
                    Migrate(existingQueue._queueItems.Values.SelectMany(x => x).ToList(), v2Queue);
                }
                catch (Exception e)
                {
                    // Logged but not rethrown, so a corrupt or unreadable file does not stop the
                    // caller.
                    IoCContainer.Instance.Resolve<IMobileLogger>().LogException(e);
                }
            }
        }

        private void Migrate(List<GlobalQueueItemV1> itemsV1, ISyncQueue<IGlobalQueueTask> v2)
        {
            var factory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();
            var saver = IoCContainer.Instance.Resolve<IQueueSaver<IGlobalQueueTask>>();
            
            //Migrate Estimate Queue Items
            foreach (var item in itemsV1)
            {
                // Only CheckOutEstimate entries are carried over; every other V1 entry type is
                // dropped here.
                if (item.Type == QueueTaskTypeV1.CheckOutEstimate)
                {
                    // The new item gets the V1 Id and ProfileCode.
                    var queueItem = factory.CreateCheckoutEstimateQueueItem(item.Id, item.ProfileCode);
                    saver.Insert(queueItem);
                }
            }

            saver.Dispose();
        }
    }

    /// <summary>
    /// JSON shape of the V1 queue file, also read by the macro migration. Of its fields, the
    /// migrations shown here read only _queueItems.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal class GlobalQueueV1
    {
        [JsonProperty]
        public Dictionary<string, List<GlobalQueueItemV1>> _queueItems;
 
        [JsonProperty] 
        public string[] QueueListConverter { get; set; }

        [JsonProperty]
        public string[] PausedQueueItems { get; set; }
    }
    
    /// <summary>
    /// One V1 queue entry. The migrations here read Id, ProfileCode, Type and Op; the error count
    /// and stop flag are only used for ToString.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal class GlobalQueueItemV1
    {
        public QueueOperationsV1 Op { get; set; }

        public string Id { get; set; }

        public string ProfileCode { get; set; }

        public QueueTaskTypeV1 Type { get; set; }

        public int BadOrUnknownErrorCount { get; set; }

        public bool ShouldStopProcessingItem { get; set; }

        public override string ToString()
        {
            return
                $"{nameof(Id)}: {Id} " +
                $"{nameof(ProfileCode)}: {ProfileCode} " +
                $"{nameof(Type)}: {Type} " +
                $"{nameof(BadOrUnknownErrorCount)}: {BadOrUnknownErrorCount} " +
                $"{nameof(ShouldStopProcessingItem)}: {ShouldStopProcessingItem} " +
                $"{nameof(Op)}: {Op}";
        }
    }
}
