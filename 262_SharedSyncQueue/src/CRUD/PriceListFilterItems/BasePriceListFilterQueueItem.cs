/*
 * Shared base for queued price list filter sync tasks. Each item is tied to an
 * IXm8PriceListFilterOperations object, copies the user Xid, instance id and user code from it,
 * and exposes a PriceListFilterQueueItemData payload through Payload. Subclasses do the network
 * call and report server conflicts by throwing NetworkTaskException.
 * HandleItemSpecificErrorsIfNeeded turns a RENAME error into a local rename and a CRUDDELETED
 * error into a local delete, and passes every other error to the base class.
 * GetPriceListFilterRequest reads the local filter document and builds the request body that the
 * Create item sends.
 */
using Core.Interface.IDatabase;
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.PriceListFilterItems
{
    public abstract class BasePriceListFilterQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        /// <summary>
        /// Local store access used for renames, deletes and reading filter documents. It is also
        /// the source of Xid, instance id, user code, Type and the default ByInstance flag.
        /// </summary>
        private readonly IXm8PriceListFilterOperations _xm8PriceListFilterOperations;
        protected PriceListFilterQueueItemData _payload;

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.PRICELISTFILTER;

        public object Payload => _payload;

        /// <summary>
        /// This overload leaves _payload unset. The Create and Delete items both call the
        /// three-argument constructor below, which fills it.
        /// </summary>
        protected BasePriceListFilterQueueItem(string id, IXm8PriceListFilterOperations xm8PriceListFilterOps) : base(id)
        {
            _xm8PriceListFilterOperations = xm8PriceListFilterOps;
            UserXid = xm8PriceListFilterOps.Xid;
            InstanceId = xm8PriceListFilterOps.InstanceId;
            UserCode = xm8PriceListFilterOps.UserCode;
        }

        protected BasePriceListFilterQueueItem(string id, IXm8PriceListFilterOperations xm8PriceListFilterOperations, PriceListFilterQueueItemData data = null) : base(id)
        {
            _xm8PriceListFilterOperations = xm8PriceListFilterOperations;
            UserXid = xm8PriceListFilterOperations.Xid;
            InstanceId = xm8PriceListFilterOperations.InstanceId;
            UserCode = xm8PriceListFilterOperations.UserCode;
            // A null payload is replaced by one whose ByInstance is taken from the operations
            // object, so this constructor never leaves _payload null.
            _payload = data ?? new PriceListFilterQueueItemData { ByInstance = xm8PriceListFilterOperations.ByInstance };
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            if (e is NetworkTaskException networkException)
            {
                if (networkException.Error == NetworkTaskException.ErrorType.RENAME)
                {
                    // The local record is renamed before RENAME is returned, so the stored filter
                    // already carries its new identifier when the result is reported.
                    Rename();
                    return new BasicQueueTaskResponse {Response = BasicQueueResponse.RENAME};
                }
                else if (networkException.Error == NetworkTaskException.ErrorType.CRUDDELETED)
                {
                    DeletePriceListFilter();
                    return new BasicQueueTaskResponse {Response = BasicQueueResponse.DELETED};
                }
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            // The operations object chooses the new identifier and returns it, and that value is
            // handed to the base class's KeepIdentifierSynced.
            string newIdentifier = _xm8PriceListFilterOperations.RenamePriceListFilter(Identifier);
            KeepIdentifierSynced(newIdentifier);
        }

        protected void DeletePriceListFilter()
        {
            _xm8PriceListFilterOperations.DeletePriceListFilter(Identifier);
        }

        protected PriceListFilterRequest GetPriceListFilterRequest(int instance, string code)
        {
            PLFilterDocData filterDetails = _xm8PriceListFilterOperations.GetPriceListFilterDocData(instance, code);

            // A missing local document yields null instead of a request, and the Create item
            // treats that as a local deletion. Name, DocBytes and InstanceId come from the
            // document, while Type and Xid come from the operations object.
            return filterDetails == null
                ? null
                : new PriceListFilterRequest
                {
                    Name = filterDetails.Name,
                    Type = _xm8PriceListFilterOperations.Type,
                    DocBytes = filterDetails.DocBytes,
                    InstanceId = filterDetails.Instance,
                    Xid = _xm8PriceListFilterOperations.Xid
                };
        }

        /// <summary>
        /// Looks the filter up in the instance of the operations object.
        /// </summary>
        protected PriceListFilterRequest GetPriceListFilterRequest(string code) => GetPriceListFilterRequest(_xm8PriceListFilterOperations.InstanceId, code);
    }
}
