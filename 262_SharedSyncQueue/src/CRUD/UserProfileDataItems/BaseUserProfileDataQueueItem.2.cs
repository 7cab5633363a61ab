/*
 * Base for queued user profile data sync tasks. The constructor binds the item to an
 * IXm8UserProfileDataOperations object, copies Xid, instance id and user code from it, and fixes a
 * payload holding the profile code and data type. GetUserProfileDataRequest turns a stored entry
 * into the request body for Create and Update. A RENAME NetworkTaskException renames the local
 * entry and a CRUDDELETED one deletes it locally; every other exception falls through to the base
 * handler.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using static Shared.Networking.Errors.NetworkTaskException;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public class BaseUserProfileDataQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        protected UserProfileDataQueueItemData _payload;
        protected IXm8UserProfileDataOperations _xm8UserProfileDataOperations;

        protected bool IsUser => true;

        protected UserProfileDataRequest GetUserProfileDataRequest(string code, UserProfileDataType type)
        {
            // An independent entry found by code alone takes precedence. The lookup by code and
            // type runs only when that first lookup returns null.
            var userProfileData = _xm8UserProfileDataOperations.GetIndependentUserProfileData(code) ?? _xm8UserProfileDataOperations.GetUserProfileData(code, type);

            // A Jsn that is a string is parsed into a JObject, and JObject.Parse throws if the
            // text is not a JSON object. Any other Jsn value is sent unchanged. InstanceId is the
            // item's own, not the entry's.
            return new UserProfileDataRequest
            {
                Identifier = code,
                Type = userProfileData.DataType,
                Data = userProfileData.Jsn is string ? JObject.Parse(userProfileData.Jsn) : userProfileData.Jsn,
                InstanceId = InstanceId,
                Xid = _xm8UserProfileDataOperations.Xid
            };
        }

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.USERPROFILEDATA;

        public object Payload => _payload;

        public BaseUserProfileDataQueueItem(string id, IXm8UserProfileDataOperations xm8UserProfileDataOperations, UserProfileDataQueueItemData data = null)
            : base(id)
        {
            _xm8UserProfileDataOperations = xm8UserProfileDataOperations;
            UserXid = xm8UserProfileDataOperations.Xid;
            InstanceId = xm8UserProfileDataOperations.InstanceId;
            UserCode = xm8UserProfileDataOperations.UserCode;

            // Without saved data, or with an empty profile code, the profile code and type come
            // from the operations object. Otherwise the saved payload is kept exactly as given.
            if (data == null || string.IsNullOrEmpty(data.ProfileCode))
            {
                _payload = new UserProfileDataQueueItemData
                {
                    ProfileCode = xm8UserProfileDataOperations.ProfileCode,
                    Type = xm8UserProfileDataOperations.Type,
                };
            }
            else
                _payload = data;
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            if (e is NetworkTaskException networkException)
            {
                if (networkException.Error == ErrorType.RENAME)
                {
                    // The local entry is renamed before RENAME is returned, and a CRUDDELETED
                    // error removes it before DELETED is returned.
                    Rename();
                    return new BasicQueueTaskResponse { Response = BasicQueueResponse.RENAME };
                }
                else if (networkException.Error == ErrorType.CRUDDELETED)
                {
                    DeleteUserProfileData();
                    return new BasicQueueTaskResponse { Response = BasicQueueResponse.DELETED };
                }
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            // The operations object picks the new code, and KeepIdentifierSynced receives it.
            var newCode = _xm8UserProfileDataOperations.RenameUserProfileData(Identifier);
            KeepIdentifierSynced(newCode);
        }

        protected void DeleteUserProfileData()
        {
            _xm8UserProfileDataOperations.DeleteUserProfileData(Identifier);
        }
    }
}
