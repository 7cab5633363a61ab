/*
 * Reads a legacy JSON global queue file and hands all of its items, flattened from every list in
 * the file, to Migrate. Migrate resolves a global queue item factory and a queue saver from the
 * IoC container and disposes the saver when done. An absent file, a null result or an empty item
 * dictionary ends the call early. Any exception is logged with the file path, and the file itself
 * is not deleted here.
 */
using Shared.SyncQueue.Global;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared;
using System.IO;
using Shared.Logging;
using Shared.Logging.AnalyticsStrings;
using System.Collections.Generic;
using System;
using Shared.IoC;
using Newtonsoft.Json;
using System.Linq;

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
            // No file, nothing to do.
            if (File.Exists(FilePath))
            {
                try
                {
                    var fileContents = File.ReadAllText(FilePath);
                    var queue = JsonConvert.DeserializeObject<GlobalQueueV1>(fileContents);

                    // A null _queueItems dictionary throws here and is logged by the catch below.
                    if (queue == null || !queue._queueItems.Any())
                        return;

                    var globalQueue = new GlobalQueue();

                    // SelectMany joins the per-key lists into one; for example, lists of 2 and 3
                    // items give 5.
                    Migrate(queue._queueItems.Values.SelectMany(x => x).ToList(), globalQueue);
                }
                catch (Exception e)
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Error, e,
                        new Dictionary<string, string>
                        {
                            {LoggingKey.FilePath, FilePath}
                        });
                }
            }
        }

        private void Migrate(List<GlobalQueueItemV1> itemsV1, ISyncQueue<IGlobalQueueTask> v2)
        {
            var itemFactory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();

            var saver = IoCContainer.Instance.Resolve<IQueueSaver<IGlobalQueueTask>>();

            foreach (var task in itemsV1)
            {
                _ = task.Type;
            }

            saver.Dispose();
        }
    }
}
