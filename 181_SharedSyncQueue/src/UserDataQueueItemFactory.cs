/*
 * Creates create, update or delete user data tasks, each wrapping new Xm8UserDataTableOperations
 * for the given state. The JSON overload deserializes stored payload data and then falls through
 * to the generic Make; a null or empty string means no payload.
 */
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Shared;
using Shared.Xm8Operations;
using System;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue
{
	/// <summary>
	/// Factory to produce instances of ICRUDQueueTask's that support CUD type operations.
	/// </summary>
	public class UserDataQueueItemFactory : ICRUDQueueItemFactory
	{
		public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
		{
			UserDataQueueItemData data = null;
			if (!string.IsNullOrEmpty(json))
			{
				data = JsonConvert.DeserializeObject<UserDataQueueItemData>(json);
			}

			return Make(id, op, xm8State, data);
		}

		public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
		{
			// Equivalent to passing no payload, which yields default operations and a Type taken
			// from them.
			return Make<UserDataQueueItemData>(id, op, xm8State, null);
		}

		public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload)
		{
			Xm8UserDataTableOperations xm8UserDataTableOps;
			// Any payload that isn't UserDataQueueItemData, including null, yields default table
			// operations. A new payload is then built from their Type, so each task carries one.
			UserDataQueueItemData userDataData = payload as UserDataQueueItemData;
			if (userDataData != null)
			{
				xm8UserDataTableOps = new Xm8UserDataTableOperations(xm8State, userDataData.Type);
			}
			else
			{
				xm8UserDataTableOps = new Xm8UserDataTableOperations(xm8State);
				userDataData = new UserDataQueueItemData()
				{
					Type = xm8UserDataTableOps.Type
				};
			}
			
			switch (op)
			{
				case CRUDQueueOperation.Create:
					return new CreateUserDataQueueItem(id, xm8UserDataTableOps, userDataData);
				case CRUDQueueOperation.Delete:
					return new DeleteUserDataQueueItem(id, xm8UserDataTableOps, userDataData);
				case CRUDQueueOperation.Update:
					return new UpdateUserDataQueueItem(id, xm8UserDataTableOps, userDataData);
				default:
					// Any operation value other than the three above throws here.
					throw new InvalidOperationException($"{nameof(op)} type Not implemented");
			}
		}

	}
}
