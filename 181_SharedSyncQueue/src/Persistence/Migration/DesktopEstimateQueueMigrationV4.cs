/*
 * Same pattern one level up: EstimateQueueMigrationV4 receives the V3 desktop migrator, whose
 * chain reaches down through V2 to the JSON files, along with the queues.sqlite path in the given
 * directory.
 */
using System;
using System.IO;
using Core.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Migration.V1;

namespace Shared.SyncQueue.Persistence.Migration
{
    public class DesktopEstimateQueueMigrationV4 : IQueueMigration<IEstimateQueueItem>
    {
        private readonly DesktopEstimateQueueMigrationV3 _v3Migrator;
        private readonly string _filePath;

        public DesktopEstimateQueueMigrationV4(string filePath, UsersDeviceSettingsDoc userDeviceSettings)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException($"{nameof(filePath)} cannot be null or empty");
            }

            _filePath = Path.Combine(filePath, "queues.sqlite");
            // Each level builds its own lower migrator, so constructing this one also builds the
            // V3, V2 and JSON-file migrators.
            _v3Migrator = new DesktopEstimateQueueMigrationV3(filePath, userDeviceSettings);
        }

        public void MigrateToNextVersionIfNeeded()
        {
            var migrator = new EstimateQueueMigrationV4(_v3Migrator, _filePath);
            migrator.MigrateToNextVersionIfNeeded();
        }
    }
}
