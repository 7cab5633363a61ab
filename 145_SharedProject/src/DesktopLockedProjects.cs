/*
 * Extends the base lock check: a project also counts as locked when the estimate record for its
 * GUID exists and the estimate table holds a shared lock on that record's profile and name.
 */
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

namespace Shared.Project
{
    public class DesktopLockedProjects : LockedProjects
    {
        public DesktopLockedProjects(Xm8EstimateOperations operations)
            : base(operations)
        {

        }

        public override bool IsLocked(string projectGuid)
        {
            // The table is consulted only when the base check reports no lock. If no record is
            // found for the GUID's estimate key, only the base result counts.
            return base.IsLocked(projectGuid) || (EstTable.Get(Xm8Operations.GetEstKey(projectGuid), out EstimateRecord erec) && EstTable.IsLocked(erec.Profile, erec.Name, LockTypeEnum.Shared));
        }

        public bool EstTableLocked(string profileCode, string projectCode)
        {
            return EstTable.IsLocked(profileCode, projectCode, LockTypeEnum.Shared);
        }
    }
}
