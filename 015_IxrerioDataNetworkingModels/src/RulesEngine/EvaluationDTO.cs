/*
 * Status of one rule evaluation within an inspection, identified by evaluation id, inspection id
 * and rule type.
 */
namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public class EvaluationDTO
    {
        public string EvaluationId { get; set; }
        public string InspectionId { get; set; }
        public string RuleType { get; set; }
        public EvaluationStatus EvaluationStatus { get; set; }
    }
}
