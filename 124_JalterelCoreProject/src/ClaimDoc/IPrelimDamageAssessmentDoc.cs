/*
 * Declares two shapes of preliminary damage assessment data: IPrelimDamageAssessmentDoc groups
 * three get-only per-insured location sub-documents, while IPrelimDmgAssessmentDoc lays second and
 * third insured fields out flat with numbered suffixes. IPrelimDmgAssessmentLocationDoc defines
 * the per-location figures used by the first shape.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IPrelimDamageAssessmentDoc {
    IPrelimDmgAssessmentLocationDoc Insured1st { get; }

    IPrelimDmgAssessmentLocationDoc Insured2nd { get; }

    IPrelimDmgAssessmentLocationDoc Insured3rd { get; }

    string FICONumber { get; set; }

    /// <summary>
    /// GetCopy returns another IPrelimDamageAssessmentDoc; how deeply the three location
    /// sub-documents are copied is left to the implementer.
    /// </summary>
    IPrelimDamageAssessmentDoc GetCopy();
  }

  public interface IPrelimDmgAssessmentDoc {
    string FICONumber { get; set; }

    double RepairCost1st { get; set; }
    
    /// <summary>
    /// Each suffixed group here repeats the location fields by hand, so a field added to the
    /// location interface needs matching 2nd and 3rd members to stay in step.
    /// </summary>
    string Insured2nd { get; set; }
    
    string Street2nd { get; set; }
    
    string CityStZip2nd { get; set; }
    
    string PolicyNo2nd { get; set; }
    
    double RepairCost2nd { get; set; }
    
    double RCV2nd { get; set; }
    
    double ACV2nd { get; set; }
    
    string Insured3rd { get; set; }
    
    string Street3rd { get; set; }
    
    string CityStZip3rd { get; set; }
    
    string PolicyNo3rd { get; set; }
    
    double RepairCost3rd { get; set; }
    
    double RCV3rd { get; set; }
    
    double ACV3rd { get; set; }
  }

  public interface IPrelimDmgAssessmentLocationDoc {
    string ID { get; set; }

    double RepairCost { get; set; }
    
    double RepairCostContents { get; set; }

    double ACVContents { get; set; }
    
    double RepairCostOtherStructureContents { get; set; }
    
    double RepairCostOtherStructures { get; set; }

    string Insured { get; set; }

    string PolicyNo { get; set; }

    double RCV { get; set; }

    double ACV { get; set; }

    double RCVOtherStructures { get; set; }

    double ACVOtherStructures { get; set; }
    
    double ACVOtherStructuresContents { get; set; }

    /// <summary>
    /// Address is get-only, so callers edit the address through the returned object and cannot swap
    /// it out.
    /// </summary>
    Contact.IAddressDoc Address { get; }
  }
}
