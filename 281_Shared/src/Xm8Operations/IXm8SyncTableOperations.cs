/*
 * Contract over the Ixrerio tables for moving between user profiles and loading cloud sync data
 * into them. It exposes the shared IXm8State, saves user records together with IPreferences, and
 * can clear profile data or reset an instance by number.
 */
using Core.Interface.ITables;
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;
using Shared.Interfaces;
using Ixrerio.Interface.ITables;

namespace Shared.Xm8Operations
{
    /// <summary>
    /// Operations for profile switching and sync imports on the Ixrerio tables.
    /// </summary>
    public interface IXm8SyncTableOperations
    {
        IXm8State Xm8State { get; }

        bool ChangeProfile(string profileCode);
        void RevertProfile();
        bool IsCurrentProfile(string profileCode);
        bool SaveUserRecord(UserRecord record, IPreferences preferences, string profileCode);
        void ClearUserProfileData();
        bool ImportSyncedObject(CloudSyncObject syncObject, byte[] dataBytes);
        /// <summary>
        /// Returns one list and hands the base-instance objects back separately through the out
        /// list.
        /// </summary>
        List<CloudSyncObject> SortProfilesSyncObjects(List<CloudSyncObject> syncObjects, out List<CloudSyncObject> baseInstanceSyncObjects);
        void ResetInstance(int instance);
    }
}
