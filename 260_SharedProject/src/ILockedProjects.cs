/*
 * Answers whether the project with a given key is locked.
 */
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public interface ILockedProjects
    {
        bool IsLocked(EstimatePrimaryKey estKey);
    }
}
