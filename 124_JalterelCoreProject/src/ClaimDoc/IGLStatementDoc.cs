/*
 * Statement of loss figures: ACV, RCV, depreciation and limit rows by category, with deductible,
 * advances, depreciation splits, and net and payable totals.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IGLStatementDoc
    {
        IAmountsDoc ACV { get; }
        double Advances { get; set; }
        double ClaimPayable { get; set; }
        IAmountsDoc Depreciation { get; }
        double DueInsured { get; set; }
        IAmountsDoc Limit { get; }
        double NetClaim { get; set; }
        double NonrecoverableDepreciation { get; set; }
        IAmountsDoc RCV { get; }
        double RecoverableDepreciation { get; set; }

        double Deductible { get; set; }

        /// <summary>
        /// UserSetValues and UserSetExplanation are plain stored values; any override they drive
        /// lives outside this interface.
        /// </summary>
        bool UserSetValues { get; set; }
        string UserSetExplanation { get; set; }
    }
}
