/*
 * Copies one loss entry, which holds its amount, date, insured flag and repaired flag, from source
 * to dest.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class LossDocExtensions
    {
        public static void CopyTo(this ILossDoc source, ILossDoc dest)
        {
            dest.Amount = source.Amount;
            dest.Date = source.Date;
            dest.Insured = source.Insured;
            dest.Repaired = source.Repaired;
        }
    }
}
