/*
 * Single parameterless action for logging out.
 */
namespace EldeRex.ProjectLists
{
    public interface ILogoutHandler
    {
        void Logout();
    }
}
