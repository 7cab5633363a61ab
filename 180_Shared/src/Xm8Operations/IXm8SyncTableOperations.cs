/*
 * Profile-scoped sync table operations. The current profile is switched with ChangeProfile and
 * restored with RevertProfile. The interface also saves user records against preferences, clears
 * profile data and imports a synced object together with its raw bytes.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Shared.Interfaces;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Xm8Operations
{
    public interface IXm8SyncTableOperations
    {
        IXm8State Xm8State { get; }
        bool ChangeProfile(string profileCode);
        void RevertProfile();
        bool IsCurrentProfile(string profileCode);
        bool SaveUserRecord(UserRecord record, IPreferences preferences, string profileCode);
        void ClearUserProfileData();

        bool ImportSyncedObject(CloudSyncObject syncObject,
            byte[] dataBytes);

        /// <summary>
        /// Yields two lists: the return value, plus the base-instance objects through the out
        /// parameter.
        /// </summary>
        List<CloudSyncObject> SortProfilesSyncObjects(List<CloudSyncObject> syncObjects,
            out List<CloudSyncObject> baseInstanceSyncObjects);
    }
}
