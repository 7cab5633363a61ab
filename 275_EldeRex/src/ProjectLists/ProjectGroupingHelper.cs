/*
 * Decides whether a project list model groups its projects, and returns the date grouping
 * categories, reversed when the model sorts ascending.
 */
using Shared.Models;
using static Shared.Models.DateGrouping;
using System.Collections.Generic;
using System.Linq;

namespace EldeRex.ProjectLists
{
    public static class ProjectGroupingHelper
    {
        /// <summary>
        /// Requires a non-null model. A missing SortCriteria means no grouping.
        /// </summary>
        public static bool ShouldGroupProjects(BaseProjectListModel model)
        {
            return model.SortCriteria != null && model.SortCriteria.GroupingIsActive;
        }

        public static List<Category> GetCategories(BaseProjectListModel model)
        {
            // A null model or null sort criteria falls through to the declared order.
            if (model?.SortCriteria?.Direction == SortDirection.Ascending)
            {
                return Categories.OrderByDescending(dateCategory => dateCategory).ToList();
            }

            return Categories.ToList();
        }

    }
}
