/*
 * Single parameterless hook that asks the implementer to refresh the project name.
 */
namespace EldeRex.AndroidShared.Interfaces
{
    public interface IProjectNameListener
    {
        void RefreshProjectName();
    }
}
