namespace Ixrerio.MP.Proj.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.Interface.IDatabase;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.XactDocs;
    using Shared.Interfaces;
    using Shared.SyncData;
    using Ixrerio.Data;
    using Ixrerio.Data.NetworkingModels;
    using Ixrerio.Interface.ITables;
    using UserRecord = Core.Interface.ITables.UserRecord;

    public class DesktopSyncDataFile : ISyncDataFile
    {
        private struct LastSyncDocData : System.IEquatable<LastSyncDocData>
        {
            internal readonly string Profile;
            internal readonly bool IsBase;
            internal readonly CloudSyncData.SituationTypes Situation;

            internal LastSyncDocData(bool isBase, string profile, int situation)
            {
                this.IsBase = isBase;
                this.Profile = profile;
                this.Situation = (CloudSyncData.SituationTypes)situation;
            }

            public bool Equals(LastSyncDocData other)
            {
                return Profile.Equals(other.Profile) && IsBase == other.IsBase && Situation == other.Situation;
            }
        }

        private readonly Ixrerio.Interface.ITables.IXm8State _xm8State;

        private readonly string _userCode;
        private Dictionary<LastSyncDocData, LastSyncDocs> _lastSyncDocs; 

        public DesktopSyncDataFile(Ixrerio.Interface.ITables.IXm8State xm8State, string userCode)
        {
            _xm8State = xm8State;
            _userCode = userCode;
            _lastSyncDocs = new Dictionary<LastSyncDocData, LastSyncDocs>();
        }
        /// <returns>true if sync should be prevented.</returns>
        /// <summary>
        /// This business rule will return true if <paramref name="cloudInfo"/> is for the 'sketch_textures' table and the local sketch textures count is greater than zero.
        /// </summary>
        /// <param name="cloudInfo"> <see cref="CloudSyncObject"/> whose table name signals the business rule.</param>
        private bool PreventSync(CloudSyncObject cloudInfo)
        {
            if (cloudInfo.TableName == "sketch_textures" && Shared.Data.GlobalXm8StateWrapper.Xm8State.Xm8Tables.SketchTextures.Count(int.MaxValue) > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Returns a subset of <paramref name="cloudInfo"/>. This function iterates over <paramref name="cloudInfo"/>, identifying each <see cref="CloudSyncObject"/> that need to be synced via <see cref="LastSyncDocs"/>.
        /// </summary>
        /// <param name="instance">
        /// Enables us to make these calls for both base instance syncs of user profile data (common to all instances), as well as instance specific data.
        /// </param>
        /// <param name="profileCode">The profile whose last sync docs are looked up.</param>
        /// <param name="isBaseInstance">
        /// If it is a base instance then the last sync doc is read from the base instance, as opposed to the instance we actually want to load.
        /// </param>
        /// <returns>A new list of copies of the items of <paramref name="cloudInfo"/> that need to be synced, looked up using the <paramref name="instance"/> and <paramref name="profileCode"/> parameters.</returns>
        public List<CloudSyncObject> GetDataNeedToBeSyncedInfo(string profileCode, List<CloudSyncObject> cloudInfo, int instance, bool isBaseInstance)
        {
            List<CloudSyncObject> dataNeedToBeSynced = new List<CloudSyncObject>();
            LastSyncDoc lastSyncDoc;
            foreach (CloudSyncObject item in cloudInfo)
            {
                if (PreventSync(item))
                    continue;

                if (GetLastSyncDoc(new LastSyncDocData(isBaseInstance, profileCode, item.SyncSituation)).Get(item.TableName, item.DataTypeName, instance, out lastSyncDoc))
                {
                    // "need to be synced" means we have an outdated version of this CloudSyncObject. 
                    if (lastSyncDoc.LastModifiedTicks < item.LastModifiedTicks)
                        dataNeedToBeSynced.Add(CreateNeedToBeSyncedObject(item, lastSyncDoc.LastModifiedTicks)); // since we synced with that CloudSyncObject in the past, take its last sync ticks. 
                }
                else
                    dataNeedToBeSynced.Add(CreateNeedToBeSyncedObject(item, 0)); // if we got a falsy return val, means the instance doesnt exist
            }
            return dataNeedToBeSynced;
        }
        /// <summary>
        /// This function creates a copy of cloudSyncObject all except setting its last modified ticks to <paramref name="lastSyncTicks"/>.
        /// </summary>
        /// <returns>Copy of <see cref="CloudSyncObject"/> except with ticks set to <paramref name="lastSyncTicks"/></returns>
        private static CloudSyncObject CreateNeedToBeSyncedObject(CloudSyncObject clousdSyncObject, long lastSyncTicks)
        {
            return new CloudSyncObject(clousdSyncObject.TableName, clousdSyncObject.DataTypeName, lastSyncTicks, clousdSyncObject.SyncSituation, clousdSyncObject.DownloadUrl);
        }

        [System.Obsolete("Use bool UpdateLastModified(string, CloudSyncObject, int, bool) instead")]
        public bool UpdateJsonFile(string profileCode, CloudSyncObject syncObject)
        {
            return UpdateLastModified(profileCode, syncObject, -1, false);
        }
        public bool UpdateLastModified(string profileCode, CloudSyncObject syncObject, int instance, bool isBaseInstance)
        {
            LastSyncDocs doc;
            if (!_lastSyncDocs.TryGetValue(new LastSyncDocData(isBaseInstance, profileCode, syncObject.SyncSituation), out doc) || doc == null)
                return false;

            doc.AddOrUpdate(syncObject.TableName, syncObject.DataTypeName, syncObject.LastModifiedTicks, instance);
            return true;
        }

        public bool SaveUpdatedLastModified(string profile, bool isBaseInstance, CloudSyncData.SituationTypes situation)
        {
#if false // Written for another last-sync store: IUserProfileData2 keyed by UserProfileDataKey, UserProfileDataType.ProfileDoc and SituationTypes User/Base/UserXid/..., none of which any part holds (063's IUserProfileData is keyed (user, type, code), 015's SituationTypes names Profile/UserProfile/XidProfile/...).
            IXm8Tables tables = isBaseInstance ? GetXm8TablesCopySetToBaseInstance() : _xm8State.Xm8Tables;
            LastSyncDocs doc;
            if (!_lastSyncDocs.TryGetValue(new LastSyncDocData(isBaseInstance, profile, (int)situation), out doc) || doc == null)
                return false;

            IUserProfileData2 userProfileData2 = tables.UserProfileData;
            long targetXid = GetXid(situation);
            UserProfileDataKey userProfileDataKey = new UserProfileDataKey(targetXid == 0 ? tables.Instance : 0, targetXid, GetUserCode(situation), profile, UserProfileDataType.ProfileDoc, "");

            string errmsg;
            UserProfileDataRecord record = new UserProfileDataRecord(new UserProfileData2SelectionItem(userProfileDataKey, ""), doc);

            UserProfileDataData userProfileDataData;
            if (!record.ToData(out userProfileDataData, out errmsg))
                return false;

            return userProfileData2.AddOrUpdate(null, userProfileDataKey, userProfileDataData);
#else
            return false;
#endif
        }

#if false // Used only by the store code of SaveUpdatedLastModified and GetLastSyncDoc, which is out (see there).
        private string GetUserCode(CloudSyncData.SituationTypes situation)
        {
            switch (situation)
            {
                case CloudSyncData.SituationTypes.User:
                case CloudSyncData.SituationTypes.UserOrInstance:
                    return _userCode;

                case CloudSyncData.SituationTypes.Base:
                case CloudSyncData.SituationTypes.Empty:
                    return "--";

                default:
                    return "";
            }
        }

        private long GetXid(CloudSyncData.SituationTypes situation)
        {
            switch (situation)
            {
                case CloudSyncData.SituationTypes.UserXid:
                case CloudSyncData.SituationTypes.UserXidOrInstance:
                    if (_xm8State.UserCode == _userCode)
                        return _xm8State.UserXid;

                    // we need to get xid normally
                    UserRecord userRecord;
                    if (_xm8State.CoreTables.User.Get(_userCode, out userRecord))
                    {
                        return userRecord.Xid;
                    }
                    break;
            }
            return 0;
        }
#endif
        
        /// <summary>
        /// Reads the last sync docs for <paramref name="data"/> from the user profile data table
        ///  and keeps a dictionary of retrieved LastSyncDocs.
        /// </summary>
        /// <param name="data">The structure containig keys to look up the last synced values.</param>
        private LastSyncDocs GetLastSyncDoc(LastSyncDocData data)
        {
            if (_lastSyncDocs.ContainsKey(data))
            {
                return _lastSyncDocs[data];
            }

            LastSyncDocs doc = new LastSyncDocs();

#if false // Reads another last-sync store (IUserProfileData2-style key, see SaveUpdatedLastModified); here each doc starts empty.
            IXm8Tables tables = data.IsBase ? GetXm8TablesCopySetToBaseInstance() : this._xm8State.Xm8Tables;
            IUserProfileData userProfileData = tables.UserProfileData;
            long targetXid = GetXid(data.Situation);
            UserProfileDataKey userProfileDataKey = new UserProfileDataKey(targetXid == 0 ? tables.Instance : 0, targetXid, GetUserCode(data.Situation), data.Profile, UserProfileDataType.ProfileDoc, "");

            UserProfileDataData userProfileDataData;
            if (userProfileData.Get(userProfileDataKey, out userProfileDataData) && userProfileDataData != null)
            {
                string errmsg;
                UserProfileDataRecord record = new UserProfileDataRecord();
                if (record.FromData(userProfileDataData, out errmsg))
                {
                    doc.CloneReferenceFrom(record.Doc);
                }
            }
#endif

            _lastSyncDocs.Add(data, doc);
            return doc;
        }

        private IXm8Tables GetXm8TablesCopySetToBaseInstance()
        {
            IXm8Tables tables = _xm8State.Xm8Tables.ConstructICopy();
            tables.Instance = _xm8State.BaseInstance;
            return tables;
        }

    }
}
