/*
 * List of project display items that can be addressed by position or by estimate key. It also
 * gives a per-profile count of local projects, finds the index for an item, and adds or deletes
 * projects by item or by key.
 */
using Shared.Models;
using ITables = Ixrerio.Interface.ITables;

namespace Shared.Interfaces
{
  public interface IProjectListModel
  {
    int Count { get; }
    ProjectListDisplayItem GetProjectAtIndex(int indexOfProject);
    ProjectListDisplayItem GetProject(ITables.EstimatePrimaryKey estKey);
    int NumberLocalProjectsForProfile(string profileCode);
    int GetIndexForProject(ProjectListDisplayItem projectItem, bool forceGetIndexFromListItems = false);

    // projects
    bool Delete(ProjectListDisplayItem projectItem);
    bool Delete(ITables.EstimatePrimaryKey estKey);
    int Add(ProjectListDisplayItem projectItem);
  }
}
