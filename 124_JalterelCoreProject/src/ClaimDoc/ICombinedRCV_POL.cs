/*
 * The RCV part of the combined proof of loss: partial proof and supplemental claim values,
 * changes, other interested parties, comments and filed units.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICombinedRCV_POL
    {
        bool PartialProof { get; set; }
        double PartialProofAmount { get; set; }
        string Changes { get; set; }
        string OtherInterested { get; set; }
        int SuppClaim { get; set; }
        double SuppClaimAmount { get; set; }
        string Comments { get; set; }
        FiledUnitsEnum FiledUnits { get; set; }
    }
}
