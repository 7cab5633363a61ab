/*
 * Implements IProjectDuplicator without supporting duplication: every call throws
 * NotSupportedException directly instead of returning a task.
 */
using System;
using System.Threading.Tasks;
using iOS_Shared;
using Ixrerio.Data;

namespace Shared.ProjectDuplicator
{
    public class LocalProjectDuplicator : IProjectDuplicator
    {
        public Task<DuplicateProjectData> DuplicateProject(ProjectDuplicatorSettings settings, string newProjectName, ProfileItem newProfile)
        {
            throw new NotSupportedException();
        }
    }
}
