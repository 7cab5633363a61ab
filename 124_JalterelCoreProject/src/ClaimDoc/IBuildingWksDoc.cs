/*
 * A building worksheet: descriptive facts, room and size counts, cost and depreciation figures, a
 * report date and a read-only collection of worksheet items.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBuildingWksDoc
    {
        int Age { get; set; }
        int Baths { get; set; }
        string BuildingType { get; set; }
        double Depreciation { get; set; }
        string Dimensions { get; set; }
        double EstReplCost { get; set; }
        string ExteriorWall { get; set; }
        bool FinishedBasement { get; set; }
        string FoundationType { get; set; }
        string InteriorWall { get; set; }
        IBuildingWksItemsDoc Items { get; }
        DateTime ReportDate { get; set; }
        int Rooms { get; set; }
        int SquareFeet { get; set; }
        int Stories { get; set; }
        /// <summary>
        /// PerimeterID and PerimeterName are stored separately, so the name is not looked up from
        /// the id here.
        /// </summary>
        int PerimeterID { get; set; }
        string PerimeterName { get; set; }
    }
}
