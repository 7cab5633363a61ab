namespace Jalterel.Core.ResourceStrings.Report
{
    /// <summary>
    /// Members of RS that Jalterel.Core.Report reads and that only the other version of the report
    /// strings declares (167_CoreRptRes/src/RS.Tokens18293To18473.cs). Same key and form as there.
    /// </summary>
    public static partial class RS
    {
        public static string RES_TOK_1844 { get { return RC.GetStr("RES_TOK_1844"); } }
    }
}
