namespace Core.Data
{
    /// <summary>
    /// Do not rename the status values as these are expected on the javascript side via DynamicProgress class.
    /// </summary>
    public enum DynamicProgressStateEnum
    {
        /// <summary>
        /// Renaming a member changes the text that reaches the script side.
        /// </summary>
        InProgress,
        Succeeded,
        Failed,
        // Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        Running = InProgress,
    }
}
