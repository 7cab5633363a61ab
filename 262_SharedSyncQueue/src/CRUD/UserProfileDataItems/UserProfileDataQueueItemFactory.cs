/*
 * Creates user profile data queue items from an operation, the shared IXm8State and an optional
 * saved payload, deserializing JSON first. When the payload has a profile code, the operations
 * object is scoped to that code and type. Otherwise it uses the state's defaults, and a new
 * payload takes its profile code from that object. The Create, Delete or Update item is then
 * chosen by operation and given the payload.
 */
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using System;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public class UserProfileDataQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            UserProfileDataQueueItemData data = null;

            // Null or empty JSON leaves data null, which Make<T> treats as having no payload.
            if (!string.IsNullOrEmpty(json))
                data = JsonConvert.DeserializeObject<UserProfileDataQueueItemData>(json);

            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State) => Make<UserProfileDataQueueItemData>(id, op, xm8State, null);

        public ICRUDQueueTask Make<T>(string code, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            Xm8UserProfileDataOperations xm8UserProfileDataTableOps;
            var payloadUserProfiledataQueueData = payload as UserProfileDataQueueItemData;

            // The test fails, and the state's defaults are used, when the payload is null, when T
            // is not UserProfileDataQueueItemData, or when the code is null or empty, because
            // null?.Length > 0 is false.
            if (payloadUserProfiledataQueueData?.ProfileCode?.Length > 0)
                xm8UserProfileDataTableOps = new Xm8UserProfileDataOperations(xm8State, payloadUserProfiledataQueueData.ProfileCode, payloadUserProfiledataQueueData.Type);
            else
            {
                xm8UserProfileDataTableOps = new Xm8UserProfileDataOperations(xm8State);
                // The new payload's profile code is the one the operations object resolved from
                // the state.
                payloadUserProfiledataQueueData = new UserProfileDataQueueItemData { ProfileCode = xm8UserProfileDataTableOps.ProfileCode };
            }

            switch (op)
            {
                case CRUDQueueOperation.CREATE:
                    return new CreateUserProfileDataQueueItem(code, xm8UserProfileDataTableOps, payloadUserProfiledataQueueData);
                case CRUDQueueOperation.DELETE:
                    return new DeleteUserProfileDataQueueItem(code, xm8UserProfileDataTableOps, payloadUserProfiledataQueueData);
                case CRUDQueueOperation.UPDATE:
                    return new UpdateUserProfileDataQueueItem(code, xm8UserProfileDataTableOps, payloadUserProfiledataQueueData);
            }

            // Any operation value other than CREATE, DELETE or UPDATE is rejected here.
            throw new InvalidOperationException("op type Not implemented");
        }
    }
}
