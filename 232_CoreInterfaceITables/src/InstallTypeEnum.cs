namespace Core.Interface.ITables
{
    /// <summary>
    /// The values start at 2, so the default of 0 matches no named member.
    /// </summary>
    public enum InstallTypeEnum
    {
        XactNet = 2,
        Unknown = 3,
    }
}
