/*
 * Copies a loss-of-use payment entry's coverage, expense and amount fields from one document to
 * another.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentLossOfUseDocExtensions
    {
        public static void CopyTo(this IPTPaymentLossOfUseDoc source, IPTPaymentLossOfUseDoc dest)
        {
            dest.LossOfUseCoverage = source.LossOfUseCoverage;
            dest.Expense = source.Expense;
            dest.Amount = source.Amount;
        }
    }
}
