/*
 * Per-profile sync bookkeeping: builds a list of sync objects needing sync from cloud info, then
 * records and saves last-modified values. Every call distinguishes base from non-base instance,
 * and saving also takes a situation type.
 */
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncData
{
    public interface ISyncDataFile
    {
        List<CloudSyncObject> GetDataNeedToBeSyncedInfo(string profileCode, List<CloudSyncObject> cloudInfo, int instance, bool isBaseInstance);
        bool UpdateLastModified(string profileCode, CloudSyncObject obj, int instance, bool isBaseInstance);
        bool SaveUpdatedLastModified(string profileCode, bool isBaseInstance, CloudSyncData.SituationTypes situation);
    }
}
