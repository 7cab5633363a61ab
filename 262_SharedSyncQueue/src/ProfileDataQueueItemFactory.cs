/*
 * Builds profile-data queue items from an id, an operation, the shared state and an optional JSON
 * or typed payload. All overloads end in Make<T>, which builds table operations matching the
 * payload, rebuilds the payload from those operations where needed, then picks the item class by
 * op. The item constructors then fill any field that is still unset.
 */
using System;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Newtonsoft.Json;

namespace Shared.SyncQueue
{
    public class ProfileDataQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            ProfileDataQueueItemData data = null;
            if(!String.IsNullOrEmpty(json))
            {
                data = JsonConvert.DeserializeObject<ProfileDataQueueItemData>(json);
            }

            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            return Make<ProfileDataQueueItemData>(id, op, xm8State, null);
        }

        public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            IXm8ProfileDataTableOperations xm8ProfileDataTableOps;

            var data = payload as ProfileDataQueueItemData;
            // With no usable payload, default table operations decide both Type and Profile; a
            // payload of another type also lands here because the cast yields null.
            if (data == null || (data.Type == ProfileDataTypeEnum.None && data.Profile == null))
            {
                xm8ProfileDataTableOps = new Xm8ProfileDataTableOperations(xm8State);
                data = new ProfileDataQueueItemData { Type = xm8ProfileDataTableOps.Type, Profile = xm8ProfileDataTableOps.ProfileCode };
            }
            else if(data.Type == ProfileDataTypeEnum.None)
            {
                // When Type is None but Profile is set, the operations are built with None and an
                // empty profile, and the payload is rebuilt from what they report, so the supplied
                // Profile is not carried over.
                xm8ProfileDataTableOps = new Xm8ProfileDataTableOperations(xm8State, data.Type, string.Empty);
                data = new ProfileDataQueueItemData { Type = xm8ProfileDataTableOps.Type, Profile = xm8ProfileDataTableOps.ProfileCode };
            }
            else if(data.Profile == null)
            {
                // When Type is set but Profile is null, the operations use
                // ProfileDataTypeEnum.Profile, and the rebuilt payload takes both fields from
                // them, replacing the supplied Type.
                xm8ProfileDataTableOps = new Xm8ProfileDataTableOperations(xm8State, ProfileDataTypeEnum.Profile, data.Profile);
                data = new ProfileDataQueueItemData { Type = xm8ProfileDataTableOps.Type, Profile = xm8ProfileDataTableOps.ProfileCode };
            }
            else
            {
                // When both fields are set, the operations use them directly and the caller's
                // payload object goes to the item unchanged.
                xm8ProfileDataTableOps = new Xm8ProfileDataTableOperations(xm8State, data.Type, data.Profile);
            }

            switch(op)
            {
                case CRUDQueueOperation.Create:
                    return new CreateProfileDataQueueItem(id, xm8ProfileDataTableOps, data);
                case CRUDQueueOperation.Delete:
                    return new DeleteProfileDataQueueItem(id, xm8ProfileDataTableOps, data);
                case CRUDQueueOperation.Update:
                    return new UpdateProfileDataQueueItem(id, xm8ProfileDataTableOps, data);
                default:
                    throw new InvalidOperationException("op type Not implemented");
            }
        }
    }
}
