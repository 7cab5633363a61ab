/*
 * Base for queued price-list-filter sync tasks. At construction it copies the user Xid, instance
 * and user code from the operations object, and it builds request bodies from locally stored
 * document data. On an Unauthorized network error it renames the local filter and keeps the queue
 * identifier matched to the new code. On a NoPerms error it deletes the local filter. Subclasses
 * make the actual network call and use these helpers.
 */
using System;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.PriceListFilterItems
{
    public abstract class BasePriceListFilterQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        public override CRUDQueueTaskType Type => CRUDQueueTaskType.PriceListFilter;

        public object Payload => _payload;

        readonly IXm8PriceListFilterOperations _xm8PriceListFilterOperations;
        protected PriceListFilterQueueItemData _payload;

        /// <summary>
        /// Sets the user fields but no payload, so _payload keeps its default null unless a
        /// subclass assigns it.
        /// </summary>
        protected BasePriceListFilterQueueItem(string id, IXm8PriceListFilterOperations xm8PriceListFilterOps) : base(id)
        {
            this._xm8PriceListFilterOperations = xm8PriceListFilterOps;

            UserXid = xm8PriceListFilterOps.Xid;
            InstanceId = xm8PriceListFilterOps.InstanceId;
            UserCode = xm8PriceListFilterOps.UserCode;
        }

        protected BasePriceListFilterQueueItem(string id, IXm8PriceListFilterOperations xm8PriceListFilterOperations, PriceListFilterQueueItemData data = null) : base(id)
        {
            this._xm8PriceListFilterOperations = xm8PriceListFilterOperations;

            UserXid = xm8PriceListFilterOperations.Xid;
            InstanceId = xm8PriceListFilterOperations.InstanceId;
            UserCode = xm8PriceListFilterOperations.UserCode;

            // A null data argument gets a fresh payload whose ByInstance is copied from the
            // operations object. A non-null one is kept as given, so a deserialized ByInstance
            // wins over the current state.
            this._payload = data ?? new PriceListFilterQueueItemData()
            {
                ByInstance = xm8PriceListFilterOperations.ByInstance
            };
        }

        /// <summary>
        /// Only the Unauthorized and NoPerms kinds of NetworkTaskException are handled here, ending
        /// the item as BeenRenamed or Deleted. Every other exception goes to the base class.
        /// </summary>
        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            if (e is NetworkTaskException && ((NetworkTaskException)e).Error == NetworkTaskException.ErrorType.Unauthorized)
            {
                Rename();
                return new BasicQueueTaskResponse() { Response = BasicQueueResponse.BeenRenamed };
            }
            else if (e is NetworkTaskException && ((NetworkTaskException)e).Error == NetworkTaskException.ErrorType.NoPerms)
            {
                DeletePriceListFilter();
                return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Deleted };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            // The rename result goes to KeepIdentifierSynced, so the item's Identifier follows the
            // renamed local filter.
            this.KeepIdentifierSynced(_xm8PriceListFilterOperations.RenamePriceListFilter(Identifier));
        }

        protected void DeletePriceListFilter()
        {
            _xm8PriceListFilterOperations.DeletePriceListFilter(Identifier);
        }

        /// <summary>
        /// Name and bytes come from local data looked up by instance and code, while Type and Xid
        /// come from the operations object. The request InstanceId is the one stored with the
        /// document, not the argument.
        /// </summary>
        protected PriceListFilterRequest GetPriceListFilterRequest(int instance, string code)
        {
            var docData = _xm8PriceListFilterOperations.GetPriceListFilterDocData(instance, code);

            return new PriceListFilterRequest()
            {
                Name = docData.Name,
                Type = _xm8PriceListFilterOperations.Type,
                DocBytes = docData.DocBytes,
                InstanceId = docData.Instance,
                Xid = _xm8PriceListFilterOperations.Xid
            };
        }

        protected PriceListFilterRequest GetPriceListFilterRequest(string code)
        {
            // Uses the operations object's instance, so callers that pass only a code read the
            // filter from the current instance.
            return GetPriceListFilterRequest(_xm8PriceListFilterOperations.InstanceId, code);
        }
    }
}
