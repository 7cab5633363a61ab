/*
 * Declares an indexed list of project display items. Items can be looked up by position, by
 * project and profile code pair, or by GUID, and the list supports add, delete and per-profile
 * local counts.
 */
using Shared.Models;

namespace Shared.Interfaces
{
    public interface IProjectListModel
    {
        int Count { get; }
        ProjectListDisplayItem GetProjectAtIndex(int indexOfProject);
        ProjectListDisplayItem GetProjectForCode(string projectCode, string profileCode);
        ProjectListDisplayItem GetProjectForGUID(string projectGUID);
        int NumberLocalProjectsForProfile(string profileCode);
        /// <summary>
        /// The optional flag defaults to false, so callers that omit it get the default index
        /// lookup.
        /// </summary>
        int GetIndexForProject(ProjectListDisplayItem projectItem, bool forceGetIndexFromListItems = false);
        bool Delete(ProjectListDisplayItem projectItem);
        bool Delete(string projectCode, string profileCode);
        int Add(ProjectListDisplayItem projectItem);
    }
}
