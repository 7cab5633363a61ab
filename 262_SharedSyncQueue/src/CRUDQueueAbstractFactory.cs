using System;
using Core.Interface.ITables;
#if false // the CRUD item families do not build (see Shared.SyncQueue.csproj)
using Shared.SyncQueue.CRUD.CompanyHeaderItems;
using Shared.SyncQueue.CRUD.GroupCodeItems;
using Shared.SyncQueue.CRUD.ModelStatementItems;
using Shared.SyncQueue.CRUD.PriceListFilterItems;
using Shared.SyncQueue.CRUD.ProfileListItems;
using Shared.SyncQueue.CRUD.UserProfileDataItems;
#endif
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
                case CRUDQueueTaskType.Macro:
                    return new MacroQueueItemFactory();
#if false // the other CRUD item families do not build: their Shared table operations are left out (see Shared.SyncQueue.csproj)
                case CRUDQueueTaskType.CompanyHeader:
                    return new CompanyHeaderQueueItemFactory();
                case CRUDQueueTaskType.ModelStatement:
                    return new ModelStatementQueueItemFactory();
                case CRUDQueueTaskType.Company:
                    return new CompanyQueueItemFactory();
                case CRUDQueueTaskType.Contact:
                    return new ContactQueueItemFactory();
				case CRUDQueueTaskType.UserProfileData:
                    return new UserProfileDataQueueItemFactory();
                case CRUDQueueTaskType.PriceListFilter:
                    return new PriceListFilterQueueItemFactory();
                case CRUDQueueTaskType.UserData:
                    return new UserDataQueueItemFactory();
                case CRUDQueueTaskType.InstanceData:
                    return new InstanceDataQueueItemFactory();
                case CRUDQueueTaskType.ProfileList:
                    return new ProfileListQueueItemFactory();
                case CRUDQueueTaskType.GroupCode:
                    return new GroupCodeQueueItemFactory();
                case CRUDQueueTaskType.ProcessActivity:
                    return new ProcessActivityQueueItemFactory();
                case CRUDQueueTaskType.Process:
                    return new ProcessQueueItemFactory();
                case CRUDQueueTaskType.SketchTemplate:
                    return new SketchTemplateQueueItemFactory();
                case CRUDQueueTaskType.ProfileData:
                    return new ProfileDataQueueItemFactory(); 
#endif
                // A task type without a case fails loudly here instead of yielding null, so an
                // unmapped type is caught the first time it is enqueued.
                default:
                    throw new InvalidOperationException($"{type} type Not implemented");

            }
        }
    }
}
