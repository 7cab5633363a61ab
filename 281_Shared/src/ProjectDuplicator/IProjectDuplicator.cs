/*
 * Asynchronously duplicates a project under a new name and profile, returning
 * DuplicateProjectData.
 */
using System.Threading.Tasks;

namespace Shared.ProjectDuplicator
{
    public interface IProjectDuplicator
    {
        System.Threading.Tasks.Task<DuplicateProjectData> DuplicateProject(ProjectDuplicatorSettings settings, string newProjectName, string newProfileCode);
    }
}
