namespace Core.Sys.Windows
{
    /// <summary>
    /// Asks the program to shut down for an update and start the patcher (written for this build: the tree lacks it;
    /// 041's PatcherMessage implements it, and 103's notification actions hold one).
    /// </summary>
    public interface IShutDownAndLaunchPatcher
    {
        void ShutDownAndLaunchPatcher(System.IO.FileInfo path, bool unzip = true);
    }
}
