/*
 * Copies one claim summary detail line into an existing destination by direct assignment:
 * coverage, peril and sub-peril, the RC, deferred, deductible, salvage and ACV fields, both payee
 * amounts and DraftHold.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VIClaimSummaryDetailDocExtensions
    {
        public static void CopyTo(this IVIClaimSummaryDetailDoc source, IVIClaimSummaryDetailDoc dest)
        {
            dest.Coverage = source.Coverage;
            dest.PerilCode = source.PerilCode;
            dest.SubPeril = source.SubPeril;
            dest.RC = source.RC;
            dest.Deferred = source.Deferred;
            dest.Deductible = source.Deductible;
            dest.Salvage = source.Salvage;
            dest.ACV = source.ACV;
            dest.PayToInsured = source.PayToInsured;
            dest.PayToLienHolder = source.PayToLienHolder;
            dest.DraftHold = source.DraftHold;
        }
    }
}
