#region

#endregion

namespace Jalterel.Core.Project.WorkOrder
{
    /// <summary>
    /// Estimate attributes for a work order; the Orig totals are original values split into OP and
    /// non-OP amounts.
    /// </summary>
    public interface IEstAttributesDoc
    {
        IWorkOrderCatsDoc Categories { get; }
        ISelectedDivisionsDoc SelectedDivisions { get; }
        string MarkedGrouping { get; set; }
        bool AllGrouping { get; set; }
        bool IncludeRepairedByContractor { get; set; }
        bool IncludeRepairedByHomeowner { get; set; }
        bool FiltersApplied { get; set; }
        double OrigItemsTotalOP { get; set; } // OP = subject to Overhead and Profit          f.k.a. SubTotalOP, RoomValueOriginalsOP
        double OrigItemsTotalNonOP { get; set; } // Non OP = NOT subject to Overhead and Profit  f.k.a. SubTotalNonOP, RoomValueOriginalsNonOP
        double OrigLaborMinimums { get; set; }
        double OrigAddon1 { get; set; }
        double OrigAddon2 { get; set; }
    }
}
