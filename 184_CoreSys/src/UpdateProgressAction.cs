namespace Core.Sys
{
    /// <summary>
    /// User requested actions
    /// </summary>
    public enum UpdateProgressAction
    {
        /// <summary>
        /// Apply pause - resume properties
        /// </summary>
        Run,

        /// <summary>
        /// Pause the loop
        /// </summary>
        Pause,

        /// <summary>
        /// Abort the loop
        /// </summary>
        Abort
    }
}
