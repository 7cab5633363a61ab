/*
 * Async duplication of a project, taking duplication settings, the new project name and the target
 * profile, and yielding DuplicateProjectData.
 */
using System.Threading.Tasks;
using Ixrerio.Data;
using iOS_Shared;

namespace Shared.ProjectDuplicator
{
    public interface IProjectDuplicator
    {
        Task<DuplicateProjectData> DuplicateProject(
            ProjectDuplicatorSettings settings, string newProjectName, ProfileItem newProfile);
    }
}
