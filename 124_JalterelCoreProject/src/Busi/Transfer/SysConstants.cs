namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// Fixed codes the transfer activity code compares against: the labor division, the
    /// user-defined category and the empty string.
    /// </summary>
    public static class SysConstants
    {
        public const string CODE_LABOR = "L";
        public const string CODE_USER = "USR";
        public const string STR_EMPTY = "";
    }
}
