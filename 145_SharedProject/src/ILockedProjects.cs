/*
 * Lock checks for a project, keyed either by GUID or by profile and project code.
 */
namespace Shared.Project
{
    public interface ILockedProjects
    {
        bool IsLocked(string projectGuid);
        bool IsLocked(string profileCode, string projectCode);
    }
}
