/*
 * Copies one contents worksheet line, its quantity, age, costs, depreciation and loss shares, from
 * one IContentsWksItemDoc to another by direct assignment.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IContentsWksItem doc extensions.
    /// </summary>
    public static class ContentsWksItemDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IContentsWksItemDoc source, IContentsWksItemDoc dest)
        {
            dest.Age = source.Age;
            dest.LossOrDamage = source.LossOrDamage;
            dest.Depreciation = source.Depreciation;
            dest.Description = source.Description;
            // FloodLoss and WindLoss are copied independently; nothing here splits RepairCost
            // between them or recomputes Depreciation.
            dest.FloodLoss = source.FloodLoss;
            dest.Quantity = source.Quantity;
            dest.RepairCost = source.RepairCost;
            dest.WindLoss = source.WindLoss;
        }
    }
}
