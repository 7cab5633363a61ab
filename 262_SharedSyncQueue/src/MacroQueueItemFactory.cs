/*
 * Builds create, delete or update macro tasks for a given identifier and operation. The string
 * overload deserializes an optional JSON payload and the parameterless overload passes none. Both
 * end in the generic Make, which creates fresh macro table operations from the state and
 * dispatches on the operation. Only the delete task receives the payload; create and update get
 * just the identifier and the table operations.
 */
using System;
using System.IO.Abstractions;

using Newtonsoft.Json;

using Shared.SyncQueue.Interfaces.CRUD;
using Xm8Operations;
using Shared.Xm8Operations;
using Shared.SyncQueue.CRUD.MacroItems;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
    public class MacroQueueItemFactory : ICRUDQueueItemFactory
    {
        #region public API

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            // Stays null when the JSON is null or empty.
            var payload = default(MacroQueueItemData);

            if (!String.IsNullOrEmpty(json))
            {
                payload = JsonConvert.DeserializeObject<MacroQueueItemData>(json);
            }
			return Make<MacroQueueItemData>(id, op, xm8State, payload);
        }


        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
			return Make<MacroQueueItemData>(id, op, xm8State, null);
        }


		public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            // A new table-operations object is built for every task made, whatever the operation.
            var xm8MacroTableOps = new Xm8MacroTableOperations(xm8State);

            switch(op)
            {
                case CRUDQueueOperation.Create:
                    return this.MakeCreateMacroQueueItem(id, xm8MacroTableOps);
                case CRUDQueueOperation.Delete:
					// The as cast yields null for a payload of another type, so the delete task
					// may receive null.
					return this.MakeDeleteMacroQueueItem(id, payload as MacroQueueItemData, xm8MacroTableOps);
                case CRUDQueueOperation.Update:
                    return this.MakeUpdateMacroQueueItem(id, xm8MacroTableOps);
                default:
                    throw new InvalidOperationException("op type Not implemented");
            }
        }
        #endregion

        #region internal methods

        CreateMacroQueueItem MakeCreateMacroQueueItem(string id, IXm8MacroTableOperations xm8MacroTableOps)
        {
            return new CreateMacroQueueItem (id, xm8MacroTableOps);
        }
            

        DeleteMacroQueueItem MakeDeleteMacroQueueItem(string id, MacroQueueItemData payload, IXm8MacroTableOperations xm8MacroTableOps)
        {
			return new DeleteMacroQueueItem(id, payload, xm8MacroTableOps);
        }

        UpdateMacroQueueItem MakeUpdateMacroQueueItem(string id, IXm8MacroTableOperations xm8MacroTableOps)
        {
            return new UpdateMacroQueueItem (id, xm8MacroTableOps);
        }
        #endregion
    }
}
