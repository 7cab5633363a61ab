/*
 * One claim summary detail row: coverage and peril codes, amount doubles (RC, deferred,
 * deductible, salvage, ACV) and three payment flags.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIClaimSummaryDetailDoc
    {
        string Coverage { get; set; }
        string PerilCode { get; set; }
        string SubPeril { get; set; }
        double RC { get; set; }
        double Deferred { get; set; }
        double Deductible { get; set; }
        double Salvage { get; set; }
        double ACV { get; set; }
        bool PayToInsured { get; set; }
        bool PayToLienHolder { get; set; }
        bool DraftHold { get; set; }
    }
}
