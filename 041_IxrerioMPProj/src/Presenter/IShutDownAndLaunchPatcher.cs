/*
 * Shuts down and launches a patcher from a file, unzipping by default.
 */
using System.IO;

namespace Ixrerio.MP.Proj.Presenter
{
    public interface IShutDownAndLaunchPatcher
    {
        void ShutDownAndLaunchPatcher(FileInfo path, bool unzip = true);
    }
}
