using System;
using Core.Data;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Shared.Serializer;
using Ixrerio;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Core.Sys;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    /// <summary>
    /// Base for user profile data queue items; it fills in an identifier, user and payload type
    /// when none are given.
    /// </summary>
    public abstract class BaseUserProfileDataQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        protected UserProfileDataQueueItemData _payload;
        protected IXm8UserProfileDataOperations _xm8UserProfileDataOperations;

        public object Payload { get { return _payload; } }

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.UserProfileData;

        protected BaseUserProfileDataQueueItem(string id, IXm8UserProfileDataOperations xm8UserProfileDataOperations, UserProfileDataQueueItemData data) : base(id)
        {
            // An item created without an id gets a new GUID, which GetCorrectIdentifier later
            // turns into an empty code.
            if (Identifier.IsNullOrEmpty())
            {
                Identifier = Guid.NewGuid().ToString();
            }

            _xm8UserProfileDataOperations = xm8UserProfileDataOperations;

            //We're going to force the xid to 0 when creating a new userprofiledata
            //so that when the hub is updated to receive updated data from it's children
            //the hub will have changes to pull down. This will keep it from telling us we don't
            //have any changes between our data and the master copy saved with the hub, since we're
            //trying to update data on a xid that's greater than the data we have.
            UserXid = 0;
            // The instance and user are always taken from the operations object, not from the
            // caller.
            InstanceId = xm8UserProfileDataOperations.InstanceId;
            UserCode = xm8UserProfileDataOperations.UserCode;
            // Payloads that are null or typed Invalid are replaced, so _payload is never null
            // after construction.
            if (data == null || data.Type == UserProfileDataType.Invalid)
            {
                _payload = new UserProfileDataQueueItemData()
                {
                    //This must be set. We use it to know the user profile data's template file name that we're going to create, which is needed
                    //when we send data to the hub via the Create api.
                    Type = xm8UserProfileDataOperations.Type
                };
            }
            else
            {
                _payload = data;
            }

        }

        /// <summary>
        /// A Conflict error is logged and treated as success, so the item leaves the queue rather
        /// than retrying. NotFound deletes the local record and also succeeds; every other error
        /// goes to the base class.
        /// </summary>
        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            var exception = e as NetworkTaskException;

            if (exception != null && exception.Error == NetworkTaskException.ErrorType.Conflict)
            {
                Log.WriteLog(LogLevel.Info, $"We are getting a conflict when trying to sync User Profile Data of type: {_payload.Type} with Identifier: {Identifier} Xid: {UserXid} UserCode: {UserCode}");

                return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
            }
            else if (exception != null && exception.Error == NetworkTaskException.ErrorType.NotFound)
            {
                DeleteUserProfileData();

                return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
            }
            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void DeleteUserProfileData()
        {
            _xm8UserProfileDataOperations.DeleteUserProfileData(Identifier, _payload.Type);
        }

        protected UserProfileDataRequest GetUserProfileDataRequest(string code, UserProfileDataType type)
        {
            return GetUserProfileDataRequest(_xm8UserProfileDataOperations.InstanceId, code, type);
        }

        /// <summary>
        /// Xid is always sent as 0, to match the UserXid set in the constructor.
        /// </summary>
        protected UserProfileDataRequest GetUserProfileDataRequest(int instance, string code, UserProfileDataType type)
        {
            var data = _xm8UserProfileDataOperations.GetUserProfileData(code, type);

            return new UserProfileDataRequest
            {
                Code = data.Code,
                UserCode = data.UserCode,
                ByteData = data.DocBytes,
                InstanceId = instance,
                Profile = _xm8UserProfileDataOperations.ProfileCode,
                Xid = 0,
                Type = data.Type,
                Description = data.Desc,
            };
        }

        /// <summary>
        /// Identifiers that parse as a GUID were made locally and are sent as an empty code; any
        /// other identifier is sent unchanged.
        /// </summary>
        protected string GetCorrectIdentifier()
        {
            if (Guid.TryParse(Identifier, out var correctGuid))
            {
                return "";
            }
            return Identifier;
        }
    }
}
