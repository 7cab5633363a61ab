/*
 * One read-only flag for whether the user is filtering.
 */
namespace EldeRex.ProjectLists
{
    public interface IProjectFilterer
    {
        bool IsUserFiltering { get; }
    }
}
