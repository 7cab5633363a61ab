/*
 * Base for queued profile-list sync tasks. It records the Xid and instance, keeps a payload of
 * profile code, list type and ByInstance, and builds request bodies from local profile-list data.
 * On an Unauthorized network error it renames the local user profile list and syncs the identifier
 * to the returned code. On a NoPerms error it deletes the local list. Subclasses perform the
 * network call.
 */
using System;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.ProfileListItems
{
    public abstract class BaseProfileListQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        protected ProfileListQueueItemData _payload;
        protected IXm8ProfileListTableOperations _xm8ProfileListTableOps;

        protected bool IsUser => true;

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.ProfileList;

        public object Payload => _payload;

        public BaseProfileListQueueItem(string id, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null) : base(id)
        {
            this._xm8ProfileListTableOps = xm8ProfileListTableOps;

            UserXid = xm8ProfileListTableOps.Xid;
            InstanceId = xm8ProfileListTableOps.InstanceId;

            // The payload is replaced when it is null or its ProfileCode is null or empty. The new
            // one takes ProfileCode and Type from the operations object and sets ByInstance when
            // UserXid is 0: for example, Xid 0 gives true and Xid 42 gives false.
            if (data == null || string.IsNullOrEmpty(data.ProfileCode))
                this._payload = new ProfileListQueueItemData() { ByInstance = UserXid == 0, ProfileCode = xm8ProfileListTableOps.ProfileCode, Type = xm8ProfileListTableOps.Type };
            else
                this._payload = data;
        }

        /// <summary>
        /// Only the Unauthorized and NoPerms kinds of NetworkTaskException are handled here, ending
        /// the item as BeenRenamed or Deleted. Anything else goes to the base class.
        /// </summary>
        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            if (e is NetworkTaskException && ((NetworkTaskException)e).Error == NetworkTaskException.ErrorType.Unauthorized)
            {
                Rename();
                return new BasicQueueTaskResponse() { Response = BasicQueueResponse.BeenRenamed };
            }
            else if (e is NetworkTaskException && ((NetworkTaskException)e).Error == NetworkTaskException.ErrorType.NoPerms)
            {
                DeleteProfileList();
                return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Deleted };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            // The code returned by the rename becomes the new Identifier through
            // KeepIdentifierSynced, so later runs address the renamed list.
            var serverCode = _xm8ProfileListTableOps.RenameUserProfileList(Identifier);

            KeepIdentifierSynced(serverCode);
        }

        protected void DeleteProfileList()
        {
            _xm8ProfileListTableOps.DeleteUserProfileList(Identifier);
        }

        /// <summary>
        /// Code, Type and Desc come from local data for the given instance and code, while Profile
        /// and Xid come from the operations object. Type is sent as its integer value.
        /// </summary>
        protected ProfileListRequest GetProfileListRequest(int instance, string code)
        {
            var profileListData = _xm8ProfileListTableOps.GetProfileListData(instance, code);
            var result = new ProfileListRequest()
            {
                Code = profileListData.Code,
                Type = (int)profileListData.Type,
                Profile = _xm8ProfileListTableOps.ProfileCode,
                Description = profileListData.Desc,
                InstanceId = instance,
                Xid = _xm8ProfileListTableOps.Xid
            };

            return result;
        }

        /// <summary>
        /// Reads from UserInstanceId, which can differ from the InstanceId copied in the
        /// constructor and used for network calls.
        /// </summary>
        protected ProfileListRequest GetUserProfileListRequest(string code)
        {
            return GetProfileListRequest(_xm8ProfileListTableOps.UserInstanceId, code);
        }

    }
}
