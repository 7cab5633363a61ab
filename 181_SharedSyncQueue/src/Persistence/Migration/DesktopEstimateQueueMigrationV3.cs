/*
 * Builds the next link of the desktop migration chain: EstimateQueueMigrationV3 receives the V2
 * desktop migrator, which holds the JSON and V2 steps, along with the queues.sqlite path in the
 * given directory.
 */
using System;
using System.IO;
using Core.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Migration.V1;

namespace Shared.SyncQueue.Persistence.Migration
{
    public class DesktopEstimateQueueMigrationV3 : IQueueMigration<IEstimateQueueItem>
    {
        private readonly DesktopEstimateQueueMigrationV2 _v2Migrator;
        private readonly string _filePath;

        public DesktopEstimateQueueMigrationV3(string filePath, UsersDeviceSettingsDoc userDeviceSettings)
        {
            // Checked here and again by the wrapped V2 constructor, with the same message.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException($"{nameof(filePath)} cannot be null or empty");
            }

            _filePath = Path.Combine(filePath, "queues.sqlite");
            _v2Migrator = new DesktopEstimateQueueMigrationV2(filePath, userDeviceSettings);
        }

        public void MigrateToNextVersionIfNeeded()
        {
            // A fresh migrator is built on each call around the same wrapped chain.
            var migrator = new EstimateQueueMigrationV3(_v2Migrator, _filePath);
            migrator.MigrateToNextVersionIfNeeded();
        }
    }
}
