/*
 * Copies one building worksheet line onto an existing destination: description, quantity, repair
 * cost, depreciation, and the flood and wind loss values. The list copy calls this for each item.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBuildingWksItemDoc helpers. </summary>
    public static class BuildingWksItemDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBuildingWksItemDoc source, IBuildingWksItemDoc dest)
        {
            dest.Depreciation = source.Depreciation;
            dest.Description = source.Description;
            dest.FloodLoss = source.FloodLoss;
            dest.Quantity = source.Quantity;
            dest.RepairCost = source.RepairCost;
            dest.WindLoss = source.WindLoss;
        }
    }
}
