/*
 * Overall inspection status plus one EvaluationDTO per rule evaluation, each carrying its own
 * EvaluationStatus.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public class InspectionStatusResponse
    {
        public string InspectionId { get; set; }
        public List<EvaluationDTO> RuleEvaluationStatus { get; set; }
        public EvaluationStatus InspectionStatus { get; set; }
    }
}
