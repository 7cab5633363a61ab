/*
 * Builds create, delete or update instance-data tasks from an operation and an optional JSON
 * payload. Every overload ends in the generic Make. That method creates the table operations for
 * the payload's type, or for a default type when no payload is given, and writes that type back
 * into a new payload so the task and its table operations agree.
 */
using System;
using System.IO.Abstractions;

using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Shared.Xm8Operations;

namespace Shared.SyncQueue
{
    public class InstanceDataQueueItemFactory : ICRUDQueueItemFactory
    {
        #region public API

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            InstanceDataQueueItemData data = null;

            // Null or empty JSON leaves data null, which the generic Make treats as no payload.
            if (!String.IsNullOrEmpty(json))
            {
                data = JsonConvert.DeserializeObject<InstanceDataQueueItemData>(json);
            }

			return Make(id, op, xm8State, data);
		}


        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            return Make<InstanceDataQueueItemData>(id, op, xm8State, null);
        }


		public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload )
        {
			IXm8InstanceDataTableOperations xm8InstanceDataTableOps;

			// A payload of any type other than InstanceDataQueueItemData becomes null here and is
			// handled like a missing one.
			var data = payload as InstanceDataQueueItemData;

			if ( data != null )
			{
				var type = data.Type;

                xm8InstanceDataTableOps = new Xm8InstanceDataTableOperations (xm8State, type);
			}
			else
			{
				xm8InstanceDataTableOps = new Xm8InstanceDataTableOperations (xm8State);

				data = new InstanceDataQueueItemData { Type = xm8InstanceDataTableOps.Type };
			}

            switch(op)
            {
                case CRUDQueueOperation.Create:
                    return new CreateInstanceDataQueueItem(id, xm8InstanceDataTableOps, data);
                case CRUDQueueOperation.Delete:
					return new DeleteInstanceDataQueueItem(id, xm8InstanceDataTableOps, data);
                case CRUDQueueOperation.Update:
					return new UpdateInstanceDataQueueItem(id, xm8InstanceDataTableOps, data);
                default:
                    // Any operation other than create, delete or update is rejected.
                    throw new InvalidOperationException("op type Not implemented");
            }
        }
        #endregion
    }
}
