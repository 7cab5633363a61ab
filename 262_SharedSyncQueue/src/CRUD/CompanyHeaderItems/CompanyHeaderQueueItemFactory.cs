/*
 * Turns a queued company-header operation into a task object. The JSON overload deserializes the
 * stored payload, and both non-generic overloads feed the generic Make. That method builds table
 * operations scoped to the payload's profile code, or default ones whose profile code becomes the
 * payload. It then picks the create, delete or update item by op.
 */
using System;
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.CompanyHeaderItems
{
	public class CompanyHeaderQueueItemFactory : ICRUDQueueItemFactory
	{
		public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            CompanyHeaderQueueItemData data = null;

            // Null or empty JSON leaves data null, and the generic Make then falls back to default
            // table operations.
            if (!string.IsNullOrEmpty(json))
                data = JsonConvert.DeserializeObject<CompanyHeaderQueueItemData>(json);

            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
		{
			// Casting null gives it a type, so the call binds to the generic overload instead of
			// the JSON-string overload.
			return Make(id, op, xm8State, null as CompanyHeaderQueueItemData);
		}

		public ICRUDQueueTask Make<T>(string code, CRUDQueueOperation op, IXm8State xm8State, T payload)
		{
            IXm8CompanyHeaderTableOperations xm8CompanyHeaderTableOps;
            var data = payload as CompanyHeaderQueueItemData;

            // The lifted comparison is false for null data and for a null or empty ProfileCode, so
            // all three take the default branch. A payload of any other type also arrives here as
            // null.
            if (data?.ProfileCode?.Length > 0)
            {
                xm8CompanyHeaderTableOps = new Xm8CompanyHeaderTableOperations(xm8State, data.ProfileCode);
            }
            else
            {
                xm8CompanyHeaderTableOps = new Xm8CompanyHeaderTableOperations(xm8State);
                data = new CompanyHeaderQueueItemData { ProfileCode = xm8CompanyHeaderTableOps.ProfileCode };
            }

            switch (op)
			{
				case CRUDQueueOperation.CREATE:
					return MakeCreateCompanyHeaderQueueItem(code, xm8CompanyHeaderTableOps, data);
				case CRUDQueueOperation.DELETE:
					return MakeDeleteCompanyHeaderQueueItem(code, xm8CompanyHeaderTableOps, data);
				case CRUDQueueOperation.UPDATE:
					return MakeUpdateCompanyHeaderQueueItem(code, xm8CompanyHeaderTableOps, data);
				default:
					// Any op other than CREATE, DELETE or UPDATE is rejected.
					throw new InvalidOperationException($"op type Not implemented");
			}
		}

		private CreateCompanyHeaderQueueItem MakeCreateCompanyHeaderQueueItem(string code, IXm8CompanyHeaderTableOperations xm8CompanyHeaderTableOps, CompanyHeaderQueueItemData data = null)
		{
			return new CreateCompanyHeaderQueueItem(code, xm8CompanyHeaderTableOps, data);
		}

		private DeleteCompanyHeaderQueueItem MakeDeleteCompanyHeaderQueueItem(string code, IXm8CompanyHeaderTableOperations xm8CompanyHeaderTableOps, CompanyHeaderQueueItemData data = null)
		{
			return new DeleteCompanyHeaderQueueItem(code, xm8CompanyHeaderTableOps, data);
		}

		private UpdateCompanyHeaderQueueItem MakeUpdateCompanyHeaderQueueItem(string code, IXm8CompanyHeaderTableOperations xm8CompanyHeaderTableOps, CompanyHeaderQueueItemData data = null)
		{
			return new UpdateCompanyHeaderQueueItem(code, xm8CompanyHeaderTableOps, data);
		}
	}
}
