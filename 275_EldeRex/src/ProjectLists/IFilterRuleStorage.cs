/*
 * Returns the active filter rules, the project list model and the filter model, and has one call
 * that saves, applies and refreshes the list.
 */
using System.Collections.Generic;
using Shared.Models;
using Shared.Models.Filter;

namespace EldeRex.ProjectLists
{
    public interface IFilterRuleStorage
    {
        List<FilterRule> GetActiveFilterRules();
        BaseProjectListModel GetProjectListModel();
        ProjectFilterModel GetFilterModel();
        void SaveApplyAndRefreshList();
    }
}
