/*
 * Copies a statement-of-loss report. The A, B, C, D and Other parts copy into dest's existing part
 * objects, while the amount, description and DueInsured are assigned directly.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class StatementOfLossRptDocExtensions
    {
        public static void CopyTo(this IStatementOfLossRptDoc source, IStatementOfLossRptDoc dest)
        {
            source.A.CopyTo(dest.A);
            dest.Amount = source.Amount;
            source.B.CopyTo(dest.B);
            source.C.CopyTo(dest.C);
            source.D.CopyTo(dest.D);
            dest.Description = source.Description;
            dest.DueInsured = source.DueInsured;
            source.Other.CopyTo(dest.Other);
        }
    }
}
