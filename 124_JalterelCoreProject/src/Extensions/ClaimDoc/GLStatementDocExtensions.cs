/*
 * Copies the statement section of a GL report. ACV, Depreciation, Limit and RCV are nested parts
 * filled by their own CopyTo. The net, payable, due, depreciation and deductible figures, together
 * with the user override flag and its explanation, are assigned directly.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class GLStatementDocExtensions
    {
        public static void CopyTo(this IGLStatementDoc source, IGLStatementDoc dest)
        {
            source.ACV.CopyTo(dest.ACV);
            dest.Advances = source.Advances;
            dest.ClaimPayable = source.ClaimPayable;
            source.Depreciation.CopyTo(dest.Depreciation);
            dest.DueInsured = source.DueInsured;            
            source.Limit.CopyTo(dest.Limit);
            dest.NetClaim = source.NetClaim;
            dest.NonrecoverableDepreciation = source.NonrecoverableDepreciation;
            source.RCV.CopyTo(dest.RCV);
            dest.RecoverableDepreciation = source.RecoverableDepreciation;
            dest.Deductible = source.Deductible;
            // UserSetValues and UserSetExplanation are copied together so an override in dest
            // carries its reason.
            dest.UserSetValues = source.UserSetValues;
            dest.UserSetExplanation = source.UserSetExplanation;
        }

    }
}
