namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// The amounts of add-on 1.
    /// </summary>
    public interface IRTAddon1Doc : IRTAddonAmts
    {
    }
}
