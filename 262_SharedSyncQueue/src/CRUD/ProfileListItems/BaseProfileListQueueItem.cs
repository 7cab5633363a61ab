/*
 * Common base for queued profile list sync tasks. The constructor binds the item to an
 * IXm8ProfileListTableOperations object and copies Xid and instance id from it. It also settles
 * the payload (profile code, list type and ByInstance flag) that the Delete and Update items use
 * to address the server copy. Create and Update build their request body through
 * GetUserProfileListRequest. When a subclass throws NetworkTaskException, RENAME renames the local
 * list and CRUDDELETED deletes it locally, and any other error goes to the base handler.
 */
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using System;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Core.Interface.ITables;

namespace Shared.SyncQueue.CRUD.ProfileListItems
{
    public abstract class BaseProfileListQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        protected bool IsUser => true;

        protected ProfileListQueueItemData _payload;
        /// <summary>
        /// Table access for the user's profile lists. It also supplies Xid, the instance ids, the
        /// profile code and the list type.
        /// </summary>
        protected IXm8ProfileListTableOperations _xm8ProfileListTableOps;

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.PROFILELIST;

        public object Payload => _payload;

        public BaseProfileListQueueItem(string id, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null)
            : base(id)
        {
            _xm8ProfileListTableOps = xm8ProfileListTableOps;
            UserXid = xm8ProfileListTableOps.Xid;
            InstanceId = xm8ProfileListTableOps.InstanceId;

            // A missing payload, or one without a profile code, is rebuilt from the operations
            // object. ByInstance is true only when the user Xid is 0: Xid 0 gives true, Xid 42
            // gives false.
            if (data == null || string.IsNullOrEmpty(data.ProfileCode))
            {
                _payload = new ProfileListQueueItemData
                {
                    ByInstance = UserXid == 0,
                    ProfileCode = xm8ProfileListTableOps.ProfileCode,
                    Type = xm8ProfileListTableOps.Type
                };
            }
            else
                _payload = data;
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            if (e is NetworkTaskException networkException)
            {
                if (networkException.Error == NetworkTaskException.ErrorType.RENAME)
                {
                    // The local list is renamed before RENAME is returned, so the stored record
                    // already has its new code.
                    Rename();
                    return new BasicQueueTaskResponse { Response = BasicQueueResponse.RENAME };
                }
                else if (networkException.Error == NetworkTaskException.ErrorType.CRUDDELETED)
                {
                    DeleteProfileList();
                    return new BasicQueueTaskResponse { Response = BasicQueueResponse.DELETED };
                }
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            // The operations object chooses the new code, and that code is passed to
            // KeepIdentifierSynced.
            var newIdentifier = _xm8ProfileListTableOps.RenameUserProfileList(Identifier);
            KeepIdentifierSynced(newIdentifier);
        }

        protected void DeleteProfileList()
        {
            _xm8ProfileListTableOps.DeleteUserProfileList(Identifier);
        }

        /// <summary>
        /// Code, Type and Description come from the stored list, while Profile and Xid come from
        /// the operations object. InstanceId is the instance passed in, not one read from the list.
        /// </summary>
        protected ProfileListRequest GetProfileListRequest(int instance, string code)
        {
            ProfileListData profileList = _xm8ProfileListTableOps.GetProfileListData(instance, code);

            return new ProfileListRequest
            {
                Code = profileList.Code,
                Type = (int)profileList.Type,
                Profile = _xm8ProfileListTableOps.ProfileCode,
                Description = profileList.Desc,
                InstanceId = instance,
                Xid = _xm8ProfileListTableOps.Xid
            };
        }

        /// <summary>
        /// The lookup uses UserInstanceId rather than the InstanceId that the item copied in its
        /// constructor.
        /// </summary>
        protected ProfileListRequest GetUserProfileListRequest(string code) => GetProfileListRequest(_xm8ProfileListTableOps.UserInstanceId, code);
    }
}
