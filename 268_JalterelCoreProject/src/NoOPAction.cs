namespace Jalterel.Core.Project
{
    public enum NoOPAction
    {
        /// <summary>
        /// No O&P will be created when not available.
        /// </summary>
        None,

        /// <summary>
        /// Cancel the operation if O&P is not available
        /// </summary>
        Cancel,

        /// <summary>
        /// Change the rate percentages for zero.
        /// </summary>
        Change,

        /// <summary>
        /// Ignore the fact that O&P is not available.
        /// </summary>
        Ignore
    }
}
