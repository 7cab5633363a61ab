namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// A line of the building worksheet.
    /// </summary>
    public interface IBuildingWksItemDoc : IWksItemDoc
    {
        double Depreciation { get; set; }
        string Description { get; set; }
        double FloodLoss { get; set; }
        int Quantity { get; set; }
        double RepairCost { get; set; }
        double WindLoss { get; set; }
    }
}
