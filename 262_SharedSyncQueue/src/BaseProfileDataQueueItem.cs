/*
 * Shared behaviour for queued profile-data sync tasks: holds the profile-data table operations and
 * a payload naming the data type and profile, which derived items send alongside Identifier. Error
 * handling follows the process items: NameInUse renames the local data and re-keys the queue entry
 * (Renamed), DataNotFound deletes the local row (Deleted), and other errors are rethrown.
 */
using System;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Net.Http;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Xm8Operations;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
    public abstract class BaseProfileDataQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        protected ProfileDataQueueItemData _payload;
        protected IXm8ProfileDataTableOperations _xm8ProfileDataTableOps;

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.ProfileData;

        /// <summary>
        /// Exposes the resolved payload as an object for the payload interface.
        /// </summary>
        public object Payload => _payload;

        protected bool ByInstance => false;

        protected BaseProfileDataQueueItem(string id, IXm8ProfileDataTableOperations xm8ProfileDataTableOps, ProfileDataQueueItemData data = null)
            : base(id)
        {
            _xm8ProfileDataTableOps = xm8ProfileDataTableOps;

            UserXid = xm8ProfileDataTableOps.Xid;
            InstanceId = xm8ProfileDataTableOps.InstanceId;
            UserCode = xm8ProfileDataTableOps.UserCode;

            // Fills whichever payload field is unset from the table operations. With data {Type =
            // None, Profile = "p1"}, Type comes from the table operations and Profile stays "p1";
            // with null data, both fields come from the table operations. The caller's object is
            // kept as is only when both fields are set.
            if (data == null || (data.Type == ProfileDataTypeEnum.None && data.Profile == null))
            {
                _payload = new ProfileDataQueueItemData
                {
                    Type = xm8ProfileDataTableOps.Type,
                    Profile = xm8ProfileDataTableOps.ProfileCode
                };
            }
            else if (data.Type == ProfileDataTypeEnum.None)
            {
                _payload = new ProfileDataQueueItemData
                {
                    Type = xm8ProfileDataTableOps.Type,
                    Profile = data.Profile
                };
            }
            else if (data.Profile == null)
            {
                _payload = new ProfileDataQueueItemData
                {
                    Type = data.Type,
                    Profile = xm8ProfileDataTableOps.ProfileCode
                };
            }
            else
            {
                _payload = data;
            }
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            if(e is NetworkTaskException exception && exception.Error == NetworkTaskException.ErrorType.NameInUse)
            {
                Rename();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.Renamed };
            }

            if(e is NetworkTaskException exception2 && exception2.Error == NetworkTaskException.ErrorType.DataNotFound)
            {
                DeleteProfileData();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.Deleted };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            // The returned identifier becomes the queue entry's new key through
            // KeepIdentifierSynced; a null or unchanged value keeps the entry as is.
            var newIdentifier = _xm8ProfileDataTableOps.RenameProfileData(Identifier);
            KeepIdentifierSynced(newIdentifier);
        }

        protected void DeleteProfileData()
        {
            _xm8ProfileDataTableOps.DeleteProfileData(Identifier);
        }
    }
}
