/*
 * Queues profile data changes for sync, limited to entries whose type is
 * COMPANY_RATING_PICTURE_LOCATION and whose code is not excluded. Each task carries the code, the
 * profile and the type. An update is classified by code alone. The same code gives one UPDATE with
 * the new profile and type. A different code gives a DELETE built entirely from the old key,
 * followed by an ADD built from the new data.
 */
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    public class ProfileDataExtensions : IProfileDataExtensions
    {
        /// <summary>
        /// Excluded codes; duplicates stay in the list, so each AddExclusion needs a matching
        /// RemoveExclusion.
        /// </summary>
        readonly List<string> _exclusions = new List<string>();

        public void OnAfterAdd(ProfileDataData data)
        {
            // The type filter reads the nested Type.Type value, so data.Type must be non-null for
            // this check.
            if (_exclusions.Contains(data.Code) || !IsIncludedType(data.Type.Type))
            {
                // do not add those that are excluded or having unwanted types
                return;
            }

            CRUDTaskEnqueuer.EnqueueProfileData(CRUDQueueOperation.ADD, data.Code, data.Profile, data.Type.Type);
        }

        public void OnAfterDelete(ProfileData2Key key)
        {
            if (_exclusions.Contains(key.Code) || !IsIncludedType(key.Type.Type))
            {
                return;
            }

            CRUDTaskEnqueuer.EnqueueProfileData(CRUDQueueOperation.DELETE, key.Code, key.Profile, key.Type.Type);
        }

        public void OnAfterUpdate(ProfileDataData newData, ProfileData2Key oldKey)
        {
            // Both the exclusion and the type filter look only at the new data; the old key's type
            // is not checked before its DELETE is queued.
            if (_exclusions.Contains(newData.Code) || !IsIncludedType(newData.Type.Type))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            // Only the codes are compared: a change of profile with the same code is queued as an
            // UPDATE carrying the new profile, and no DELETE is queued under the old one.
            if (newData.Code == oldKey.Code)
            {
                CRUDTaskEnqueuer.EnqueueProfileData(CRUDQueueOperation.UPDATE, newData.Code, newData.Profile, newData.Type.Type);
            }
            else
            {
                // The old profile and type come from the key, so the removal targets the entry as
                // it was before the update.
                CRUDTaskEnqueuer.EnqueueProfileData(CRUDQueueOperation.DELETE, oldKey.Code, oldKey.Profile, oldKey.Type.Type);
                CRUDTaskEnqueuer.EnqueueProfileData(CRUDQueueOperation.ADD, newData.Code, newData.Profile, newData.Type.Type);
            }
        }

        public void AddExclusion(string code)
        {
            _exclusions.Add(code);
        }

        public void RemoveExclusion(string code)
        {
            _exclusions.Remove(code);
        }

        /// <summary>
        /// Whitelist of exactly one ProfileDataTypeEnum value; all other types return false and are
        /// never queued.
        /// </summary>
        private bool IsIncludedType(ProfileDataTypeEnum type)
        {
            if (type == ProfileDataTypeEnum.COMPANY_RATING_PICTURE_LOCATION)
            {
                return true;
            }

            return false;
        }
    }
}
