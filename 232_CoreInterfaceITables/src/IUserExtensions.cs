/*
 * Callbacks run after user records are added, updated, deleted or cleared per instance, plus user
 * selection items for given instances, an instance type and paging.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Interface.ITables
{
    public interface IUserExtensions
    {
        void OnAfterAdd(UserRecord newRec);
        void OnAfterUpdate(UserRecord oldFields, UserRecord newRec);
        void OnAfterDelete(UserRecord oldFields);
        void OnAfterDeleteInstanceRecords(int instance);
        List<UserSelectionItem> GetSelectionItems(int[] instances, InstanceType? instanceType, UserPagedQueryParams queryParams);
    }
}
