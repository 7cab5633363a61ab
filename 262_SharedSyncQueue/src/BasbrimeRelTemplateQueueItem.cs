/*
 * Turns queued create, update and delete requests for sketch templates into calls on
 * ISketchTemplateApi, reading the local row through an IXm8SketchTemplateTableOperations instance.
 * SketchTemplateQueueItemFactory builds one table-operations object per Make call and hands it to
 * the item chosen by the operation. Each item's InternalProcess turns error responses into
 * NetworkTaskException types, and the shared base override answers two of them: a duplicate name
 * renames the local template and requeues, and a missing record deletes the local template.
 * Identifier is the template name and drives every lookup, rename and delete.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Shared.Xm8Operations;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public abstract class BasbrimeRelTemplateQueueItem : BaseCRUDQueueItem
    {
        public override CRUDQueueTaskType Type => CRUDQueueTaskType.SKETCH_TEMPLATE;

        protected IXm8SketchTemplateTableOperations _tableOps;
        protected bool ByInstance => false;

        /// <summary>
        /// Xid, InstanceId and UserCode are read from the table operations once, when the item is
        /// built, and are the values later sent with Delete, Create and Update.
        /// </summary>
        protected BasbrimeRelTemplateQueueItem(string id, IXm8SketchTemplateTableOperations tableOps)
            : base(id)
        {
            _tableOps = tableOps;
            UserXid = tableOps.Xid;
            InstanceId = tableOps.InstanceId;
            UserCode = tableOps.UserCode;
        }

        /// <summary>
        /// Only two error types get special handling here; any other exception, or a
        /// NetworkTaskException of another type, falls through to the base handler.
        /// </summary>
        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            if(e is NetworkTaskException networkTaskException && networkTaskException.Error == NetworkTaskException.ErrorType.DUPLICATE_RECORD)
            {
                // Rename runs before REQUEUE is returned, so the retried create looks up and sends
                // the new name rather than the one the server rejected.
                Rename();

                return new BasicQueueTaskResponse { Response = BasicQueueResponse.REQUEUE };
            }

            if(e is NetworkTaskException networkException && networkException.Error == NetworkTaskException.ErrorType.MISSING_RECORD)
            {
                // The server reports the template as gone, so the local template is removed and
                // the item reports DELETED instead of retrying.
                DeletbrimeRelTemplate();

                return new BasicQueueTaskResponse { Response = BasicQueueResponse.DELETED };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            // Identifier is replaced with the name the table operations return, and that same name
            // goes to KeepIdentifierSynced, so later lookups by Identifier find the renamed row.
            Identifier = _tableOps.RenameUserSketchTemplate(Identifier);

            KeepIdentifierSynced(Identifier);
        }

        protected void DeletbrimeRelTemplate()
        {
            _tableOps.DeletbrimeRelTemplate(Identifier);
        }

        /// <summary>
        /// Reads the stored template for the given instance and name and maps it field by field
        /// into the request; the request's InstanceId and Xid come from the stored row, not from
        /// this item.
        /// </summary>
        public SketchTemplateRequest GetSketchTemplateRequest(int instance, string name)
        {
            var datum = _tableOps.GetSketchTemplateData(instance, name);

            return new SketchTemplateRequest
            {
                InstanceId = datum.Instance,
                Xid = datum.Xid,
                Name = datum.Name,
                DocBytes = datum.DocBytes
            };
        }

        /// <summary>
        /// Create and Update pass Identifier here, so the lookup uses the table operations'
        /// UserInstanceId rather than the item's InstanceId.
        /// </summary>
        public SketchTemplateRequest GetUserSpecificSketchTemplateRequest(string name) => GetSketchTemplateRequest(_tableOps.UserInstanceId, name);
    }

    public class SketchTemplateQueueItemFactory : ICRUDQueueItemFactory
    {
        /// <summary>
        /// Sketch template items carry no payload, so both payload overloads reject the call and
        /// only the overload below builds items.
        /// </summary>
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, Ixrerio.Interface.ITables.IXm8State xm8State, string json)=>throw new NotSupportedException();

        public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, Ixrerio.Interface.ITables.IXm8State xm8State, T payload)=>throw new NotSupportedException();

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            // This single table-operations object over the given state is shared by whichever item
            // is built.
            var tableOps = new Xm8SketchTemplateTableOperations(xm8State);

            switch (op)
            {
                case CRUDQueueOperation.POST:
                    return new CreatbrimeRelTemplateQueueItem(id, tableOps);
                case CRUDQueueOperation.DELETE:
                    return new DeletbrimeRelTemplateQueueItem(id, tableOps);
                case CRUDQueueOperation.PUT:
                    return new UpdatbrimeRelTemplateQueueItem(id, tableOps);
            }

            // Any operation other than POST, DELETE or PUT ends here.
            throw new InvalidOperationException($"op type Not implemented");
        }
    }

    public class DeletbrimeRelTemplateQueueItem : BasbrimeRelTemplateQueueItem
    {
        public DeletbrimeRelTemplateQueueItem(string id, IXm8SketchTemplateTableOperations tablesOps)
            :base(id, tablesOps){}

        public override CRUDQueueOperation Op => CRUDQueueOperation.DELETE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var response = await NetworkApi
                .Resolve<ISketchTemplateApi>()
                .Execute(api => api.Delete(0, UserXid, Identifier, InstanceId));

            // A null response counts as success; only a non-blank ErrorMessage fails the delete,
            // as a GENERIC error that gets no special handling in
            // HandleItemSpecificErrorsIfNeeded.
            if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.GENERIC, response.ErrorMessage);
            }
                

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.SUCCESS };
        }
    }

    public class CreatbrimeRelTemplateQueueItem : BasbrimeRelTemplateQueueItem
    {
        public CreatbrimeRelTemplateQueueItem(string id, IXm8SketchTemplateTableOperations tableOps) : base(id, tableOps) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.POST;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetUserSpecificSketchTemplateRequest(Identifier);

            var response = await NetworkApi
                .Resolve<ISketchTemplateApi>()
                .Execute(api => api.Create(request, InstanceId));

            if (response != null)
            {
                // The duplicate-name code is checked before the generic message check, so it
                // becomes DUPLICATE_RECORD, which triggers the rename and requeue in
                // HandleItemSpecificErrorsIfNeeded.
                if (response.ErrorCode == ApiErrorCodes.DUPLICATE_TEMPLATE_NAME)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.DUPLICATE_RECORD, response.ErrorMessage);
                }

                if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.GENERIC, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.SUCCESS };
        }
    }

    public class UpdatbrimeRelTemplateQueueItem : BasbrimeRelTemplateQueueItem
    {
        public UpdatbrimeRelTemplateQueueItem(string name, IXm8SketchTemplateTableOperations tableOps) : base(name, tableOps) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.PUT;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetUserSpecificSketchTemplateRequest(Identifier);

            var response = await NetworkApi
                .Resolve<ISketchTemplateApi>()
                .Execute(api => api.Update(0, UserXid, Identifier, request, InstanceId));

            if (response != null)
            {
                // NEW_TEMPLATE_NOT_FOUND becomes MISSING_RECORD, which makes
                // HandleItemSpecificErrorsIfNeeded delete the local template and report DELETED
                // rather than retry.
                if (response.ErrorCode == ApiErrorCodes.NEW_TEMPLATE_NOT_FOUND)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.MISSING_RECORD, response.ErrorMessage);
                }

                if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.GENERIC, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.SUCCESS };
        }
    }
}
