/*
 * Base proof-of-loss fields: cause, occupancy, interests and recipient text, a FilingEnum, and
 * partial-proof data. IRCVProofOfLossDoc extends it, so members added here must also be
 * implemented there.
 */
namespace Jalterel.Core.Project.ClaimDoc {

  public interface IProofOfLossDoc {
    string CauseOfLoss { get; set; }
    
    string Comments { get; set; }

    string Disclaimer { get; set; }
    
    string InsuredAgainst { get; set; }

    FilingEnum Filing { get; set; }

    bool AttachedSpecifications { get; set; }
    
    bool HasAdditionalInterest { get; set; }
    
    string Interests { get; set; }
    
    string Occupancy { get; set; }
    
    double PartialAmount { get; set; }
    
    bool PartialProof { get; set; }
    
    string ToWhom { get; set; }
  }
}
