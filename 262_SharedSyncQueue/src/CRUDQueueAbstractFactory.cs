using System;
using Core.Interface.ITables;
using Shared.SyncQueue.CRUD.CompanyHeaderItems;
using Shared.SyncQueue.CRUD.GroupCodeItems;
using Shared.SyncQueue.CRUD.ModelStatementItems;
using Shared.SyncQueue.CRUD.PriceListFilterItems;
using Shared.SyncQueue.CRUD.ProfileListItems;
using Shared.SyncQueue.CRUD.UserProfileDataItems;
using Shared.SyncQueue.Interfaces.CRUD;

namespace Shared.SyncQueue
{
    /// <summary>
    /// Maps each queue task type to the factory that builds its create, update and delete items;
    /// every task type the enqueuer uses needs a case here.
    /// </summary>
    public class CRUDQueueAbstractFactory:ICRUDQueueAbstractFactory
    {
        /// <summary>
        /// Returns a new factory on every call, so factories hold no state between tasks.
        /// </summary>
        public ICRUDQueueItemFactory GetFactory(CRUDQueueTaskType type)
        {
            switch (type)
            {
                case CRUDQueueTaskType.MACRO:
                    return new MacroQueueItemFactory();
                case CRUDQueueTaskType.COMPANY_HEADER:
                    return new CompanyHeaderQueueItemFactory();
                case CRUDQueueTaskType.STATEMENT:
                    return new ModelStatementQueueItemFactory();
                case CRUDQueueTaskType.COMPANY:
                    return new CompanyQueueItemFactory();
                case CRUDQueueTaskType.CONTACT:
                    return new ContactQueueItemFactory();
				case CRUDQueueTaskType.USERPROFILE:
                    return new UserProfileDataQueueItemFactory();
                case CRUDQueueTaskType.PRICE_LIST_FILTER:
                    return new PriceListFilterQueueItemFactory();
                case CRUDQueueTaskType.USER_DATA:
                    return new UserDataQueueItemFactory();
                case CRUDQueueTaskType.INSTANCE_DATA:
                    return new InstanceDataQueueItemFactory();
                case CRUDQueueTaskType.PROFILE_LIST:
                    return new ProfileListQueueItemFactory();
                case CRUDQueueTaskType.GROUP_CODE:
                    return new GroupCodeQueueItemFactory();
                case CRUDQueueTaskType.PROCESS_ACTIVITY:
                    return new ProcessActivityQueueItemFactory();
                case CRUDQueueTaskType.PROCESS:
                    return new ProcessQueueItemFactory();
                case CRUDQueueTaskType.SKETCH_TEMPLATE:
                    return new SketchTemplateQueueItemFactory();
                case CRUDQueueTaskType.PROFILE:
                    return new ProfileDataQueueItemFactory(); 
                // A task type without a case fails loudly here instead of yielding null, so an
                // unmapped type is caught the first time it is enqueued.
                default:
                    throw new InvalidOperationException($"{type} type Not implemented");

            }
        }
    }
}
