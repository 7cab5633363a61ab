/*
 * Copies a networking UserRecord onto the table-side UserRecord type and saves it through the sync
 * table operations passed to the constructor, which must not be null.
 */
#region

using Shared.Interfaces;
using Shared.Xm8Operations;
using System;
using Ixrerio.Data.NetworkingModels;

#endregion

namespace Shared.SyncData
{
    public class SyncDataDB
    {
        private readonly IXm8SyncTableOperations _syncTable;

        public SyncDataDB(IXm8SyncTableOperations syncTable)
        {
            if (syncTable == null) throw new ArgumentNullException("syncTable");

            _syncTable = syncTable;
        }

        public bool SaveUserRecord(Ixrerio.Data.NetworkingModels.UserRecord record, IPreferences preferences, string profileCode)
        {
            // A null record returns false at once, and the table is not touched.
            if (record == null)
                return false;

            // UserDoc becomes UserBytes, and InstanceType is converted by a plain cast, so the two
            // enums map by numeric value.
            var userRecord = new Core.Interface.ITables.UserRecord
            {
                UserBytes = record.UserDoc,
                Code = record.Code,
                AlternateLogin = record.AlternateLogin,
                Email = record.Email,
                Instance = record.Instance,
                InstanceType = (Core.Data.InstanceType)record.InstanceType,
                IsAdmin = record.IsAdmin,
                LastLogin = record.LastLogin,
                Name = record.Name,
                Xid = record.Xid,
                XidLogin = record.XidLogin
            };
            return _syncTable.SaveUserRecord(userRecord, preferences, profileCode);
        }
    }
}
