namespace Ixrerio.MP.Global
{
    /// <summary>
    /// Defines an object that can display a busy message of some kind.
    /// </summary>
    public interface IBusyIndicator
    {
        /// <summary>
        /// Set the IsBusy property to indicate that an activity that may take some time to perform is in progress.
        /// </summary>
        bool IsBusy { set; }
    }
}
