using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    /// <summary>
    /// Also counts a project as locked when its estimate-table record is locked.
    /// </summary>
    public class DesktopLockedProjects : LockedProjects
    {
        public DesktopLockedProjects(Xm8EstimateOperations operations)
            : base(operations)
        {

        }

        public override bool IsLocked(string projectGuid)
        {
            // The record's profile and name are only read when the lookup by project ID succeeds,
            // so a missing record does not count as locked.
            return base.IsLocked(projectGuid) || (EstTable.GetByProjectID(projectGuid, out EstimateRecord erec) && EstTable.IsLocked(erec.Profile, erec.Name));
        }

        public bool EstTableLocked(string profileCode, string projectCode)
        {
            return EstTable.IsLocked(profileCode, projectCode);
        }
    }
}
