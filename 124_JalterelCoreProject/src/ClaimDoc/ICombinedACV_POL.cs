/*
 * The ACV part of the combined proof of loss: building and blanket choices, partial proof, their
 * amounts, and comments.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICombinedACV_POL
    {
        bool Building { get; set; }
        bool Blanket { get; set; }
        double BlanketAmount { get; set; }
        bool PartialProof { get; set; }
        bool IncludeOtherStructure { get; set; }
        bool AddlAmtInsurance { get; set; }
        double PartialProofAmount { get; set; }
        string Comments { get; set; }
    }
}
