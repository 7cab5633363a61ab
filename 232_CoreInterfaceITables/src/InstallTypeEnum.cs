namespace Core.Interface.ITables
{
    /// <summary>
    /// The values start at 2, so the default of 0 matches no named member.
    /// </summary>
    public enum InstallTypeEnum
    {
        XactNet = 2,
        Unknown = 3,
        // Named by 107 (Ixrerio.App.Helper's FirstTime), which no version of the enum held; added at the end, no number moved.
        Ixrerio = 4,
    }
}
