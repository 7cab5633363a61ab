/*
 * Copies a building worksheet: its scalar fields by direct assignment and its item list through
 * BuildingWksItemsDocExtensions.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBuildingWksDoc helpers. </summary>
    public static class BuildingWksDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBuildingWksDoc source, IBuildingWksDoc dest)
        {
            dest.Age = source.Age;
            dest.Baths = source.Baths;
            dest.BuildingType = source.BuildingType;
            dest.Depreciation = source.Depreciation;
            dest.Dimensions = source.Dimensions;
            dest.EstReplCost = source.EstReplCost;
            dest.ExteriorWall = source.ExteriorWall;
            dest.FinishedBasement = source.FinishedBasement;
            dest.FoundationType = source.FoundationType;
            dest.InteriorWall = source.InteriorWall;
            // The item list is rebuilt inside dest's existing Items object, so dest ends with new
            // copies of the source items and no shared entries. Dest's Items must already be
            // present.
            source.Items.CopyTo(dest.Items);
            dest.ReportDate = source.ReportDate;
            dest.Rooms = source.Rooms;
            dest.SquareFeet = source.SquareFeet;
            dest.Stories = source.Stories;
            dest.PerimeterID = source.PerimeterID;
            dest.PerimeterName = source.PerimeterName;
        }
    }
}
