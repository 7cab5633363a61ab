/*
 * Builds profile-list queue tasks for create, delete and update, optionally restoring the payload
 * from JSON. The generic Make decides how to build the operations object. A payload with a profile
 * code pins it to that code and type. Otherwise it uses the state's current profile and builds a
 * matching payload. In both cases the task receives a non-null payload.
 */
using System;
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.ProfileListItems
{
    public class ProfileListQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            ProfileListQueueItemData data = null;
            // Null or empty JSON leaves data null, which the generic Make then fills from current
            // state.
            if (!string.IsNullOrEmpty(json))
            {
                data = JsonConvert.DeserializeObject<ProfileListQueueItemData>(json);
            }
            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            // Passes a null payload, so the task is built for the state's current profile.
            return Make<ProfileListQueueItemData>(id, op, xm8State, null);
        }

        public ICRUDQueueTask Make<T>(string code, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            Xm8ProfileListTableOperations listTableOperations;
            var data = payload as ProfileListQueueItemData;
            // The ?.Length > 0 test is false for a null code as well as an empty one, so both take
            // the fallback branch.
            if (data != null && data.ProfileCode?.Length > 0)
            {
                // Pins the operations object to the stored profile code and type rather than the
                // current ones.
                listTableOperations = new Xm8ProfileListTableOperations(xm8State, data.ProfileCode, data.Type);
            }
            else
            {
                listTableOperations = new Xm8ProfileListTableOperations(xm8State);
                // ByInstance is true only when the state's UserXid is 0. ProfileCode and Type are
                // read back from the new operations object so the payload and the operations
                // agree.
                data = new ProfileListQueueItemData() { ByInstance = xm8State.UserXid == 0, ProfileCode = listTableOperations.ProfileCode, Type = listTableOperations.Type };
            }

            switch (op)
            {
                case CRUDQueueOperation.Create:
                    return MakeCreateProfileListQueueItem(code, listTableOperations, data);
                case CRUDQueueOperation.Delete:
                    return MakeDeleteProfileListQueueItem(code, listTableOperations, data);
                case CRUDQueueOperation.Update:
                    return MakeUpdateProfileListQueueItem(code, listTableOperations, data);
                default:
                    // The message uses nameof(op), so it reads "op type Not implemented" whatever
                    // the value.
                    throw new InvalidOperationException($"{nameof(op)} type Not implemented");
            }
        }

        CreateProfileListQueueItem MakeCreateProfileListQueueItem(string code, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null)
        {
            return new CreateProfileListQueueItem(code, xm8ProfileListTableOps, data);
        }

        DeleteProfileListQueueItem MakeDeleteProfileListQueueItem(string code, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null)
        {
            return new DeleteProfileListQueueItem(code, xm8ProfileListTableOps, data);
        }

        UpdateProfileListQueueItem MakeUpdateProfileListQueueItem(string code, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null)
        {
            return new UpdateProfileListQueueItem(code, xm8ProfileListTableOps, data);
        }
    }
}
