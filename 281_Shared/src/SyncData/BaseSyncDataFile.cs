/*
 * Compares cloud sync entries with a locally stored list of per-profile timestamps to decide what
 * must be downloaded, and records new timestamps after a sync. Subclasses supply the storage
 * through ReadJsonInfo and WriteJsonInfo. Each public operation re-reads the whole list, and
 * UpdateLastModified writes the whole list back. Reads and writes run under one static lock, so
 * instances of every subclass are serialized against each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncData
{
    public abstract class BaseSyncDataFile : ISyncDataFile
    {
        public virtual List<CloudSyncObject> GetDataNeedToBeSyncedInfo(string profileCode
                                                                    , List<CloudSyncObject> cloudInfo
                                                                    , int instance
                                                                    , bool isBaseInstance)
        {
            // The shared lock is held across the read, so a concurrent UpdateLastModified cannot
            // rewrite the list during the comparison.
            lock (_syncObj)
            {                
                var localInfo = ReadJsonInfo();
                if (cloudInfo.Count == 0)
                    return new List<CloudSyncObject>();
                else
                    return GetNeedToBeSyncedInfo(profileCode, cloudInfo, localInfo);
            }
        }

        public bool UpdateLastModified(string profileCode, CloudSyncObject obj, int instance, bool isBaseInstance)
        {
            lock (_syncObj)
            {
                var originalItems = ReadJsonInfo();

                var itemFound = false;
                // Only the first entry that matches on table, data type, situation and profile is
                // updated; break stops the loop there, so any later duplicate keeps its old ticks.
                foreach (var syncObj in originalItems.Where(a =>
                    IsSameItem(a, obj, profileCode)))
                {
                    syncObj.LastModifiedTicks = obj.LastModifiedTicks;
                    itemFound = true;
                    break;
                }

                // With no match, a new entry is appended for this profile, so the stored list
                // grows by one for each unseen table, type and situation combination.
                if (!itemFound)
                {
                    var tempSyncObj = new ProfileCloudSyncObject();
                    tempSyncObj.TableName = obj.TableName;
                    tempSyncObj.DataTypeName = obj.DataTypeName;
                    tempSyncObj.LastModifiedTicks = obj.LastModifiedTicks;
                    tempSyncObj.SyncSituation = obj.SyncSituation;
                    tempSyncObj.ProfileCode = profileCode;
                    originalItems.Add(tempSyncObj);
                }

                var syncList = new ProfileCloudSyncList();
                syncList.ProfileSyncObjects = originalItems;
                // A write failure is printed and reported as false; the changed list existed only
                // in memory, and the next call reads the stored list again.
                try
                {
                    WriteJsonInfo(syncList);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return false;
                }

                return true;
            }
        }

        public bool SaveUpdatedLastModified(string profileCode, bool isBaseInstance,
                                            CloudSyncData.SituationTypes situation)
        {
            return true;
        }

        protected abstract List<ProfileCloudSyncObject> ReadJsonInfo();
        protected abstract void WriteJsonInfo(ProfileCloudSyncList profileSyncList);

        /// <summary>
        /// For each cloud entry that needs syncing, returns a copy carrying the local timestamp
        /// rather than the cloud one. Example: with local 100 and cloud 200, an entry with ticks
        /// 100 is returned; with local 300 and cloud 200, nothing is returned for that item.
        /// </summary>
        List<CloudSyncObject> GetNeedToBeSyncedInfo(string profileCode, List<CloudSyncObject> cloudInfo, List<ProfileCloudSyncObject> localInfo)
        {
            var needSyncedInfo = new List<CloudSyncObject>();
            foreach (var cloudNeedSync in cloudInfo)
            {
                var itemFound = false;
                var cloud1 = cloudNeedSync;
                foreach (var localNeedSync in localInfo.Where(a =>
                    IsSameItem(a, cloud1, profileCode)))
                {
                    itemFound = true;
                    if (localNeedSync.LastModifiedTicks < cloudNeedSync.LastModifiedTicks)
                    {
                        var tempCloudSync = new CloudSyncObject(cloudNeedSync.TableName, cloudNeedSync.DataTypeName, localNeedSync.LastModifiedTicks, cloudNeedSync.SyncSituation, cloudNeedSync.DownloadUrl);
                        needSyncedInfo.Add(tempCloudSync);
                        break;
                    }
                }

                // Entries with no local record are returned with ticks 0, so they count as older
                // than any recorded time.
                if (!itemFound)
                {
                    var tempCloudSync = new CloudSyncObject(cloudNeedSync.TableName, cloudNeedSync.DataTypeName, 0, cloudNeedSync.SyncSituation, cloudNeedSync.DownloadUrl);
                    needSyncedInfo.Add(tempCloudSync);
                }
            }
            return needSyncedInfo;
        }

        /// <summary>
        /// A match needs exact, case-sensitive equality of the table name, the data type name and
        /// the profile code, plus an equal situation value.
        /// </summary>
        bool IsSameItem(ProfileCloudSyncObject local, CloudSyncObject cloud, string profileCode)
        {
            return local.TableName.Equals(cloud.TableName)
                   && local.DataTypeName.Equals(cloud.DataTypeName)
                   && local.SyncSituation == cloud.SyncSituation
                   && local.ProfileCode.Equals(profileCode);
        }

        /// <summary>
        /// Because it is static, this lock is shared by every instance and subclass in the process.
        /// </summary>
        static readonly object _syncObj = new object();
    }

    public class ProfileCloudSyncList
    {
        public List<ProfileCloudSyncObject> ProfileSyncObjects { get; set; }
    }

    public class ProfileCloudSyncObject
    {
        public string TableName { get; set; }
        public string DataTypeName { get; set; }
        public long LastModifiedTicks { get; set; }
        public int SyncSituation { get; set; }
        public string ProfileCode { get; set; }
    }
}
