namespace Ixrerio.MP.Global.Model.Low
{
    /// <summary>
    /// Type of list being displayed. Process or Activity
    /// </summary>
    public enum ListTypeEnum
    {
        /// <summary>
        /// Process is the first member, so it has the value 0 and is the enum's default.
        /// </summary>
        Process,
        Activity
    };
}
