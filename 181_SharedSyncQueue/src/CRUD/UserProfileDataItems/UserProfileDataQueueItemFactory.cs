/*
 * Builds user-profile-data queue tasks for create, delete and update, optionally restoring the
 * payload from JSON. The generic Make uses the stored profile code and type when the payload has a
 * code. Otherwise it uses the state's current profile and builds a payload to match. The chosen
 * operations object and payload go straight to the task constructor.
 */
using System;
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public class UserProfileDataQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            UserProfileDataQueueItemData data = null;
            // Null or empty JSON leaves data null, which the generic Make then fills from current
            // state.
            if (!string.IsNullOrEmpty(json))
            {
                data = JsonConvert.DeserializeObject<UserProfileDataQueueItemData>(json);
            }
            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            return Make<UserProfileDataQueueItemData>(id, op, xm8State, null);
        }

        public ICRUDQueueTask Make<T>(string code, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            Xm8UserProfileDataOperations userProfileDataOperations;
            var data = payload as UserProfileDataQueueItemData;
            // A payload of another type, a null payload, or one with an empty code all take this
            // branch.
            if (data == null || string.IsNullOrEmpty(data.ProfileCode))
            {
                userProfileDataOperations = new Xm8UserProfileDataOperations(xm8State);
                // Only ProfileCode is copied into the fresh payload; Type stays at its enum
                // default.
                data = new UserProfileDataQueueItemData() { ProfileCode = userProfileDataOperations.ProfileCode };
            }
            else
            {
                // Pins the operations object to the stored code and type, so a restored task acts
                // on the profile it was queued for.
                userProfileDataOperations = new Xm8UserProfileDataOperations(xm8State, data.ProfileCode, data.Type);
            }

            switch (op)
            {
                case CRUDQueueOperation.Create:
                    return new CreateUserProfileDataQueueItem(code, userProfileDataOperations, data);
                case CRUDQueueOperation.Delete:
                    return new DeleteUserProfileDataQueueItem(code, userProfileDataOperations, data);
                case CRUDQueueOperation.Update:
                    return new UpdateUserProfileDataQueueItem(code, userProfileDataOperations, data);
                default:
                    // The message uses nameof(op), so it reads "op type Not implemented" whatever
                    // the value.
                    throw new InvalidOperationException($"{nameof(op)} type Not implemented");
            }
        }
    }
}
