/*
 * Lists the kinds of record a CRUD queue task can act on; the abstract factory uses this value to
 * choose an item factory.
 */
namespace Shared.SyncQueue.Interfaces.CRUD
{
  public enum CRUDQueueTaskType
  {
    Macro = 0,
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
    UserProfileData
  }
}
