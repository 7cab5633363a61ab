/*
 * Builds profile list queue items from an operation, the shared IXm8State and an optional saved
 * payload. JSON is first deserialized into ProfileListQueueItemData. Make<T> then creates an
 * Xm8ProfileListTableOperations object, scoped to the payload's profile and type or to the state's
 * defaults when there is no profile code. It picks the Create, Delete or Update item for the
 * operation, and the same payload object is handed to that item.
 */
using Core.Interface.ITables;
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using System;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.ProfileListItems
{
    public class ProfileListQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            ProfileListQueueItemData data = null;

            // A null or empty string means no saved payload, and Make<T> then derives one from the
            // state.
            if (!string.IsNullOrEmpty(json))
                data = JsonConvert.DeserializeObject<ProfileListQueueItemData>(json);

            return Make(id, op, xm8State, data);
        }

        /// <summary>
        /// Same as passing a null payload, so the item gets the state's default profile and type.
        /// </summary>
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State) => Make<ProfileListQueueItemData>(id, op, xm8State, null);

        public ICRUDQueueTask Make<T>(string code, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            Xm8ProfileListTableOperations xm8ProfileListTableOps;
            // The `as` cast gives null for any T that is not ProfileListQueueItemData, and that
            // case is handled like a missing payload.
            var payloadProfileListQueueData = payload as ProfileListQueueItemData;

            // A null payload or a null code makes the test false, because null?.Length is null and
            // null > 0 is false. An empty code fails as well, since its length is 0. Only a code
            // of at least one character scopes the operations object to the payload's profile and
            // type.
            if (payloadProfileListQueueData?.ProfileCode?.Length > 0)
                xm8ProfileListTableOps = new Xm8ProfileListTableOperations(xm8State, payloadProfileListQueueData.ProfileCode, payloadProfileListQueueData.Type);
            else
            {
                xm8ProfileListTableOps = new Xm8ProfileListTableOperations(xm8State);
                // The fallback payload is built the same way the base item builds its own:
                // ByInstance is true when the state's UserXid is 0, and the profile code and type
                // are the ones the operations object resolved.
                payloadProfileListQueueData = new ProfileListQueueItemData {
                    ByInstance = xm8State.UserXid == 0,
                    ProfileCode = xm8ProfileListTableOps.ProfileCode, 
                    Type = xm8ProfileListTableOps.Type
                };
            }

            switch (op)
            {
                case CRUDQueueOperation.CREATE:
                    return MakeCreateProfileListQueueItem(code, xm8ProfileListTableOps, payloadProfileListQueueData);
                case CRUDQueueOperation.DELETE:
                    return MakeDeleteProfileListQueueItem(code, xm8ProfileListTableOps, payloadProfileListQueueData);
                case CRUDQueueOperation.UPDATE:
                    return MakeUpdateProfileListQueueItem(code, xm8ProfileListTableOps, payloadProfileListQueueData);
            }

            // Any operation other than CREATE, DELETE or UPDATE ends here with an exception.
            throw new InvalidOperationException("op type Not implemented");
        }

        private CreateProfileListQueueItem MakeCreateProfileListQueueItem(
            string code,
            IXm8ProfileListTableOperations xm8ProfileListTableOps,
            ProfileListQueueItemData data = null
        )
        {
            return new CreateProfileListQueueItem(code, xm8ProfileListTableOps, data);
        }

        private DeleteProfileListQueueItem MakeDeleteProfileListQueueItem(
            string code,
            IXm8ProfileListTableOperations xm8ProfileListTableOps,
            ProfileListQueueItemData data = null
        )
        {
            return new DeleteProfileListQueueItem(code, xm8ProfileListTableOps, data);
        }

        private UpdateProfileListQueueItem MakeUpdateProfileListQueueItem(
            string code,
            IXm8ProfileListTableOperations xm8ProfileListTableOps,
            ProfileListQueueItemData data = null
        )
        {
            return new UpdateProfileListQueueItem(code, xm8ProfileListTableOps, data);
        }
    }
}
