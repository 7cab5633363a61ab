/*
 * Describes an insured building through read-only make, model, occupancy, residency, serial,
 * verification, type, construction state and firm date, plus prior condition inherited from
 * IConditionsDoc.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBuildingDoc : IConditionsDoc
    {
        string Make { get; }
        string Model { get; }
        OccupancyEnum Occupancy { get; }
        ResidencyEnum Residency { get; }
        string SerialNo { get; }
        string SourceOfVerification { get; }
        bool TitleVerified { get; }
        BuildingTypeEnum Type { get; }
        UnderConstructionEnum UnderConstruction { get; }
        DateTime FirmDate { get; }
        /// <summary>
        /// PreFirm and PostFirm are separate getters, so this contract does not make them
        /// exclusive.
        /// </summary>
        bool PreFirm { get; }
        bool PostFirm { get; }
    }
}
