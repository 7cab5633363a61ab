/*
 * A sync data file kept in the preference factory's SyncDataFilesDir. It treats every cloud entry
 * as needing sync and returns the cloud list unchanged, whatever the profile or instance.
 */
using System.Collections.Generic;

using Shared.Managers;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncData
{
    public class SyncAllDataFile : SyncDataFile
    {
        public SyncAllDataFile() : base(FactoryManager.PreferenceFactory.Create().SyncDataFilesDir)
        {
        }

        public override List<CloudSyncObject> GetDataNeedToBeSyncedInfo(string profileCode, List<CloudSyncObject> cloudInfo, int instance, bool isBaseInstance)
        {
            return cloudInfo;
        }
    }
}
