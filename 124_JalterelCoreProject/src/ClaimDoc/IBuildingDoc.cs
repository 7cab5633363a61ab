/*
 * Building details for a claim: identifiers, occupancy, residency, type, construction state and
 * FIRM date fields, plus PriorCondition inherited from IConditionsDoc.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBuildingDoc : IConditionsDoc
    {
        string Make { get; set; }
        string Model { get; set; }
        OccupancyEnum Occupancy { get; set; }
        ResidencyEnum Residency { get; set; }
        string SerialNo { get; set; }
        string SourceOfVerification { get; set; }
        bool TitleVerified { get; set; }
        BuildingTypeEnum Type { get; set; }
        UnderConstructionEnum UnderConstruction { get; set; }
        DateTime FirmDate { get; set; }
        /// <summary>
        /// PreFirm and PostFirm are two independent flags, and nothing here makes them exclusive.
        /// </summary>
        bool PreFirm { get; set; }
        bool PostFirm { get; set; }
    }
}
