/*
 * Lists the record kinds a CRUD queue task can target; ICRUDQueueAbstractFactory picks one item
 * factory per value.
 */
namespace Shared.SyncQueue.Interfaces.CRUD
{
    public enum CRUDQueueTaskType
    {
        Macro,
        CompanyHeader,
        ModelStatement,
        Contact,
        Company,
        InstanceData,
        PriceListFilter,
        ProfileList,
        UserData,
        ProcessActivity,
        Process,
        ProfileData,
        GroupCode,
        SketchTemplate,
        UserProfileData,
    }
}
