/*
 * Base for queue items that sync one locally stored user profile data record with the server. The
 * constructor settles the item's identifier, instance, user code and payload type, which
 * subclasses use in InternalProcess to build requests. The error handler turns a server conflict
 * or not-found into a completed item, and on not-found it also deletes the local record.
 */
using System;
using Core.Data;
using Core.Sys;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public abstract class BaseUserProfileDataQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        protected UserProfileDataQueueItemData _payload;
        protected IXm8UserProfileDataOperations _xm8UserProfileDataOperations;

        /// <summary>Gets the CRUD queue task payload.</summary>
        /// <value>The payload.</value>
        public object Payload => _payload;

        /// <summary>Gets the type.</summary>
        /// <value>The type.</value>
        public override CRUDQueueTaskType Type => CRUDQueueTaskType.UserProfileData;

        protected BaseUserProfileDataQueueItem(
            string id,
            IXm8UserProfileDataOperations xm8UserProfileDataOperations,
            UserProfileDataQueueItemData data) : base(id)
        {
            // An empty identifier is replaced by a GUID string. GetCorrectIdentifier later turns
            // any GUID identifier into an empty code for requests.
            if (Identifier.IsNullOrEmpty())
            {
                Identifier = Guid.NewGuid().ToString();
            }
            _xm8UserProfileDataOperations = xm8UserProfileDataOperations;
            UserXid = 0; // This queue task does not depend on a Xid value
            InstanceId = xm8UserProfileDataOperations.InstanceId;
            UserCode = xm8UserProfileDataOperations.UserCode;

            // A null payload, or one whose type is Unknown, is replaced, so _payload.Type is
            // always usable by DeleteUserProfileData and the subclasses.
            if (data == null || data.Type == UserProfileDataType.Unknown)
            {
                _payload = new UserProfileDataQueueItemData
                {
                    Type = xm8UserProfileDataOperations.Type,
                };
            } else
            {
                _payload = data;
            }
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            var exception = e as NetworkTaskException;

            // A conflict is logged and treated as done, so the item leaves the queue instead of
            // being retried. One source is the DuplicateExists response, which the create item
            // turns into this error.
            if (exception != null && exception.Error == NetworkTaskException.ErrorType.Conflict)
            {
                Log.WriteLog(LogLevel.Info,
                    $"We are getting a conflict when trying to sync User Profile Data of type: {_payload.Type} with Identifier: {Identifier} Xid: {UserXid} UserCode: {UserCode}");
                return new BasicQueueTaskResponse
                {
                    Response = BasicQueueResponse.Complete
                };
            }

            // Handling a deleted user profile but still for some reason in the queue
            if (exception != null && exception.Error == NetworkTaskException.ErrorType.NotFound)
            {
                // The server has no such record, so the local copy is removed before the item
                // completes.
                DeleteUserProfileData();            
                return new BasicQueueTaskResponse
                {
                    Response = BasicQueueResponse.Complete
                };
            }
            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void DeleteUserProfileData()
        {
            _xm8UserProfileDataOperations.DeleteUserProfileData(Identifier, _payload.Type);
        }

        protected UserProfileDataRequest GetUserProfileDataRequest(string code, UserProfileDataType type)
        {
            return GetUserProfileDataRequest(_xm8UserProfileDataOperations.InstanceId , code, type);
        }

        /// <summary>
        /// Reads the local record by code and type and copies it into a request. The Type sent
        /// comes from the stored record, not from the type argument, and Xid is fixed at 0.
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
                Xid = 0, // This is no longer needed
                Type = data.Type,
                Description = data.Desc
            };
            
        }

        /// <summary>
        /// Returns an empty string when the identifier parses as a GUID, such as one generated by
        /// the constructor. Otherwise it returns the identifier itself, such as a server-assigned
        /// code.
        /// </summary>
        protected string GetCorrectIdentifier()
        {
            // Check for GUID
            Guid guid;
            return Guid.TryParse(Identifier, out guid) ? "" : Identifier;
        }
    }
}
