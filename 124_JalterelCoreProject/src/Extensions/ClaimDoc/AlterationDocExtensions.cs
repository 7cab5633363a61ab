/*
 * Copies one alteration entry onto an existing destination: cost, date, description, market value,
 * Substantial and Type. AlterationsDocExtensions calls this once for each item in a list.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IAlterationDoc helpers. </summary>
    public static class AlterationDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IAlterationDoc source, IAlterationDoc dest)
        {
            dest.Cost = source.Cost;
            dest.Date = source.Date;
            dest.Description = source.Description;
            dest.MarketValue = source.MarketValue;
            dest.Substantial = source.Substantial;
            dest.Type = source.Type;
        }
    }
}
