/*
 * Per-profile record of sync-object modification times. It selects which cloud objects need
 * syncing, updates the entry for one object, and saves the updated entries for a situation type.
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
