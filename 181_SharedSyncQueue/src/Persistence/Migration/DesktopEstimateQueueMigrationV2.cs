/*
 * Wires the first two schema steps for a desktop queue directory: the JSON-file migration over the
 * whole directory, then EstimateQueueMigrationV2 on queues.sqlite inside it, which runs the JSON
 * step first.
 */
using System;
using System.IO;
using Core.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Migration.V1;

namespace Shared.SyncQueue.Persistence.Migration
{
    public class DesktopEstimateQueueMigrationV2 : IQueueMigration<IEstimateQueueItem>
    {
        private readonly DesktopEstimateQueueMigrationV1 _v1Migrator;
        private readonly string _filePath;

        public DesktopEstimateQueueMigrationV2(string filePath, UsersDeviceSettingsDoc userDeviceSettings)
        {
            if(string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException($"{nameof(filePath)} cannot be null or empty");
            }
            // The directory goes to the JSON step unchanged; only the SQLite step gets the joined
            // file path.
            _filePath = Path.Combine(filePath, "queues.sqlite");
            _v1Migrator = new DesktopEstimateQueueMigrationV1(filePath, userDeviceSettings);
        }

        public void MigrateToNextVersionIfNeeded()
        {
            var migrator = new EstimateQueueMigrationV2(_v1Migrator, _filePath);
            migrator.MigrateToNextVersionIfNeeded();
        }
    }
}
